/*
 * Fills a drop-down with "schema.class" names of every non-object feature class in the data store,
 * leaving out the class that owns the property being edited.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
using System.ComponentModel;
    using Autodesk.Gis.Fdo.Schema;
   

    internal class DropDownObjectClassNameEditor : CustomTypeConverter
    {

        public DropDownObjectClassNameEditor()
        {
            this.customType = typeof(string);
        }

        public override void initializeListFromContext(ITypeDescriptorContext context)
        {
            stringList = new List<string>();
            valueList = new List<Object>();

            // Requires context.Instance to be an ObjectPropertyAttributesCollection.
            // Owner.WeakParent is taken as the source feature class, and two Parent steps up from
            // it must be the DataStore.
            DataStore store = (context.Instance as ObjectPropertyAttributesCollection).Owner.WeakParent.Parent.Parent as DataStore;
            FeatureClass srcFeatureClass = (context.Instance as ObjectPropertyAttributesCollection).Owner.WeakParent as FeatureClass;

            foreach (Schema schema in store.Children)
            {
                foreach (FeatureClass fc in schema.Children)
                {
                    // Example: with source "S.Parcel" and classes S.Parcel, S.Road and an object
                    // class S.Addr, only "S.Road" is added.
                    if (srcFeatureClass.Parent.Name+"."+srcFeatureClass.Name != schema.Name + "." + fc.Name
                        && fc.Type != ClassType.Object)
                    {
                        String val = schema.Name +"."+ fc.Name;
                        stringList.Add(val);
                        valueList.Add(val);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the lists on every call, so the drop-down reflects the schemas as they are now.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            initializeListFromContext(context);
            return new StandardValuesCollection((ICollection)valueList.ToArray());
        }
    }
}
