using System.Windows.Forms;
using Autodesk.Gis.Map.DataGrid.UI;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcDbMgd = Autodesk.AutoCAD.DatabaseServices;


[assembly: CommandClass(typeof(Autodesk.Gis.Map.DataGrid.UI.DataGridConnectionExt))]

namespace Autodesk.Gis.Map.DataGrid.UI
{
    #region Event Delegates
    /// <summary>
    /// All four delegates share the ConnectionEventArgs signature, so one handler method can be
    /// attached to any of the connection events.
    /// </summary>
    public delegate void ConnectedEventHandler(object sender, ConnectionEventArgs e);
    public delegate void DisconnectingEventHandler(object sender, ConnectionEventArgs e);
    public delegate void DisconnectedEventHandler(object sender, ConnectionEventArgs e);
    /// <summary>
    /// This event is declared as raised before the stored layer data is deleted, which gives
    /// handlers a point to act while that data still exists.
    /// </summary>
    public delegate void LayerStorageToBeDeletedEventHandler(object sender, ConnectionEventArgs e);
    #endregion

    #region Interface Definition

    /// <summary>
    /// Event Publising interface to define any event for Table Connection
    /// </summary>
    public interface IConnectionEvents
    {
        /// <summary>
        ///  Event Triggered when Database gets connected
        /// </summary>
        event ConnectedEventHandler OnConnected;

        /// <summary>
        ///  Event Triggered before Database gets disconnected
        /// </summary>
        event DisconnectingEventHandler OnDisconnecting;

        /// <summary>
        ///  Event Triggered after Database gets disconnected
        /// </summary>
        event DisconnectedEventHandler OnDisconnected;

        /// <summary>
        ///  Event Triggered before layer storage gets deleted
        /// </summary>
        event LayerStorageToBeDeletedEventHandler OnLayerStorageToBeDeleted;

    }
    #endregion

    /// <summary>
    /// The values are distinct single bits, so the enum can be read as flags and several highlight
    /// actions combined in one value with bitwise OR.
    /// </summary>
    internal enum HighlightType : int
    {
        /// <summary>
        /// Each remove or unselect value pairs with an add value: kUnselect undoes kSelect,
        /// kRemoveGlow undoes kAddGlow, and kRemoveGlowActive undoes kAddGlowActive.
        /// </summary>
        kSelect              = 0x01,
        kAddGlow             = 0x02,
        kAddGlowActive       = 0x04,
        kUnselect            = 0x08,
        kRemoveGlow          = 0x10,
        kRemoveGlowActive    = 0x20,
        kHighlightON         = 0x40,
        kHighlightOFF        = 0x80,
        kSuperGlowON         = 0x100,
        kSuperGlowOFF        = 0x200
    }
} // Autodesk.Gis.Map.DataGrid.UI
