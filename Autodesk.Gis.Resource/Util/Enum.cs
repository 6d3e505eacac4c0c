/*
 * Reflection-based enum helpers. Parse turns a comma-separated list of member names into field
 * values and ORs them together according to the underlying type. GetValues collects the values of
 * the defined members.
 */
using System;
using System.Reflection;

namespace Autodesk.Gis.Resource.Util
{
	public class Enum
	{
		// Helper function for flagged enums.
		public static object Parse (Type enumType, string value, bool ignoreCase)
		{
			if (!(enumType.IsEnum))
			{
				throw new ArgumentException ("Invalid enum parse");
			}

			object enumValue = null;
			FieldInfo[] fields = enumType.GetFields ();
			// Spaces are removed before splitting, so "A, B" yields the names A and B.
			value = value.Replace (" ", "");
			string[] enums = value.Split (new char[] { ',' });
			for (int i = 0; i < enums.Length; i++)
			{
				object enumVal = null;
				if (ignoreCase)
				{
					for (int j = 0; j < fields.Length; j++)
					{
						if (fields[j].Name.ToUpper ().Equals (enums[i].ToUpper ()))
						{
							enumVal = fields[j].GetValue (enumType);
							break;
						}
					}
				}
				else
				{
					for (int j = 0; j < fields.Length; j++)
					{
						if (fields[j].Name.Equals (enums[i]))
						{
							enumVal = fields[j].GetValue (enumType);
							break;
						}
					}
				}

				// An empty or unknown name throws, and so does the empty item left by a trailing
				// comma.
				if (enumVal == null)
				{
					throw new ArgumentException ("Invalid enum parse");
				}

				// The first value seeds the result and later ones are ORed in, so flags 1 and 4
				// give 5.
				if (i == 0)
				{
					enumValue = enumVal;
				}
				else
				{
					// Each underlying type needs its own casts because the values are boxed;
					// 16-bit and 8-bit results are cast back because | widens them to int.
					Type enumUnderlyingType = System.Enum.GetUnderlyingType (enumType);
					if (enumUnderlyingType == typeof (Int32))
					{
						enumValue = ((Int32) enumValue) | ((Int32) enumVal);
					}
					else if (enumUnderlyingType == typeof (UInt32))
					{
						enumValue = ((UInt32) enumValue) | ((UInt32) enumVal);
					}
					else if (enumUnderlyingType == typeof (UInt16))
					{
						enumValue = (UInt16) (((UInt16) enumValue) | ((UInt16) enumVal));
					}
					else if (enumUnderlyingType == typeof (Byte))
					{
						enumValue = (Byte) (((Byte) enumValue) | ((Byte) enumVal));
					}
					else if (enumUnderlyingType == typeof (Int64))
					{
						enumValue = ((Int64) enumValue) | ((Int64) enumVal);
					}
					else if (enumUnderlyingType == typeof (UInt64))
					{
						enumValue = ((UInt64) enumValue) | ((UInt64) enumVal);
					}
				}
			}

			return enumValue;
		}

		public static object Parse (Type enumType, string value)
		{
			return Parse (enumType, value, false);
		}

		public static Array GetValues (Type type)
		{
			if (type.IsEnum)
			{
				FieldInfo[] fields = type.GetFields ();
				// GetFields also returns the enum's instance value field, so one slot fewer is
				// allocated, and IsDefined below skips that field.
				object[] values = new Object[fields.Length - 1];

				int numEnums = 0;
				for (int i = 0; i < fields.Length; i++)
				{
					if (System.Enum.IsDefined (type, fields[i].Name))
					{
						values[numEnums] = fields[i].GetValue (type);
						numEnums++;
					}
				}

				// A trimmed copy is returned only when fewer members were found than slots.
				if (numEnums < values.Length)
				{
					object[] myvalues = new object[numEnums];
					Array.Copy (values, 0, myvalues, 0, numEnums);
					return myvalues;
				}
				else
					return values;
			}
			else
				throw new ArgumentException ("Invalid enum type");
		}
	}
}
