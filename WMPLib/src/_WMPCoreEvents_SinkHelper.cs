/*
 * Receives core events from the player and forwards each one to a stored delegate. The class
 * generates no class interface, so COM sees only the event interface it implements. Each delegate
 * field starts as null and is set by whatever code wires up handlers. A method whose delegate is
 * null returns without doing anything, so the player may raise any event whether or not a handler
 * exists. m_dwCookie is only stored here; nothing in this class reads it.
 */
namespace WMPLib
{
    using System.Runtime.InteropServices;

    // The sink given to Advise, one per connection; each method calls its delegate when it is set.
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    internal sealed class _WMPCoreEvents_SinkHelper : _WMPCoreEvents
    {
        /// <summary>
        /// Set from outside. In the connection-point protocol, the cookie that Advise returns is
        /// the one Unadvise needs to detach this sink.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Each field holds a single delegate value, which may itself combine several handlers.
        /// Assigning to the field replaces the value, while += adds a handler to it.
        /// </summary>
        public _WMPCoreEvents_OpenStateChangeEventHandler m_OpenStateChangeDelegate;
        /// <summary>
        /// Each field is named m_, then the event name, then Delegate, matching the method that
        /// reads it.
        /// </summary>
        public _WMPCoreEvents_StatusChangeEventHandler m_StatusChangeDelegate;
        public _WMPCoreEvents_PlayStateChangeEventHandler m_PlayStateChangeDelegate;
        public _WMPCoreEvents_AudioLanguageChangeEventHandler m_AudioLanguageChangeDelegate;
        public _WMPCoreEvents_EndOfStreamEventHandler m_EndOfStreamDelegate;
        public _WMPCoreEvents_PositionChangeEventHandler m_PositionChangeDelegate;
        public _WMPCoreEvents_MarkerHitEventHandler m_MarkerHitDelegate;
        public _WMPCoreEvents_DurationUnitChangeEventHandler m_DurationUnitChangeDelegate;
        public _WMPCoreEvents_ScriptCommandEventHandler m_ScriptCommandDelegate;
        public _WMPCoreEvents_DisconnectEventHandler m_DisconnectDelegate;
        public _WMPCoreEvents_BufferingEventHandler m_BufferingDelegate;
        public _WMPCoreEvents_NewStreamEventHandler m_NewStreamDelegate;
        public _WMPCoreEvents_ErrorEventHandler m_ErrorDelegate;
        public _WMPCoreEvents_WarningEventHandler m_WarningDelegate;
        public _WMPCoreEvents_CdromMediaChangeEventHandler m_CdromMediaChangeDelegate;
        public _WMPCoreEvents_PlaylistChangeEventHandler m_PlaylistChangeDelegate;
        public _WMPCoreEvents_MediaChangeEventHandler m_MediaChangeDelegate;
        public _WMPCoreEvents_CurrentMediaItemAvailableEventHandler m_CurrentMediaItemAvailableDelegate;
        public _WMPCoreEvents_CurrentPlaylistChangeEventHandler m_CurrentPlaylistChangeDelegate;
        public _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler m_CurrentPlaylistItemAvailableDelegate;
        public _WMPCoreEvents_CurrentItemChangeEventHandler m_CurrentItemChangeDelegate;
        public _WMPCoreEvents_MediaCollectionChangeEventHandler m_MediaCollectionChangeDelegate;
        public _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler m_MediaCollectionAttributeStringAddedDelegate;
        public _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler m_MediaCollectionAttributeStringRemovedDelegate;
        public _WMPCoreEvents_PlaylistCollectionChangeEventHandler m_PlaylistCollectionChangeDelegate;
        public _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler m_PlaylistCollectionPlaylistAddedDelegate;
        public _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler m_PlaylistCollectionPlaylistRemovedDelegate;
        public _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler m_PlaylistCollectionPlaylistSetAsDeletedDelegate;
        public _WMPCoreEvents_ModeChangeEventHandler m_ModeChangeDelegate;
        public _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler m_MediaCollectionAttributeStringChangedDelegate;
        public _WMPCoreEvents_MediaErrorEventHandler m_MediaErrorDelegate;
        public _WMPCoreEvents_DomainChangeEventHandler m_DomainChangeDelegate;
        public _WMPCoreEvents_OpenPlaylistSwitchEventHandler m_OpenPlaylistSwitchDelegate;
        public _WMPCoreEvents_StringCollectionChangeEventHandler m_StringCollectionChangeDelegate;
        public _WMPCoreEvents_MediaCollectionMediaAddedEventHandler m_MediaCollectionMediaAddedDelegate;
        /// <summary>
        /// Like the others, this delegate stays null until it is assigned, so
        /// MediaCollectionMediaRemoved does nothing by default.
        /// </summary>
        public _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler m_MediaCollectionMediaRemovedDelegate;

        /// <summary>
        /// The ?. operator reads the field once, so clearing the field between the null check and
        /// the call cannot cause a NullReferenceException.
        /// </summary>
        public void OpenStateChange(int NewState) => m_OpenStateChangeDelegate?.Invoke(NewState);
        public void StatusChange() => m_StatusChangeDelegate?.Invoke();
        /// <summary>
        /// NewState is passed on as the raw int. No mapping to player states happens here.
        /// </summary>
        public void PlayStateChange(int NewState) => m_PlayStateChangeDelegate?.Invoke(NewState);
        public void AudioLanguageChange(int LangID) => m_AudioLanguageChangeDelegate?.Invoke(LangID);
        public void EndOfStream(int Result) => m_EndOfStreamDelegate?.Invoke(Result);
        /// <summary>
        /// Arguments reach the delegate in the order the player sent them. An exception thrown by a
        /// handler returns to the player as a failed HRESULT from its Invoke call.
        /// </summary>
        public void PositionChange(double oldPosition, double newPosition) => m_PositionChangeDelegate?.Invoke(oldPosition, newPosition);
        public void MarkerHit(int MarkerNum) => m_MarkerHitDelegate?.Invoke(MarkerNum);
        public void DurationUnitChange(int NewDurationUnit) => m_DurationUnitChangeDelegate?.Invoke(NewDurationUnit);
        public void ScriptCommand(string scType, string Param) => m_ScriptCommandDelegate?.Invoke(scType, Param);
        public void Disconnect(int Result) => m_DisconnectDelegate?.Invoke(Result);
        public void Buffering(bool Start) => m_BufferingDelegate?.Invoke(Start);
        public void NewStream() => m_NewStreamDelegate?.Invoke();
        /// <summary>
        /// Error carries no arguments, so a handler learns nothing from the call itself.
        /// </summary>
        public void Error() => m_ErrorDelegate?.Invoke();
        public void Warning(int WarningType, int Param, string Description) => m_WarningDelegate?.Invoke(WarningType, Param, Description);
        public void CdromMediaChange(int CdromNum) => m_CdromMediaChangeDelegate?.Invoke(CdromNum);
        /// <summary>
        /// Arguments typed object are forwarded exactly as received, with no casting and no release
        /// of the COM reference.
        /// </summary>
        public void PlaylistChange(object Playlist, WMPPlaylistChangeEventType change) => m_PlaylistChangeDelegate?.Invoke(Playlist, change);
        public void MediaChange(object Item) => m_MediaChangeDelegate?.Invoke(Item);
        public void CurrentMediaItemAvailable(string bstrItemName) => m_CurrentMediaItemAvailableDelegate?.Invoke(bstrItemName);
        /// <summary>
        /// Unlike PlaylistChange, this event carries only the kind of change and no playlist
        /// object.
        /// </summary>
        public void CurrentPlaylistChange(WMPPlaylistChangeEventType change) => m_CurrentPlaylistChangeDelegate?.Invoke(change);
        public void CurrentPlaylistItemAvailable(string bstrItemName) => m_CurrentPlaylistItemAvailableDelegate?.Invoke(bstrItemName);
        public void CurrentItemChange(object pdispMedia) => m_CurrentItemChangeDelegate?.Invoke(pdispMedia);
        public void MediaCollectionChange() => m_MediaCollectionChangeDelegate?.Invoke();
        public void MediaCollectionAttributeStringAdded(string bstrAttribName, string bstrAttribVal) => m_MediaCollectionAttributeStringAddedDelegate?.Invoke(bstrAttribName, bstrAttribVal);
        public void MediaCollectionAttributeStringRemoved(string bstrAttribName, string bstrAttribVal) => m_MediaCollectionAttributeStringRemovedDelegate?.Invoke(bstrAttribName, bstrAttribVal);
        public void PlaylistCollectionChange() => m_PlaylistCollectionChangeDelegate?.Invoke();
        /// <summary>
        /// String arguments are the player's BSTR converted to string, and a null BSTR arrives as
        /// null.
        /// </summary>
        public void PlaylistCollectionPlaylistAdded(string bstrPlaylistName) => m_PlaylistCollectionPlaylistAddedDelegate?.Invoke(bstrPlaylistName);
        public void PlaylistCollectionPlaylistRemoved(string bstrPlaylistName) => m_PlaylistCollectionPlaylistRemovedDelegate?.Invoke(bstrPlaylistName);
        public void PlaylistCollectionPlaylistSetAsDeleted(string bstrPlaylistName, bool varfIsDeleted) => m_PlaylistCollectionPlaylistSetAsDeletedDelegate?.Invoke(bstrPlaylistName, varfIsDeleted);
        public void ModeChange(string ModeName, bool NewValue) => m_ModeChangeDelegate?.Invoke(ModeName, NewValue);
        public void MediaCollectionAttributeStringChanged(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal) => m_MediaCollectionAttributeStringChangedDelegate?.Invoke(bstrAttribName, bstrOldAttribVal, bstrNewAttribVal);
        public void MediaError(object pMediaObject) => m_MediaErrorDelegate?.Invoke(pMediaObject);
        public void DomainChange(string strDomain) => m_DomainChangeDelegate?.Invoke(strDomain);
        public void OpenPlaylistSwitch(object pItem) => m_OpenPlaylistSwitchDelegate?.Invoke(pItem);
        /// <summary>
        /// Every value is passed through, including the enum the player sent as an integer.
        /// </summary>
        public void StringCollectionChange(object pdispStringCollection, WMPStringCollectionChangeEventType change, int lCollectionIndex) => m_StringCollectionChangeDelegate?.Invoke(pdispStringCollection, change, lCollectionIndex);
        public void MediaCollectionMediaAdded(object pdispMedia) => m_MediaCollectionMediaAddedDelegate?.Invoke(pdispMedia);
        /// <summary>
        /// The class has exactly one method per interface member. An event added to the interface
        /// needs a field and a method here as well, or this class will not compile.
        /// </summary>
        public void MediaCollectionMediaRemoved(object pdispMedia) => m_MediaCollectionMediaRemovedDelegate?.Invoke(pdispMedia);
    }
}
