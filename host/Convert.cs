/*
 * Converts shapefiles and SDF files and reports what each store holds. Each command checks its
 * arguments and passes an FdoUtil call to RunConversion as a delegate. RunConversion runs the call
 * and prints a one-line error with exit code 1 when an Autodesk.Gis.Common.Exception is raised;
 * otherwise it prints the input store, then the output store. PrintStore opens a provider
 * connection chosen by file extension, lists the spatial contexts, and selects every class to
 * count its features and vertices.
 */
using System;
using System.Globalization;
using System.IO;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.Feature;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Commands.SpatialContext;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Spatial.Studio.Fdo;

namespace Host
{
    public static partial class Program
    {
        /// <summary>shp-to-sdf IN.shp OUT.sdf [COORDSYS]: converts a shapefile to a new SDF file.</summary>
        static int ShpToSdf(string[] args)
        {
            if (args.Length < 2 || args.Length > 3)
                return Usage("shp-to-sdf");
            return RunConversion(args[0], args[1], () => FdoUtil.ConvertShpToSdf(args[0], args[1], args.Length > 2 ? args[2] : null));
        }

        /// <summary>shp-to-sdf-generalized IN.shp OUT.sdf PERCENT [--polygons] [COORDSYS]</summary>
        static int ShpToGeneralizedSdf(string[] args)
        {
            // PERCENT is parsed with the invariant culture, so "12.5" is read the same way under
            // any locale, and up to two optional arguments may follow it.
            if (args.Length < 3 || args.Length > 5 || !double.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double percentage))
                return Usage("shp-to-sdf-generalized");
            // The flag is searched for from index 3 on, and every other trailing argument is taken
            // as the coordinate system, with the last one winning; "a.shp b.sdf 10 EPSG:4326
            // --polygons" gives polygons true and coordSys "EPSG:4326".
            bool polygons = Array.IndexOf(args, "--polygons", 3) >= 0;
            string coordSys = null;
            for (int i = 3; i < args.Length; i++)
                if (args[i] != "--polygons") coordSys = args[i];
            return RunConversion(args[0], args[1], () => FdoUtil.ConvertShpToGeneralizedSdf(args[0], args[1], coordSys, percentage, polygons));
        }

        /// <summary>generalize-sdf IN.sdf OUT.sdf PERCENT [--polygons]</summary>
        static int GeneralizeSdf(string[] args)
        {
            // A fourth argument is accepted only if it is exactly "--polygons", so the polygon
            // flag passed below is simply args.Length == 4.
            if (args.Length < 3 || args.Length > 4 || !double.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double percentage)
                || args.Length == 4 && args[3] != "--polygons")
                return Usage("generalize-sdf");
            return RunConversion(args[0], args[1], () => FdoUtil.GeneralizeSdf(args[0], args[1], percentage, args.Length == 4));
        }

        /// <summary>Runs the conversion and prints what the input and the output store hold.</summary>
        static int RunConversion(string input, string output, Action convert)
        {
            // Only Autodesk.Gis.Common.Exception is caught; other exceptions propagate, and the
            // stores are printed only after a successful conversion.
            try
            {
                convert();
            }
            catch (Autodesk.Gis.Common.Exception e)
            {
                Console.Error.WriteLine("Error: " + e.Message);
                return 1;
            }
            PrintStore(input);
            PrintStore(output);
            return 0;
        }

        /// <summary>Prints the coordinate systems, and the feature and vertex counts per class, of a shapefile or SDF file.</summary>
        internal static void PrintStore(string path)
        {
            // The extension check ignores case, and any path that does not end in .shp is opened
            // with the SDF provider.
            bool shp = string.Equals(Path.GetExtension(path), ".shp", StringComparison.OrdinalIgnoreCase);
            using (IConnection c = FeatureAccessManager.GetConnectionManager().CreateConnection(shp ? "OSGeo.SHP.3.0" : "OSGeo.SDF.3.0"))
            {
                // The SHP provider takes its path through DefaultFileLocation, while SDF uses
                // File.
                c.ConnectionInfo.ConnectionProperties.SetProperty(shp ? "DefaultFileLocation" : "File", path);
                c.Open();
                Console.WriteLine(path + ":");
                // The coordinate system name is printed when it is non-empty; otherwise the WKT is
                // printed.
                using (var get = (IGetSpatialContexts)c.CreateCommand(CommandType.GetSpatialContexts))
                using (var r = get.Execute())
                    while (r.ReadNext())
                        Console.WriteLine("  spatial context " + r.GetName() + ": " + (r.GetCoordinateSystem() != "" ? r.GetCoordinateSystem() : r.GetCoordinateSystemWkt()));
                using (var describe = (IDescribeSchema)c.CreateCommand(CommandType.DescribeSchema))
                    foreach (FeatureSchema s in describe.Execute())
                        foreach (ClassDefinition cls in s.Classes)
                        {
                            int features = 0, vertices = 0;
                            // The set holds distinct geometry type names in sorted order, for
                            // example "LineString, Point".
                            var kinds = new System.Collections.Generic.SortedSet<string>();
                            using (var select = (ISelect)c.CreateCommand(CommandType.Select))
                            {
                                // Select expects the qualified "schema:class" name.
                                select.FeatureClassName = s.Name + ":" + cls.Name;
                                using (var r = select.Execute())
                                    while (r.ReadNext())
                                    {
                                        features++;
                                        // Geometry is decoded only for a FeatureClass that has a
                                        // geometry property with a non-null value; features
                                        // without one are still counted but add no vertices.
                                        var g = cls is FeatureClass fc && fc.GeometryProperty != null && !r.IsNull(fc.GeometryProperty.Name)
                                            ? new NetTopologySuite.IO.WKBReader().Read(r.GetGeometry(fc.GeometryProperty.Name)) : null;
                                        // NumPoints counts every vertex of the decoded WKB
                                        // geometry, so a closed ring of four corners contributes
                                        // 5.
                                        if (g != null) { vertices += g.NumPoints; kinds.Add(g.GeometryType); }
                                    }
                            }
                            Console.WriteLine("  class " + s.Name + ":" + cls.Name + ": " + features + " features, " + vertices + " vertices (" + string.Join(", ", kinds) + ")");
                        }
                c.Close();
            }
        }
    }
}
