// Stand-in for the data-access library's expression values (Autodesk.Gis.Fdo.Expression): typed data values.
using System;
using System.Globalization;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.Gis.Fdo.Expression
{
    public abstract class DataValue
    {
        protected DataValue(object value) { Value = value; }

        /// <summary>The held value, or null for a null value.</summary>
        public object Value { get; protected set; }

        public bool IsNull { get { return Value == null; } }

        public abstract DataType DataType { get; }

        public override string ToString()
        {
            if (Value == null) return "";
            if (Value is IFormattable) return ((IFormattable)Value).ToString(null, CultureInfo.InvariantCulture);
            return Value.ToString();
        }

        public override bool Equals(object obj)
        {
            var other = obj as DataValue;
            return other != null && other.DataType == DataType && Equals(other.Value, Value);
        }

        public override int GetHashCode() { return Value == null ? 0 : Value.GetHashCode(); }

        /// <summary>Makes the typed value for a data type from a CLR value (null gives a null value).</summary>
        public static DataValue Create(DataType type, object value)
        {
            if (value is DataValue) value = ((DataValue)value).Value;
            if (value == DBNull.Value) value = null;
            var c = CultureInfo.InvariantCulture;
            switch (type)
            {
                case DataType.DataType_Boolean: return value == null ? new BooleanValue() : new BooleanValue(Convert.ToBoolean(value, c));
                case DataType.DataType_Byte: return value == null ? new ByteValue() : new ByteValue(Convert.ToByte(value, c));
                case DataType.DataType_DateTime: return value == null ? new DateTimeValue() : new DateTimeValue(Convert.ToDateTime(value, c));
                case DataType.DataType_Decimal: return value == null ? new DecimalValue() : new DecimalValue(Convert.ToDouble(value, c));
                case DataType.DataType_Double: return value == null ? new DoubleValue() : new DoubleValue(Convert.ToDouble(value, c));
                case DataType.DataType_Int16: return value == null ? new Int16Value() : new Int16Value(Convert.ToInt16(value, c));
                case DataType.DataType_Int32: return value == null ? new Int32Value() : new Int32Value(Convert.ToInt32(value, c));
                case DataType.DataType_Int64: return value == null ? new Int64Value() : new Int64Value(Convert.ToInt64(value, c));
                case DataType.DataType_Single: return value == null ? new SingleValue() : new SingleValue(Convert.ToSingle(value, c));
                case DataType.DataType_Blob: return new BlobValue(value as byte[]);
                default: return value == null ? new StringValue() : new StringValue(Convert.ToString(value, c));
            }
        }
    }

    public class BooleanValue : DataValue
    {
        public BooleanValue() : base(null) { }
        public BooleanValue(bool value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Boolean; } }
    }

    public class ByteValue : DataValue
    {
        public ByteValue() : base(null) { }
        public ByteValue(byte value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Byte; } }
    }

    public class DateTimeValue : DataValue
    {
        public DateTimeValue() : base(null) { }
        public DateTimeValue(DateTime value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_DateTime; } }
        public override string ToString() { return Value == null ? "" : ((DateTime)Value).ToString("s", CultureInfo.InvariantCulture); }
    }

    public class DecimalValue : DataValue
    {
        public DecimalValue() : base(null) { }
        public DecimalValue(double value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Decimal; } }
    }

    public class DoubleValue : DataValue
    {
        public DoubleValue() : base(null) { }
        public DoubleValue(double value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Double; } }
    }

    public class Int16Value : DataValue
    {
        public Int16Value() : base(null) { }
        public Int16Value(short value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Int16; } }
    }

    public class Int32Value : DataValue
    {
        public Int32Value() : base(null) { }
        public Int32Value(int value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Int32; } }
    }

    public class Int64Value : DataValue
    {
        public Int64Value() : base(null) { }
        public Int64Value(long value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Int64; } }
    }

    public class SingleValue : DataValue
    {
        public SingleValue() : base(null) { }
        public SingleValue(float value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Single; } }
    }

    public class StringValue : DataValue
    {
        public StringValue() : base(null) { }
        public StringValue(string value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_String; } }
    }

    public class BlobValue : DataValue
    {
        public BlobValue(byte[] value) : base(value) { }
        public override DataType DataType { get { return DataType.DataType_Blob; } }
        public override string ToString() { return Value == null ? "" : Convert.ToBase64String((byte[])Value); }
    }
}
