/*
 * Converts shapefiles to SDF stores and generalizes SDF stores, creates SDF stores whose spatial
 * contexts come from a source connection, and turns managed strings into native null-terminated
 * buffers. The three public conversion entry points only differ in the arguments they hand to
 * PostProcess. The other classes are plain data holders for envelopes, spatial-context settings,
 * expression parts, filter conditions and parse problems. The two parser classes keep their
 * Problems list and AllowAdvanced flag in static fields, so every caller in the process shares
 * them.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using static System.Runtime.InteropServices.UnmanagedType;
using static Module1;

namespace Autodesk.Spatial.Studio.Fdo
{
	public unsafe partial class FdoUtil
	{
		private static IGWSLayerSourceSession* m_pLayerSession;
		/// <summary>
		/// Static, so one path is shared by all callers; it stays null until SetStyleRampPath is
		/// called.
		/// </summary>
		private static string m_styleRampPath;

		public static void SetStyleRampPath(string path)
		{
			m_styleRampPath = path;
		}

		public static string GetStyleRampPath()
		{
			return m_styleRampPath;
		}

		/// <summary>
		/// Turns generalization on and forwards the caller's percentage, polygon flag and default
		/// coordinate system.
		/// </summary>
		public static void ConvertShpToGeneralizedSdf(string srcFilePath, string destFilePath, string defaultCoordSys, double percentage, [MarshalAs(U1)] bool closedPolylinesAsPolygons)
		{
			PostProcess(srcFilePath, destFilePath, true, percentage, closedPolylinesAsPolygons, defaultCoordSys);
		}

		/// <summary>
		/// Same conversion with generalization off, so the percentage and polygon flag are fixed at
		/// 0.0 and false.
		/// </summary>
		public static void ConvertShpToSdf(string srcFilePath, string destFilePath, string defaultCoordSys)
		{
			PostProcess(srcFilePath, destFilePath, false, 0.0, false, defaultCoordSys);
		}

		/// <summary>
		/// Generalizes an existing SDF, passing null where the other entry points pass a default
		/// coordinate system.
		/// </summary>
		public static void GeneralizeSdf(string srcFilePath, string destFilePath, double percentage, [MarshalAs(U1)] bool closedPolylinesAsPolygons)
		{
			PostProcess(srcFilePath, destFilePath, true, percentage, closedPolylinesAsPolygons, null);
		}

		/// <summary>
		/// Allocates (Length + 1) UTF-16 units, copies each char and appends a terminator. For
		/// "abc" that is 4 units, or 8 bytes, with '\0' at index 3. A null string throws at
		/// a.Length. The caller owns the buffer and releases it with FreeString.
		/// </summary>
		public static char* ConvertString(string a)
		{
			int num = 0;
			uint num2 = (uint)(a.Length + 1);
			uint size;
			// Doubling a count above int.MaxValue would overflow uint, so the size saturates at
			// uint.MaxValue instead of wrapping to a small value.
			if (num2 <= 2147483647u)
			{
				size = num2 << 1;
			}
			else
			{
				size = uint.MaxValue;
			}
			char* ptr = (char*)@new(size);
			int length = a.Length;
			if (0 < length)
			{
				do
				{
					ptr[num] = a[num];
					num++;
				}
				while (num < length);
			}
			// Written even when the loop is skipped, so an empty string gives a 2-byte buffer
			// holding only the terminator.
			ptr[length] = '\0';
			return ptr;
		}

		public static void FreeString(char* a)
		{
			// Uses delete, the counterpart of the @new allocation in ConvertString.
			delete(a);
		}

		private static void CreateSdfFile(string destFilePath, FdoIConnection* coordSysSource, string defaultCoordSys)
		{
			// The new store takes the spatial contexts of the source; a source without a coordinate
			// system gets defaultCoordSys.
			FdoIConnection* connection = FdoNative.CreateConnection(SdfProviderName);
			try
			{
				// The store must exist before its file can be set as the connection property and
				// the connection opened.
				FdoNative.CreateDataStore(connection, destFilePath);
				FdoIConnectionPropertyDictionary* dictionary = FdoNative.GetConnectionProperties(connection);
				FdoNative.SetProperty(dictionary, "File", destFilePath);
				// The dictionary is released straight after use; the File setting made through it
				// stays on the connection.
				GisObjectHelper.Release((GisIDisposable*)dictionary);
				// Open must come before spatial contexts can be created on the target.
				FdoNative.Open(connection);
				var source = Managed(coordSysSource);
				var target = Managed(connection);
				int count = 0;
				using (var get = (Autodesk.Gis.Fdo.Commands.SpatialContext.IGetSpatialContexts)source.CreateCommand(Autodesk.Gis.Fdo.Commands.CommandType.GetSpatialContexts))
				using (var reader = get.Execute())
				{
					while (reader.ReadNext())
					{
						string coordSys = reader.GetCoordinateSystem();
						string coordSysWkt = reader.GetCoordinateSystemWkt();
						// The default applies only when both the name and the WKT are empty; a
						// source with WKT alone keeps its own coordinate system.
						if (string.IsNullOrEmpty(coordSys) && string.IsNullOrEmpty(coordSysWkt))
						{
							coordSys = defaultCoordSys;
						}
						CreateSpatialContext(target, reader.GetName(), reader.GetDescription(), coordSys, coordSysWkt, reader.GetExtent(), reader.GetXYTolerance(), reader.GetZTolerance());
						count++;
					}
				}
				// A source with no spatial contexts still yields one context named "Default" with
				// no extent and 0.001 tolerances.
				if (count == 0)
				{
					CreateSpatialContext(target, "Default", "", defaultCoordSys, "", null, 0.001, 0.001);
				}
				// Close is skipped if any earlier step throws, but the finally block still
				// releases the connection either way.
				FdoNative.Close(connection);
			}
			finally
			{
				GisObjectHelper.Release((GisIDisposable*)connection);
			}
		}
	}
}
public class JalnoRelUtil
{
	public unsafe static string GetContextHelpFile()
	{
		// new string(char*) reads up to the first '\0', so the returned text ends at the buffer's
		// first terminator.
		return new string(CurrentText());
	}
}
namespace Autodesk.Spatial.Studio.Fdo
{
	/// <summary>
	/// Bounds of a rectangle; nothing enforces that a min value stays at or below its max.
	/// </summary>
	public class Envelope
	{
		protected double minX;
		protected double minY;
		protected double maxX;
		protected double maxY;

		public Envelope()
		{
			maxY = 0.0;
			maxX = 0.0;
			minY = 0.0;
			minX = 0.0;
		}

		public double MinX
		{
			get
			{
				return minX;
			}
			set
			{
				minX = value;
			}
		}

		public double MinY
		{
			get
			{
				return minY;
			}
			set
			{
				minY = value;
			}
		}

		public double MaxX
		{
			get
			{
				return maxX;
			}
			set
			{
				maxX = value;
			}
		}

		public double MaxY
		{
			get
			{
				return maxY;
			}
			set
			{
				maxY = value;
			}
		}
	}

	public unsafe partial class ProgressBar
	{
		private JalnoRelProgressIndicator* m_progress;

		/// <summary>
		/// Only tells the garbage collector not to run this object's finalizer; nothing else is
		/// done here.
		/// </summary>
		public void ReleaseResources()
		{
			GC.SuppressFinalize(this);
		}
	}

	public class SpatialContextsConfiguration
	{
		/// <summary>
		/// Untyped list; the getter hands out the live instance, so callers add or remove contexts
		/// on it directly.
		/// </summary>
		private ArrayList spatialContexts = new ArrayList();

		public ArrayList SpatialContexts
		{
			get
			{
				return spatialContexts;
			}
		}
	}
	public class SpatialContextConfiguration
	{
		private string name = null;
		private string description = null;
		private string coordinateSystem = null;
		private string coordinateSystemWkt = null;
		/// <summary>
		/// Created per instance and exposed without a setter, so bounds are edited through the
		/// returned Envelope.
		/// </summary>
		private Envelope envelope = new Envelope();
		private double xyTolerance;
		private double zTolerance;
		/// <summary>
		/// Starts as true, unlike the other flags in these classes, which default to false.
		/// </summary>
		private bool isStaticExtentType = true;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		public string CoordinateSystem
		{
			get
			{
				return coordinateSystem;
			}
			set
			{
				coordinateSystem = value;
			}
		}

		public string CoordinateSystemWkt
		{
			get
			{
				return coordinateSystemWkt;
			}
			set
			{
				coordinateSystemWkt = value;
			}
		}

		public Envelope Envelope
		{
			get
			{
				return envelope;
			}
		}

		public double XYTolerance
		{
			get
			{
				return xyTolerance;
			}
			set
			{
				xyTolerance = value;
			}
		}

		public double ZTolerance
		{
			get
			{
				return zTolerance;
			}
			set
			{
				zTolerance = value;
			}
		}

		public bool IsStaticExtentType
		{
			[return: MarshalAs(U1)]
			get
			{
				return isStaticExtentType;
			}
			[param: MarshalAs(U1)]
			set
			{
				isStaticExtentType = value;
			}
		}
	}
}
namespace Autodesk.Spatial.Studio.Fdo
{
	public partial class SdfGeneralizer
	{
		public SdfGeneralizer()
		{
		}

		public void ReleaseResources()
		{
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Code and fragment are set once in the constructor and only read after that.
	/// </summary>
	public class FdoProblem
	{
		public enum ProblemCode
		{
			NoCollections,
			NoGeometricConditions,
			NoGroupedNot,
			MissingProperty,
			NoFunctionOnLeft,
			DataOnRight,
			NoFunctions,
			NoGeometricValues,
			BadUnaryMinus,
			UserVariable
		}

		private ProblemCode m_problem;
		private string m_fragment;

		public ProblemCode Code
		{
			get
			{
				return m_problem;
			}
		}

		public string Fragment
		{
			get
			{
				return m_fragment;
			}
		}

		public FdoProblem(ProblemCode problem, string fragment)
		{
			m_problem = problem;
			m_fragment = fragment;
		}
	}
}
namespace Autodesk.Spatial.Studio.Fdo
{
	/// <summary>
	/// One part of an expression: an operator, bracket counts, a negation flag and an operand
	/// marked constant or not. The constructor sets every field to its empty value.
	/// </summary>
	public class ExpressionComponent
	{
		private string m_operator;

		private int m_openBrackets;

		private bool m_negative;

		private string m_operand;

		private bool m_isConstant;

		private int m_closeBrackets;
		
		public ExpressionComponent()
		{
			Operator = null;
			OpenBrackets = 0;
			Negative = false;
			Operand = null;
			IsConstant = false;
			CloseBrackets = 0;
		}

		public string Operator
		{
			get
			{
				return m_operator;
			}
			set
			{
				m_operator = value;
			}
		}

		public int OpenBrackets
		{
			get
			{
				return m_openBrackets;
			}
			set
			{
				m_openBrackets = value;
			}
		}

		public bool Negative
		{
			[return: MarshalAs(U1)]
			get
			{
				return m_negative;
			}
			[param: MarshalAs(U1)]
			set
			{
				m_negative = value;
			}
		}

		public string Operand
		{
			get
			{
				return m_operand;
			}
			set
			{
				m_operand = value;
			}
		}

		public bool IsConstant
		{
			[return: MarshalAs(U1)]
			get
			{
				return m_isConstant;
			}
			[param: MarshalAs(U1)]
			set
			{
				m_isConstant = value;
			}
		}

		public int CloseBrackets
		{
			get
			{
				return m_closeBrackets;
			}
			set
			{
				m_closeBrackets = value;
			}
		}
	}
	public unsafe class FdoExpressionParser
	{
		public enum ParsingResult
		{
			Success,
			SyntaxError,
			InvalidProperties,
			AdvancedSyntax
		}

		/// <summary>
		/// Static, so problems from every parse land in one list shared across the process.
		/// </summary>
		public static ArrayList Problems;

		private static bool AllowAdvanced;

		/// <summary>
		/// Scans the whole list even after a match and compares with the culture-sensitive,
		/// case-sensitive string.Compare. Entries that are not strings become null through as. So a
		/// null name matches any null or non-string entry, because Compare(null, null) is 0.
		/// </summary>
		[return: MarshalAs(U1)]
		private static bool NameFoundInList(string name, ArrayList list)
		{
			bool result = false;
			for (int i = 0; i < list.Count; i++)
			{
				string text = list[i] as string;
				if (string.Compare(name, text) == 0)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Same allocation rules as FdoUtil.ConvertString: (Length + 1) * 2 bytes, saturating at
		/// uint.MaxValue, with the buffer released by this class's FreeString.
		/// </summary>
		private static char* ConvertString(string s)
		{
			int num = 0;
			uint num2 = (uint)(s.Length + 1);
			uint size;
			if (num2 <= 2147483647u)
			{
				size = num2 << 1;
			}
			else
			{
				size = uint.MaxValue;
			}
			char* ptr = (char*)@new(size);
			int length = s.Length;
			if (0 < length)
			{
				do
				{
					ptr[num] = s[num];
					num++;
				}
				while (num < length);
			}
			ptr[length] = '\0';
			return ptr;
		}

		private static void FreeString(char* s)
		{
			delete(s);
		}
	}
}
namespace Autodesk.Spatial.Studio.Fdo
{
	public unsafe class FdoFilterParser
	{
		public enum ParsingResult
		{
			Success,
			SyntaxError,
			InvalidProperties,
			AdvancedSyntax
		}
		/// <summary>
		/// Static and null until assigned, so one name serves every user of the class.
		/// </summary>
		public static string USER_VARIABLE_NAME;
		public static ArrayList Problems;
		private static bool AllowAdvanced;

		[return: MarshalAs(U1)]
		private static bool NameFoundInList(string name, ArrayList list)
		{
			// Behaves the same as FdoExpressionParser.NameFoundInList, including null entries
			// matching a null name.
			bool result = false;
			for (int i = 0; i < list.Count; i++)
			{
				string text = list[i] as string;
				if (string.Compare(name, text) == 0)
				{
					result = true;
				}
			}
			return result;
		}

		private static char* ConvertString(string s)
		{
			int num = 0;
			uint num2 = (uint)(s.Length + 1);
			uint size;
			if (num2 <= 2147483647u)
			{
				size = num2 << 1;
			}
			else
			{
				size = uint.MaxValue;
			}
			char* ptr = (char*)@new(size);
			int length = s.Length;
			if (0 < length)
			{
				do
				{
					ptr[num] = s[num];
					num++;
				}
				while (num < length);
			}
			ptr[length] = '\0';
			return ptr;
		}

		private static void FreeString(char* s)
		{
			delete(s);
		}
	}
	/// <summary>
	/// One condition row: the And/Or word joining it to the previous row, bracket counts, a Not
	/// flag, a property, an operator and a value.
	/// </summary>
	public class FilterCondition
	{
		public enum ConditionPropertyType
		{
			None,
			NumberProperty,
			StringProperty,
			BooleanProperty,
			DateTimeProperty
		}

		private string m_andOr;

		private int m_openBrackets;

		private bool m_not;

		private string m_property;

		/// <summary>
		/// Left at None, the enum's zero value, until a caller sets it.
		/// </summary>
		private ConditionPropertyType m_propertyType;

		/// <summary>
		/// Defaults to false, the same as the other flags on this class.
		/// </summary>
		private bool m_isExpression;

		private string m_operator;

		private string m_value;

		private int m_closeBrackets;

		public string AndOr
		{
			get
			{
				return m_andOr;
			}
			set
			{
				m_andOr = value;
			}
		}

		public int OpenBrackets
		{
			get
			{
				return m_openBrackets;
			}
			set
			{
				m_openBrackets = value;
			}
		}

		public bool Not
		{
			[return: MarshalAs(U1)]
			get
			{
				return m_not;
			}
			[param: MarshalAs(U1)]
			set
			{
				m_not = value;
			}
		}

		public string Property
		{
			get
			{
				return m_property;
			}
			set
			{
				m_property = value;
			}
		}

		public ConditionPropertyType PropertyType
		{
			get
			{
				return m_propertyType;
			}
			set
			{
				m_propertyType = value;
			}
		}

		public bool IsExpression
		{
			[return: MarshalAs(U1)]
			get
			{
				return m_isExpression;
			}
			[param: MarshalAs(U1)]
			set
			{
				m_isExpression = value;
			}
		}

		public string Operator
		{
			get
			{
				return m_operator;
			}
			set
			{
				m_operator = value;
			}
		}

		public string Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}

		public int CloseBrackets
		{
			get
			{
				return m_closeBrackets;
			}
			set
			{
				m_closeBrackets = value;
			}
		}
	}
}
