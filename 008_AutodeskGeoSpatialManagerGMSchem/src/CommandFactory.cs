using System;
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Operation;
using Autodesk.Gis.Common;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class CommandFactory
    {
        /// <summary>
        /// Maps a case-insensitive command name to a new command for the item. An unknown name
        /// returns null, so callers must check for it.
        /// </summary>
        public static Command CreateCommand(IGWS gws, Item item, string name)
        {
            name = name.ToLowerInvariant();
            switch (name)
            {
                case "fakenew":
                    Command newFake = new FakeNewCommand(item);
                    return newFake;
                case "new":
                    Command newCommand = new NewCommand(item);
                    return newCommand;
                case "edit":
                    Command editCommand = new EditCommand(item);
                    return editCommand;
                case "delete":
                    Command deleteCommand =
                                new DeleteCommand(gws, item);
                    return deleteCommand;
                case "importxmi":
                    Command importXMICommand = new ImportXMICommand(item);
                    return importXMICommand;
                case "importxml":
                    Command importXMLCommand = new ImportXMLCommand(item);
                    return importXMLCommand;
                case "exportxml":
                    Command exportXMLCommand = new ExportXMLCommand(item);
                    return exportXMLCommand;
                default:
                    break;
            }
            return null;
        }
    }
}
