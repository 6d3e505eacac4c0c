/*
 * Bridges native notifications to a managed grid form. Each callback gets a pointer to a handler
 * block whose pointer-sized slots hold GCHandle values, recovers the GridForm from one slot, and
 * then either calls a form method directly or hands a form delegate to Control.Invoke. The
 * connection-style events wrap the feature-source name in ConnectionEventArgs and pass (form,
 * args) to the delegate. The helpers at the end allocate, retarget, read and free the handle
 * stored in a slot. A slot must be allocated and given a GridForm target before any callback reads
 * it, and it must stay unfreed while callbacks can still arrive, because converting a zeroed slot
 * throws InvalidOperationException.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Gis.Map.DataGrid.UI;
using Autodesk.AutoCAD.DatabaseServices;

unsafe internal partial class Module1
{
    internal static unsafe void OnFeatureSourceOpening(DGEventHandler* handler, IGWS* gws, char* fsname)
    {
    }

    /// <summary>
    /// Wraps the connected feature-source name in ConnectionEventArgs and delivers it to the form's
    /// ConnectedDelegate on the thread that owns the form's window, not on the native calling
    /// thread.
    /// </summary>
    internal static unsafe void NotifyConnected(DGEventHandler* handler, IGWS* gws, char* fsname)
    {
        // new string(char*) copies the characters up to the first null terminator, so the args no
        // longer depend on the native buffer once this method returns; fsname must be
        // null-terminated UTF-16.
        var args = new Autodesk.Gis.Map.DataGrid.UI.ConnectionEventArgs(new string(fsname));
        // The array becomes the delegate's argument list in order, (sender, args); its length must
        // match the delegate's parameter count or Invoke throws.
        object[] parameters = new object[2];
        // The handler keeps GCHandle values pointer-sized; the fourth slot (3 * sizeof(nint))
        // holds the handle to the grid form.
        System.Runtime.InteropServices.GCHandle senderHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var sender = (Autodesk.Gis.Map.DataGrid.UI.GridForm)senderHandle.Target;
        parameters[0] = sender;
        parameters[1] = args;
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        // This is the same slot as 3 * sizeof(nint) above, so the control that marshals the
        // call is the grid form itself; the three handles here all resolve to one object.
        System.Runtime.InteropServices.GCHandle controlHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var control = (System.Windows.Forms.Control)controlHandle.Target;
        // Control.Invoke is synchronous: the native caller blocks until the delegate finishes on
        // the UI thread, and any exception the delegate throws propagates back out of this
        // callback. Invoke throws if the form's window handle has not been created yet.
        control.Invoke(form.ConnectedDelegate, parameters);
    }

    /// <summary>
    /// Follows the same steps as NotifyConnected, but the form receives the name through
    /// DisconnectedDelegate.
    /// </summary>
    internal static unsafe void NotifyDisconnected(DGEventHandler* handler, IGWS* gws, char* fsname)
    {
        var args = new Autodesk.Gis.Map.DataGrid.UI.ConnectionEventArgs(new string(fsname));
        object[] parameters = new object[2];
        System.Runtime.InteropServices.GCHandle senderHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var sender = (Autodesk.Gis.Map.DataGrid.UI.GridForm)senderHandle.Target;
        parameters[0] = sender;
        parameters[1] = args;
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        System.Runtime.InteropServices.GCHandle controlHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var control = (System.Windows.Forms.Control)controlHandle.Target;
        control.Invoke(form.DisconnectedDelegate, parameters);
    }

    /// <summary>
    /// Reads the fourth slot's target without a cast, so any target, including null, passes; only a
    /// zero or freed slot makes the GCHandle conversion throw InvalidOperationException.
    /// </summary>
    internal static unsafe void ValidateFormHandle(DGEventHandler* handler, IGWS* gws, char* fsname)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = formHandle.Target;
    }

    /// <summary>
    /// Calls the form directly on the notifying thread, without Invoke, and passes gws and fsname
    /// as raw native pointers rather than a copied string.
    /// </summary>
    internal static unsafe void OnLayerSourceRemoving(DGEventHandler* handler, IGWS* gws, char* fsname)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.LayerSourceToBeRemoved(gws, fsname);
    }

    /// <summary>
    /// Like ValidateFormHandle, the cast to GCHandle throws if the slot is zero, while the object
    /// it holds is not checked.
    /// </summary>
    internal static unsafe void ProbeFormHandle(DGEventHandler* handler, IGWS* gws, char* fsname)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = formHandle.Target;
    }

    internal static unsafe void OnFeatureSourceModifying(DGEventHandler* handler, IGWS* gws, char* fsname, _EGwsFSAttributes modification)
    {
    }

    /// <summary>
    /// bGoingOffline arrives as a single byte (UnmanagedType.U1) and is not put into the delegate's
    /// arguments; DisconnectingDelegate receives only the form and the name.
    /// </summary>
    internal static unsafe void NotifyDisconnecting(DGEventHandler* handler, IGWS* gws, char* fsname, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGoingOffline)
    {
        var args = new Autodesk.Gis.Map.DataGrid.UI.ConnectionEventArgs(new string(fsname));
        object[] parameters = new object[2];
        System.Runtime.InteropServices.GCHandle senderHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var sender = (Autodesk.Gis.Map.DataGrid.UI.GridForm)senderHandle.Target;
        parameters[0] = sender;
        parameters[1] = args;
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        System.Runtime.InteropServices.GCHandle controlHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var control = (System.Windows.Forms.Control)controlHandle.Target;
        control.Invoke(form.DisconnectingDelegate, parameters);
    }

    /// <summary>
    /// The form is told before a layer-source change, with the modification value passed unchanged;
    /// OnLayerSourceModified sends the matching after-change call with the same three arguments.
    /// </summary>
    internal static unsafe void OnLayerSourceModifying(DGEventHandler* handler, IGWS* gws, char* lsname, _EGwsLSAttributes modification)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.LayerSourceToBeModified(gws, lsname, modification);
    }

    internal static unsafe void OnLayerSourceModified(DGEventHandler* handler, IGWS* gws, char* lsname, _EGwsLSAttributes modification)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.LayerSourceModified(gws, lsname, modification);
    }

    /// <summary>
    /// The inserted feature's native pointer goes straight to the form on the notifying thread.
    /// </summary>
    internal static unsafe void OnFeatureInserted(DGEventHandler* handler, IGWSFeature* feat)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.FeatureInstanceInserted(feat);
    }

    internal static unsafe void OnFeatureUpdating(DGEventHandler* handler, IGWSFeature* featBefore)
    {
    }

    /// <summary>
    /// The form receives the feature in its state after the update.
    /// </summary>
    internal static unsafe void OnFeatureUpdated(DGEventHandler* handler, IGWSFeature* featAfter)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.FeatureInstanceUpdated(featAfter);
    }

    /// <summary>
    /// The form is told before deletion, so the feature pointer still refers to the feature that is
    /// about to be removed.
    /// </summary>
    internal static unsafe void OnFeatureDeleting(DGEventHandler* handler, IGWSFeature* feat)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.FeatureInstanceToBeDeleted(feat);
    }

    internal static unsafe void OnFeaturesRemoved(DGEventHandler* handler, IGWSLayerSource* ls, int* featids, int size)
    {
    }

    internal static unsafe void OnFeaturesAdded(DGEventHandler* handler, IGWSLayerSource* ls, int* featids, int size)
    {
    }

    internal static unsafe void OnSessionOffline(DGEventHandler* handler, IGWS* pGws, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bOffline)
    {
    }

    internal static unsafe void OnSaving(DGEventHandler* handler, IGWS* pGws, _EGwsSaveMode mode)
    {
    }

    internal static unsafe void OnLayerPartialSave(DGEventHandler* handler, IGWS* gws, char* lsname, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bPartial)
    {
    }

    internal static unsafe void OnLayerSaved(DGEventHandler* handler, IGWS* gws, char* lsname)
    {
    }

    /// <summary>
    /// Passes the closing workspace pointer to the form on the notifying thread so it can react
    /// before the close completes.
    /// </summary>
    internal static unsafe void OnGwsClosing(DGEventHandler* handler, IGWS* pGws)
    {
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.GWSToBeClosed(pGws);
    }

    /// <summary>
    /// Uses the same marshalling pattern as the connection events; LayerStorageToBeDeletedDelegate
    /// receives (form, args) with the layer name copied into ConnectionEventArgs.
    /// </summary>
    internal static unsafe void NotifyLayerStorageDeleting(DGEventHandler* handler, IGWS* gws, char* fsname)
    {
        var args = new Autodesk.Gis.Map.DataGrid.UI.ConnectionEventArgs(new string(fsname));
        object[] parameters = new object[2];
        System.Runtime.InteropServices.GCHandle senderHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var sender = (Autodesk.Gis.Map.DataGrid.UI.GridForm)senderHandle.Target;
        parameters[0] = sender;
        parameters[1] = args;
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        System.Runtime.InteropServices.GCHandle controlHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 3 * sizeof(nint)));
        var control = (System.Windows.Forms.Control)controlHandle.Target;
        control.Invoke(form.LayerStorageToBeDeletedDelegate, parameters);
    }

    /// <summary>
    /// On a 64-bit process this slot sits at byte offset 16 (2 × 8), compared with offset 24 for
    /// the fourth slot used by the workspace events; flags is forwarded unchanged.
    /// </summary>
    internal static unsafe void OnItemModified(DGEventHandler* handler, AcDbObject* pItem, uint flags)
    {
        // Object-modified events read the handle from the third slot (2 * sizeof(nint)), not the fourth,
        // so this slot must also be bound to a GridForm or the cast throws.
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + 2 * sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.ItemModified(pItem, flags);
    }

    /// <summary>
    /// On a 64-bit process this slot is at byte offset 8. The database pointer and the intended
    /// file name are passed to the form unconverted.
    /// </summary>
    internal static unsafe void OnBeginSave(DGEventHandler* handler, AcDbDatabase* pDb, char* pIntendedName)
    {
        // Begin-save events read the second slot (sizeof(nint)); it must hold a GridForm handle just
        // like the third and fourth slots.
        System.Runtime.InteropServices.GCHandle formHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(nint*)((nint)handler + sizeof(nint)));
        var form = (Autodesk.Gis.Map.DataGrid.UI.GridForm)formHandle.Target;
        form.beginSave(pDb, pIntendedName);
    }

    /// <summary>
    /// Creates a normal handle with a null target and writes its IntPtr into the first
    /// pointer-sized bytes of the slot. Until SetGcHandleTarget runs, a cast read through the slot
    /// returns null. Each allocation needs a matching FreeGcHandle, or the handle table entry stays
    /// in use.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe global::GcHandleSlot* AllocGcHandle(global::GcHandleSlot* slot)
    {
        global::System.Runtime.InteropServices.GCHandle handle = global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        global::System.IntPtr pointer = global::System.Runtime.InteropServices.GCHandle.ToIntPtr(handle);
        *(nint*)slot = pointer;
        return slot;
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(global::GcHandleSlot* slot)
    {
        global::System.IntPtr pointer = new global::System.IntPtr(*(nint*)slot);
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(nint*)slot = 0;
    }

    /// <summary>
    /// Changes the target in place, so the handle value in the slot, and every reader of that slot,
    /// now sees t. Returning the slot allows the call to be chained after AllocGcHandle.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe global::GcHandleSlot* SetGcHandleTarget(global::GcHandleSlot* slot, global::Autodesk.Gis.Map.DataGrid.UI.GridForm t)
    {
        global::System.IntPtr pointer = new global::System.IntPtr(*(nint*)slot);
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = t;
        return slot;
    }

    /// <summary>
    /// A null target returns null; a target that is not a GridForm throws InvalidCastException; a
    /// zero slot throws InvalidOperationException.
    /// </summary>
    internal static unsafe global::Autodesk.Gis.Map.DataGrid.UI.GridForm GetGcHandleTarget(global::GcHandleSlot* slot)
    {
        global::System.IntPtr pointer = new global::System.IntPtr(*(nint*)slot);
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)pointer;
        return (global::Autodesk.Gis.Map.DataGrid.UI.GridForm)handle.Target;
    }

    /// <summary>
    /// Performs the same slot-to-handle-to-cast steps as GetGcHandleTarget, with the same outcomes
    /// for a null target, a wrong type or a zero slot.
    /// </summary>
    internal static unsafe global::Autodesk.Gis.Map.DataGrid.UI.GridForm ReadGcHandleTarget(global::GcHandleSlot* slot)
    {
        global::System.IntPtr pointer = new global::System.IntPtr(*(nint*)slot);
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)pointer;
        return (global::Autodesk.Gis.Map.DataGrid.UI.GridForm)handle.Target;
    }
}
