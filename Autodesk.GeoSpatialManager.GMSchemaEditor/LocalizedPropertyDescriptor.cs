/*
 * Wraps an existing PropertyDescriptor and forwards value access, reset, serialization and type
 * queries to it, so the property behaves exactly like the wrapped one. Only DisplayName and
 * Description change: the untranslated text is used as a key into the localized string table, and
 * the untranslated text is kept when the lookup yields nothing.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.ComponentModel;

    public class LocalizedPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// The wrapped descriptor receives every call except the two text properties.
        /// </summary>
        private PropertyDescriptor baseDescriptor;

        public LocalizedPropertyDescriptor(PropertyDescriptor baseDescriptor)
            : base(baseDescriptor)
        {
            this.baseDescriptor = baseDescriptor;
        }

        public override bool CanResetValue(object component)
        {
            return this.baseDescriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return this.baseDescriptor.GetValue(component);
        }

        public override Type PropertyType
        {
            get { return this.baseDescriptor.PropertyType; }
        }

        public override Type ComponentType
        {
            get
            {
                return this.baseDescriptor.ComponentType;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return this.baseDescriptor.IsReadOnly;
            }
        }

        public override void SetValue(object component, object value)
        {
            this.baseDescriptor.SetValue(component, value);
        }

        public override void ResetValue(object component)
        {
            this.baseDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return this.baseDescriptor.ShouldSerializeValue(component);
        }

        public override string DisplayName
        {
            get
            {
                // The current display name serves as the lookup key. If GetString returns null or
                // "", the raw name is shown, so a missing translation never leaves a blank label.
                string localized = LocalizedStrings.GetString(base.DisplayName);
                return string.IsNullOrEmpty(localized) ? base.DisplayName : localized;
            }
        }

        public override string Description
        {
            get
            {
                // Same fallback as DisplayName, applied to the description text.
                string localized = LocalizedStrings.GetString(base.Description);
                return string.IsNullOrEmpty(localized) ? base.Description : localized;
            }
        }
    }
}
