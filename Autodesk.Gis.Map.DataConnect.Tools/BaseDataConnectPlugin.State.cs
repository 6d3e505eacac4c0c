namespace Autodesk.Gis.Map.DataConnect.Tools
{
    using Autodesk.Gis.Fdo.Connections;

    public abstract partial class BaseDataConnectPlugin
    {
        /// <summary>
        /// The state of the plug-in's connection; only the concrete plug-in knows it.
        /// </summary>
        public abstract ConnectionState ConnectionState
        {
            get;
        }

        /// <summary>
        /// Connects the provider under the given connection (feature source) name and returns the
        /// resulting state; only the concrete plug-in knows how.
        /// </summary>
        protected abstract ConnectionState ConnectWithName(string strConnectionName);
    }
}
