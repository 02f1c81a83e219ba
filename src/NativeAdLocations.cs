/*
 * Turns a name or number into a NativeAdLocation, falling back to None when it matches no member.
 */
using UnityEngine;

public class NativeAdLocations
{
    public static NativeAdLocation Convert(string typeString)
    {
        NativeAdLocation result = NativeAdLocation.None;
        try
        {
            // Matching ignores case. A numeric string parses even when no member has that value,
            // and IsDefined then rejects it.
            object parsed = System.Enum.Parse(typeof(NativeAdLocation), typeString, true);
            if (System.Enum.IsDefined(typeof(NativeAdLocation), parsed))
            {
                result = (NativeAdLocation)parsed;
            }
            else
            {
                MelriLor.Core.Log.Debug("{0} is not an underlying value of the NativeAdLocation enumeration.", typeString);
            }
        }
        catch (System.ArgumentException)
        {
            // Unknown or empty names land here. A null string does too, since
            // ArgumentNullException derives from ArgumentException.
            MelriLor.Core.Log.Debug("'{0}' is not a member of the NativeAdLocation enumeration.", typeString);
        }

        return result;
    }

    public static NativeAdLocation Convert(int typeInt)
    {
        // Goes through the string overload, so the number takes the numeric-string path and an
        // undefined value gives None.
        return Convert(typeInt.ToString());
    }
}
