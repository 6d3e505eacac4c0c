// Stands in for the native data-access (Fdo*) filter, value and schema objects the data grid uses through pointers; each starts with the Gis object header and holds its managed part.
using System;
using System.Collections.Generic;

public enum FdoDataType
{
    FdoDataType_Boolean = 0,
    FdoDataType_Byte = 1,
    FdoDataType_DateTime = 2,
    FdoDataType_Decimal = 3,
    FdoDataType_Double = 4,
    FdoDataType_Int16 = 5,
    FdoDataType_Int32 = 6,
    FdoDataType_Int64 = 7,
    FdoDataType_Single = 8,
    FdoDataType_String = 9,
    FdoDataType_BLOB = 10,
    FdoDataType_CLOB = 11,
}

public enum FdoBinaryLogicalOperations
{
    FdoBinaryLogicalOperations_And = 0,
    FdoBinaryLogicalOperations_Or = 1,
}

/// <summary>A filter: a condition on one property (equal to a value) or two filters joined by and/or.</summary>
public unsafe struct FdoFilter
{
    public GisIDisposable m_base;

    /// <summary>Managed part of a filter: tests one feature's values.</summary>
    public abstract class Condition
    {
        public abstract bool Matches(Func<string, object> valueOf);
    }

    public sealed class ComparisonCondition : Condition
    {
        public readonly string PropertyName;
        public readonly string Value;
        public ComparisonCondition(string propertyName, string value) { PropertyName = propertyName; Value = value; }
        /// <summary>Equal when the value's text matches, ignoring case; a null value matches nothing.</summary>
        public override bool Matches(Func<string, object> valueOf)
        {
            object v = valueOf(PropertyName);
            return v != null && string.Equals(Convert.ToString(v, System.Globalization.CultureInfo.CurrentCulture), Value, StringComparison.CurrentCultureIgnoreCase);
        }
    }

    public sealed class LogicalCondition : Condition
    {
        public readonly Condition Left, Right;
        public readonly FdoBinaryLogicalOperations Operation;
        public LogicalCondition(Condition left, FdoBinaryLogicalOperations op, Condition right) { Left = left; Operation = op; Right = right; }
        public override bool Matches(Func<string, object> valueOf)
        {
            return Operation == FdoBinaryLogicalOperations.FdoBinaryLogicalOperations_And
                ? Left.Matches(valueOf) && Right.Matches(valueOf)
                : Left.Matches(valueOf) || Right.Matches(valueOf);
        }
    }

    public static FdoFilter* CreateComparison(string propertyName, string value)
    {
        return GisObjectHelper.Create<FdoFilter>(new ComparisonCondition(propertyName, value));
    }

    public static Condition GetCondition(FdoFilter* filter)
    {
        return filter == null ? null : (Condition)GisObjectHelper.Target(&filter->m_base);
    }
}

public static unsafe class FdoLogicalFilter
{
    /// <summary>A new filter holding both; each side keeps its own reference.</summary>
    public static FdoFilter* Combine(FdoFilter* left, FdoBinaryLogicalOperations op, FdoFilter* right)
    {
        return GisObjectHelper.Create<FdoFilter>(new FdoFilter.LogicalCondition(FdoFilter.GetCondition(left), op, FdoFilter.GetCondition(right)));
    }
}

/// <summary>A typed value; the managed part is the boxed value (null for a null value).</summary>
public unsafe struct FdoDataValue
{
    public GisIDisposable m_base;
    public static FdoDataValue* Create(object value) { return GisObjectHelper.Create<FdoDataValue>(new Box(value)); }
    public static object GetValue(FdoDataValue* p) { return p == null ? null : ((Box)GisObjectHelper.Target(&p->m_base)).Value; }
    sealed class Box { public readonly object Value; public Box(object v) { Value = v; } }
}

public unsafe struct FdoIdentifier { public GisIDisposable m_base; }

/// <summary>A property definition; the managed part describes the property.</summary>
public unsafe struct FdoPropertyDefinition
{
    public GisIDisposable m_base;

    public sealed class Info
    {
        public bool IsGeometry;
        public bool ReadOnly;
        public bool IsIdentity;
    }

    public static FdoPropertyDefinition* Create(Info info) { return GisObjectHelper.Create<FdoPropertyDefinition>(info); }
    public static Info GetInfo(FdoPropertyDefinition* p) { return p == null ? null : (Info)GisObjectHelper.Target(&p->m_base); }
}

public unsafe struct FdoDataPropertyDefinition { public GisIDisposable m_base; }
public unsafe struct FdoDataPropertyDefinitionCollection { public GisIDisposable m_base; }
public unsafe struct FdoIDescribeSchema { public GisIDisposable m_base; }
public unsafe struct FdoFeatureSchema { public GisIDisposable m_base; }
public unsafe struct FdoClassDefinition { public GisIDisposable m_base; }
public unsafe struct FdoClassCollection { public GisIDisposable m_base; }
