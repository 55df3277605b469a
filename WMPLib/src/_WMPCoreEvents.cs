/*
 * Declares the managed view of the player's core event dispatch interface and the two enums that
 * its playlist and string-collection events carry. The interface is InterfaceIsIDispatch, so the
 * player calls these methods through IDispatch::Invoke by DispId. Each DispId, not the method's
 * name or position, therefore decides which method a call reaches. _WMPCoreEvents_SinkHelper
 * implements this interface to receive the calls. The hidden and dispatchable type library flags
 * mark it as an event interface and not one for direct calls.
 */
namespace WMPLib
{
    using System.Runtime.InteropServices;

    // The player's core events (a dispatch interface); its IID is the id Init passes to FindConnectionPoint.
    [ComImport, Guid("D84CCA96-CCE2-11D2-9ECC-0000F8085981")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _WMPCoreEvents
    {
        /// <summary>
        /// Each DispId must match the number the player sends. A call with a DispId that no member
        /// declares finds no method to run.
        /// </summary>
        [DispId(5001)] void OpenStateChange(int NewState);
        [DispId(5002)] void StatusChange();
        [DispId(5101)] void PlayStateChange(int NewState);
        [DispId(5102)] void AudioLanguageChange(int LangID);
        [DispId(5201)] void EndOfStream(int Result);
        [DispId(5202)] void PositionChange(double oldPosition, double newPosition);
        [DispId(5203)] void MarkerHit(int MarkerNum);
        [DispId(5204)] void DurationUnitChange(int NewDurationUnit);
        [DispId(5301)] void ScriptCommand(string scType, string Param);
        [DispId(5401)] void Disconnect(int Result);
        [DispId(5402)] void Buffering(bool Start);
        [DispId(5403)] void NewStream();
        [DispId(5501)] void Error();
        [DispId(5601)] void Warning(int WarningType, int Param, string Description);
        [DispId(5701)] void CdromMediaChange(int CdromNum);
        /// <summary>
        /// Marshaled as IDispatch, so the handler receives a COM object typed as object and must
        /// cast it to whatever interface it needs.
        /// </summary>
        [DispId(5801)] void PlaylistChange([In, MarshalAs(UnmanagedType.IDispatch)] object Playlist, WMPPlaylistChangeEventType change);
        [DispId(5802)] void MediaChange([In, MarshalAs(UnmanagedType.IDispatch)] object Item);
        [DispId(5803)] void CurrentMediaItemAvailable(string bstrItemName);
        [DispId(5804)] void CurrentPlaylistChange(WMPPlaylistChangeEventType change);
        [DispId(5805)] void CurrentPlaylistItemAvailable(string bstrItemName);
        [DispId(5806)] void CurrentItemChange([In, MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
        [DispId(5807)] void MediaCollectionChange();
        [DispId(5808)] void MediaCollectionAttributeStringAdded(string bstrAttribName, string bstrAttribVal);
        [DispId(5809)] void MediaCollectionAttributeStringRemoved(string bstrAttribName, string bstrAttribVal);
        [DispId(5810)] void PlaylistCollectionChange();
        [DispId(5811)] void PlaylistCollectionPlaylistAdded(string bstrPlaylistName);
        [DispId(5812)] void PlaylistCollectionPlaylistRemoved(string bstrPlaylistName);
        /// <summary>
        /// The numbering jumps from 5812 to 5818. DispIds need not be contiguous, only correct.
        /// </summary>
        [DispId(5818)] void PlaylistCollectionPlaylistSetAsDeleted(string bstrPlaylistName, bool varfIsDeleted);
        [DispId(5819)] void ModeChange(string ModeName, bool NewValue);
        [DispId(5820)] void MediaCollectionAttributeStringChanged(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal);
        [DispId(5821)] void MediaError([In, MarshalAs(UnmanagedType.IDispatch)] object pMediaObject);
        [DispId(5822)] void DomainChange(string strDomain);
        [DispId(5823)] void OpenPlaylistSwitch([In, MarshalAs(UnmanagedType.IDispatch)] object pItem);
        [DispId(5824)] void StringCollectionChange([In, MarshalAs(UnmanagedType.IDispatch)] object pdispStringCollection, WMPStringCollectionChangeEventType change, int lCollectionIndex);
        [DispId(5825)] void MediaCollectionMediaAdded([In, MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
        [DispId(5826)] void MediaCollectionMediaRemoved([In, MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
    }

    /// <summary>
    /// Values cross COM as plain integers, so each member must keep the number shown for the
    /// player's values to map onto the right name.
    /// </summary>
    public enum WMPPlaylistChangeEventType
    {
        wmplcUnknown = 0,
        wmplcClear = 1,
        wmplcInfoChange = 2,
        wmplcMove = 3,
        wmplcDelete = 4,
        wmplcInsert = 5,
        wmplcAppend = 6,
        wmplcPrivate = 7,
        wmplcNameChange = 8,
        wmplcMorph = 9,
        wmplcSort = 10,
        wmplcLast = 11,
    }

    public enum WMPStringCollectionChangeEventType
    {
        wmpsccetUnknown = 0,
        wmpsccetInsert = 1,
        wmpsccetChange = 2,
        wmpsccetDelete = 3,
        wmpsccetClear = 4,
        wmpsccetBeginUpdates = 5,
        wmpsccetEndUpdates = 6,
    }
}
