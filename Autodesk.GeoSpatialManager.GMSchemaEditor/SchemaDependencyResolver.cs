/*
 * Orders the indices of a feature schema collection so that schemas can be processed with their
 * dependencies in mind. BuildSchemadependencies turns a schema list into a boolean matrix with an
 * edge from a schema to each schema holding one of its base classes or object-property classes.
 * ReverseDFSTraverse splits that graph into strongly connected groups using two depth-first
 * passes. DFSTraverse then orders the single-schema groups by post-order. Every traversal reuses
 * the instance fields _visited, _dfsSequence and _count, and ReverseDFSTraverse reads the
 * finishing sequence its own first pass leaves in _dfsSequence.
 */
using System;
using System.Collections.Generic;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Single shared instance whose traversal state lives in fields, so those fields only ever hold
    /// the most recent traversal.
    /// </summary>
    class SchemaDependencyResolver
    {
        /// <summary>
        /// Vertices in the order their DFS or DPS calls finish, written at slot ++_count; after a
        /// full traversal each of the n slots holds one vertex.
        /// </summary>
        int[] _dfsSequence;
        /// <summary>
        /// Marks vertices already reached in the current pass; it is reallocated before each pass.
        /// </summary>
        bool[] _visited;
        /// <summary>
        /// Starts at -1 so the first ++_count writes slot 0.
        /// </summary>
        int _count = -1;

        static SchemaDependencyResolver _resolver;

        private SchemaDependencyResolver() { }

        /// <summary>
        /// Creates the instance lazily on first call; the private constructor leaves this as the
        /// only way to get one.
        /// </summary>
        public static SchemaDependencyResolver Instance()
        {
            if (_resolver == null)
            {
                _resolver = new SchemaDependencyResolver();
            }
            return _resolver;
        }

        /// <summary>
        /// Returns indices into collection, each exactly once. Unchanged schemas come first, then
        /// the Deleted singletons, the Deleted groups, the singletons of the other states, and the
        /// groups of the other states.
        /// </summary>
        public List<int> Sort(FeatureSchemaCollection collection)
        {
            List<int> unchangedIndices = new List<int>();
            List<int> changedIndices = new List<int>();
            List<int> deletedIndices = new List<int>();

            // Each index goes into exactly one of the three lists, keeping its collection order
            // within that list.
            for (int i = 0; i < collection.Count; i++)
            {
                switch (collection.get_RealTypeItem(i).ElementState)
                {
                    case SchemaElementState.Deleted:
                        deletedIndices.Add(i);
                        break;
                    case SchemaElementState.Unchanged:
                        unchangedIndices.Add(i);
                        break;
                    default:
                        changedIndices.Add(i);
                        break;
                }
            }

            List<FeatureSchema> changedSchemas = new List<FeatureSchema>();
            foreach (int index in changedIndices)
            {
                changedSchemas.Add(collection.get_RealTypeItem(index));
            }

            List<int> changedElementSeq = new List<int>();
            List<int> changedElementToRelaxSeq = new List<int>();
            List<int> relaxedChangedElementSeq = new List<int>();


            if (changedIndices.Count > 0)
            {

                // Indices in each part are positions in changedSchemas, so they are mapped back
                // through changedIndices.
                List<List<int>> changedTypeSeq = ReverseDFSTraverse(changedSchemas);

                foreach (List<int> part in changedTypeSeq)
                {
                    // A part with more than one member is a set of schemas that depend on each
                    // other in a cycle, so no dependency order exists inside it and it is kept as
                    // found. Single-schema parts go on to be ordered by DFS.
                    if (part.Count > 1)
                    {
                        foreach (int t in part)
                            changedElementSeq.Add(changedIndices[t]);
                    }
                    else
                        changedElementToRelaxSeq.Add(changedIndices[part[0]]);
                }

                List<FeatureSchema> relaxedChanged = new List<FeatureSchema>();
                foreach (int index in changedElementToRelaxSeq)
                {
                    relaxedChanged.Add(collection.get_RealTypeItem(index));
                }

                if (changedElementToRelaxSeq.Count > 0)
                {
                    // Post-order lists a schema only after everything it reaches, so dependencies
                    // come first. For example, if schema B (position 1) derives a class from A
                    // (position 0), then graph[1,0] is set, seq is [[0],[1]], and the output is A
                    // then B.
                    List<List<int>> seq = DFSTraverse(BuildSchemadependencies(relaxedChanged));

                    foreach (List<int> part in seq)
                    {
                        // t indexes relaxedChanged, which lines up with
                        // changedElementToRelaxSeq.
                        foreach (int t in part)
                            relaxedChangedElementSeq.Add(changedElementToRelaxSeq[t]);
                    }

                }
            }


            List<int> deletedElementSeq = new List<int>();
            List<int> reverseTypeSeq = new List<int>();
            List<int> deletedElementToRelaxSeq = new List<int>();
            List<List<int>> deletedTypeSeq;

            List<FeatureSchema> deletedSchemas = new List<FeatureSchema>();
            foreach (int index in deletedIndices)
            {
                deletedSchemas.Add(collection.get_RealTypeItem(index));
            }

            if (deletedIndices.Count > 0)
            {
                // Same grouping as for the changed schemas, applied to the deleted schemas.
                deletedTypeSeq = ReverseDFSTraverse(deletedSchemas);

                foreach (List<int> part in deletedTypeSeq)
                {
                    if (part.Count > 1)
                    {
                        foreach (int t in part)
                            deletedElementSeq.Add(deletedIndices[t]);
                    }
                    else
                        deletedElementToRelaxSeq.Add(deletedIndices[part[0]]);
                }

                List<FeatureSchema> relaxedDeleted = new List<FeatureSchema>();
                foreach (int index in deletedElementToRelaxSeq)
                {
                    relaxedDeleted.Add(collection.get_RealTypeItem(index));
                }
                if (deletedElementToRelaxSeq.Count > 0)
                {
                    // DFS records vertices in post-order, the vertices it reaches before the parent.
                    // The trees are then appended from last to first, each in reverse, so every
                    // schema comes before the schemas it depends on.
                    List<List<int>> seq = DFSTraverse(BuildSchemadependencies(relaxedDeleted));
                    for (int i = seq.Count - 1; i >= 0; i--)
                    {
                        for (int k = seq[i].Count - 1; k >= 0; k--)
                            reverseTypeSeq.Add(deletedElementToRelaxSeq[seq[i][k]]);
                    }
                }
            }

            ////////////////////////////////// Create List result/////////////////      
            List<int> final = new List<int>();

            // For example, take index 0 Unchanged, 1 Deleted, and 2 and 3 in another state, where
            // 3 derives from 2. Then 2 and 3 are singletons, the relax pass gives 2 then 3, and
            // final is [0,1,2,3].
            final.AddRange(unchangedIndices);
            final.AddRange(reverseTypeSeq);
            final.AddRange(deletedElementSeq);
            final.AddRange(relaxedChangedElementSeq);
            final.AddRange(changedElementSeq);
            return final;


        }

        #region Depth First Traverse
        private List<List<int>> DFSTraverse(bool[,] graph)
        {
            List<List<int>> collections = new List<List<int>>();
            // Resets the shared state so that _dfsSequence and _visited describe only this graph.
            _count = -1;
            _visited = new bool[graph.GetLength(0)];
            _dfsSequence = new int[graph.GetLength(0)];

            // Each unvisited start begins a new tree. Vertices reachable from earlier trees are
            // already marked, so the trees joined in order equal the whole post-order sequence.
            for (int i = 0; i < graph.GetLength(0); i++)
            {
                if (!_visited[i])
                {
                    List<int> collection = new List<int>();
                    DFS(graph, i, ref collection);
                    collections.Add(collection);
                }
            }
            return collections;
        }
        /// <summary>
        /// Same driver as DFSTraverse, but through DPS, so each part lists its vertices in
        /// pre-order, while _dfsSequence is still filled in post-order.
        /// </summary>
        private List<List<int>> DPSTraverse(bool[,] graph)
        {
            List<List<int>> collections = new List<List<int>>();
            _count = -1;
            _visited = new bool[graph.GetLength(0)];
            _dfsSequence = new int[graph.GetLength(0)];

            for (int i = 0; i < graph.GetLength(0); i++)
            {
                if (!_visited[i])
                {
                    List<int> collection = new List<int>();
                    DPS(graph, i, ref collection);
                    collections.Add(collection);
                }
            }
            return collections;
        }

        private void DPS(bool[,] graph, int v, ref List<int> collection)
        {
            _visited[v] = true;
            // Adding before the recursion gives pre-order: the start vertex is first in its part.
            collection.Add(v);

            List<int> adjVertices = GetAdjacentVertices(graph, v);

            foreach (int i in adjVertices)
            {
                if (!_visited[i])
                {
                    DPS(graph, i, ref collection);
                }
            }
            _dfsSequence[++_count] = v;
        }
        private void DFS(bool[,] graph, int v, ref List<int> collection)
        {
            _visited[v] = true;
            List<int> adjVertices = GetAdjacentVertices(graph, v);

            foreach (int i in adjVertices)
            {
                if (!_visited[i])
                {
                    DFS(graph, i, ref collection);
                }
            }

            // Adding after all adjacent vertices finish gives post-order, so any vertex this one
            // reaches that was unvisited appears before it.
            _dfsSequence[++_count] = v;
            collection.Add(v);
        }


        /// <summary>
        /// Scans row tail in ascending index order: the schemas that schema tail depends on.
        /// </summary>
        private List<int> GetAdjacentVertices(bool[,] graph, int tail)
        {
            List<int> collection = new List<int>();
            for (int i = 0; i < graph.GetLength(1); i++)
            {
                if (graph[tail, i])
                {
                    collection.Add(i);
                }

            }
            return collection;
        }
        #endregion

        /////////////////////// Reverse Depth First Traverse  ////////////
        private List<List<int>> ReverseDFSTraverse(List<FeatureSchema> collection)
        {
            bool[,] graph = BuildSchemadependencies(collection);
            return ReverseDFSTraverse(graph);
        }

        /// <summary>
        /// Two-pass strongly connected component search. The first pass records finishing order,
        /// and the second walks reversed edges from the latest-finished unvisited vertex, so each
        /// part is one component. For example, with graph[0,1], graph[1,0] and graph[2,0] set, the
        /// first pass gives [1,0,2] and the result is [[2],[0,1]].
        /// </summary>
        public List<List<int>> ReverseDFSTraverse(bool[,] graph)
        {
            List<List<int>> collection = new List<List<int>>();
            DFSTraverse(graph);

            // Clear up visit flag sequence
            _visited = new bool[graph.GetLength(0)];

            // Traverse resverse dfs seuqence, begin with the last element
            for (int i = graph.GetLength(0) - 1; i >= 0; i--)
            {
                // A vertex already taken into an earlier component is skipped, so each vertex
                // lands in exactly one part.
                if (!_visited[_dfsSequence[i]])
                {
                    List<int> newReachable = new List<int>();
                    ReverseDFS(graph, _dfsSequence[i], ref newReachable);
                    collection.Add(newReachable);
                }
            }
            return collection;
        }
        /// <summary>
        /// Follows edges backwards (from a schema to the schemas that depend on it), adding each
        /// vertex in pre-order.
        /// </summary>
        private void ReverseDFS(bool[,] graph, int v, ref List<int> collection)
        {
            _visited[v] = true;
            collection.Add(v);

            List<int> reversedAdjVertices = GetReverseAdjacentVertices(graph, v);

            foreach (int i in reversedAdjVertices)
            {
                if (!_visited[i])
                    ReverseDFS(graph, i, ref collection);
            }
        }

        /// <summary>
        /// Scans column head: the schemas that depend on schema head.
        /// </summary>
        private List<int> GetReverseAdjacentVertices(bool[,] graph, int head)
        {
            List<int> collection = new List<int>();

            for (int i = 0; i < graph.GetLength(0); i++)
            {
                if (graph[i, head])
                {
                    collection.Add(i);
                }
            }
            return collection;
        }


        /// <summary>
        /// Produces an n-by-n matrix where graph[j,i] means schema j uses schema i. Schemas are
        /// matched by Name. The i != j test keeps a schema from depending on itself, and references
        /// to schemas outside the list add no edge.
        /// </summary>
        private bool[,] BuildSchemadependencies(List<FeatureSchema> collection)
        {
            bool[,] graph = new bool[collection.Count, collection.Count];
            for (int i = 0; i < collection.Count; i++)
            {
                for (int j = 0; j < collection.Count; j++)
                {
                    if (i != j)
                    {
                        foreach (ClassDefinition item in collection[j].Classes)
                        {
                            // An edge is added when the base class's parent name equals schema i's
                            // name.
                            if (item.BaseClass != null && item.BaseClass.Parent.Name.Equals(collection[i].Name))
                                graph[j, i] = true;

                            foreach (PropertyDefinition property in item.Properties)
                            {
                                // Only object properties are checked; properties of any other type
                                // add no edge.
                                if (property.PropertyType == PropertyType.ObjectProperty)
                                {
                                    ObjectPropertyDefinition classProperty = (ObjectPropertyDefinition)property;
                                    // The referenced class's parent name is compared with schema
                                    // i's name, as for base classes.
                                    if ((classProperty.Class != null) && classProperty.Class.Parent.Name.Equals(collection[i].Name))
                                        graph[j, i] = true;
                                }
                            }
                        }

                    }

                }

            }
            return graph;
        }
    }
}
