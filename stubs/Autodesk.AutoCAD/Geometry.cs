// Stands in for the CAD host's geometry types (Autodesk.AutoCAD.Geometry).
namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public void AddExtents(Extents3d other)
        {
            MinPoint = new Point3d(System.Math.Min(MinPoint.X, other.MinPoint.X), System.Math.Min(MinPoint.Y, other.MinPoint.Y), System.Math.Min(MinPoint.Z, other.MinPoint.Z));
            MaxPoint = new Point3d(System.Math.Max(MaxPoint.X, other.MaxPoint.X), System.Math.Max(MaxPoint.Y, other.MaxPoint.Y), System.Math.Max(MaxPoint.Z, other.MaxPoint.Z));
        }
        public override string ToString() { return "(" + MinPoint + "," + MaxPoint + ")"; }
    }
}
