// Stands in for the CAD host's native database, colour and reactor types the data grid uses through pointers.
using System;

public unsafe struct AcRxObject { public IntPtr m_vtbl; }
public unsafe struct AcRxEventReactor { public IntPtr m_vtbl; }
public unsafe struct AcApDocManagerReactor { public IntPtr m_vtbl; public byte m_flag; }
public unsafe struct AcApDocument { public IntPtr m_vtbl; }
/// <summary>A drawing database; m_id is the managed database's GCHandle.</summary>
public unsafe struct AcDbDatabase { public IntPtr m_handle; }
/// <summary>An opened drawing object; m_id is the object's id value.</summary>
public unsafe struct AcDbObject { public IntPtr m_vtbl; public long m_id; }
public unsafe struct AcDbObjectId { public long m_id; }
public unsafe struct AcDbExtents { public double m_minX, m_minY, m_minZ, m_maxX, m_maxY, m_maxZ; }
public unsafe struct AcCmEntityColor { public int m_rgbm; }
public unsafe struct AcCmTransparency { public int m_alpha; }
public unsafe struct AcGiStyleAttributes { public IntPtr m_vtbl; public AcCmEntityColor m_color; }

namespace Acad
{
    public enum ErrorStatus { eOk = 0, eNullObjectId = 5, eInvalidOpenState = 7, eWasErased = 84 }
}

namespace AcDb
{
    public enum OpenMode { kForRead = 0, kForWrite = 1, kForNotify = 2 }
}
