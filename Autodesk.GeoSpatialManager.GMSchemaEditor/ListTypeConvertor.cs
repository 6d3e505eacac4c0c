namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using System.Globalization;
    using Autodesk.Gis.Fdo.Schema;

    // TypeConverter derived classes must have a default constructor. The PropertyGrid uses the default constructor to
    // instantiate type converter objects to convert specific types.That is why the constructor is public
    public class ListTypeConvertor : ExpandableObjectConverter
    {
        // Create the standard value collection of the three list types
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Each choice gets a fresh instance tied to the same attributes object, so picking one
            // discards any identity or order set on the previous list type.
            ObjectPropertyAttributesCollection obj = context.Instance as ObjectPropertyAttributesCollection;
            IListTypeForObjectProperty[] listTypes = new IListTypeForObjectProperty[3];
            listTypes[0] = new ValueListTypeForObjectProperty(obj);
            listTypes[1] =new CollectionListyTypeForObjectProperty(obj);
            listTypes[2] = new OrderedCollectionListTypeForObjectProperty(obj);
   
            return new StandardValuesCollection((ICollection)listTypes);
        }

        // Use dropdown for value list so that we can pick one from standard values
        // The default style is DropDown
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Test if the type converter can convert from values of its type to the specified type
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // This reports support for the interface type, while ConvertTo below handles only
            // string.
            if (destinationType == typeof(IListTypeForObjectProperty)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        // Convert value into string

        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value,
            Type destinationType)
        {
            if (destinationType == typeof(string) && value is IListTypeForObjectProperty)
            {
                // The grid shows the localized type text, and ConvertFrom maps that same text
                // back.
                return (value as IListTypeForObjectProperty).TypeText;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Test if the type converter can convert from the specified type to its own type.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only test string type
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Convert specified value into the type of the type converter.
        /// value can only be a string
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    ObjectPropertyAttributesCollection obj = context.Instance as ObjectPropertyAttributesCollection;
                    // Matching ignores case against the localized texts; a string matching none
                    // falls through to the base converter, which is expected to throw.
                    if (String.Compare(value as string, ValueListTypeForObjectProperty.typeText, true) == 0)
                        return new ValueListTypeForObjectProperty(obj);
                    else if (String.Compare(value as string, CollectionListyTypeForObjectProperty.typeText, true) == 0)
                        return new CollectionListyTypeForObjectProperty(obj);
                    else if (String.Compare(value as string, OrderedCollectionListTypeForObjectProperty.typeText, true) == 0)
                        return new OrderedCollectionListTypeForObjectProperty(obj);
                }

                catch
                {
                    // Should never be triggered
                    throw new System.ArgumentException("Should never be triggered.");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
