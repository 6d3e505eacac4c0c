/*
 * Translates between a three-level FDO schema tree (schema, class, property) shown in a
 * CheckBoxTreeView and the MappingSchemas of a BulkCopy. GenerateSourceTreeView fills the source
 * tree from a DescribeSchema call. It also registers an ExtraInfoNode for each node in
 * ExtraInfoManager.Manager, keyed by the node's index path. Later steps look nodes up by that
 * path, so the source and target trees must keep the same shape. GetBulkCopyFromTree reads checked
 * nodes and their recorded names into mappings, and ApplyBulkCopyToTree goes the other way,
 * checking source nodes and writing target names onto the target tree. The remaining helpers
 * convert option flags, find definitions by name, and list or activate long transactions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Utilities.BulkCopy;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Commands.LongTransaction;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.Schema;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// Holds only static members; the shared state lives in ExtraInfoManager.Manager and in the two
    /// trees passed to each method.
    /// </summary>
    class CopyManager
    {
        /// <summary>
        /// Builds a schema mapping from the ExtraInfoNode registered at the node's index path, so
        /// the node must have been added through AddNode first. TargetSchemaName is set only when a
        /// non-empty target name was recorded; otherwise it keeps the MappingSchema default.
        /// </summary>
        private static MappingSchema GetMappingSchema(CheckBoxTreeNode node, CheckBoxTreeView source)
        {
            string path = SyncTree.Utility.GetNodePath(source,node);
            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);

            MappingSchema schema = new MappingSchema();
            schema.SourceSchemaName = extraInfoNode.SourceName;
            if(extraInfoNode.TargetName!=null && extraInfoNode.TargetName!="")
            {
                schema.TargetSchemaName = extraInfoNode.TargetName;
            }
            return schema;
        }

        /// <summary>
        /// Same lookup as GetMappingSchema, applied to a class node; a null or empty TargetName
        /// leaves TargetClassName at its default.
        /// </summary>
        private static MappingClass GetMappingClass(CheckBoxTreeNode node, CheckBoxTreeView source)
        {
            string path = SyncTree.Utility.GetNodePath(source, node);
            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);

            MappingClass cls = new MappingClass();
            cls.SourceClassName = extraInfoNode.SourceName;
            if (extraInfoNode.TargetName != null && extraInfoNode.TargetName != "")
            {
                cls.TargetClassName = extraInfoNode.TargetName;
            }
            return cls;
        }

        /// <summary>
        /// Unlike the schema and class versions, the target name defaults to the source name and is
        /// then overridden by a non-empty TargetName. Example: SourceName NAME with TargetName ""
        /// maps NAME to NAME; with TargetName LABEL it maps NAME to LABEL.
        /// </summary>
        private static MappingProperty GetMappingProperty(CheckBoxTreeNode node, CheckBoxTreeView source)
        {
            string path = SyncTree.Utility.GetNodePath(source,node);
            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);

            MappingProperty property = new MappingProperty();
            if(extraInfoNode.SourceName!=null && extraInfoNode.SourceName!="")
            {
                property.SourcePropertyName = extraInfoNode.SourceName;
                property.TargetPropertyName = extraInfoNode.SourceName;
            }

            if(extraInfoNode.TargetName!=null && extraInfoNode.TargetName!="")
            {
                property.TargetPropertyName = extraInfoNode.TargetName;
            }
            return property;
        }

        /// <summary>
        /// Rebuilds the mapping list of the given BulkCopy from the source tree and returns the
        /// same instance. Any node whose state is not Unchecked is taken, so a partly checked
        /// schema or class still contributes. The walk covers exactly three levels.
        /// </summary>
        public static BulkCopy GetBulkCopyFromTree(BulkCopy bulkCopy, CheckBoxTreeView source, TreeView target)
        {
            // Clearing first keeps repeated calls from piling up duplicate schemas.
            ResetBulkCopyInfo(bulkCopy);

            MappingSchemaCollection mappingSchemaCollection = bulkCopy.MappingSchemas;

            foreach (CheckBoxTreeNode node in source.Nodes)
            {
                if (node.State != CheckBoxTreeNode.CheckState.Unchecked)
                {
                    MappingSchema schema = GetMappingSchema(node,source);
                    MappingClassCollection mappingClassCollection = schema.MappingClasses;
                    foreach (CheckBoxTreeNode classNode in node.Nodes)
                    {
                        if (classNode.State != CheckBoxTreeNode.CheckState.Unchecked)
                        {
                            MappingClass cls = GetMappingClass(classNode, source);
                            MappingPropertyCollection mappingPropertyCollection = cls.MappingProperties;
                            foreach (CheckBoxTreeNode propertyNode in classNode.Nodes)
                            {
                                if (propertyNode.State != CheckBoxTreeNode.CheckState.Unchecked)
                                {
                                    MappingProperty property = GetMappingProperty(propertyNode, source);
                                    mappingPropertyCollection.Add(property);
                                }
                            }
                            // Children are filled in before the parent is added to its collection.
                            // A class that is not unchecked is added even if none of its
                            // properties are checked, giving an empty property list.
                            mappingClassCollection.Add(cls);
                        }
                    }
                    mappingSchemaCollection.Add(schema);
                }
            }

            return bulkCopy;
        }

        /// <summary>
        /// Combines three booleans into BulkCopyOptions flags, starting from no flags set. Example:
        /// (true, false, true) yields IgnoreInsertErrors | IgnoreCoordinateSystem.
        /// </summary>
        public static BulkCopyOptions SetOptions(bool IgnoreInsert, bool IgnoreUnmatch, bool IgnoreCoordinate)
        {
            BulkCopyOptions options = 0;
            if (IgnoreInsert)
            {
                options |= BulkCopyOptions.IgnoreInsertErrors;
            }
            if (IgnoreUnmatch)
            {
                options |= BulkCopyOptions.IgnoreUnmatchedData;
            }
            if (IgnoreCoordinate)
            {
                options |= BulkCopyOptions.IgnoreCoordinateSystem;
            }
            return options;

        }

        /// <summary>
        /// Inverse of SetOptions: the dictionary always holds all three keys, each true or false
        /// depending on its flag, so callers can index it without checking for a key.
        /// </summary>
        public static Dictionary<string, bool> GetOptions(BulkCopyOptions options)
        {
            Dictionary<string, bool> Options = new Dictionary<string, bool>();
            if ((options & BulkCopyOptions.IgnoreInsertErrors) != 0)
            {
                Options.Add("ignore_insert_errors", true);
            }
            else
            {
                Options.Add("ignore_insert_errors", false);
            }
            if ((options & BulkCopyOptions.IgnoreUnmatchedData) != 0)
            {
                Options.Add("ignore_unmatched_data", true);
            }
            else
            {
                Options.Add("ignore_unmatched_data", false);
            }
            if ((options & BulkCopyOptions.IgnoreCoordinateSystem) != 0)
            {
                Options.Add("ignore_coordinate_system", true);
            }
            else
            {
                Options.Add("ignore_coordinate_system", false);
            }
            return Options;
        }

        /// <summary>
        /// A null connection leaves both the tree and ExtraInfoManager untouched.
        /// </summary>
        public static void GenerateSourceTreeView(Autodesk.Gis.Fdo.Connections.IConnection connection, CheckBoxTreeView source, TreeView target)
        {
            if (connection != null)
            {
                IDescribeSchema cmd = (IDescribeSchema)connection.CreateCommand(CommandType.DescribeSchema);
                FeatureSchemaCollection featureSchemaCollection = cmd.Execute();

                // The tree and the recorded extra info are cleared only after DescribeSchema has
                // returned, so a failing Execute leaves the previous tree in place. Clearing both
                // together keeps paths and records in step.
                source.Nodes.Clear();
                ExtraInfoManager.Manager.Clear();

                foreach (FeatureSchema featureSchema in featureSchemaCollection)
                {
                    CheckBoxTreeNode schemaNode = AddNode(featureSchema, source);
                    foreach (ClassDefinition featureClass in featureSchema.Classes)
                    {
                        CheckBoxTreeNode classNode = AddNode(featureClass, schemaNode, source);
                        foreach (PropertyDefinition property in featureClass.Properties)
                        {
                            CheckBoxTreeNode propertyNode = AddNode(property, classNode, source);
                        }
                    }
                }
            }
            
        }

        public static void ResetBulkCopyInfo(BulkCopy bulkCopy)
        {
            bulkCopy.MappingSchemas.Clear();
        }

        /// <summary>
        /// Replays a BulkCopy onto a tree built by GenerateSourceTreeView. Schemas, classes and
        /// properties are matched by source name within their parent's scope, and a mapping with no
        /// match is skipped together with its children. The flag is never changed, so the result is
        /// always true.
        /// </summary>
        public static Boolean ApplyBulkCopyToTree(BulkCopy bulkCopy, CheckBoxTreeView source, TreeView target)
        {
            Boolean flag = true;
            string targetName = null;
            foreach (MappingSchema schema in bulkCopy.MappingSchemas)
            {
                ExtraInfoNode schemaNode = ExtraInfoManager.Manager.SearchBySourceName(null, schema.SourceSchemaName);
                if (schemaNode != null)
                {
                    foreach (MappingClass cls in schema.MappingClasses)
                    {
                        ExtraInfoNode clsNode = ExtraInfoManager.Manager.SearchBySourceName(schemaNode, cls.SourceClassName);
                        if (clsNode != null)
                        {
                            foreach (MappingProperty property in cls.MappingProperties)
                            {
                                ExtraInfoNode propertyNode = ExtraInfoManager.Manager.SearchBySourceName(clsNode, property.SourcePropertyName);
                                if (propertyNode != null)
                                {
                                    CheckBoxTreeNode sourceNode = (CheckBoxTreeNode)SyncTree.Utility.FindNode(source, propertyNode.Path);
                                    // Only property nodes are checked here. The node is located
                                    // through the record's Path, which must exist in the source
                                    // tree.
                                    source.SetState(sourceNode, CheckBoxTreeNode.CheckState.Checked);
                                    targetName = property.TargetPropertyName;
                                    // A rename is applied only when the target name is non-empty
                                    // and differs from the source name. Both the visible target
                                    // node text and the recorded TargetName are updated, so a
                                    // later GetBulkCopyFromTree emits the same name.
                                    if (targetName != null && !targetName.Equals("") && !targetName.Equals(propertyNode.SourceName))
                                    {
                                        
                                        TreeNode shownNode = SyncTree.Utility.FindNode(target, propertyNode.Path);
                                        shownNode.Text = targetName;
                                        propertyNode.TargetName = targetName;
                                    }
                                }


                            }

                            // Class names are applied after that class's properties, and the
                            // schema name after all its classes.
                            targetName = cls.TargetClassName;
                            if (targetName != null && !targetName.Equals("") && !targetName.Equals(clsNode.SourceName))
                            {
                                TreeNode shownNode = SyncTree.Utility.FindNode(target, clsNode.Path);
                                shownNode.Text = targetName;
                                clsNode.TargetName = targetName;
                            }

                        }

                    }

                    targetName = schema.TargetSchemaName;
                    if (targetName != null && !targetName.Equals("") && !targetName.Equals(schemaNode.SourceName))
                    {
                        TreeNode shownNode = SyncTree.Utility.FindNode(target, schemaNode.Path);
                        shownNode.Text = targetName;
                        schemaNode.TargetName = targetName;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Appends a blank, checked property node under the node at extraNode.Path in both trees,
        /// keeping their shapes aligned, and records it as new. Both trees must contain a node at
        /// that path.
        /// </summary>
        public static void AddNewProperty(ExtraInfoNode extraNode, CheckBoxTreeView source, TreeView target)
        {
            TreeNode sourceNode = SyncTree.Utility.FindNode(source, extraNode.Path);
            TreeNode targetNode = SyncTree.Utility.FindNode(target, extraNode.Path);

            //add node to source
            CheckBoxTreeNode newNode = new CheckBoxTreeNode("", NodeType.Property);
            sourceNode.Nodes.Add(newNode);

            //add node to target
            TreeNode newTargetNode = new TreeNode();
            targetNode.Nodes.Add(newTargetNode);

            //checkbox state
            source.SetState(newNode, CheckBoxTreeNode.CheckState.Checked);

            //Record Extrainfo
            ExtraInfoNode node = new ExtraInfoNode();
            node.IsNew = true;
            node.Type = NodeType.Property;
            // Candidate properties come from the class in extraNode.Classes whose name equals
            // extraNode.TargetName; with no such class the new record gets null.
            ClassDefinition cls = GetClass(extraNode.Classes, extraNode.TargetName);
            if (cls != null)
            {
                node.Properties = cls.Properties;
            }
            else
            {
                node.Properties = null;
            }
            // The path is read after insertion, so it ends in the new child's index. Example: a
            // parent at 0\1 that already had three children gives 0\1\3.
            string path = SyncTree.Utility.GetNodePath(source, newNode);
            ExtraInfoManager.Manager.Add(path, node);
        }

        /// <summary>
        /// Runs DescribeSchema and returns its schemas without touching either tree or
        /// ExtraInfoManager; the connection must be non-null.
        /// </summary>
        public static FeatureSchemaCollection GetSchemas(Autodesk.Gis.Fdo.Connections.IConnection connection)
        {
            IDescribeSchema cmd = (IDescribeSchema)connection.CreateCommand(CommandType.DescribeSchema);
            return cmd.Execute();
        }

        /// <summary>
        /// Stores the collection on the ExtraInfoNode at the node's path within its own TreeView.
        /// Because both trees share paths, a node from either tree reaches the same record. Nothing
        /// happens if no record exists.
        /// </summary>
        public static void ApplySchemaCollection(TreeNode node, FeatureSchemaCollection featureSchemaCollection)
        {
            string path = SyncTree.Utility.GetNodePath(node.TreeView, node);

            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);
            if (extraInfoNode != null)
            {
                extraInfoNode.Schemas = featureSchemaCollection;
                
            }
        }

        /// <summary>
        /// Same as ApplySchemaCollection, but stores into Classes.
        /// </summary>
        public static void ApplyClassCollection(TreeNode node, ClassCollection featureClassCollection)
        {
            string path = SyncTree.Utility.GetNodePath(node.TreeView, node);

            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);
            if (extraInfoNode != null)
            {
                extraInfoNode.Classes = featureClassCollection;
            }
        }

        /// <summary>
        /// Get FeatureSchema from a FeatureSchemaCollection which has the name of "schemaName"
        /// </summary>
        /// <returns>FeatureSchema</returns>
        public static Autodesk.Gis.Fdo.Schema.FeatureSchema GetSchema(FeatureSchemaCollection Schemas, string schemaName)
        {
            if (Schemas == null || schemaName == null || schemaName == "")
            {
                return null;
            }
            foreach (FeatureSchema schema in Schemas)
            {
                // The == comparison is case-sensitive and ordinal, and the first match wins.
                if (schema.Name == schemaName)
                {
                    return schema;
                }
            }
            return null;
        }

        /// <summary>
        ///  Get ClassDefinition from a ClassCollection which has the name of "className"
        /// </summary>
        /// <returns>ClassDefinition</returns>
        public static Autodesk.Gis.Fdo.Schema.ClassDefinition GetClass(ClassCollection Classes, string className)
        {
            if (Classes == null || className == null || className == "")
            {
                return null;
            }
            foreach (ClassDefinition cls in Classes)
            {
                // Case-sensitive ordinal match; the first class with that name is returned.
                if (cls.Name == className)
                {
                    return cls;
                }
            }
            return null;
        }

        /// <summary>
        /// Get PropertyDefinition from a PropertyDefinitionCollection which has the name of "propertyName"
        /// </summary>
        /// <returns>property definition</returns>
        public static Autodesk.Gis.Fdo.Schema.PropertyDefinition GetProperty(PropertyDefinitionCollection Properties, string propertyName)
        {
            if (Properties == null || propertyName == null || propertyName == "")
            {
                return null;
            }
            foreach (PropertyDefinition property in Properties)
            {
                // Case-sensitive ordinal match; the first property with that name is returned.
                if (property.Name == propertyName)
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>
        /// Same as ApplySchemaCollection, but stores into Properties.
        /// </summary>
        public static void ApplyPropertyCollection(TreeNode node, PropertyDefinitionCollection propertyCollection)
        {
            string path = SyncTree.Utility.GetNodePath(node.TreeView, node);

            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);
            if (extraInfoNode != null)
            {
                extraInfoNode.Properties = propertyCollection;
            }
        }

        /// <summary>
        /// Appends a schema node at the root and attaches the schema to its record. If a record is
        /// already registered at that path, it is reused, which keeps any fields not overwritten
        /// here, such as TargetName.
        /// </summary>
        private static CheckBoxTreeNode AddNode(FeatureSchema featureSchema, CheckBoxTreeView source)
        {
            CheckBoxTreeNode node = new CheckBoxTreeNode(featureSchema.Name, NodeType.Schema);
            source.Nodes.Add(node);

            // The path must be read after the node is added, because it encodes the node's index
            // position.
            string path = SyncTree.Utility.GetNodePath(source, node);
            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);
            if (extraInfoNode == null)
            {
                extraInfoNode = new ExtraInfoNode();
                ExtraInfoManager.Manager.Add(path, extraInfoNode);
            }
            extraInfoNode.Type = NodeType.Schema;
            extraInfoNode.Schema = featureSchema;
            extraInfoNode.SourceName = featureSchema.Name;
            return node;
        }

        /// <summary>
        /// Same pattern as the schema overload, one level down under schemaNode.
        /// </summary>
        private static CheckBoxTreeNode AddNode(ClassDefinition featureClass, CheckBoxTreeNode schemaNode, CheckBoxTreeView source)
        {
            CheckBoxTreeNode node = new CheckBoxTreeNode(featureClass.Name, NodeType.Class);
            schemaNode.Nodes.Add(node);
            string path = SyncTree.Utility.GetNodePath(source, node);
            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);
            if (extraInfoNode == null)
            {
                extraInfoNode = new ExtraInfoNode();
                ExtraInfoManager.Manager.Add(path, extraInfoNode);
            }
            extraInfoNode.Type = NodeType.Class;
            extraInfoNode.Class = featureClass;
            extraInfoNode.SourceName = featureClass.Name;

            return node;
        }

        /// <summary>
        /// Same pattern again, two levels down under classNode, recording the property definition.
        /// </summary>
        private static CheckBoxTreeNode AddNode(PropertyDefinition property, CheckBoxTreeNode classNode, CheckBoxTreeView source)
        {
            CheckBoxTreeNode node = new CheckBoxTreeNode(property.Name, NodeType.Property);
            classNode.Nodes.Add(node);
            string path = SyncTree.Utility.GetNodePath(source,node);
            ExtraInfoNode extraInfoNode = ExtraInfoManager.Manager.Find(path);
            if (extraInfoNode == null)
            {
                extraInfoNode = new ExtraInfoNode();
                ExtraInfoManager.Manager.Add(path, extraInfoNode);
            }
            extraInfoNode.Type = NodeType.Property;
            extraInfoNode.Property = property;
            extraInfoNode.SourceName = property.Name;

            return node;
        }

        /// <summary>
        /// Returns null for a null connection; otherwise returns the reader produced by the
        /// GetLongTransactions command.
        /// </summary>
        public static ILongTransactionReader GetVersions(IConnection connection)
        {
            if (connection == null)
            {
                return null;
            }
            IGetLongTransactions GetLongTransactionsCommand = (IGetLongTransactions)connection.CreateCommand(CommandType.GetLongTransactions);
            return GetLongTransactionsCommand.Execute();
        }

        /// <summary>
        /// Empty input does nothing, and activation errors are passed on to the caller.
        /// </summary>
        public static void ActiveVersion(IConnection connection, string name)
        {
            if (connection == null || name == null || name == "")
            {
                return;
            }
            try
            {
                IActivateLongTransaction ActiveLongTransactionCmd = (IActivateLongTransaction)connection.CreateCommand(CommandType.ActivateLongTransaction);
                ActiveLongTransactionCmd.Name = name;
                ActiveLongTransactionCmd.Execute();
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace.
                throw;
            }
        }
    }
}
