/*
 * Declares the shared vocabulary of the game-service client as enums, listener and client
 * interfaces and a delegate, with no implementation. ISavedGameClient calls take a DataSource and
 * either a ConflictResolutionStrategy or a ConflictCallback, then report a SavedGameRequestStatus
 * with ISavedGameMetadata. For manual resolution, the callback receives an IConflictResolver whose
 * ChooseMetadata picks between the original and unmerged versions. IVideoClient expects
 * IsCaptureSupported to be called first, and it reports overlay changes as
 * VideoCaptureOverlayState to a registered CaptureOverlayStateListener. Across these enums,
 * success is 0 or 1 and failures take other values.
 */
namespace GooglePlayGames.BasicApi{
/// <summary>
/// The source to read data from.
/// </summary>
public enum DataSource   {
    ///<summary>Serve from cache if available. Otherwise fetch from network and cache.</summary>
    ReadCacheOrNetwork = 0,
    ///<summary>Force fetch from network.</summary>
    ReadNetworkOnly = 1,
}
/// <summary>
/// Gravity values used for positioning.
/// </summary>
public enum Gravity   {
    /// <summary>
    /// From top. 
    /// </summary>
    TOP = 48,

    /// <summary>
    /// From Bottom.
    /// </summary>
    BOTTOM = 80,

    /// <summary>
    /// From left.
    /// </summary>
    LEFT = 3,

    /// <summary>
    /// From right.
    /// </summary>
    RIGHT = 5,

    /// <summary>
    /// Center horizontal.
    /// </summary>
    CENTER_HORIZONTAL = 1,
}

/// <summary>
/// Enumeration of leaderboard categories.
/// </summary>
public enum LeaderboardCollection   {
    /// <summary>
    /// Indicates a public leaderboard (unrestricted).
    /// </summary>
    Public = 1,

    /// <summary>
    /// Indicates a social leaderboard (scores from players that are in the
    /// signed-in player's circles).
    /// </summary>
    Social = 2
}

/// <summary>
/// Enumeration of leaderboard start points.
/// </summary>
public enum LeaderboardStart   {
    /// <summary>
    /// The leaderboard should start from the top.
    /// </summary>
    TopScores = 1,

    /// <summary>
    /// The leaderboard should start from the player's score.
    /// </summary>
    PlayerCentered = 2
}

/// <summary>
/// Enumeration of different time spans for leaderboard queries.
/// </summary>
public enum LeaderboardTimeSpan   {
    /// <summary>
    /// Time span consisting of a day.
    /// </summary>
    Daily = 1,

    /// <summary>
    /// Time span consisting of a week.
    /// </summary>
    Weekly = 2,

    /// <summary>
    /// Time span consisting of all time.
    /// </summary>
    AllTime = 3
}

/// <summary>
/// The settings set for video capture.
/// </summary>
public enum VideoCaptureMode   {
    /// <summary>
    /// Invalid video capture value.
    /// <para>
    /// Used in <see cref="GooglePlayGames.BasicApi.Video.VideoCaptureState"/>.
    /// </para>
    /// </summary>
    Unknown = -1,

    /// <summary>
    /// Video capture mode is file-saving only.
    /// <para>
    /// Used in <see cref="GooglePlayGames.BasicApi.Video.VideoCaptureState"/> and
    /// <see cref="GooglePlayGames.BasicApi.Video.IVideoClient.IsCaptureAvailable"/>.
    /// </para>
    /// </summary>
    File = 0,
    /// <summary>
    /// Video capture mode is real-time streaming.
    /// <para>
    /// Used in <see cref="GooglePlayGames.BasicApi.Video.VideoCaptureState"/> and
    /// <see cref="GooglePlayGames.BasicApi.Video.IVideoClient.IsCaptureAvailable"/>.
    /// </para>
    /// </summary>
    Stream = 1,
}

/// <summary>
/// The overlay state for in-app capture controls and other player notifications.
/// </summary>
public enum VideoCaptureOverlayState   {
    /// <summary>
    /// Represents the Unknown, unset or invalid value.
    /// </summary>
    Unknown = -1,
    /// <summary>
    /// Overlay will be shown.
    /// <para>
    /// Used in <see cref="GooglePlayGames.BasicApi.Video.IVideoClient.ShowCaptureOverlay()"/>.
    /// </para>
    /// </summary>
    Shown = 1,
    /// <summary>
    /// Capture started.
    /// </summary>
    Started = 2,
    /// <summary>
    /// Capture stopped.
    /// </summary>
    Stopped = 3,
    /// <summary>
    /// Capture overlay dismissed.
    /// </summary>
    Dismissed = 4,
}
/// <summary>
/// Video quality level.
/// </summary>
public enum VideoQualityLevel  {
    /// <summary>
    /// Invalid quality value.
    /// <para>
    /// Used in <see cref="GooglePlayGames.BasicApi.Video.VideoCaptureState"/>.
    /// </para>
    /// </summary>
    Unknown = -1,
    /// <summary>
    /// Standard definition.
    /// <para>
    /// Used in <see cref="GooglePlayGames.BasicApi.Video.VideoCaptureState"/>
    /// and <see cref="GooglePlayGames.BasicApi.Video.VideoCapabilities"/>.
    /// </para>
    /// </summary>
    SD = 0,
    /// <summary>
    /// High definition.
    /// <para>
    /// Used in <see cref="GooglePlayGames.BasicApi.Video.VideoCaptureState"/>
    /// and <see cref="GooglePlayGames.BasicApi.Video.VideoCapabilities"/>.
    /// </para>
    /// </summary>
    HD = 1,
    /// <summary>
    /// HD+.
    /// </summary>
    XHD = 2,
    /// <summary>
    /// 1080P+.
    /// <para>
    /// Used in <see cref="GooglePlayGames.BasicApi.Video.VideoCaptureState"/>
    /// and <see cref="GooglePlayGames.BasicApi.Video.VideoCapabilities"/>.
    /// </para>
    /// </summary>
    FullHD = 3
}
/// <summary>
/// Result of a call: success is above zero, failures below.
/// </summary>
public enum ResponseStatus   {
    Success = 1,
    InternalError = -1,
    NotAuthorized = -2,
    NotSupported = -3,
}
}
namespace GooglePlayGames.BasicApi.Nearby{
/// <summary>
/// Listener for discovery components.
/// </summary>
public interface IDiscoveryListener   {
    /// <summary>
    /// Called whenever an endpoint is found and its information is available.
    /// </summary>
    /// <param name='discoveredEndpoint'>Discovered endpoint details.</param>
    void OnEndpointFound(GooglePlayGames.BasicApi.Nearby.EndpointDetails discoveredEndpoint);

    /// <summary>
    /// Called whenever an endpoint is lost.
    /// </summary>
    /// <param name='lostEndpointId'>Lost endpoint id.</param>
    void OnEndpointLost(string lostEndpointId);
}
/// <summary>
/// Listener for inbound message components.
/// </summary>
public interface IMessageListener   {
    /// <summary>
    /// Called when a message is received.
    /// </summary>
    /// <param name='remoteEndpointId'>Remote endpoint id.</param>
    /// <param name='data'>Received byte array data.</param>
    /// <param name='isReliableMessage'>Value determining if the reliability mode
    /// for this communication should be reliable or not.</param>
    void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

    /// <summary>
    /// Utilize this method to react to the disconnection of a given remote endpoint.
    /// </summary>
    /// <param name='remoteEndpointId'>Remote endpoint id.</param>
    void OnRemoteEndpointDisconnected(string remoteEndpointId);
}

/// <summary>
/// Status codes used during initilization of Nearby components.
/// </summary>
public enum InitializationStatus   {
    /// <summary>
    /// Successfully initialized NearbyConnection components.
    /// </summary>
    Success = 0,

    /// <summary>
    /// Notifies that the current application version is not supported for use
    /// with the Nearby Connections API.
    /// </summary>
    VersionUpdateRequired = 1,

    /// <summary>
    /// Something wrong happened while accessing the Nearby Connections API.
    /// </summary>
    InternalError = 2,
}
/// <summary>
/// Details of a discovered endpoint.
/// </summary>
public struct EndpointDetails   {
}
}
namespace GooglePlayGames.BasicApi.Quests{

/// <summary>
/// Represents the state of a milestone.
/// </summary>
public enum MilestoneState   {
    /// <summary>
    /// The milestone has not been started.
    /// </summary>
    NotStarted = 1,

    /// <summary>
    /// The milestone has not been completed.
    /// </summary>
    NotCompleted = 2,

    /// <summary>
    /// The milestone has been completed but it has not been claimed.
    /// </summary>
    CompletedNotClaimed = 3,

    /// <summary>
    /// The milestone has been claimed by the player.
    /// </summary>
    Claimed = 4
}
/// <summary>
/// Status codes for accepting a quest.
/// </summary>
public enum QuestAcceptStatus   {
    /// <summary>
    /// The quest was successfully accepted
    /// </summary>
    Success = 0,

    /// <summary>
    /// There was an error in the data supplied. No quest was accepted.
    /// </summary>
    BadInput = 1,

    /// <summary>
    /// An error happened while communicating with the Play Games service. No quest was accepted.
    /// </summary>
    InternalError = 2,

    /// <summary>
    /// The player is not authorized to accept the quest.
    /// </summary>
    NotAuthorized = 3,

    /// <summary>
    /// The attempt to accept the quest timed out. 
    /// </summary>
    Timeout = 4,

    /// <summary>
    /// The quest being accepted is no longer available. No quest was accepted.
    /// </summary>
    QuestNoLongerAvailable = 5,

    /// <summary>
    /// The quest being accepted has not started yet.
    /// </summary>
    QuestNotStarted = 6,
}
/// <summary>
/// Status codes for claiming a milestone.
/// </summary>
public enum QuestClaimMilestoneStatus   {
    /// <summary>
    /// The milestone was successfully claimed.
    /// </summary>
    Success = 0,

    /// <summary>
    /// There was an error in the data supplied.
    /// </summary>
    BadInput = 1,

    /// <summary>
    /// An error happened while communicating with the Play Games service. No point was consumed for claiming the
    /// milestone.
    /// </summary>
    InternalError = 2,

    /// <summary>
    /// Th euser is not signed in or the tokens are invalid. User  needs to sign in before claiming a milestone.
    /// No point was consumed for claiming the milestone.
    /// </summary>
    NotAuthorized = 3,

    /// <summary>
    /// The attempt to claim the milestone timed out. 
    /// </summary>
    Timeout = 4,

    /// <summary>
    /// The milestone had already been claimed for this player.
    /// </summary>
    MilestoneAlreadyClaimed = 5,

    /// <summary>
    /// An uknown error prevented claiming the milestone.
    /// </summary>
    MilestoneClaimFailed = 6,
}
/// <summary>
/// Represents the state of the associated quest.
/// </summary>
public enum QuestState  {

    /// <summary>
    /// The quest has not been launched yet.
    ///
    /// Players cannot accept a quest in this state.
    /// </summary>
    Upcoming = 1,

    /// <summary>
    /// The quest has been launched and may be accepted by a player.
    /// </summary>
    Open = 2,

    /// <summary>
    /// The quest has been accepted by the player.
    ///
    /// Milestones may be started or completed by the player.
    /// </summary>
    Accepted = 3,

    /// <summary>
    /// The quest is in the complete state.
    ///
    /// No more milestones may be achieved by the player.
    /// </summary>
    Completed = 4,

    /// <summary>
    /// The quest has expired without the player attempting to achieving  mile stone.
    ///
    /// No more milestones may be achieved by this player.
    /// </summary>
    Expired = 5,

    /// <summary>
    /// The player failed to complete the quest before the end date.
    ///
    /// No more milestones may be achieved by this player.
    /// </summary>
    Failed = 6
}
}
namespace GooglePlayGames.BasicApi.SavedGame{
/// <summary>
/// A conflict callback.
/// </summary>
public delegate void ConflictCallback(GooglePlayGames.BasicApi.SavedGame.IConflictResolver resolver, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata original, byte[] originalData, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata unmerged, byte[] unmergedData);

/// <summary>
/// The conflict resolution strategy to use in the case of a conflict.
/// </summary>
public enum ConflictResolutionStrategy   {
    /// <summary>
    /// Specifies to use the data with the longest playing time.
    /// </summary>
    UseLongestPlaytime = 0,

    /// <summary>
    /// Specifies to use the original data.
    /// </summary>
    UseOriginal = 1,

    /// <summary>
    /// Specifies to use the unmerged data.
    /// </summary>
    UseUnmerged = 2
}
// Conflict resolver interface.
/// <summary>
/// Conflict resolver for writes where the metadata was modified by another source.
/// </summary>
public interface IConflictResolver  {

    /// <summary>
    /// Chooses the metadata.
    /// </summary>
    /// <param name="chosenMetadata">Chosen metadata.</param>
    void ChooseMetadata(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata chosenMetadata);
}

/// <summary>
/// Client for saved games.
/// </summary>
public interface ISavedGameClient   {
    /// <summary>
    /// Open the specified save game with the specified filename and conflict resolution strategy.
    /// </summary>
    /// <param name="filename">Filename.</param>
    /// <param name="source">Source.</param>
    /// <param name="resolutionStrategy">Resolution strategy.</param>
    /// <param name="callback">Callback.</param>
    void OpenWithAutomaticConflictResolution(string filename, GooglePlayGames.BasicApi.DataSource source, GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy resolutionStrategy, System.Action<GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata> callback);

    /// <summary>
    /// Open the specified save game with the specified filename whilst resolving conflicts with the specified callback.
    /// </summary>
    /// <param name="filename">Filename.</param>
    /// <param name="source">Source.</param>
    /// <param name="prefetchDataOnConflict">If set to <c>true</c> prefetch data on conflict.</param>
    /// <param name="conflictCallback">Conflict callback.</param>
    /// <param name="completedCallback">Completed callback. This must not be null.</param>
   void OpenWithManualConflictResolution(string filename, GooglePlayGames.BasicApi.DataSource source, bool prefetchDataOnConflict,
                                         GooglePlayGames.BasicApi.SavedGame.ConflictCallback conflictCallback,
                                         System.Action<GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata>
                                              completedCallback);

    /// <summary>
    /// Reads the bytes from a game save.
    /// </summary>
    /// <param name="metadata">Metadata.</param>
    /// <param name="completedCallback">Completed callback.</param>
    void ReadBinaryData(GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata metadata, System.Action<GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus, byte[]> completedCallback);

    /// <summary>
    /// Shows the Saved Game selection UI. With the specified title, maximum number of displayed saved games and
    /// whether or not to show create and delete UI buttons. On completion the callback gets the selected game
    /// metadata (or null) and return status.
    /// </summary>
    /// <param name="uiTitle">User Interface title.</param>
    /// <param name="maxDisplayedSavedGames">Max displayed saved games.</param>
    /// <param name="showCreateSaveUI">If set to <c>true</c> show create UI button.</param>
    /// <param name="showDeleteSaveUI">If set to <c>true</c> show delete UI button.</param>
    /// <param name="callback">Completed callback. This may not be null.</param>
    void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, System.Action<GooglePlayGames.BasicApi.SavedGame.SelectUIStatus, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata>
        callback);

    /// <summary>
    /// Commits the update to the saved game metadata, data (or cover image), and persists the current state without needing to wait for conflict resolution.
    /// On completion the callback gets metadata from the written file and the result status.
    /// <para>
    /// Notes: When uploading cover pictures, make sure the image stays within the following limits,
    ///  the aspect ratio of image is no wider than 16:9,  height must be between 32px and 512px; 
    ///  width must be between 32px and 800px;  the size of the cover image is no more than 800KB.
    /// It is recommended to use scaled and compressed PNG images.
    /// </para>
    /// </summary>
    /// <param name="metadata">Metadata to update.</param>
    /// <param name="updateForMetadata">Specifies the update to the metadata fields using a builder.</param>
    /// <param name="updatedBinaryData">Updated binary data.</param>
    /// <param name="callback">Completed callback with the result and the newly updated metadata. This may not be
    /// null.</param>
    void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, System.Action<GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata> callback);

    /// <summary>
    /// Fetchs all saved games for the currently logged in user. This will call back with the result and all SavedGames. 
    /// The fetch can either be from local cache or if the device is online, over the network.
    /// </summary>
    /// <param name="source">Specifies local or remote data source.</param>
    /// <param name="callback">Completion callback with the result and the fetched game data or null if the fetch failed. 
    /// This may not be null.</param>
    void FetchAllSavedGames(DataSource source, System.Action<SavedGameRequestStatus, System.Collections.Generic.List<ISavedGameMetadata>> callback);

    /// <summary>
    /// Removes your saved game data and metadata.
    /// </summary>
    /// <param name="metadata">Metadata for data to delete.</param>
    void Delete(ISavedGameMetadata metadata);
}
/// <summary>
/// Saved game metadata that arises from an open operation.
/// </summary>
public interface ISavedGameMetadata  {

    /// <summary>
    /// Gets a value indicating whether this <see cref="ISavedGameMetadata"/> is open.
    /// </summary>
    /// <value><c>true</c> if is open; otherwise, <c>false</c>.</value>
    bool IsOpen { get; }

    /// <summary>
    /// Gets the filename of the saved game.
    /// </summary>
    /// <value>The filename.</value>
    string Filename { get; }

    /// <summary>
    /// Gets the description of the saved game.
    /// </summary>
    /// <value>The description.</value>
    string Description { get; }

    /// <summary>
    /// Gets the URL of the cover image.
    /// </summary>
    /// <value>The URL of the cover image.</value>
    string CoverImageURL { get; }

    /// <summary>
    /// Gets the total time played.
    /// </summary>
    /// <value>The total time played.</value>
    System.TimeSpan TotalTimePlayed { get; }

    /// <summary>
    /// Gets the last modified timestamp.
    /// </summary>
    /// <value>The last modified timestamp.</value>
    System.DateTime LastModifiedTimestamp { get; }
}
/// <summary>
/// A saved game request status.
/// </summary>
public enum SavedGameRequestStatus   {
    /// <summary>
    /// A success indicator.
    /// </summary>
    Success = 1,

    /// <summary>
    /// A timeout indicator.
    /// </summary>
    TimeoutError = -1,

    /// <summary>
    /// An internal error indicator.
    /// </summary>
    InternalError = -2,

    /// <summary>
    /// An authentication error indicator.
    /// </summary>
    AuthenticationError = -3,

    /// <summary>
    /// A bad input error indicator.
    /// </summary>
    BadInputError = -4,
}
/// <summary>
/// Select UI status.
/// </summary>
public enum SelectUIStatus {
    /// <summary>
    /// A saved game selected indicator. Indicates that the UI call completed with a saved game chosen.
    /// </summary>
    SavedGameSelected = 1,

    /// <summary>
    /// A user closed UI indicator. Indicates that the UI was closed by the user/platform.
    /// </summary>
    UserClosedUI = 2,

    /// <summary>
    /// An internal error indicator while waiting for the UI result to return.
    /// </summary>
    InternalError = -1,

    /// <summary>
    /// A timeout error indicator while waiting for the UI result to return.
    /// </summary>
    TimeoutError = -2,

    /// <summary>
    /// An authentication error indicator while waiting for the UI result to return.
    /// </summary>
    AuthenticationError = -3,

    /// <summary>
    /// An invalid input error indicator while waiting for the UI result to return.
    /// </summary>
    BadInputError = -4,
}
/// <summary>
/// A change to a saved game's metadata, committed with its data.
/// </summary>
public struct SavedGameMetadataUpdate   {
}
}
namespace GooglePlayGames.BasicApi.Events{
/// <summary>
/// Like most enums here it is numbered from 1, so default(EventVisibility), which is 0, names no
/// member.
/// </summary>
public enum EventVisibility   {
  Hidden = 1,
  Revealed = 2,
}
}
namespace GooglePlayGames.BasicApi.Video{
/// <summary>
/// An overlay state listener that implementors can use to react to state
/// changes in the Capture Overlay.
/// </summary>
public interface CaptureOverlayStateListener   {
    /// <summary>
    ///  Called whenever the state of the capture overlay changes.
    /// </summary>
    /// <param name="overlayState">The new overlay state. Will never be null.</param>
    void OnCaptureOverlayStateChanged(GooglePlayGames.BasicApi.VideoCaptureOverlayState overlayState);
}
/// <summary>
/// API for YouTube Gaming APIs.
/// </summary>
public interface IVideoClient   {

    /// <summary>
    /// Gets the recording capabilities supported by this device. If recording is not supported at all,
    /// the callback will return a <see cref="GooglePlayGames.BasicApi.Video.ResponseStatus.NotSupported"/> status code.
    /// This method may only be called if <see cref="IsCaptureSupported()"/> returned true.
    /// <para>
    /// Reasons the platform may return NotAuthorized:
    /// 
    /// <para>
    /// On Android, you are not authorized because you have not linked your API project in the Google Play 
    /// Games developer console. See https://developers.google.com/youtube/android/player/register for more information.
    /// </para>
    /// </para>
    /// 
    /// </summary>
    /// <param name="callback">
    /// Callback receiving the result of this call and the capabilities. This may not  be null.
    /// </param>
    void GetCaptureCapabilities(System.Action<ResponseStatus, VideoCapabilities> callback);

    /// <summary>
    /// Shows the capture overlay.
    /// </summary>
    /// <remarks>This is a UI call and will return immediately. The state listener
    /// is the callback mechanism for this call.
    /// Reasons the platform may result in a NoClients state:
    /// <para>
    /// On Android, your client may be having issues connecting to our backend client. Ensure that you
    /// have linked your API project on the Google Play Games developer console. See
    /// https://developers.google.com/youtube/android/player/register for more information.
    /// </para></remarks>
    void ShowCaptureOverlay();

    /// <summary>
    /// Gets the state of this device's video capture. This can be used to retrieve information about
    /// whether video is currently being captured, what the capture modes and quality levels are, and
    /// more. This call may only be made if the capture is available.
    /// <para>
    /// Reasons the platform may return NotAuthorized:
    /// 
    /// <para>
    /// On Android, you are not authorized because you have not linked your API project in the Google Play 
    /// Games developer console. See https://developers.google.com/youtube/android/player/register for more information.
    /// </para>
    /// </para>
    /// 
    /// </summary>
    /// <param name="callback">
    /// Callback containing the result of the call and the resulting state object. This may not be null.
    ///  </param>
    void GetCaptureState(System.Action<ResponseStatus, VideoCaptureState> callback);

    /// <summary>
    /// Determines whether this instance is capture available.
    /// </summary>
    /// <param name="captureMode">Capture mode.</param>
    /// <param name="callback">Callback which receives the result of the call as well as
    ///  whether capture is available. This may not be  null.</param>
    void IsCaptureAvailable(VideoCaptureMode captureMode, System.Action<ResponseStatus, bool> callback);

    /// <summary>
    /// Determines whether this instance is capture supported on this device. This method should be called before any other call.
    /// </summary>
    /// <returns><c>true</c> if this instance is capture supported; otherwise, <c>false</c>.</returns>
    bool IsCaptureSupported();

    /// <summary>
    /// Registers the capture overlay state changed listener.
    /// </summary>
    /// <remarks>
    /// The capture overlay is a program-spawned activity and can  change the state of
    /// the game, depending on what state they were in to start. Generally, this state
    /// change will result in a pause which can  be handled by resuming capture. The
    /// listener is registered when programmatically opening the overlay and there
    /// is no need to ever register the listener back (registration is semi-persistent
    /// and will survive across restarting of the app).
    /// </remarks>
    /// <param name="listener">Listener to receive notifications. May not be null.</param>
    void RegisterCaptureOverlayStateChangedListener(CaptureOverlayStateListener listener);

    /// <summary>
    /// Unregisters the capture overlay state changed listener.
    /// </summary>
    /// <remarks>
    /// Use this method when the capture overlay has been locked and
    /// the game has been resumed. Failure to unregister the element
    /// will effectively memory-leak the program.
    /// </remarks>
    void UnregisterCaptureOverlayStateChangedListener();
}
/// <summary>
/// The capture modes and quality levels this device supports.
/// </summary>
public class VideoCapabilities   {
}
/// <summary>
/// The state of this device's video capture.
/// </summary>
public class VideoCaptureState   {
}
}
