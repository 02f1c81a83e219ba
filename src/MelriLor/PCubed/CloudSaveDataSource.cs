/*
 * Names where a copy of the save came from: the client, PCubed or the cloud.
 */
namespace MelriLor.PCubed
{
    public enum CloudSaveDataSource
    {
        Client,
        PCubed,
        Cloud,
    }
}
