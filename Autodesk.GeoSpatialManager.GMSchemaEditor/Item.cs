using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// The item's base class. It implements some features.
    /// </summary>
    public abstract class Item
    {
        /// <summary>
        /// the description's max length
        /// </summary>
        public const int MAX_DESC_LEN = 255;

        /// <summary>
        /// item's parent item
        /// </summary>
        Item m_parent;
        /// <summary>
        /// Held alongside m_parent but not cleared by Detach, so after detaching it still points at
        /// the former parent while Parent returns null.
        /// </summary>
        Item weakParent;


        /// <summary>
        /// Get or set a weak reference of the parent, it used for process the event.
        /// When invoke the parent's method, we check whether it is still in the tree.
        /// </summary>
        public Item WeakParent
        {
            get
            {
                return weakParent;
            }
            set
            {
                weakParent = value;
            }
        }
        /// <summary>
        /// item's children collection
        /// </summary>
        ArrayList m_child;

        /// <summary>
        /// item's identifier
        /// </summary>
        string m_key;

        /// <summary>
        /// item's internal name
        /// </summary>
        string m_internalName;

        /// <summary>
        /// item's name
        /// </summary>
        string m_name;

        /// <summary>
        /// item's description
        /// </summary>
        string m_desc;

        /// <summary>
        /// the update's flag of command stack
        /// </summary>
        bool m_isCreated;

        /// <summary>
        /// the update's flag of command stack
        /// </summary>
        protected bool m_isModified;

        /// <summary>
        /// the flag to indicate whether the physcial attribute is modified
        /// </summary>
        protected bool m_isPhysicalMappingModified;

        /// <summary>
        /// item's key generator
        /// </summary>
        static private int m_seed = 0;

        /// <summary>
        /// construct an item without parent
        /// </summary>
        /// <param name="name">item's name</param>
        /// <param name="desc">item's description</param>
        /// <param name="isCreated">the created flag</param>
        protected Item(string name, string desc, bool isCreated)
        {
            // Both parent links start null; only the constructors taking a parent, and Attach, set
            // them.
            weakParent = m_parent = null;
            m_child = new ArrayList();
            m_internalName = name;
            m_name = name;
            m_desc = desc;
            // Keys come from one static counter shared by every item type, so the first item gets
            // "1", the next "2", and no two items in a run share a key; the counter is never
            // reset, even by InitializeItemMapping.
            m_key = "" + (++m_seed);
            m_isCreated = isCreated;
            // An item loaded from the store starts unmodified and a newly made one starts
            // modified, so new items are picked up by the IsCascadModified checks until cleared.
            m_isModified = !isCreated;
            if (isCreated)
            {
                // Only items with isCreated true record an original name; otherwise OriginalName
                // stays null.
                _originalName = name;
            }
        }

        /// <summary>
        /// construct an item without parent, with a specified internal name
        /// </summary>
        protected Item(string internalName, string name, string desc, bool isCreated)
          : this(name, desc, isCreated)
        {
            // Runs after the chained constructor, which first set the internal name to the display
            // name.
            m_internalName = internalName;
        }

        /// <summary>
        /// construct an item and add it to the parent's children
        /// </summary>
        protected Item(Item parent, string name, string desc, bool isCreated)
          : this(name, desc, isCreated)
        {
            weakParent = m_parent = parent;
            if (m_parent != null)
            {
                // The child joins the parent's list before the path is built, but GetPath only
                // walks Parent links, so the path is parent path plus '.' plus name.
                m_parent.AddChild(this);
                try
                {
                    // A duplicate full path makes Dictionary.Add throw; the error goes to the
                    // handler and the item stays in the tree without being indexed.
                    _itemMapping.Add(GetPath('.'), this);
                }
                catch (Exception e)
                {
                    GMErrorHandler.Instance().HandleError(this, e.Message);
                }
            }
        }

        /// <summary>
        /// construct an item with a specified internal name and add it to the parent's children
        /// </summary>
        protected Item(Item parent, string internalName, string name, string desc, bool isCreated)
          : this(parent, name, desc, isCreated)
        {
            // Overwrites the internal name only after the chained constructor has already indexed
            // the item by its display-name path.
            m_internalName = internalName;
        }

        /// <summary>
        /// enumerate the commands that can be executed.
        /// </summary>
        /// <returns>string[] - a list of commands' key</returns>
        public abstract string[] EnumerateCommands();

        /// <summary>
        /// apply the algorithm description in visitor's method
        /// </summary>
        /// <param name="visitor">the visitor</param>
        /// <param name="args">param list</param>
        /// <returns>better result</returns>
        public abstract bool Accept(IVisitor visitor, OperatorMode mode, params object[] args);

        /// <summary>
        /// item's configuration description
        /// </summary>
        public abstract string ChildTypeName { get; }

        private string _originalName;// store original name when edit mode.

        /// <summary>
        /// the original name is needed when editmode is Edit,
        /// in case to rename back, or delete modified class/property/association
        /// in fdo connection.
        /// </summary>
        public string OriginalName
        {
            get { return _originalName; }
        }


        public abstract ItemTreeNode CreateTreeNode();

        /// <summary>
        /// indicate whether it is a newly created item or not
        /// </summary>
        public bool IsCreated
        {
            get
            {
                return m_isCreated;
            }
            set
            {
                m_isCreated = value;
                // Cascades to every descendant, so setting a parent's flag overwrites whatever
                // each child held.
                foreach (Item item in Children)
                {
                    item.IsCreated = value;
                }
            }
        }

        /// <summary>
        /// Modified state
        /// </summary>
        public bool IsModified
        {
            get
            {
                return m_isModified;
            }
            set
            {
                m_isModified = value;
            }
        }

        /// <summary>
        /// Children are cleared before the item itself; order has no effect on the result since
        /// nothing here reads the flags in between.
        /// </summary>
        public void SetCascadModified(bool isModified)
        {
            foreach (Item item in Children)
            {
                item.SetCascadModified(isModified);
            }
            IsModified = isModified;
        }
        /// <summary>
        /// indicate whether the item or any of its descendants is modified
        /// </summary>
        public bool IsCascadModified
        {
            get
            {
                // Short-circuits: returns at the first modified item found in a depth-first walk.
                if (IsModified)
                {
                    return true;
                }
                foreach (Item item in Children)
                {
                    if (item.IsCascadModified)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// indicate whether it physical element's setting is modified
        /// </summary>
        public bool IsPhysicalMappingModified
        {
            get
            {
                return m_isPhysicalMappingModified;
            }
            set
            {
                m_isPhysicalMappingModified = value;
            }
        }

        /// <summary>
        /// indicate whether it physical element's setting is modified, cascading with children elements
        /// </summary>
        public bool IsPhysicalMappingCascadeModified
        {
            get
            {
                if (IsPhysicalMappingModified)
                {
                    return true;
                }
                foreach (Item item in Children)
                {
                    if (item.IsPhysicalMappingCascadeModified)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// get or set item's internal name
        /// </summary>
        public string InternalName
        {
            get
            {
                return m_internalName;
            }
            internal set
            {
                m_internalName = value;
            }
        }

        /// <summary>
        /// get item's identifier
        /// </summary>
        public string Key
        {
            get
            {
                return m_key;
            }
        }

        /// <summary>
        /// get or set item's name
        /// </summary>
        public virtual string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                // The index is keyed by full path, so a rename must remove the old path entries
                // (including every descendant's, whose paths contain this name) before the name
                // changes, and re-add them after.
                bool diff = value != m_name;
                if (diff) DeleteItemFromMapping(this);
                
                m_name = value;

                if (diff) AddItemToMapping(this);
            }
        }

        /// <summary>
        /// get or set item's description
        /// </summary>
        public string Description
        {
            get
            {
                return m_desc;
            }
            set
            {
                m_desc = value;
            }
        }

        /// <summary>
        /// This method can be used to construct one item's identifiers sequence
        /// </summary>
        /// <param name="delimiter">the character used as long id's delimiter</param>
        /// <returns>the item's absent id</returns>
        public string GetKeyPath(char delimiter)
        {
            // Builds a path of keys from root to this item, e.g. keys 1, 4, 9 with '/' give
            // "1/4/9".
            StringBuilder builder = new StringBuilder(Key);
            for (Item item = Parent; item != null; item = item.Parent)
            {
                builder.Insert(0, item.Key + delimiter);
            }
            return builder.ToString();
        }

        /// <summary>
        /// get item's full path
        /// </summary>
        /// <param name="delimiter">the character used as path delimiter</param>
        /// <returns>the item's full path</returns>
        public string GetPath(char delimiter)
        {
            // Same walk as GetKeyPath but with names, e.g. "Store1.Schema2.Class1" for '.'; this
            // string is the key into _itemMapping.
            StringBuilder builder = new StringBuilder(Name);
            for (Item item = Parent; item != null; item = item.Parent)
            {
                builder.Insert(0, item.Name + delimiter);
            }
            return builder.ToString();
        }

        /// <summary>
        /// get item's parent
        /// </summary>
        public Item Parent
        {
            get
            {
                return m_parent;
            }
        }

        /// <summary>
        /// get item's children
        /// </summary>
        public Item[] Children
        {
            get
            {
                // Returns a copy, so callers may iterate it while the item adds or removes
                // children.
                Item[] children = new Item[m_child.Count];
                m_child.CopyTo(children);

                return children;
            }
        }

        /// <summary>
        /// detach the item from parent.
        /// </summary>
        public virtual void Detach()
        {
            if (m_parent != null)
            {
                // Removal from the index must happen while the parent link is still set, because
                // the stored path is computed from it.
                DeleteItemFromMapping(this);

                m_parent.RemoveChild(this);
                // Losing a child counts as a change to the former parent.
                m_parent.IsModified = true;
            }
            m_parent = null;
        }

        /// <summary>
        /// attach the item to specified parent. 
        /// <para>Note the item will remove the connection with original parent</para>
        /// </summary>
        /// <param name="parent">the target parent</param>
        public void Attach(Item parent)
        {
            // Detach removes the old path entries, then the new parent is set before
            // AddItemToMapping so the subtree is indexed under its new path.
            Detach();

            weakParent =
           m_parent = parent;
            m_parent.AddChild(this);
            m_parent.IsModified = true;

            AddItemToMapping(this);
        }

     

        /// <summary>
        /// get a default name for new created child. The default name is according to current child count
        /// </summary>
        public string NewDefaultName
        {
            /*
             * select based on maximum number.  this is mainly because when viewing xml,
             * the id is used to generate a default name, e.g.: Allow1.
             * So, changed the default name calculation to use the maximum number of children.
             *  e.g. sequence Connection1, Connection2, ... Connectionk , removed Connection3,
             *  now, the new connection is Connectionk + 1.
            */

            get
            {
                // Uses the largest number found rather than the child count, so with children
                // Schema1, Schema2 and Schema5 the next default is Schema6; names that don't parse
                // count as 0, so with none it is Schema1.
                int maxId = 0;
                foreach (Item item in Children)
                {
                    string name = item.Name;
                    int k = getNumber(ChildTypeName, name);
                    if (k > maxId) maxId = k;
                }
                return ChildTypeName + (maxId + 1);
            }
        }

        /// <summary>
        /// Assumes the name starts with the prefix; text before the first '.' is parsed, e.g.
        /// "Class12.x" with prefix "Class" gives 12. Any parse or range failure yields 0.
        /// </summary>
        private int getNumber(string prefix, string name)
        {
            try
            {
                int splitPos = name.IndexOf(".");
                if (splitPos != -1)
                {
                    return Int32.Parse(name.Substring(prefix.Length, splitPos - prefix.Length));
                }
                else
                    return Int32.Parse(name.Substring(prefix.Length));
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// get command stack, normally return the command stack of database item
        /// </summary>
        /// <returns></returns>
        public virtual CommandStack GetCommandStatck()
        {
            // Asks each ancestor in turn, nearest first; a subclass that overrides this and
            // returns its own stack ends the search. Returns null at the root if none has one.
            CommandStack stack = null;
            for (Item parent = Parent; parent != null; parent = parent.Parent)
            {
                stack = parent.GetCommandStatck();
                if (stack != null) return stack;
            }
            return null;
        }

        private void AddChild(Item child)
        {
            m_child.Add(child);
        }

        private bool RemoveChild(Item child)
        {
            // Compares by reference, so only this exact instance is removed, even if another child
            // is equal by value.
            foreach (Item item in m_child)
            {
                if (item == child)
                {
                    m_child.Remove(item);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// test whether it has specified ancestor
        /// </summary>
        /// <param name="ancestor">the ancestor</param>
        /// <returns>true if it has specified ancestor, otherwise false</returns>
        public bool IsAncestor(Item ancestor)
        {
            // Starts at the parent, so an item is never its own ancestor.
            if (ancestor == null) return false;

            for (Item item = Parent; item != null; item = item.Parent)
            {
                if (item.Equals(ancestor)) return true;
            }
            return false;
        }

        /// <summary>
        /// test whether it has specified descendant
        /// </summary>
        /// <param name="descendant">the descendant</param>
        /// <returns>true if it has specified descendant, otherwise false</returns>
        public bool isDescendant(Item descendant)
        {
            if (descendant == null) return false;
            return descendant.IsAncestor(this);
        }

        /// <summary>
        /// check whether the input meets the internal rule
        /// </summary>
        /// <param name="input">the input name</param>
        /// <returns>true if the input meets the rule, otherwise false</returns>
        public virtual NameValidatingError ValidateName(string input)
        {
            // Trims first, so leading and trailing spaces are allowed, but any space, underscore
            // or punctuation inside the name is rejected. Throws if input is null.
            string name = input.Trim();
            if (name.Length == 0) return NameValidatingError.ErrEmpty;

            int count = name.Length;
            for (int i = 0; i < count; i++)
            {
                if (!char.IsLetterOrDigit(name[i])) return NameValidatingError.ErrSpecialCharacter;
            }
            return NameValidatingError.ErrNone;
        }

        /// <summary>
        /// ValidatePhysicalElementName so that the element name is valid
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public virtual NameValidatingError ValidatePhysicalElementName(string input)
        {
            return NameValidatingError.ErrNone;
        }


        /// <summary>
        /// check whether the input meets the internal rule
        /// </summary>
        /// <param name="input">the input description</param>
        /// <returns>true if the input meets the rule, otherwise false</returns>
        public virtual DescValidatingError ValidateDesc(string input)
        {
            // The 255-character limit applies to the trimmed text; null input throws.
            string description = input.Trim();
            if (description.Length > MAX_DESC_LEN) return DescValidatingError.ErrTooLong;
            return DescValidatingError.ErrNone;
        }

        #region static members for item mappings.
        /// <summary>
        /// _itemMapping saves the relation map between the full name and item.
        /// note* it is only used for validating new added item's name.
        /// </summary>
        static Dictionary<string, Item> _itemMapping = new Dictionary<string, Item>();

        /// <summary>
        /// Clears every path entry for all trees at once, since the map is static; items already in
        /// trees are not re-added.
        /// </summary>
        public static void InitializeItemMapping()
        {
            _itemMapping.Clear();
        }

        // locate item by name
        public static Item LocateItem(string fullname)
        {
            try
            {
                // A missing path makes the indexer throw; that is turned into a null return.
                return _itemMapping[fullname];
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void DeleteItem(string fullname)
        {
            try
            {
                _itemMapping.Remove(fullname);
            }
            catch (Exception)
            {
            }
        }

        private static void AddItemToMapping(Item item)
        {
            try
            {
                _itemMapping.Add(item.GetPath('.'), item);
            }
            catch (Exception e)
            {
                GMErrorHandler.Instance().HandleError(item, e.Message);
            }

            // Children are indexed after their parent, recursively, each under its current full
            // path.
            foreach (var child in item.Children)
            {
                AddItemToMapping(child);
            }
        }

        private static void DeleteItemFromMapping(Item item)
        {
            // Descendants are removed first, while their paths, which include this item's name,
            // still match the stored keys.
            foreach (var child in item.Children)
            {
                DeleteItemFromMapping(child);
            }

            DeleteItem(item.GetPath('.'));
        }
        #endregion
    }
}
