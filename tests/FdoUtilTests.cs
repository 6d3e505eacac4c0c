/*
 * Tests FdoUtil's conversions by writing a two-feature shapefile with NetTopologySuite and
 * converting it into the test's folder. Read then loads the results back through the SDF provider.
 * The constructor writes Main, an open line of 10 vertices, and Ring, a closed line of 8. Read
 * returns features keyed by NAME together with the coordinate system name and WKT of the last
 * spatial context. Tests check point counts after generalizing by a percentage, whether closed
 * lines become polygons, which coordinate system wins, and that a missing input leaves no output
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.Feature;
using Autodesk.Gis.Fdo.Commands.SpatialContext;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Spatial.Studio.Fdo;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Xunit;

/// <summary>The data-file conversion (FdoUtil): shapefile to SDF, generalized, and SDF generalization.</summary>
public class FdoUtilTests : IDisposable
{
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "fdoutil-" + Guid.NewGuid().ToString("N"));
    readonly string m_shp;

    public FdoUtilTests()
    {
        Directory.CreateDirectory(m_dir);
        m_shp = Path.Combine(m_dir, "roads.shp");
        // One open line of 10 vertices and one closed line of 8.
        var f = new GeometryFactory();
        var options = new ShapefileWriterOptions(ShapeType.PolyLine);
        options.AddCharacterField("NAME", 20);
        using (var w = Shapefile.OpenWrite(m_shp, options))
        {
            // Main zigzags a little around y = 0, so generalizing has interior vertices to drop.
            w.Geometry = f.CreateMultiLineString(new[] { f.CreateLineString(Points(0, 0, 1, 0.1, 2, 0, 3, 0.2, 4, 0, 5, 0.1, 6, 0, 7, 0.3, 8, 0, 9, 0.1)) });
            w.Fields["NAME"].Value = "Main";
            w.Write();
            // Ring ends on its start (0,0), which makes it a closed line.
            w.Geometry = f.CreateMultiLineString(new[] { f.CreateLineString(Points(0, 0, 4, 0, 4.1, 2, 4, 4, 2, 4.2, 0, 4, 0.1, 2, 0, 0)) });
            w.Fields["NAME"].Value = "Ring";
            w.Write();
        }
    }

    public void Dispose() { Directory.Delete(m_dir, true); }

    /// <summary>
    /// Turns flat x, y pairs into coordinates; integer division drops an odd trailing value.
    /// </summary>
    static Coordinate[] Points(params double[] v)
    {
        var r = new Coordinate[v.Length / 2];
        for (int i = 0; i < r.Length; i++) r[i] = new Coordinate(v[2 * i], v[2 * i + 1]);
        return r;
    }

    string Out(string name) { return Path.Combine(m_dir, name); }

    /// <summary>The features of an SDF file (NAME to geometry) and its spatial contexts' coordinate systems (name, then WKT).</summary>
    static Dictionary<string, Geometry> Read(string sdf, out string coordSys, out string coordSysWkt)
    {
        var result = new Dictionary<string, Geometry>();
        coordSys = coordSysWkt = null;
        using (IConnection c = FeatureAccessManager.GetConnectionManager().CreateConnection("OSGeo.SDF.3.0"))
        {
            c.ConnectionInfo.ConnectionProperties.SetProperty("File", sdf);
            c.Open();
            using (var get = (IGetSpatialContexts)c.CreateCommand(CommandType.GetSpatialContexts))
            using (var r = get.Execute())
                while (r.ReadNext()) { coordSys = r.GetCoordinateSystem(); coordSysWkt = r.GetCoordinateSystemWkt(); }
            using (var select = (ISelect)c.CreateCommand(CommandType.Select))
            {
                // The converter is expected to put the features in schema Default, class roads,
                // named after the shapefile.
                select.FeatureClassName = "Default:roads";
                using (var r = select.Execute())
                    while (r.ReadNext()) result[r.GetString("NAME")] = new WKBReader().Read(r.GetGeometry("Geometry"));
            }
        }
        return result;
    }

    static Dictionary<string, Geometry> Read(string sdf) { string a, b; return Read(sdf, out a, out b); }

    [Fact]
    public void ShpToSdfCopiesEveryFeatureWithTheDefaultCoordinateSystem()
    {
        FdoUtil.ConvertShpToSdf(m_shp, Out("a.sdf"), "LL84");
        string cs, wkt;
        var features = Read(Out("a.sdf"), out cs, out wkt);
        Assert.Equal(new[] { "Main", "Ring" }, new SortedSet<string>(features.Keys));
        Assert.Equal(10, features["Main"].NumPoints);
        Assert.Equal(8, features["Ring"].NumPoints);
        Assert.Equal("LL84", cs);
    }

    [Fact]
    public void ShpToGeneralizedSdfKeepsTheShareAndWritesClosedLinesAsPolygons()
    {
        // 50 percent of Main's 10 points gives 5; with the flag true, the closed Ring is written
        // as a polygon of 4 points.
        FdoUtil.ConvertShpToGeneralizedSdf(m_shp, Out("g.sdf"), "LL84", 50, true);
        var features = Read(Out("g.sdf"));
        Assert.Equal(5, features["Main"].NumPoints);
        Assert.IsType<MultiLineString>(features["Main"]);
        Assert.IsType<MultiPolygon>(features["Ring"]);
        Assert.Equal(4, features["Ring"].NumPoints);
        // The end points stay.
        Assert.Equal(new Coordinate(9, 0.1), features["Main"].Coordinates[4]);
    }

    [Fact]
    public void GeneralizeSdfWritesAGeneralizedCopyWithTheSourceCoordinateSystem()
    {
        FdoUtil.ConvertShpToSdf(m_shp, Out("a.sdf"), "UTM83-10");
        // 30 percent of Main's 10 points gives 3, Ring keeps 4, and the false flag leaves Ring a
        // line.
        FdoUtil.GeneralizeSdf(Out("a.sdf"), Out("b.sdf"), 30, false);
        string cs, wkt;
        var features = Read(Out("b.sdf"), out cs, out wkt);
        Assert.Equal(3, features["Main"].NumPoints);
        Assert.Equal(4, features["Ring"].NumPoints);
        Assert.IsType<MultiLineString>(features["Ring"]);
        Assert.Equal("UTM83-10", cs);
    }

    [Fact]
    public void MissingInputEndsWithTheErrorAndNoOutputStore()
    {
        // A missing input throws Autodesk.Gis.Common.Exception, and neither output store is left
        // behind.
        Assert.Throws<Autodesk.Gis.Common.Exception>(() => FdoUtil.ConvertShpToSdf(Out("none.shp"), Out("x.sdf"), "LL84"));
        Assert.Throws<Autodesk.Gis.Common.Exception>(() => FdoUtil.GeneralizeSdf(Out("none.sdf"), Out("y.sdf"), 50, false));
        Assert.False(File.Exists(Out("x.sdf")));
        Assert.False(File.Exists(Out("y.sdf")));
    }

    [Fact]
    public void ShapefileCoordinateSystemWinsOverTheDefault()
    {
        const string wkt = "GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";
        // A .prj beside the shapefile holds WKT; the output takes that WKT with an empty system
        // name, and the LL84 default is not used.
        File.WriteAllText(Path.ChangeExtension(m_shp, ".prj"), wkt);
        FdoUtil.ConvertShpToSdf(m_shp, Out("p.sdf"), "LL84");
        string cs, readWkt;
        Read(Out("p.sdf"), out cs, out readWkt);
        Assert.Equal(wkt, readWkt);
        Assert.Equal("", cs);
    }

    [Fact]
    public void PercentageBoundsKeepAllOrTheSmallestShape()
    {
        // 100 percent keeps every vertex; 0 leaves the smallest shapes, 2 points for a line and 4
        // for a valid polygon.
        FdoUtil.ConvertShpToGeneralizedSdf(m_shp, Out("all.sdf"), "LL84", 100, false);
        FdoUtil.ConvertShpToGeneralizedSdf(m_shp, Out("min.sdf"), "LL84", 0, true);
        var all = Read(Out("all.sdf"));
        var min = Read(Out("min.sdf"));
        Assert.Equal(10, all["Main"].NumPoints);
        Assert.Equal(8, all["Ring"].NumPoints);
        Assert.Equal(2, min["Main"].NumPoints);
        Assert.Equal(4, min["Ring"].NumPoints);
        Assert.True(min["Ring"].IsValid);
    }
}
