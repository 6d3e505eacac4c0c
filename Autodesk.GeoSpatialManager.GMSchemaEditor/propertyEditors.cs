/*
 * Property-grid editors and converters for the association attributes. Two drop-down editors let
 * the user tick identity properties from a list of data property names, taken either from the
 * associated class or from the owner's own class. Each editor returns a new list only when the
 * choice changed. CustomTypeConverter maps between display strings and values through two parallel
 * lists, filled in a constructor or lazily from the grid context. Its subclasses either supply
 * fixed multiplicity and delete-rule choices or rebuild the list of the schema's other class names
 * on every request.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// Summary description for propertyEditors.
	/// </summary>

    public class IdentityPropertysEditor : UITypeEditor
    {
        /// <summary>
        /// DropDown makes the grid show an arrow button that opens the picker under the property.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Access the Property Browser's UI display service 
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(
                typeof(IWindowsFormsEditorService));

            // Drop the strings picker if the service is available 
            if (editorService != null)
            {
                // get list of data properties 
                List<string> stringOptions = new List<string>();
                // The options are the data properties of the class chosen in AssociatedClass.
                FeatureClass ownerClass = AssociationPropertyAttributesCollection.GetAssociatedClass(context.Instance as AssociationPropertyAttributesCollection);
                if ( ownerClass != null ) {
                    foreach ( Item p in ownerClass.Children ) {
                        // Children are expected to be Property items; each one is read as such.
                        Property prop = p as Property;
                        if (prop.PropertyType == PropertyType.PropertyType_DataProperty)
                        {
                            stringOptions.Add(prop.Name);
                        }
                    }
                }
                else
                {
                    // When AssociatedClass does not resolve to a class, an exception is thrown
                    // instead of showing an empty picker.
                    throw new Exception(LocalizedStrings.GetString("AssocProp.NoAssocClass"));
                }
                List<string> selectedOptions;
                List<string> oldValue = value as List<string>;
                if ( oldValue != null ) {
                    // A copy is made so the picker works on its own list, leaving the old value as
                    // it was for the comparison below.
                    selectedOptions = new List<string>(oldValue.ToArray());
                }
                else {
                    selectedOptions = new List<string>();
                }

                StringsPickerEditorControl StringsPicker = new StringsPickerEditorControl();
                StringsPicker.SetContent(stringOptions, selectedOptions);
                //     Drops the specified System.Windows.Forms.Control down into the Properties

                editorService.DropDownControl(StringsPicker);
                // DropDownControl returns once the drop-down closes, so SelectedStrings holds the
                // user's final choice here.
                List<string> newSelectedOptions = StringsPicker.SelectedStrings;
                // value already exists, store it in currently stored value
                // there's a tight integration here because this method
                // is called to store the values, normally a Set interface
                // would work better to tightly integrate with Item.
                // It was found this requires the least amount of rework for now
                // as a side effect the Item value does not need to know about a dependancy for set and get

                selectedOptions.Clear();
                foreach (string newString in newSelectedOptions)
                {
                    selectedOptions.Add(newString);
                }


                // since the Object Memory only contains value, and we can't change
                // the memory address of value (returned value) we need to check
                // value with the returned value (selectedOptions);
                if (oldValue == null)
                {
                    // With no previous list, any result counts as a change.
                    value = selectedOptions;
                }
                else
                {
                    // Returning the old reference tells the grid nothing changed, so the new list
                    // is returned only when the counts differ or some new entry is missing from
                    // the old list.
                    if (oldValue.Count != selectedOptions.Count)
                    {
                        value = selectedOptions;
                    }
                    else
                    {
                        // For example, old [A, B] and new [B, A] keep the old list, while new [A,
                        // C] returns the new one, since C is not in the old list.
                        foreach (string selectedOption in selectedOptions)
                        {
                            if (!oldValue.Contains(selectedOption))
                            {
                                value = selectedOptions;
                                break;
                            }
                        }
                    }
                }
 
            } 
             // Without the editor service, value is returned unchanged.
             return value;
        }
    }

    public class ReverseIdentityPropertysEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Access the Property Browser's UI display service 
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(
                typeof(IWindowsFormsEditorService));

            // Drop the strings picker if the service is available 
            if (editorService != null)
            {
                // get list of data properties 
                List<string> stringOptions = new List<string>();
                // Unlike the identity editor, the options come from the owner's own class, its
                // WeakParent. The owner property itself is left out by reference comparison.
                FeatureClass ownerClass = (context.Instance as AssociationPropertyAttributesCollection).Owner.WeakParent as FeatureClass;
                foreach (Item p in ownerClass.Children)
                {
                    Property prop = p as Property;
                    if (prop.PropertyType == PropertyType.PropertyType_DataProperty &&
                        prop != (context.Instance as AssociationPropertyAttributesCollection).Owner)
                    {
                        stringOptions.Add(prop.Name);
                    }
                }

                List<string> selectedOptions;
                List<string> oldValue = value as List<string>;
                // From here on the steps match IdentityPropertysEditor: copy, pick, then return
                // the old list unless the choice changed.
                if (oldValue != null) {
                    selectedOptions = new List<string>(oldValue.ToArray());
                }
                else {
                    selectedOptions = new List<string>();
                }

                StringsPickerEditorControl StringsPicker = new StringsPickerEditorControl();
                StringsPicker.SetContent(stringOptions, selectedOptions);
                //     Drops the specified System.Windows.Forms.Control down into the Properties

                editorService.DropDownControl(StringsPicker);
                List<string> newSelectedOptions = StringsPicker.SelectedStrings;
                // value already exists, store it in currently stored value
                // there's a tight integration here because this method
                // is called to store the values, normally a Set interface
                // would work better to tightly integrate with Item.
                // It was found this requires the least amount of rework for now
                // as a side effect the Item value does not need to know about a dependancy for set and get

                selectedOptions.Clear();
                foreach (string newString in newSelectedOptions)
                {
                    selectedOptions.Add(newString);
                }


                // since the Object Memory only contains value, and we can't change
                // the memory address of value (returned value) we need to check
                // value with the returned value (selectedOptions);
                if (oldValue == null)
                {
                    value = selectedOptions;
                }
                else
                {
                    if (oldValue.Count != selectedOptions.Count)
                    {
                        value = selectedOptions;
                    }
                    else
                    {
                        foreach (string selectedOption in selectedOptions)
                        {
                            if (!oldValue.Contains(selectedOption))
                            {
                                value = selectedOptions;
                                break;
                            }
                        }
                    }
                }

            }
            return value;

           
        }
    }
    
    /// <summary>
    /// Base converter in which stringList[i] is the text shown for valueList[i], so the two lists
    /// must keep the same order. customType names the value type converted to and from strings.
    /// </summary>
    public class CustomTypeConverter : TypeConverter
    {
        protected List<string> stringList;
        protected List<object> valueList;
        protected Type customType;
        protected bool supportsValueExclusive;
        protected bool supportsStandardValues;

        public CustomTypeConverter()
        {
            // Exclusive standard values make the grid offer only the listed entries rather than
            // accept typed text.
            supportsValueExclusive = true;
            supportsStandardValues = true;
            customType = null;
        }

        public virtual bool compare(object object1, object object2)
        {
            // The default match is Equals on the stored value.
            return object1.Equals(object2);
        }
        
        public virtual object cast(object o)
        {
            return o;
        }

        /// <summary>
        /// Subclasses override this to fill both lists from the grid context; by default it does
        /// nothing and leaves the lists null.
        /// </summary>
        public virtual void initializeListFromContext(ITypeDescriptorContext context)
        {

        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return supportsStandardValues;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return supportsValueExclusive;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (valueList != null)
            {
                return new StandardValuesCollection(valueList.ToArray());
            }
            else
            {
                return base.GetStandardValues(context);
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (customType == destinationType)
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (customType != null && value is string)
            {
                // The lists are built from the context on demand, only when no constructor filled
                // them.
                if (stringList == null)
                {
                    initializeListFromContext(context);
                }

                if (stringList != null)
                {
                    // Typed text is matched exactly. For example, with the delete-rule lists the
                    // Prevent label at index 1 gives valueList[1], DeleteRule_Prevent. Text not in
                    // the list, or an index past the end of valueList, falls through to the base
                    // converter.
                    int index = stringList.IndexOf((string)value);
                    if (index >= 0 && index < valueList.Count)
                    {
                        return cast(valueList[index]);
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A null value is left to the base conversion, which gives an empty string.
            if (customType != null && typeof(string) == destinationType && value != null && customType == value.GetType())
            {
                // The lists are filled lazily here too, this time checked through valueList.
                if (valueList == null)
                {
                    initializeListFromContext(context);
                }

                if (valueList != null)
                {
                    // The first entry that compare matches wins and its display text is returned;
                    // a value with no match falls through to the base conversion.
                    for (int i = 0; i < valueList.Count; i++)
                    {
                        if (compare(valueList[i], value))
                        {
                            return stringList[i];
                        }
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Offers the names of the schema's other classes as the associated-class choices; values and
    /// display strings are the same names.
    /// </summary>
    class DropDownAssocClassNameEditor : CustomTypeConverter
    {
        public DropDownAssocClassNameEditor()
        {
            customType = typeof(string);
        }

        public override void initializeListFromContext(ITypeDescriptorContext context)
        {
                stringList = new List<string>();
                valueList = new List<object>();

                // The owner's WeakParent is its class, and that class's Parent is the schema;
                // every schema child is cast to FeatureClass.
                Schema schema = (context.Instance as AssociationPropertyAttributesCollection).Owner.WeakParent.Parent as Schema;
                FeatureClass parentClass = (FeatureClass)(context.Instance as AssociationPropertyAttributesCollection).Owner.WeakParent;

                foreach (Item p in schema.Children)
                {
                    FeatureClass fc = (FeatureClass)p;
                    // The owner's own class is skipped by name, so it is not offered as its own
                    // associated class.
                    if (!fc.Name.Equals(parentClass.Name))
                    {
                        valueList.Add(fc.Name);
                        stringList.Add(fc.Name);
                    }
                }
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The lists are rebuilt on every request, so classes added or renamed since the last
            // drop-down appear. ConvertTo and ConvertFrom reuse the last lists built.
            initializeListFromContext(context);
            return new StandardValuesCollection(valueList.ToArray());
        }
    }

    class ReverseMultipicityTypeConverter : CustomTypeConverter
    {
        public ReverseMultipicityTypeConverter()
        {
            customType = typeof(string);
            // The values are the display strings themselves, so conversion only restricts the
            // choice to these two localized entries.
            stringList = new List<string>(new string[] { LocalizedStrings.GetString("AssocProperty.ReverseMulti_Zero"), LocalizedStrings.GetString("AssocProperty.ReverseMulti_One") });
            valueList = new List<object>();
            foreach(string s in stringList)
            {
                valueList.Add(s);
            }
        }
    }

    class MultipicityTypeConverter : CustomTypeConverter
    {
        public MultipicityTypeConverter()
        {
            customType = typeof(string);
            // Same pattern with the Multi_One and Multi_M labels; the Multi_M entry is also the
            // attribute's default.
            stringList = new List<string>(new string[] { LocalizedStrings.GetString("AssocProperty.Multi_One"), LocalizedStrings.GetString("AssocProperty.Multi_M") });
            valueList = new List<object>();
            foreach(string s in stringList)
            {
                valueList.Add(s);
            }
        }
    }

    class DeleteRuleTypeConverter : CustomTypeConverter
    {
        public DeleteRuleTypeConverter()
        {
            customType = typeof(Autodesk.Gis.Fdo.Schema.DeleteRule);
            stringList = new List<string>();
            // The display order here must match the enum order in valueList below, since entries
            // pair by index.
            stringList.Add(LocalizedStrings.GetString("DeleteRule.Cascade"));
            stringList.Add(LocalizedStrings.GetString("DeleteRule.Prevent"));
            stringList.Add(LocalizedStrings.GetString("DeleteRule.Break"));
            valueList = new List<object>();
            valueList.Add(Autodesk.Gis.Fdo.Schema.DeleteRule.DeleteRule_Cascade);
            valueList.Add(Autodesk.Gis.Fdo.Schema.DeleteRule.DeleteRule_Prevent);
            valueList.Add(Autodesk.Gis.Fdo.Schema.DeleteRule.DeleteRule_Break);
        }

        public override bool compare(object object1, object object2)
        {
            // Matches two delete rules by their integer value.
            return ((int)object1 == (int)object2);
        }
    }
}
