// Stand-in for the map host's current map: its coordinate system, its feature sources (connections) and the layers added from them.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.Connections;

namespace Autodesk.Gis.Map
{
    /// <summary>A layer of the map, added from one class of a feature source.</summary>
    public class LayerSource
    {
        public string Name;
        public string ClassName;
        public string CoordinateSystem;
    }

    /// <summary>A connection the map holds under a name, with the layers added from it.</summary>
    public class FeatureSource
    {
        public string Name;
        public IConnection Connection;
        public List<LayerSource> LayerSources = new List<LayerSource>();
    }

    /// <summary>The map of the active drawing.</summary>
    public static class CurrentMap
    {
        /// <summary>Code of the map's coordinate system; empty when the map has none.</summary>
        public static string CoordinateSystem = string.Empty;

        public static readonly List<FeatureSource> FeatureSources = new List<FeatureSource>();

        /// <summary>Raised when a layer is added to the map.</summary>
        public static event Action<FeatureSource, LayerSource> LayerAdded;

        public static FeatureSource FindFeatureSource(string name)
        {
            return FeatureSources.Find(fs => fs.Name == name);
        }

        public static FeatureSource AddFeatureSource(string name, IConnection connection)
        {
            var fs = new FeatureSource { Name = name, Connection = connection };
            FeatureSources.Add(fs);
            return fs;
        }

        public static LayerSource AddLayer(string featureSourceName, string layerName, string className, string coordinateSystem)
        {
            FeatureSource fs = FindFeatureSource(featureSourceName);
            if (fs == null)
                throw new ArgumentException("No feature source named " + featureSourceName);
            var layer = new LayerSource { Name = layerName, ClassName = className, CoordinateSystem = coordinateSystem };
            fs.LayerSources.Add(layer);
            LayerAdded?.Invoke(fs, layer);
            return layer;
        }

        /// <summary>Closes the feature source's connection and removes it, with its layers, from the map.</summary>
        public static void Disconnect(string featureSourceName)
        {
            FeatureSource fs = FindFeatureSource(featureSourceName);
            if (fs == null)
                return;
            if (fs.Connection != null && fs.Connection.ConnectionState != ConnectionState.Closed)
                fs.Connection.Close();
            FeatureSources.Remove(fs);
        }
    }

    /// <summary>The host's coordinate-system picker: asks for a system code, null when cancelled.</summary>
    public static class CoordinateSystemDialog
    {
        public static string Show()
        {
            using (var form = new Form { Text = "Coordinate System", Width = 320, Height = 120, FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                var code = new TextBox { Left = 8, Top = 8, Width = 290, Name = "code" };
                var ok = new Button { Text = "OK", Left = 142, Top = 40, DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", Left = 222, Top = 40, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { code, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || code.Text.Trim().Length == 0)
                    return null;
                return code.Text.Trim();
            }
        }
    }
}
