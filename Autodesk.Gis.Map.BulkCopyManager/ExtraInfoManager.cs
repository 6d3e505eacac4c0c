using System;
using System.Collections.Generic;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// The mapping state of one tree node: what it stands for in the source, the target name
    /// chosen for it, and the target schemas, classes or properties it may be mapped to.
    /// </summary>
    public class ExtraInfoNode
    {
        public NodeType Type = NodeType.None;
        public bool IsNew;
        public string SourceName;
        public string TargetName;
        /// <summary>
        /// The index path of the node, set when the node is added to ExtraInfoManager.
        /// </summary>
        public string Path;
        public FeatureSchema Schema;
        public FeatureSchemaCollection Schemas;
        public ClassDefinition Class;
        public ClassCollection Classes;
        public PropertyDefinition Property;
        public PropertyDefinitionCollection Properties;
    }

    /// <summary>
    /// The mapping state of both trees, keyed by the index path that SyncTree.Utility gives.
    /// </summary>
    public class ExtraInfoManager
    {
        private static ExtraInfoManager manager = new ExtraInfoManager();
        private Dictionary<string, ExtraInfoNode> nodes = new Dictionary<string, ExtraInfoNode>();

        private ExtraInfoManager() { }

        public static ExtraInfoManager Manager
        {
            get { return manager; }
        }

        /// <summary>
        /// Returns null when no node is stored at the path.
        /// </summary>
        public ExtraInfoNode Find(string path)
        {
            ExtraInfoNode node;
            if (path == null || !nodes.TryGetValue(path, out node))
            {
                return null;
            }
            return node;
        }

        /// <summary>
        /// Stores the node at the path, replacing any node already there, and records the path
        /// on the node.
        /// </summary>
        public void Add(string path, ExtraInfoNode node)
        {
            node.Path = path;
            nodes[path] = node;
        }

        public void Clear()
        {
            nodes.Clear();
        }

        /// <summary>
        /// Finds the child of parent (a top-level node when parent is null) whose source name is
        /// sourceName; the lowest index wins. Returns null when there is none.
        /// </summary>
        public ExtraInfoNode SearchBySourceName(ExtraInfoNode parent, string sourceName)
        {
            string prefix = (parent == null) ? "" : parent.Path + "\\";
            for (int i = 0; ; ++i)
            {
                ExtraInfoNode node = Find(prefix + i);
                if (node == null)
                {
                    return null;
                }
                if (node.SourceName == sourceName)
                {
                    return node;
                }
            }
        }
    }
}
