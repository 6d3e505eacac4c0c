// Stand-in for the map host's data-connect API: the contract between the data-connect window and its provider plug-ins.
using System.Windows.Forms;
using Autodesk.Gis.Fdo.Connections;

namespace Autodesk.Gis.Map.DataConnect
{
    /// <summary>The data-connect window, as its plug-ins call back into it.</summary>
    public interface IDataConnectUI
    {
        void FeatureSourceAdded(string featureSourceName);
    }

    /// <summary>A provider plug-in, as the data-connect window drives it.</summary>
    public interface IDataConnectPlugin
    {
        void Attach(IDataConnectUI pDataConnectUI, string strProviderName, string strFeatureSourceName, string layerSourceName);
        void Detach();
        Control PluginControl { get; }
        string ConnectionName { get; set; }
        string FeatureSourceName { get; }
        void BeforeConnect();
        ConnectionState Connect();
        void AfterConnect(bool bSucceeded);
        void Disconnect();
    }
}
