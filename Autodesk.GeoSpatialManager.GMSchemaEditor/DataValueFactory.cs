/*
 * Turns a text value into a typed FDO expression value chosen by the schema DataType. Each
 * boolean, numeric and date case parses the string and, if parsing throws for any reason, returns
 * that value type built with its parameterless constructor instead of letting the error escape.
 * Strings pass straight through, and a null string gets the parameterless StringValue. A DataType
 * with no case here raises a WarningException carrying a localized message.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using Autodesk.Gis.Fdo.Expression;
    using Autodesk.Gis.Fdo.Schema;
    using System;

    public class DataValueFactory
    {
        /// <summary>
        /// Null, badly formatted and out-of-range text all end in the catch branch, so callers
        /// can't tell a failed parse from a default value. For example, "300" as Byte overflows and
        /// "12.5" as Int32 is not an integer; each yields the parameterless ByteValue or
        /// Int32Value.
        /// </summary>
        public static DataValue Convert(DataType type, string value)
        {
            switch (type)
            {
                case DataType.DataType_Boolean:
                    try
                    {
                        return new BooleanValue(bool.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new BooleanValue();
                    }

                case DataType.DataType_Byte:
                    try
                    {
                        return new ByteValue(byte.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new ByteValue();
                    }

                case DataType.DataType_DateTime:
                    try
                    {
                        // DateTime.Parse reads the text using the current culture, so the same
                        // string can parse differently depending on the machine's regional
                        // settings.
                        return new DateTimeValue(DateTime.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new DateTimeValue();
                    }

                case DataType.DataType_Decimal:
                    try
                    {
                        // The decimal case is parsed as a double and handed to DecimalValue, so
                        // the text passes through double precision first.
                        return new DecimalValue(double.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new DecimalValue();
                    }

                case DataType.DataType_Double:
                    try
                    {
                        return new DoubleValue(double.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new DoubleValue();
                    }

                case DataType.DataType_Int16:
                    try
                    {
                        return new Int16Value(short.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new Int16Value();
                    }

                case DataType.DataType_Int32:
                    try
                    {
                        return new Int32Value(int.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new Int32Value();
                    }

                case DataType.DataType_Int64:
                    try
                    {
                        return new Int64Value(long.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new Int64Value();
                    }

                case DataType.DataType_Single:
                    try
                    {
                        return new SingleValue(float.Parse(value));
                    }
                    catch (Exception)
                    {
                        return new SingleValue();
                    }

                case DataType.DataType_String:
                    // Null is mapped to the parameterless StringValue, not passed to the
                    // one-argument constructor.
                    if (value == null)
                    {
                        return new StringValue();
                    }
                    return new StringValue(value);
            }
            // Reached for any DataType not matched by a case above; the message text comes from
            // the localized string table.
            throw new WarningException(LocalizedStrings.GetString("DataConverter.UnsupportedDataType"));
        }

        /// <summary>
        /// Returns a new one-element byte array whatever the input is; the argument is not read.
        /// </summary>
        public static byte[] ToLob(string input)
        {
            return new byte[1];
        }
    }
}
