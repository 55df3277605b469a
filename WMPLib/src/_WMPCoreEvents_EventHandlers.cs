/*
 * Declares the delegate types that _WMPCoreEvents_SinkHelper stores and calls. Each type has the
 * signature of one event, so a handler receives exactly the arguments the player sent. COM objects
 * arrive typed as object, and the change kinds use the two enums declared with the interface.
 */
namespace WMPLib
{
    // One handler type per event, matching the 36 methods of _WMPCoreEvents.
    public delegate void _WMPCoreEvents_OpenStateChangeEventHandler(int NewState);
    /// <summary>
    /// Events with no arguments still need their own delegate type, because each sink field is
    /// typed by its event.
    /// </summary>
    public delegate void _WMPCoreEvents_StatusChangeEventHandler();
    /// <summary>
    /// Each parameter list must stay identical to its interface method. The sink forwards its
    /// arguments unchanged and would stop compiling if the two differed.
    /// </summary>
    public delegate void _WMPCoreEvents_PlayStateChangeEventHandler(int NewState);
    public delegate void _WMPCoreEvents_AudioLanguageChangeEventHandler(int LangID);
    public delegate void _WMPCoreEvents_EndOfStreamEventHandler(int Result);
    /// <summary>
    /// A handler gets the position both before and after the change, as two doubles.
    /// </summary>
    public delegate void _WMPCoreEvents_PositionChangeEventHandler(double oldPosition, double newPosition);
    public delegate void _WMPCoreEvents_MarkerHitEventHandler(int MarkerNum);
    public delegate void _WMPCoreEvents_DurationUnitChangeEventHandler(int NewDurationUnit);
    public delegate void _WMPCoreEvents_ScriptCommandEventHandler(string scType, string Param);
    public delegate void _WMPCoreEvents_DisconnectEventHandler(int Result);
    public delegate void _WMPCoreEvents_BufferingEventHandler(bool Start);
    public delegate void _WMPCoreEvents_NewStreamEventHandler();
    public delegate void _WMPCoreEvents_ErrorEventHandler();
    public delegate void _WMPCoreEvents_WarningEventHandler(int WarningType, int Param, string Description);
    public delegate void _WMPCoreEvents_CdromMediaChangeEventHandler(int CdromNum);
    /// <summary>
    /// Playlist is the raw COM object from the player, and change tells what kind of change was
    /// made to it.
    /// </summary>
    public delegate void _WMPCoreEvents_PlaylistChangeEventHandler(object Playlist, WMPPlaylistChangeEventType change);
    public delegate void _WMPCoreEvents_MediaChangeEventHandler(object Item);
    public delegate void _WMPCoreEvents_CurrentMediaItemAvailableEventHandler(string bstrItemName);
    public delegate void _WMPCoreEvents_CurrentPlaylistChangeEventHandler(WMPPlaylistChangeEventType change);
    public delegate void _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler(string bstrItemName);
    public delegate void _WMPCoreEvents_CurrentItemChangeEventHandler(object pdispMedia);
    public delegate void _WMPCoreEvents_MediaCollectionChangeEventHandler();
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler(string bstrAttribName, string bstrAttribVal);
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler(string bstrAttribName, string bstrAttribVal);
    public delegate void _WMPCoreEvents_PlaylistCollectionChangeEventHandler();
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler(string bstrPlaylistName);
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler(string bstrPlaylistName);
    public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler(string bstrPlaylistName, bool varfIsDeleted);
    public delegate void _WMPCoreEvents_ModeChangeEventHandler(string ModeName, bool NewValue);
    /// <summary>
    /// Both the old and the new value are passed, so a handler need not remember the old one
    /// itself.
    /// </summary>
    public delegate void _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal);
    public delegate void _WMPCoreEvents_MediaErrorEventHandler(object pMediaObject);
    public delegate void _WMPCoreEvents_DomainChangeEventHandler(string strDomain);
    public delegate void _WMPCoreEvents_OpenPlaylistSwitchEventHandler(object pItem);
    /// <summary>
    /// All three values are passed through unchanged from the player, including lCollectionIndex.
    /// </summary>
    public delegate void _WMPCoreEvents_StringCollectionChangeEventHandler(object pdispStringCollection, WMPStringCollectionChangeEventType change, int lCollectionIndex);
    public delegate void _WMPCoreEvents_MediaCollectionMediaAddedEventHandler(object pdispMedia);
    public delegate void _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler(object pdispMedia);
}
