/*
 * Maps a command name to a new Command bound to the given item, so callers can pick an operation
 * by string. Matching ignores case, only the delete command receives the IGWS object, and an
 * unrecognised name yields null rather than an exception.
 */
using System;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Operation;
using Autodesk.Gis.Common;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class CommandFactory
    {
        public static Command CreateCommand(IGWS gws, Item item, string name)
        {
            // Lower-casing with the invariant culture lets "Edit" and "EDIT" both reach the edit
            // case; a null name throws here.
            name = name.ToLowerInvariant();
            switch (name)
            {
                case "fakenew":
                    return new FakeNewCommand(item);
                case "new":
                    return new NewCommand(item);
                case "edit":
                    return new EditCommand(item);
                case "delete":
                    return new DeleteCommand(gws, item);
                case "importxmi":
                    return new ImportXMICommand(item);
                case "importxml":
                    return new ImportXMLCommand(item);
                case "exportxml":
                    return new ExportXMLCommand(item);
                default:
                    break;
            }
            return null;
        }
    }
}
