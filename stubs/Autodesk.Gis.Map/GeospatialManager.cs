// Stands in for the map add-in's feature source wrapper (Autodesk.Gis.Map.GeospatialManager): named feature sources over open connections.
using System.Collections.Generic;
using Autodesk.Gis.Fdo.Connections;

namespace Autodesk.Gis.Map.GeospatialManager
{
    public class IGWS
    {
        private IGWSFeatureSourceCollection collection = new IGWSFeatureSourceCollection();

        public IGWSFeatureSourceCollection FeatureSourceCollection
        {
            get { return collection; }
        }
    }

    /// <summary>Feature sources by name; Names keeps the order they were added in, Find gives null for an unknown name.</summary>
    public class IGWSFeatureSourceCollection
    {
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, IGWSFeatureSource> sources = new Dictionary<string, IGWSFeatureSource>();

        public string[] Names
        {
            get { return names.ToArray(); }
        }

        public IGWSFeatureSource Find(string name)
        {
            IGWSFeatureSource source;
            return name != null && sources.TryGetValue(name, out source) ? source : null;
        }

        public void Add(string name, IGWSFeatureSource featureSource)
        {
            sources.Add(name, featureSource);
            names.Add(name);
        }
    }

    public class IGWSFeatureSourceSession
    {
        private readonly IConnection connection;

        internal IGWSFeatureSourceSession(IConnection connection)
        {
            this.connection = connection;
        }

        public IConnection Connection
        {
            get { return connection; }
        }
    }

    /// <summary>A feature source over one connection: Connect and StartSession open it when it is not open, Disconnect closes it.</summary>
    public class IGWSFeatureSource
    {
        private readonly IGWSFeatureSourceSession session;

        private IGWSFeatureSource(IConnection connection)
        {
            session = new IGWSFeatureSourceSession(connection);
        }

        public static IGWSFeatureSource Create(IConnection connection)
        {
            return new IGWSFeatureSource(connection);
        }

        public void Connect()
        {
            OpenIfClosed();
        }

        public IGWSFeatureSourceSession StartSession()
        {
            OpenIfClosed();
            return session;
        }

        public void Disconnect()
        {
            session.Connection.Close();
        }

        private void OpenIfClosed()
        {
            if (session.Connection.ConnectionState != ConnectionState.Open)
            {
                session.Connection.Open();
            }
        }
    }
}
