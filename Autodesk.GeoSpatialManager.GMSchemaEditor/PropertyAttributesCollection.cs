namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// The attributes of one property kind, as the property grid of the property panel shows
    /// them. Each kind copies itself through its own ICloneable.Clone.
    /// </summary>
    public abstract class PropertyAttributesCollection : System.ICloneable
    {
        public object Clone()
        {
            return ((System.ICloneable)this).Clone();
        }

        object System.ICloneable.Clone()
        {
            return MemberwiseClone();
        }
    }
}
