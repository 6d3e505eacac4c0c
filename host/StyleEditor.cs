/*
 * Opens the style palette for a parsed layer and pumps Windows Forms messages on this thread until
 * the palette closes, printing state changes along the way. The vector and grid paths each make
 * their callback and colour objects with GisObjectHelper.Create given null. The grid path then
 * resets the dialog context twice and compares GridEditor.Preview by reference to report whether
 * the editor replaced it.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Gis;
using Autodesk.Gis.MdfModel;

namespace Host
{
    public static partial class Program
    {
        /// <summary>
        /// style-editor FILE [--close-after SECONDS]: opens the style palette on the layer of FILE through
        /// StyleUIStarter, as the host does when a layer's style is edited, and keeps the drawing's message
        /// loop running until the palette is closed (by its Cancel button, its window, or after SECONDS).
        /// For a grid layer the host then hands the editor the same grid and another grid.
        /// </summary>
        static unsafe int StyleEditor(string[] args)
        {
            // Accepts FILE alone, or FILE followed by exactly "--close-after" and SECONDS; any
            // other form returns the usage.
            if (args.Length != 1 && !(args.Length == 3 && args[1] == "--close-after"))
                return Usage("style-editor");
            MdfSax2Parser parser = ParseLayerDefinition(args[0]);
            // A definition with neither a vector nor a grid layer returns 1 in the same way as a
            // failed parse.
            if (!parser.Succeeded || (parser.VectorLayer == null && parser.GridLayer == null))
            {
                Console.WriteLine("Succeeded: False");
                return 1;
            }
            StyleUIStarter starter = StyleUIStarter.Instance();
            var callback = GisObjectHelper.Create<ISetLDFXMLObject>(null);
            var colorSelection = GisObjectHelper.Create<IColorSelection>(null);
            // When both layers are present the vector layer is used, so the grid branch runs only
            // when there is no vector layer.
            if (parser.VectorLayer != null)
            {
                var session = GisObjectHelper.Create<IGWSLayerSourceSession>(null);
                starter.ShowStyleDialog(parser.VectorLayer, session, callback, colorSelection);
                Console.WriteLine("style editor open on " + parser.VectorLayer.FeatureName + ": " + starter.Editor.Rules.Count + " rules in the first scale range");
            }
            else
            {
                MgdGisGrid grid = CreatePreviewGrid();
                starter.ShowGridStyleDialog(parser.GridLayer, (void*)grid.GetInternalOject(), callback, colorSelection);
                Console.WriteLine("grid style editor open on " + parser.GridLayer.FeatureName + ": " + starter.GridEditor.Rules.Count + " colour rules");
                // Preview is kept so it can be compared by reference: the same object after a
                // reset prints "kept", and a different object prints "rebuilt".
                object preview = starter.GridEditor.Preview;
                starter.ResetGridDialogContext((void*)grid.GetInternalOject());
                Console.WriteLine("same grid: contents " + (starter.GridEditor.Preview == preview ? "kept" : "rebuilt"));
                // This grid holds the same values as the first one, so the two resets differ only
                // in which grid object is passed.
                MgdGisGrid other = CreatePreviewGrid();
                starter.ResetGridDialogContext((void*)other.GetInternalOject());
                Console.WriteLine("other grid: contents " + (starter.GridEditor.Preview == preview ? "kept" : "rebuilt"));
            }
            Console.WriteLine("IsStyleDialogActive: " + starter.IsStyleDialogActive());
            var clock = Stopwatch.StartNew();
            // Without --close-after the limit is double.MaxValue, so only the user closes the
            // palette; double.Parse throws on a non-number.
            double closeAfter = args.Length == 3 ? double.Parse(args[2]) : double.MaxValue;
            // KeepFocus is polled on each pass and printed only when it changes.
            bool keepFocus = starter.Palette.KeepFocus;
            while (starter.IsStyleDialogActive())
            {
                // DoEvents processes the palette's pending messages on this thread, so the palette
                // keeps responding while the loop waits; Sleep(20) keeps the loop from spinning.
                Application.DoEvents();
                if (starter.Palette.KeepFocus != keepFocus)
                {
                    keepFocus = starter.Palette.KeepFocus;
                    Console.WriteLine("palette KeepFocus: " + keepFocus);
                }
                // Once the limit has passed, CloseStyleDialog is called on every pass until
                // IsStyleDialogActive turns false.
                if (clock.Elapsed.TotalSeconds > closeAfter)
                    starter.CloseStyleDialog();
                Thread.Sleep(20);
            }
            Console.WriteLine("IsStyleDialogActive: " + starter.IsStyleDialogActive());
            return 0;
        }
    }
}
