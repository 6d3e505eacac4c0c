/*
 * Holds the editable attributes of an association property for a property grid, each attribute
 * paired with a converter or drop-down editor that limits or builds its choices. The owner
 * Property is given to the constructor and is reached through WeakParent and Parent to find the
 * owner's class and schema, so Owner must be set before AssociatedClass is assigned. Setting
 * AssociatedClass resolves the named class and then either restores the identity list from the
 * owner or clears it. Clone builds a copy on the same owner and then overwrites every attribute,
 * in an order that keeps the copied identity list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using Microsoft.Win32;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// Summary description for SchemaPropertyCollections.
	/// </summary>
    public class AssociationPropertyAttributesCollection : PropertyAttributesCollection, ICloneable
    {
        /// <summary>
        /// Backing field of Owner; GetAssociatedClass, the constructor and Clone all work from it.
        /// </summary>
        protected Property owner;

        /// <summary>
        /// Resolves the class named by AssociatedClass within the owner's schema. It passes the
        /// owner's WeakParent.Parent.Parent, the name of WeakParent.Parent and the class name to
        /// FeatureClass.LocateClass, and returns whatever that gives, null included. The
        /// AssociatedClass setter and the identity-property editor both rely on it.
        /// </summary>
        public static FeatureClass GetAssociatedClass(AssociationPropertyAttributesCollection assocAttributes)
        {
            FeatureClass featClass = FeatureClass.LocateClass(assocAttributes.Owner.WeakParent.Parent.Parent,
                                assocAttributes.Owner.WeakParent.Parent.Name, 
                                assocAttributes.AssociatedClass);
            return featClass;
        }

        [TypeConverter(typeof(DropDownAssocClassNameEditor))]
        public string AssociatedClass
        {
            get
            {
                return associatedClass;
            }
            set
            {
                // Stored before the lookup, because GetAssociatedClass reads AssociatedClass.
                associatedClass = value;
                FeatureClass assocClass = GetAssociatedClass(this);
                if (assocClass != null)
                {
                    // updated identity properties
                    if (Owner.PropertyType == PropertyType.PropertyType_AssociationProperty &&
                        Owner.AssociatedClass != null && Owner.AssociatedClass.Equals(assocClass.Name))
                    {
                        // Choosing the class the owner already associates with restores the
                        // owner's saved identity properties. For example, with
                        // owner.AssociatedClass "Roads", picking "Roads" copies the owner's list
                        // back. Picking any other class, or a name that resolves to nothing,
                        // leaves the list empty.
                        IdentityProperty.Clear();
                        foreach (string prop in owner.IdentityProperties)
                        {
                            IdentityProperty.Add(prop);
                        }
                    }
                    else
                    {
                        IdentityProperty.Clear();
                    }
                }
                else
                {
                    IdentityProperty.Clear();
                }
            } 
        }

        [TypeConverter(typeof(DeleteRuleTypeConverter))]
        public Autodesk.Gis.Fdo.Schema.DeleteRule DeleteRule
        {
            get
            {
                return deleteRule;
            }
            set
            {
                deleteRule = value;
            }
        }

        [Editor(typeof(IdentityPropertysEditor), typeof(UITypeEditor))]
        public List<string> IdentityProperty
        {
            get
            {
                return identityProperty;
            }
            set
            {
                // Copies into the existing list instead of swapping the reference, so the list
                // instance this object holds stays the same after an editor returns a new list.
                identityProperty.Clear();
                foreach (string prop in value)
                {
                    identityProperty.Add(prop);
                }
            }
        }

        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool LockCascade
        {
            get
            {
                return lockCascade;
            }
            set
            {
                lockCascade = value;
            }
        }

        [TypeConverter(typeof(MultipicityTypeConverter))]
        public string Multiplicity
        {
            get
            {
                return multiplicity;
            }
            set
            {
                multiplicity = value;
            }
        }

        public string ReverseName
        {
            get
            {
                return reverseName;
            }
            set
            {
                reverseName = value;
            }
        }

        ///<remarks>combobox is not use as it allows added strings to the list, I only want a selection of strings. if I can find out how to disable editing I'd use it instead </remarks>
        [TypeConverter(typeof(ReverseMultipicityTypeConverter))]
        public string ReverseMultiplicity
        {
            get
            {
                return reverseMultiplicity;
            }
            set
            {
                reverseMultiplicity = value;
            }
        }

        [Editor(typeof(ReverseIdentityPropertysEditor), typeof(UITypeEditor))]
        public List<string> ReverseIdentityProperties
        {
            get
            {
                return reverseIdentityProperties;
            }
            set
            {
                // Unlike IdentityProperty, this replaces the held list with the one given.
                reverseIdentityProperties = value;
            }
        }

        protected string associatedClass = "";
        private List<string> identityProperty = new List<string>();
        /// <summary>
        /// The defaults are the same localized strings the multiplicity converters offer, so a new
        /// instance shows one of the listed choices.
        /// </summary>
        private string multiplicity = LocalizedStrings.GetString("AssocProperty.Multi_M");
        private string reverseName = "";
        private string reverseMultiplicity = LocalizedStrings.GetString("AssocProperty.ReverseMulti_Zero");
        private List<string> reverseIdentityProperties = new List<string>();
        private DeleteRule deleteRule;
        private bool lockCascade = false;

        /// <summary>
        /// Each constant equals the name of the property it is named after.
        /// </summary>
        public static string PROP_ASSOCCLASS = "AssociatedClass";
        public static string PROP_DELRULE = "DeleteRule";
        public static string PROP_IDENTITYPROP = "IdentityProperty";
        public static string PROP_LOCKCASCADE = "LockCascade";
        public static string PROP_MULTIPLICITY = "Multiplicity";
        public static string PROP_REVERSENAME = "ReverseName";
        public static string PROP_REVERSEMULTI = "ReverseMultiplicity";
        public static string PROP_REVERSEPROP = "ReverseIdentityProperties";

        public AssociationPropertyAttributesCollection(Property owner)
        {
            // Only the reverse identity properties are copied from the owner here; the identity
            // list stays empty until AssociatedClass is set.
            this.Owner = owner;

            foreach (string item in owner.ReverseIdentityProperties)
            {
                this.ReverseIdentityProperties.Add(item);
            }
        }

        [Browsable(false)]
        public Property Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
            }
        }

        #region IClonable Members

        /// <summary>
        /// The copy shares the same owner. The constructor's copy of the owner's reverse identity
        /// properties is then replaced by this instance's list in cloneData.
        /// </summary>
        public virtual object Clone()
        {
            AssociationPropertyAttributesCollection newClone = new AssociationPropertyAttributesCollection(owner);
            cloneData(newClone);
            return newClone;
        }

        protected void cloneData(AssociationPropertyAttributesCollection clone)
        {
            // AssociatedClass is assigned through its setter, which rebuilds or clears the clone's
            // identity list from the owner. The explicit identity copy below must therefore come
            // after it, or it would be overwritten.
            clone.AssociatedClass = (string)this.AssociatedClass.Clone();
            clone.DeleteRule = this.DeleteRule;
            clone.LockCascade = this.LockCascade;
            clone.Multiplicity = (string)this.Multiplicity.Clone();
            clone.ReverseName = (string)this.ReverseName.Clone();
            clone.ReverseMultiplicity = (string)this.ReverseMultiplicity.Clone();

            clone.IdentityProperty.Clear();
            foreach (string obj in this.IdentityProperty)
            {
                clone.IdentityProperty.Add(obj);
            }

            if (this.ReverseIdentityProperties != null)
            {
                clone.ReverseIdentityProperties.Clear();
                foreach (string obj in this.ReverseIdentityProperties)
                {
                    clone.ReverseIdentityProperties.Add(obj);
                }
            }
        }

        #endregion
    }
}
