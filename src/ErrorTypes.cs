/*
 * Maps each server error type to a player-facing code and message. FRErrors is looked up by the
 * PCubed error type and holds an FRError for three cases; a type not listed has no entry.
 */
using System.Collections.Generic;
using MelriLor.PCubed;

/// <summary>
/// The code and the message shown to the player for each server error.
/// </summary>
public static class ErrorTypes
{
    public static Dictionary<PCubedErrorType, FRError> FRErrors = new Dictionary<PCubedErrorType, FRError>
    {
        { PCubedErrorType.InvalidRewardData, new FRError("FR-101", "Your reward could not be claimed. Please try again later.") },
        { PCubedErrorType.StoreOffline, new FRError("FR-201", "The store is unavailable. Please try again later.") },
        { PCubedErrorType.PurchaseFailure, new FRError("FR-202", "Your purchase could not be verified.") },
    };

    public class FRError
    {
        public string ErrorCode;
        public string MessageToUser;

        public FRError(string errorCode, string messageToUser)
        {
            ErrorCode = errorCode;
            MessageToUser = messageToUser;
        }
    }
}
