using System.Collections.Generic;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Finds cycles among the classes of a data store. A class depends on its base class and on
    /// the classes of its object properties; class names are "schema.class", and a name without a
    /// schema means the class's own schema.
    /// </summary>
    public class ClassDependencyResolver
    {
        private static ClassDependencyResolver _instance;

        public static ClassDependencyResolver Instance()
        {
            if (_instance == null)
            {
                _instance = new ClassDependencyResolver();
            }
            return _instance;
        }

        public bool IsCircularDependency(DataStore store)
        {
            List<List<string>> cycles = new List<List<string>>();
            GetCircularDependency(store, cycles);
            return cycles.Count > 0;
        }

        /// <summary>
        /// Adds one list per cycle, in link order: A links to B, ..., and the last links to A.
        /// </summary>
        public void GetCircularDependency(DataStore store, List<List<string>> cycles)
        {
            Dictionary<string, List<string>> graph = BuildGraph(store);
            Dictionary<string, int> state = new Dictionary<string, int>();
            List<string> path = new List<string>();
            foreach (string name in graph.Keys)
            {
                Visit(name, graph, state, path, cycles);
            }
        }

        private static Dictionary<string, List<string>> BuildGraph(DataStore store)
        {
            Dictionary<string, List<string>> graph = new Dictionary<string, List<string>>();
            if (store == null)
            {
                return graph;
            }
            foreach (Item schema in store.Children)
            {
                foreach (Item classItem in schema.Children)
                {
                    FeatureClass feature = (FeatureClass)classItem;
                    List<string> links = new List<string>();
                    if (!string.IsNullOrEmpty(feature.BaseClass))
                    {
                        links.Add(Qualify(schema.Name, feature.BaseClass));
                    }
                    foreach (Item propertyItem in classItem.Children)
                    {
                        Property property = (Property)propertyItem;
                        if (property.PropertyType == PropertyType.PropertyType_ObjectProperty && !string.IsNullOrEmpty(property.ObjectClass))
                        {
                            links.Add(Qualify(schema.Name, property.ObjectClass));
                        }
                    }
                    graph[schema.Name + "." + feature.Name] = links;
                }
            }
            return graph;
        }

        private static string Qualify(string schemaName, string className)
        {
            return className.IndexOf('.') > 0 ? className : schemaName + "." + className;
        }

        /// <summary>
        /// Depth-first search: state 1 while a class is on the path, 2 when done. A link back to a
        /// class on the path closes a cycle.
        /// </summary>
        private static void Visit(string name, Dictionary<string, List<string>> graph, Dictionary<string, int> state,
            List<string> path, List<List<string>> cycles)
        {
            int current;
            state.TryGetValue(name, out current);
            if (current == 2 || !graph.ContainsKey(name))
            {
                return;
            }
            if (current == 1)
            {
                cycles.Add(path.GetRange(path.IndexOf(name), path.Count - path.IndexOf(name)));
                return;
            }
            state[name] = 1;
            path.Add(name);
            foreach (string link in graph[name])
            {
                Visit(link, graph, state, path, cycles);
            }
            path.RemoveAt(path.Count - 1);
            state[name] = 2;
        }
    }
}
