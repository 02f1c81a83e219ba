/*
 * Converts a string or an integer to NativeAdSize; when the input is not a defined member, it logs
 * and returns None.
 */
using System;
using MelriLor.Advertising;
using MelriLor.Core;

public class NativeAdSizes
{
	public static NativeAdSize Convert(string typeString)
	{
		NativeAdSize convertedSize = NativeAdSize.None;
		try
		{
			object parsed = Enum.Parse(typeof(NativeAdSize), typeString, true);
			// Parse ignores case and also accepts numeric text, so "99" parses even when no member
			// has that value; IsDefined rejects such values.
			if (Enum.IsDefined(typeof(NativeAdSize), parsed))
			{
				convertedSize = (NativeAdSize)parsed;
			}
			else
			{
				Log.Debug("{0} is not an underlying value of the NativeAdSize enumeration.", typeString);
			}
		}
		catch (ArgumentException)
		{
			Log.Debug("'{0}' is not a member of the NativeAdSize enumeration.", typeString);
		}

		return convertedSize;
	}

	public static NativeAdSize Convert(int typeInt)
	{
		return Convert(typeInt.ToString());
	}
}
