/*
 * Converts the identity property of collection and ordered collection list types. It offers a
 * drop-down made of a null entry followed by the data properties of the class named in the owner's
 * ClassName. The class is found by splitting that name into schema and class parts and locating it
 * from the data store above the owning feature class. ConvertTo shows a property by its name, and
 * ConvertFrom turns a chosen name back into the matching property definition.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using System.Globalization;
    using System.Collections;
    using System.Collections.Generic;
    using Autodesk.Gis.Fdo.Schema;

    internal class IdentityPropertyDropDownEditor : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Value list types get no choices, so no drop-down values are returned for them.
            if (context.Instance is ValueListTypeForObjectProperty) return null;

            List<DataPropertyDefinition> dataProperties = new List<DataPropertyDefinition>();

            // The leading null entry lets the user clear the identity property. ConvertTo shows it
            // as an empty string.
            dataProperties.Add(null);

            ObjectPropertyAttributesCollection objAttributes;
            // The owning attribute collection is only reachable through the two collection list
            // types. Any other instance gets no values.
            if (context.Instance is CollectionListyTypeForObjectProperty)
                objAttributes = (context.Instance as CollectionListyTypeForObjectProperty).Owner;
            else if (context.Instance is OrderedCollectionListTypeForObjectProperty)
                objAttributes = (context.Instance as OrderedCollectionListTypeForObjectProperty).Owner;
            else
                return null;


            // With no class named, the list holds only the null entry.
            if (objAttributes.ClassName != null && String.Compare(objAttributes.ClassName, "", true) != 0)
            {
                FeatureClass fc = GetAssociatedClass(objAttributes);
                // Get all data properties
                foreach (PropertyDefinition def in ((ClassDefinition)fc).Properties)
                {
                    if (def is DataPropertyDefinition)
                    {
                        dataProperties.Add(def as DataPropertyDefinition);
                    }
                }
            }

            return new StandardValuesCollection((ICollection)dataProperties.ToArray());
        }

        static private FeatureClass GetAssociatedClass(ObjectPropertyAttributesCollection objAttributes)
        {
            // The name is split at the first dot. For example, "Roads.Street" gives schema "Roads"
            // and class "Street", and "A.B.C" gives "A" and "B.C". With no dot, or a dot at index
            // 0, the schema stays empty and the whole text is used as the class name.
            int index = objAttributes.ClassName.IndexOf('.');
            string schemaName = "";
            string className = objAttributes.ClassName;
            if (index > 0)
            {
                schemaName = objAttributes.ClassName.Substring(0, index);
                className = objAttributes.ClassName.Substring(index + 1);
            }
            // Searches from two Parent steps above the owning feature class, which is the same
            // node that DropDownObjectClassNameEditor treats as the DataStore.
            FeatureClass fc = FeatureClass.LocateClass(objAttributes.Owner.WeakParent.Parent.Parent, schemaName, className);
            return fc;
        }

        /// <summary>
        /// Check if we can convert to the specified type
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        // Convert DataPropertyDefinition into string
        public override object ConvertTo(
            ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value,
            System.Type destinationType)
        {
            // A null value becomes an empty string for any destination type, before the type
            // check.
            if (value == null) return "";

            if (destinationType == typeof(string) && value is DataPropertyDefinition)
            {
                return (value as DataPropertyDefinition).Name;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            // We can only convert from string
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Reverses ConvertTo: it looks up a property name in the owner's class. An empty string
        /// returns null, which clears the identity property. Non-string input returns null, and so
        /// do instances of other types.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    Property owner;
                    if (context.Instance is CollectionListyTypeForObjectProperty)
                    {
                        ObjectPropertyAttributesCollection objAttributes =
                            (context.Instance as CollectionListyTypeForObjectProperty).Owner;
                        owner = objAttributes.Owner;
                    }
                    else if (context.Instance is OrderedCollectionListTypeForObjectProperty)
                    {
                        ObjectPropertyAttributesCollection objAttributes =
                            (context.Instance as OrderedCollectionListTypeForObjectProperty).Owner;
                        owner = objAttributes.Owner;
                    }
                    else
                        return null;

                    if (value == null || String.Compare((value as string),"",true) == 0) return null;

                    ObjectPropertyAttributesCollection objAttributes1 = null;
                    if (context.Instance is CollectionListyTypeForObjectProperty)
                        objAttributes1 = (context.Instance as CollectionListyTypeForObjectProperty).Owner;
                    else if (context.Instance is OrderedCollectionListTypeForObjectProperty)
                        objAttributes1 = (context.Instance as OrderedCollectionListTypeForObjectProperty).Owner;
                    else
                        return null;

                    if (objAttributes1.ClassName != null && String.Compare(objAttributes1.ClassName, "", true) != 0)
                    {
                        ClassDefinition fc = (ClassDefinition)GetAssociatedClass(objAttributes1);
                        // Looks up the property by the same name ConvertTo produced, so the round
                        // trip gives back the listed definition.
                        return (fc.Properties.get_RealTypeItem(value as string));
                    }
                }
                catch (Exception exception)
                {
                    // Any failure while resolving is passed to the shared error handler, and the
                    // method then returns null.
                    GMErrorHandler.Instance().HandleException(this, exception);
                }
            }
            return null;
        }
    
    }
}
