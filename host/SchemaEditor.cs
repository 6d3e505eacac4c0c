using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.GeoSpatialManager.GMSchemaEditor;

namespace Host
{
    public static partial class Program
    {
        /// <summary>
        /// schema-editor FILE: opens the schema editor on the schemas of a schema file (an empty
        /// collection when the file does not exist); OK writes them back in the editor's apply
        /// order, Cancel writes nothing.
        /// </summary>
        static int SchemaEditor(string[] args)
        {
            if (args.Length != 1)
                return Usage("schema-editor");
            string file = Path.GetFullPath(args[0]);
            var schemas = new FeatureSchemaCollection(null);
            if (File.Exists(file))
                schemas.ReadXml(file);

            GCHandle handle = GCHandle.Alloc(schemas);
            try
            {
                SchemaEditorForm form = SchemaEditorForm.EditSchemaFileInstance(GCHandle.ToIntPtr(handle));
                form.GetHelpPath += () => "acad.chm";
                if (form.ShowDialog() != DialogResult.OK)
                {
                    Console.WriteLine("Cancelled; " + file + " not written.");
                    return 1;
                }
                WriteSchemas(file, form.CurrentSchemaCollection, form.ApplySchemaSequence);
                return 0;
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>Writes the schemas to a schema file in the given order.</summary>
        public static void WriteSchemas(string file, FeatureSchemaCollection schemas, System.Collections.Generic.List<int> order)
        {
            var ordered = new FeatureSchemaCollection(null);
            foreach (int i in order)
                ordered.Add(schemas.get_RealTypeItem(i));
            ordered.WriteXml(file);
            Console.WriteLine("Wrote " + ordered.Count + " schema(s) to " + file + " in order " + string.Join(",", order));
        }
    }
}
