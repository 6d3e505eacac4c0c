/*
 * Declares fixed-size structs for native types, each with a static CopyFrom that copies one
 * instance into another through pointers. The HT_ structs delegate the copy to matching Module1
 * assignment functions, while Point3D and Vector3D copy their three doubles field by field.
 * HT_Palette also passes a palette to Module1.PaletteDestroy.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Size = 4 pins each HT_ struct to four bytes, so pointers to it step and copy by the native size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct HT_Camera_Projection
{
    public static void CopyFrom(HT_Camera_Projection* destination, HT_Camera_Projection* source)
    {
        Module1.CameraProjectionAssign(destination, source);
    }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct HT_Font_Flags
{
    public static void CopyFrom(HT_Font_Flags* destination, HT_Font_Flags* source)
    {
        Module1.FontFlagsAssign(destination, source);
    }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct HT_Font_Type
{
    public static void CopyFrom(HT_Font_Type* destination, HT_Font_Type* source)
    {
        Module1.FontTypeAssign(destination, source);
    }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct HT_Image_Format
{
    public static void CopyFrom(HT_Image_Format* destination, HT_Image_Format* source)
    {
        Module1.ImageFormatAssign(destination, source);
    }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe struct HT_Palette
{
    public static void CopyFrom(HT_Palette* destination, HT_Palette* source)
    {
        Module1.PaletteAssign(destination, source);
    }

    public static void Destroy(HT_Palette* palette)
    {
        Module1.PaletteDestroy(palette);
    }
}

/// <summary>
/// Three sequential 8-byte doubles fill the 24 bytes exactly, so x, y and z sit at offsets 0, 8 and
/// 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal unsafe struct Point3D
{
    public double x;
    public double y;
    public double z;

    public static void CopyFrom(Point3D* destination, Point3D* source)
    {
        destination->x = source->x;
        destination->y = source->y;
        destination->z = source->z;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal unsafe struct Vector3D
{
    public double x;
    public double y;
    public double z;

    public static void CopyFrom(Vector3D* destination, Vector3D* source)
    {
        destination->x = source->x;
        destination->y = source->y;
        destination->z = source->z;
    }
}
