/*
 * Defines the shared enums and delegate signatures that other VATSpy types use for snapshot
 * sections, ratings, refresh policy and event notification.
 */
namespace VATSpy
{
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly; Unknown is first, so it is the
    /// default value, 0.
    /// </summary>
    enum SnapshotFileSection
    {
        Unknown,
        General,
        VoiceServers,
        Clients,
        Prefiles,
        Servers
    }

    /// <summary>
    /// Explicit numbers fix each rating from OBS at 0 to ADM at 11, so an int in that range casts
    /// to exactly one Rating.
    /// </summary>
    public enum Rating { OBS = 0, S1 = 1, S2 = 2, S3 = 3, C1 = 4, C2 = 5, C3 = 6, I1 = 7, I2 = 8, I3 = 9, SUP = 10, ADM = 11 }
    public enum RefreshErrorAction { TryAnotherServer = 0, KeepExistingData = 1 }
    /// <summary>
    /// The first two members match RefreshErrorAction's names and values, and ShowOutdatedData adds
    /// 2.
    /// </summary>
    public enum RefreshStaleAction { TryAnotherServer = 0, KeepExistingData = 1, ShowOutdatedData = 2 }
    public delegate void ServerListFetchCompletedEventHandler(int serverCount);
    public delegate void ServerListFetchErrorEventHandler(string error);
    public delegate void ServerListFetchInitiatedEventHandler();
    public delegate void StaticDLGenCompletedEventHandler();
    public delegate void StaticDLGenInitiatedEventHandler();
    public delegate void TessellationCompletedEventHandler();
    public delegate void TessellationInitiatedEventHandler();
    public delegate void ViewQueueChangedEventHandler();
    public enum ViewQueuePosition { None, Start, Middle, End }
    public enum ZoomDirection { In, Out }
}
