/*
 * Holds one reward as a RewardType plus an optional string and integer payload. Each constructor
 * sets Type and only the payload it is given, so the other fields stay null or 0.
 */
using System;

public class GameReward : IComparable
{
	public RewardType Type { get; private set; }

	public string DataString { get; private set; }
	public int DataInt { get; private set; }

	public GameReward(RewardType type)
	{
		Type = type;
	}

	public GameReward(RewardType type, int data)
	{
		Type = type;
		DataInt = data;
	}

	public GameReward(RewardType type, string dataString)
	{
		Type = type;
		DataString = dataString;
	}

	public GameReward(RewardType type, string dataString, int dataInt)
	{
		Type = type;
		DataString = dataString;
		DataInt = dataInt;
	}


	/// <summary>
	/// Orders rewards by Type alone. The cast throws InvalidCastException for any object that is
	/// not a GameReward.
	/// </summary>
	int IComparable.CompareTo(object otherObject)
	{
		GameReward otherReward = (GameReward)otherObject;
		return Type.CompareTo( otherReward.Type );
    }

    public override string ToString()
    {
        return string.Format("GameReward - Type:{0}, DataString:{1}, DataInt:{2}",Type.ToString(),DataString,DataInt);
    }
}
