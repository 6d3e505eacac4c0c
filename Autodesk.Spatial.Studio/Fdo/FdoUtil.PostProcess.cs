/*
 * Converts a shapefile or SDF file into a new SDF file, optionally thinning each geometry's
 * vertices on the way. PostProcess opens the source through a native FDO connection, has the
 * target file created, opens it, and then works through managed views of both connections. It
 * reads the source schemas, widens curve properties when closed lines are to become polygons,
 * applies each schema to the target and copies each class's rows through CopyFeatures. Geometry
 * values travel as WKB; when generalizing, GeneralizeGeometry parses them with NetTopologySuite,
 * Generalize walks lines, polygons and collections, and KeepVertices drops vertices. Both native
 * connections are closed and released in finally blocks, the target before the source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.Feature;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Commands.SpatialContext;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace Autodesk.Spatial.Studio.Fdo
{
	public unsafe partial class FdoUtil
	{
		/// <summary>
		/// The SDF provider serves as the target and also as the source whenever the input is not a
		/// .shp file.
		/// </summary>
		private const string SdfProviderName = "OSGeo.SDF.3.0";
		private const string ShpProviderName = "OSGeo.SHP.3.0";

		/// <summary>
		/// Opens the source (a shapefile or an SDF file), creates the SDF target with the source's
		/// coordinate system, applies the source's schema and copies every feature; when generalize
		/// is set each geometry keeps only percentage per cent of its vertices.
		/// </summary>
		private static void PostProcess(string srcFilePath, string destFilePath, bool generalize, double percentage, bool closedPolylinesAsPolygons, string defaultCoordSys)
		{
			// The source is opened before the target is created, so a missing input leaves no
			// output store behind.
			bool isShp = string.Equals(Path.GetExtension(srcFilePath), ".shp", StringComparison.OrdinalIgnoreCase);
			// Any extension other than .shp, compared case-insensitively, is opened as SDF:
			// "roads.SHP" goes to the SHP provider with the DefaultFileLocation property, while
			// "roads.sdf" or "roads.txt" goes to the SDF provider with File.
			FdoIConnection* source = OpenConnection(isShp ? ShpProviderName : SdfProviderName, isShp ? "DefaultFileLocation" : "File", srcFilePath);
			try
			{
				// Runs with the source already open and before the target is opened, since the
				// target connection opens the file this call produces; if it throws, only the
				// source is closed and released.
				CreateSdfFile(destFilePath, source, defaultCoordSys);
				FdoIConnection* target = OpenConnection(SdfProviderName, "File", destFilePath);
				try
				{
					// The managed views share the native connections and are not disposed here;
					// closing and releasing happen through the native pointers in the finally
					// blocks.
					IConnection src = Managed(source);
					IConnection dst = Managed(target);
					FeatureSchemaCollection schemas;
					using (IDescribeSchema describe = (IDescribeSchema)src.CreateCommand(CommandType.DescribeSchema))
					{
						schemas = describe.Execute();
					}
					foreach (FeatureSchema schema in schemas)
					{
						// Only needed when generalizing, as only Generalize turns closed lines
						// into polygons; the source's schema objects are changed before
						// ApplySchema, so a property that allowed Curve now allows Curve and
						// Surface in the target.
						if (generalize && closedPolylinesAsPolygons)
						{
							// Closed polylines come out as polygons, so curve properties also take surfaces.
							foreach (ClassDefinition cls in schema.Classes)
							{
								foreach (PropertyDefinition prop in cls.Properties)
								{
									GeometricPropertyDefinition geom = prop as GeometricPropertyDefinition;
									if (geom != null && (geom.GeometryTypes & (int)GeometricType.Curve) != 0)
									{
										geom.GeometryTypes |= (int)GeometricType.Surface;
									}
								}
							}
						}
						// Each schema is applied before its classes are copied, so the target
						// classes exist when the inserts run.
						using (IApplySchema apply = (IApplySchema)dst.CreateCommand(CommandType.ApplySchema))
						{
							apply.FeatureSchema = schema;
							apply.Execute();
						}
						foreach (ClassDefinition cls in schema.Classes)
						{
							// Classes are addressed by qualified name, e.g. schema "Roads" and
							// class "Highway" give "Roads:Highway".
							CopyFeatures(src, dst, schema.Name + ":" + cls.Name, cls, generalize, percentage, closedPolylinesAsPolygons);
						}
					}
				}
				finally
				{
					// Target first, then source, the reverse of the order in which they were
					// opened.
					FdoNative.Close(target);
					GisObjectHelper.Release((GisIDisposable*)target);
				}
			}
			finally
			{
				FdoNative.Close(source);
				GisObjectHelper.Release((GisIDisposable*)source);
			}
		}

		/// <summary>
		/// Either returns an open connection that the caller must close and release, or releases it
		/// and rethrows, so a failed open leaves no connection behind.
		/// </summary>
		private static FdoIConnection* OpenConnection(string providerName, string propertyName, string location)
		{
			FdoIConnection* connection = FdoNative.CreateConnection(providerName);
			try
			{
				FdoIConnectionPropertyDictionary* dictionary = FdoNative.GetConnectionProperties(connection);
				FdoNative.SetProperty(dictionary, propertyName, location);
				// The dictionary is only needed to set the location, so its reference is dropped
				// before opening.
				GisObjectHelper.Release((GisIDisposable*)dictionary);
				FdoNative.Open(connection);
			}
			catch
			{
				GisObjectHelper.Release((GisIDisposable*)connection);
				throw;
			}
			return connection;
		}

		/// <summary>
		/// Fills every setting of a create-spatial-context command from the arguments and executes
		/// it; the extent is passed through as raw bytes.
		/// </summary>
		private static void CreateSpatialContext(IConnection connection, string name, string description, string coordSys, string coordSysWkt, byte[] extent, double xyTolerance, double zTolerance)
		{
			using (ICreateSpatialContext create = (ICreateSpatialContext)connection.CreateCommand(CommandType.CreateSpatialContext))
			{
				create.Name = name;
				create.Description = description;
				create.CoordinateSystem = coordSys;
				create.CoordinateSystemWkt = coordSysWkt;
				create.Extent = extent;
				create.XYTolerance = xyTolerance;
				create.ZTolerance = zTolerance;
				create.Execute();
			}
		}

		private static IConnection Managed(FdoIConnection* connection)
		{
			return (IConnection)GisObjectHelper.Target((GisIDisposable*)connection);
		}

		private static void CopyFeatures(IConnection src, IConnection dst, string className, ClassDefinition cls, bool generalize, double percentage, bool closedPolylinesAsPolygons)
		{
			using (ISelect select = (ISelect)src.CreateCommand(CommandType.Select))
			{
				select.FeatureClassName = className;
				using (IFeatureReader reader = select.Execute())
				{
					while (reader.ReadNext())
					{
						// A fresh insert per row, so no property value carries over from the
						// previous row.
						using (IInsert insert = (IInsert)dst.CreateCommand(CommandType.Insert))
						{
							insert.FeatureClassName = className;
							foreach (PropertyDefinition prop in cls.Properties)
							{
								DataPropertyDefinition data = prop as DataPropertyDefinition;
								// Identities the target generates itself are not copied.
								if ((data != null && data.IsAutoGenerated) || reader.IsNull(prop.Name))
								{
									continue;
								}
								if (prop is GeometricPropertyDefinition)
								{
									byte[] wkb = reader.GetGeometry(prop.Name);
									insert.PropertyValues[prop.Name] = generalize ? GeneralizeGeometry(wkb, percentage, closedPolylinesAsPolygons) : wkb;
								}
								else if (data != null)
								{
									insert.PropertyValues[prop.Name] = reader.GetValue(prop.Name);
								}
							}
							// The reader that Execute returns is disposed at once, as nothing is
							// read back from it.
							insert.Execute().Dispose();
						}
					}
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Keeps percentage per cent of the vertices of every line and ring (at least 2 for a line,
		/// 4 for a ring), dropping first the vertices that span the smallest triangle with their
		/// neighbours; closed lines become polygons when closedPolylinesAsPolygons is set.
		/// </summary>
		internal static byte[] GeneralizeGeometry(byte[] wkb, double percentage, bool closedPolylinesAsPolygons)
		{
			// WKB in and WKB out, so callers never handle NetTopologySuite types.
			Geometry geometry = new WKBReader().Read(wkb);
			return new WKBWriter().Write(Generalize(geometry, percentage, closedPolylinesAsPolygons));
		}

		private static Geometry Generalize(Geometry geometry, double percentage, bool closedPolylinesAsPolygons)
		{
			GeometryFactory factory = geometry.Factory;
			LineString line = geometry as LineString;
			if (line != null)
			{
				// Needs at least 4 points to count as closed: a closed 3-point line such as A, B,
				// A stays a line with a minimum of 2 vertices.
				bool closed = line.IsClosed && line.NumPoints >= 4;
				// A minimum of 4 keeps three distinct corners plus the closing point, the least a
				// ring needs.
				Coordinate[] points = KeepVertices(line.Coordinates, percentage, closed ? 4 : 2);
				if (closed && closedPolylinesAsPolygons)
				{
					return factory.CreatePolygon(points);
				}
				return factory.CreateLineString(points);
			}
			Polygon polygon = geometry as Polygon;
			if (polygon != null)
			{
				LinearRing[] holes = new LinearRing[polygon.NumInteriorRings];
				for (int i = 0; i < holes.Length; i++)
				{
					holes[i] = factory.CreateLinearRing(KeepVertices(polygon.GetInteriorRingN(i).Coordinates, percentage, 4));
				}
				return factory.CreatePolygon(factory.CreateLinearRing(KeepVertices(polygon.ExteriorRing.Coordinates, percentage, 4)), holes);
			}
			// MultiPoint is excluded and falls through to the final return unchanged, as do
			// points; every other collection is rebuilt part by part.
			if (geometry is GeometryCollection && !(geometry is MultiPoint))
			{
				Geometry[] parts = new Geometry[geometry.NumGeometries];
				bool allLines = true;
				bool allPolygons = true;
				for (int i = 0; i < parts.Length; i++)
				{
					parts[i] = Generalize(geometry.GetGeometryN(i), percentage, closedPolylinesAsPolygons);
					allLines &= parts[i] is LineString;
					allPolygons &= parts[i] is Polygon;
				}
				// The multi type is kept only when all parts agree: a MultiLineString whose closed
				// members all became polygons comes back as a MultiPolygon, while one closed and
				// one open line give a polygon and a line, which fall through to a
				// GeometryCollection.
				if (geometry is MultiLineString || geometry is MultiPolygon)
				{
					if (allLines)
					{
						return factory.CreateMultiLineString(Array.ConvertAll(parts, p => (LineString)p));
					}
					if (allPolygons)
					{
						return factory.CreateMultiPolygon(Array.ConvertAll(parts, p => (Polygon)p));
					}
				}
				return factory.CreateGeometryCollection(parts);
			}
			// Points have no vertices to drop.
			return geometry;
		}

		private static Coordinate[] KeepVertices(Coordinate[] points, double percentage, int minimum)
		{
			// Rounds up, then clamps between the minimum and the input count: 10 points at 25 per
			// cent give ceil(2.5) = 3 for a line but 4 for a ring; 100 per cent or more keeps all
			// points, 0 keeps the minimum, and a 3-point ring input stays at 3.
			int keep = (int)Math.Ceiling(points.Length * percentage / 100.0);
			keep = Math.Min(points.Length, Math.Max(minimum, keep));
			List<Coordinate> list = new List<Coordinate>(points);
			while (list.Count > keep)
			{
				// The end points stay: they close a ring and bound a line.
				int smallest = 1;
				// Ties go to the earliest vertex, since only a strictly smaller area replaces the
				// current choice.
				double smallestArea = double.MaxValue;
				for (int i = 1; i < list.Count - 1; i++)
				{
					Coordinate a = list[i - 1];
					Coordinate b = list[i];
					Coordinate c = list[i + 1];
					// Twice the triangle's area, from the cross product; halving would not change
					// which one is smallest. Collinear vertices give 0 and go first, e.g. (0,0),
					// (1,0), (2,0).
					double area = Math.Abs((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y));
					if (area < smallestArea)
					{
						smallestArea = area;
						smallest = i;
					}
				}
				// Removing a vertex changes its neighbours' triangles, so every area is recomputed
				// on the next pass.
				list.RemoveAt(smallest);
			}
			return list.ToArray();
		}
	}
}
