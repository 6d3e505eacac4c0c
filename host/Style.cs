/*
 * Implements two console commands. One parses a layer definition file and prints its vector, grid
 * and drawing layer contents. The other renders a preview of each style and stacks the previews as
 * rows of one PNG. Both get their parser from ParseLayerDefinition and check Succeeded before
 * reading any layer. CreatePreviewGrid builds a synthetic 64 by 64 raster that every grid preview
 * is drawn against. CreateStylePreviews collects labelled bitmaps in the order the scale ranges,
 * styles and rules appear, and that order becomes the row order of the saved sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Autodesk.Gis;
using Autodesk.Gis.MdfModel;

namespace Host
{
    public static partial class Program
    {
        /// <summary>Parses a layer definition file the way the host hands definitions to the model.</summary>
        internal static MdfSax2Parser ParseLayerDefinition(string file)
        {
            // A missing or unreadable file throws from File.ReadAllText before any parsing;
            // nothing here catches it, so the exception reaches the caller.
            var parser = new MdfSax2Parser();
            parser.ParseString(File.ReadAllText(file));
            return parser;
        }

        /// <summary>layer-definition FILE: prints what the parsed definition model holds.</summary>
        static int LayerDefinition(string[] args)
        {
            // Exactly one argument, the file path, is accepted; any other count returns whatever
            // Usage gives for this command.
            if (args.Length != 1)
                return Usage("layer-definition");
            MdfSax2Parser parser = ParseLayerDefinition(args[0]);
            Console.WriteLine("Succeeded: " + parser.Succeeded);
            // On failure only the Succeeded line is printed and 1 is returned, before any layer is
            // read.
            if (!parser.Succeeded)
                return 1;
            // The vector, grid and drawing blocks below are independent, and each runs only when
            // its layer property is not null.
            MdfVectorLayerDefinition vector = parser.VectorLayer;
            if (vector != null)
            {
                Console.WriteLine("Vector layer " + vector.ResourceID);
                Console.WriteLine("  FeatureName: " + vector.FeatureName + " (" + vector.FeatureNameType + ")");
                Console.WriteLine("  Geometry: " + vector.Geometry);
                Console.WriteLine("  Filter: " + vector.Filter);
                Console.WriteLine("  ToolTip: " + vector.ToolTip);
                foreach (MdfNameStringPair pair in vector.PropertyMappings)
                    Console.WriteLine("  PropertyMapping: " + pair.Name + " = " + pair.Value);
                foreach (MdfVectorScaleRange range in vector.ScaleRanges)
                {
                    Console.WriteLine("  ScaleRange " + range.MinScale + " - " + range.MaxScale);
                    foreach (MdfFeatureTypeStyle style in range.FeatureTypeStyles)
                    {
                        // Styles are told apart by their runtime class name.
                        Console.WriteLine("    " + style.GetType().Name);
                        foreach (MdfRule rule in style.Rules)
                            Console.WriteLine("      Rule '" + rule.LegendLabel + "' filter '" + rule.Filter + "': " + DescribeSymbols(rule));
                    }
                }
            }
            MdfGridLayerDefinition grid = parser.GridLayer;
            if (grid != null)
            {
                Console.WriteLine("Grid layer " + grid.ResourceID);
                Console.WriteLine("  FeatureName: " + grid.FeatureName);
                Console.WriteLine("  Geometry: " + grid.Geometry);
                foreach (MdfGridScaleRange range in grid.ScaleRanges)
                {
                    Console.WriteLine("  ScaleRange " + range.MinScale + " - " + range.MaxScale);
                    // ColorStyle and SurfaceStyle are each checked for null on their own, so a
                    // range may print either, both or neither.
                    if (range.ColorStyle != null)
                        foreach (MdfGridColorRule rule in range.ColorStyle.Rules)
                            Console.WriteLine("    ColorRule '" + rule.LegendLabel + "' filter '" + rule.Filter + "': " + DescribeGridColor(rule.GridColor));
                    if (range.SurfaceStyle != null)
                        Console.WriteLine("    SurfaceStyle band " + range.SurfaceStyle.Band);
                }
            }
            if (parser.DrawingLayer != null)
                Console.WriteLine("Drawing layer " + parser.DrawingLayer.ResourceID);
            return 0;
        }

        /// <summary>
        /// Summarises a rule by testing its runtime type: a point rule by its symbol, an area rule
        /// by fill and edge, and a line rule by every stroke joined with commas. A point or area
        /// rule without symbolization, or any other rule type, gives an empty string, and so does a
        /// line rule with no strokes.
        /// </summary>
        static string DescribeSymbols(MdfRule rule)
        {
            if (rule is MdfPointRule point && point.Symbolization != null)
            {
                MdfSymbol symbol = point.Symbolization.Symbol;
                // A null fill or edge prints as nothing, because ?. yields null and string
                // concatenation treats null as empty.
                if (symbol is MdfMarkSymbol mark)
                    return "mark " + mark.Shape + " " + mark.SizeX + "x" + mark.SizeY + " " + mark.Unit + " fill " + mark.Fill?.ForegroundColor + " edge " + mark.Edge?.Color;
                if (symbol is MdfFontSymbol font)
                    return "font " + font.FontName + " '" + (char)(byte)font.Character + "' colour " + font.ForegroundColor;
                // Any other symbol class is shown by its Kind, and a null symbol by a fixed text.
                return symbol == null ? "no symbol" : symbol.Kind;
            }
            if (rule is MdfAreaRule area && area.Symbolization != null)
                return "fill " + area.Symbolization.Fill?.FillPattern + " " + area.Symbolization.Fill?.ForegroundColor + ", edge " + area.Symbolization.Stroke?.LineStyle + " " + area.Symbolization.Stroke?.Thickness + " " + area.Symbolization.Stroke?.Color;
            if (rule is MdfLineRule line)
            {
                var parts = new List<string>();
                foreach (MdfLineSymbolization2D stroke in line.Symbolizations)
                    parts.Add("stroke " + stroke.LineStyle + " " + stroke.Thickness + " " + stroke.Color);
                return string.Join(", ", parts);
            }
            return "";
        }

        /// <summary>
        /// The three colour forms are tested in turn, and a null colour fails every is test, so it
        /// prints 'no colour' like any other form.
        /// </summary>
        static string DescribeGridColor(MdfGridColor color)
        {
            if (color is MdfGridColorExplicit e) return "explicit colour " + e.ExplicitColor;
            if (color is MdfGridColorBand b) return "band " + b.Band;
            if (color is MdfGridColorBands bs) return "bands " + bs.RedBand.Band + "/" + bs.GreenBand.Band + "/" + bs.BlueBand.Band;
            return "no colour";
        }

        /// <summary>
        /// The grid the host hands to the grid previews: 64 x 64 cells with an Elevation band rising from
        /// left to right and Red, Green and Blue bands.
        /// </summary>
        internal static unsafe MgdGisGrid CreatePreviewGrid()
        {
            // Each band is a row-major array of Width times Height values, so cell (x, y) sits at
            // index y * 64 + x.
            var data = new GisGridData { Width = 64, Height = 64 };
            var elevation = new double[64 * 64];
            var red = new double[64 * 64];
            var green = new double[64 * 64];
            var blue = new double[64 * 64];
            for (int y = 0; y < 64; y++)
                for (int x = 0; x < 64; x++)
                {
                    // At x = 63, elevation is 252 and red is 166. Green falls from 160 on row y =
                    // 0 to 97 on row y = 63, and blue stays at 40 everywhere.
                    elevation[y * 64 + x] = x * 4;
                    red[y * 64 + x] = 40 + x * 2;
                    green[y * 64 + x] = 160 - y;
                    blue[y * 64 + x] = 40;
                }
            data.Bands["Elevation"] = elevation;
            data.Bands["Red"] = red;
            data.Bands["Green"] = green;
            data.Bands["Blue"] = blue;
            return new MgdGisGrid((IntPtr)data.CreateNative());
        }

        /// <summary>The previews of every style of the layer, with a label each.</summary>
        internal static List<KeyValuePair<string, Bitmap>> CreateStylePreviews(MdfSax2Parser parser, int width, int height)
        {
            // The list order is the row order of the sheet: for each vector scale range and style,
            // one preview per rule, then the range preview; after all vector previews comes one
            // preview per grid scale range.
            var previews = new List<KeyValuePair<string, Bitmap>>();
            if (parser.VectorLayer != null)
                foreach (MdfVectorScaleRange range in parser.VectorLayer.ScaleRanges)
                    foreach (MdfFeatureTypeStyle style in range.FeatureTypeStyles)
                    {
                        // Each rule is passed by its index i, so each label and its preview refer
                        // to the same rule; the cast to MdfRule is used only to read the legend
                        // label.
                        for (int i = 0; i < style.Rules.Count; i++)
                            previews.Add(new KeyValuePair<string, Bitmap>(style.GetType().Name + " rule '" + ((MdfRule)style.Rules[i]).LegendLabel + "'",
                                Autodesk.Spatial.Studio.StylePreview.StylePreview.CreateSingleStylePreview(style, width, height, i)));
                        // A range preview is added only when a style has two or more rules; for
                        // example, three rules give four rows, while one rule gives one row.
                        if (style.Rules.Count > 1)
                            previews.Add(new KeyValuePair<string, Bitmap>(style.GetType().Name + " range",
                                Autodesk.Spatial.Studio.StylePreview.StylePreview.CreateRangeStylePreview(style, width, height)));
                    }
            if (parser.GridLayer != null)
            {
                // One preview grid is built only when a grid layer exists, and it is shared by
                // every grid scale range.
                MgdGisGrid grid = CreatePreviewGrid();
                foreach (MdfGridScaleRange range in parser.GridLayer.ScaleRanges)
                    previews.Add(new KeyValuePair<string, Bitmap>("grid range " + range.MinScale + " - " + range.MaxScale,
                        Autodesk.Spatial.Studio.StylePreview.StylePreview.CreateGridRangeStylePreview(range.ColorStyle, range.SurfaceStyle, width, height, grid)));
            }
            return previews;
        }

        /// <summary>style-preview FILE OUT.png [WIDTH HEIGHT]: saves the previews of the layer's styles, one row each.</summary>
        static int StylePreview(string[] args)
        {
            if (args.Length != 2 && args.Length != 4)
                return Usage("style-preview");
            // Width and height default to 64 by 32 when not given; int.Parse throws on a
            // non-number, and nothing here catches it.
            int width = args.Length == 4 ? int.Parse(args[2]) : 64;
            int height = args.Length == 4 ? int.Parse(args[3]) : 32;
            // A failed parse prints the same line as LayerDefinition and returns 1 without writing
            // any image.
            MdfSax2Parser parser = ParseLayerDefinition(args[0]);
            if (!parser.Succeeded)
            {
                Console.WriteLine("Succeeded: False");
                return 1;
            }
            List<KeyValuePair<string, Bitmap>> previews = CreateStylePreviews(parser, width, height);
            // Each row takes the preview height plus a 4-pixel gap; for example, 3 previews at
            // height 32 give a 64 by 108 sheet. Math.Max keeps the height at 1 or more when there
            // are no previews, because Bitmap rejects a zero height.
            using (var sheet = new Bitmap(width, Math.Max(1, previews.Count * (height + 4))))
            using (Graphics g = Graphics.FromImage(sheet))
            {
                // The 4-pixel gaps keep this light gray, since each preview covers only its own
                // height.
                g.Clear(Color.LightGray);
                for (int i = 0; i < previews.Count; i++)
                {
                    // Each preview is scaled to width by height at the top of its row; the printed
                    // row numbers count from 1.
                    g.DrawImage(previews[i].Value, 0, i * (height + 4), width, height);
                    Console.WriteLine("row " + (i + 1) + ": " + previews[i].Key);
                }
                // The sheet is written as PNG whatever extension the output path has.
                sheet.Save(args[1], ImageFormat.Png);
            }
            Console.WriteLine("saved " + previews.Count + " previews to " + args[1]);
            return 0;
        }
    }
}
