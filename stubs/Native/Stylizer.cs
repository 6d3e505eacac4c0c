// Stands in for the native renderer of the style previews (RS_* style records, LineBuffer, NativeString, the grid GisGrid and the
// stylizer entry points): a plain renderer that draws a simple picture of a style (marker, stroke, fill and edge, grid colours) into
// the caller's 32-bit pixel buffer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using MdfModel;

/// <summary>Four ints: red, green, blue, alpha.</summary>
public unsafe struct RS_Color { public int r, g, b, a; }
/// <summary>A native wide string: its characters are held in an allocated block whose address is the first field.</summary>
public unsafe struct NativeString { public IntPtr m_chars; }
public unsafe struct LineBuffer { }
public unsafe struct RS_LineStroke { }
public unsafe struct RS_FillStyle { }
public unsafe struct RS_MarkerDef { }
public unsafe struct RS_TextDef { }
public unsafe struct JalnoRelBitmapRenderer { }
public unsafe struct PreviewSymbolManager { }
/// <summary>A native raster grid; its managed part is a <see cref="GisGridData"/>.</summary>
public unsafe struct GisGrid { public GisIDisposable m_base; }

/// <summary>The cells of a grid: one array of Width*Height values per named band.</summary>
public class GisGridData
{
    public int Width, Height;
    public readonly Dictionary<string, double[]> Bands = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase);

    public unsafe GisGrid* CreateNative() { return GisObjectHelper.Create<GisGrid>(this); }
}

namespace Autodesk.Gis
{
    /// <summary>Managed handle of a native grid.</summary>
    public class MgdGisGrid
    {
        readonly IntPtr m_pGrid;
        public MgdGisGrid(IntPtr pGrid) { m_pGrid = pGrid; }
        public IntPtr GetInternalOject() { return m_pGrid; }
    }
}

/// <summary>The C runtime heap (operator new / delete).</summary>
public static unsafe class CrtHeap
{
    public static void* New(uint size) { return (void*)Marshal.AllocHGlobal((int)Math.Max(size, 1)); }
    public static void Delete(void* p) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }
}

/// <summary>Constructors of the renderer's records and the stylizer entry points.</summary>
public static unsafe class Stylizer
{
    static void Zero(void* p, int size) { for (int i = 0; i < size; i++) ((byte*)p)[i] = 0; }

    public static NativeString* NativeStringConstruct(NativeString* p, string text)
    {
        p->m_chars = Marshal.StringToHGlobalUni(text ?? "");
        return p;
    }

    public static void NativeStringDestroy(NativeString* p)
    {
        if (p->m_chars != IntPtr.Zero) Marshal.FreeHGlobal(p->m_chars);
        p->m_chars = IntPtr.Zero;
    }

    static void SetColor(void* p, int r, int g, int b, int a) { var c = (RS_Color*)p; c->r = r; c->g = g; c->b = b; c->a = a; }

    /// <summary>264 bytes: the point capacity, the dimension and whether Z is kept; no points yet.</summary>
    public static LineBuffer* LineBufferConstruct(LineBuffer* p, int size, int dimension, bool useZ)
    {
        Zero(p, 264);
        ((int*)p)[0] = size;
        ((int*)p)[1] = dimension;
        ((int*)p)[2] = useZ ? 1 : 0;
        return p;
    }

    /// <summary>56 bytes: opaque black colour at 0, weight 0 at 16, style name "Solid" at 24.</summary>
    public static RS_LineStroke* LineStrokeConstruct(RS_LineStroke* p)
    {
        Zero(p, 56);
        SetColor(p, 0, 0, 0, 255);
        NativeStringConstruct((NativeString*)((byte*)p + 24), "Solid");
        return p;
    }

    /// <summary>120 bytes: outline stroke at 0, opaque white colour at 56, transparent background at 72, pattern "Solid" at 88.</summary>
    public static RS_FillStyle* FillStyleConstruct(RS_FillStyle* p)
    {
        Zero(p, 120);
        LineStrokeConstruct((RS_LineStroke*)p);
        SetColor((byte*)p + 56, 255, 255, 255, 255);
        NativeStringConstruct((NativeString*)((byte*)p + 88), "Solid");
        return p;
    }

    /// <summary>144 bytes, all zero: no symbol yet.</summary>
    public static RS_MarkerDef* MarkerDefConstruct(RS_MarkerDef* p)
    {
        Zero(p, 144);
        return p;
    }

    /// <summary>104 bytes: alignments 0, opaque black text colour at 12, font at 48 with an empty name at 56.</summary>
    public static RS_TextDef* TextDefConstruct(RS_TextDef* p)
    {
        Zero(p, 104);
        SetColor((byte*)p + 12, 0, 0, 0, 255);
        NativeStringConstruct((NativeString*)((byte*)p + 56), "");
        return p;
    }

    static Bitmap Wrap(void* bits, int width, int height)
    {
        return new Bitmap(width, height, width * 4, PixelFormat.Format32bppRgb, (IntPtr)bits);
    }

    /// <summary>Draws rule <paramref name="themeCategory"/> of the feature type style over the whole picture.</summary>
    public static void StylizeFeatureStyle(void* bits, FeatureTypeStyle* fts, int width, int height, int themeCategory)
    {
        MdfNode style = MdfNode.Of(fts);
        List<MdfNode> rules = style.Sub("Rules").Items;
        bool inRange = themeCategory >= 0 && themeCategory < rules.Count;
        DrawRules(bits, style, inRange ? rules.GetRange(themeCategory, 1) : new List<MdfNode>(), width, height);
    }

    /// <summary>Draws every rule of the style side by side, one strip each.</summary>
    public static void StylizeFeatures(void* bits, FeatureTypeStyle* fts, int width, int height)
    {
        MdfNode style = MdfNode.Of(fts);
        DrawRules(bits, style, style.Sub("Rules").Items, width, height);
    }

    /// <summary>Draws the rules on white side by side, one strip each (one rule fills the picture).</summary>
    static void DrawRules(void* bits, MdfNode style, List<MdfNode> rules, int width, int height)
    {
        using (Bitmap bmp = Wrap(bits, width, height))
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = 0; i < rules.Count; i++)
            {
                int x0 = width * i / rules.Count, x1 = width * (i + 1) / rules.Count;
                DrawRule(g, style.Kind, rules[i], new Rectangle(x0, 0, x1 - x0, height));
            }
        }
    }

    static void DrawRule(Graphics g, string kind, MdfNode rule, Rectangle r)
    {
        int m = Math.Max(2, Math.Min(r.Width, r.Height) / 10);
        Rectangle inner = Rectangle.Inflate(r, -m, -m);
        if (kind == "AreaTypeStyle")
        {
            MdfNode sym = rule.Find("AreaSymbolization2D");
            if (sym == null) return;
            MdfNode fill = sym.Find("Fill");
            if (fill != null)
                using (var b = new SolidBrush(ParseColor(fill.Get("ForegroundColor"), Color.Gray)))
                    g.FillRectangle(b, inner);
            MdfNode edge = sym.Find("Stroke");
            if (edge != null)
                using (Pen p = StrokePen(edge, r))
                    g.DrawRectangle(p, inner);
        }
        else if (kind == "LineTypeStyle")
        {
            foreach (MdfNode stroke in rule.Sub("Symbolizations").Items)
                using (Pen p = StrokePen(stroke, r))
                    g.DrawLines(p, new[] { new Point(inner.Left, inner.Bottom), new Point(inner.Left + inner.Width / 3, inner.Top),
                        new Point(inner.Left + 2 * inner.Width / 3, inner.Bottom), new Point(inner.Right, inner.Top) });
        }
        else if (kind == "PointTypeStyle")
        {
            MdfNode sym = rule.Find("PointSymbolization2D");
            if (sym == null) return;
            foreach (MdfNode symbol in sym.Subs.Values)
                DrawSymbol(g, symbol, inner);
        }
    }

    static void DrawSymbol(Graphics g, MdfNode symbol, Rectangle r)
    {
        int s = Math.Min(r.Width, r.Height);
        var box = new Rectangle(r.Left + (r.Width - s) / 2, r.Top + (r.Height - s) / 2, s, s);
        if (symbol.Kind == "Font")
        {
            using (var b = new SolidBrush(ParseColor(symbol.Get("ForegroundColor"), Color.Black)))
            using (var f = new Font(FontFamily.GenericSansSerif, Math.Max(1, s * 0.8f), GraphicsUnit.Pixel))
                g.DrawString(symbol.Get("Character"), f, b, box);
            return;
        }
        var path = new GraphicsPath();
        switch (symbol.Get("Shape"))
        {
            case "Circle": path.AddEllipse(box); break;
            case "Triangle": path.AddPolygon(new[] { new Point(box.Left + s / 2, box.Top), new Point(box.Right, box.Bottom), new Point(box.Left, box.Bottom) }); break;
            case "Cross":
            case "X":
                int t = Math.Max(1, s / 4);
                path.AddRectangle(new Rectangle(box.Left + (s - t) / 2, box.Top, t, s));
                path.AddRectangle(new Rectangle(box.Left, box.Top + (s - t) / 2, s, t));
                path.FillMode = FillMode.Winding;
                if (symbol.Get("Shape") == "X")
                    using (var mx = new Matrix()) { mx.RotateAt(45, new PointF(box.Left + s / 2f, box.Top + s / 2f)); path.Transform(mx); }
                break;
            default: path.AddRectangle(box); break;
        }
        MdfNode fill = symbol.Find("Fill");
        using (var b = new SolidBrush(ParseColor(fill == null ? "" : fill.Get("ForegroundColor"), Color.Gray)))
            g.FillPath(b, path);
        MdfNode edge = symbol.Find("Edge");
        if (edge != null)
            using (Pen p = StrokePen(edge, r))
                g.DrawPath(p, path);
        path.Dispose();
    }

    static Pen StrokePen(MdfNode stroke, Rectangle r)
    {
        double w;
        if (!double.TryParse(stroke.Get("Thickness"), NumberStyles.Float, CultureInfo.InvariantCulture, out w) || w < 1)
            w = 1;
        w = Math.Min(w, Math.Max(1, Math.Min(r.Width, r.Height) / 4));
        var p = new Pen(ParseColor(stroke.Get("Color"), Color.Black), (float)w);
        switch (stroke.Get("LineStyle"))
        {
            case "Dash": p.DashStyle = DashStyle.Dash; break;
            case "Dot": p.DashStyle = DashStyle.Dot; break;
            case "DashDot": p.DashStyle = DashStyle.DashDot; break;
        }
        return p;
    }

    /// <summary>A colour written as AARRGGBB or RRGGBB hexadecimal (with or without 0x).</summary>
    public static Color ParseColor(string text, Color missing)
    {
        if (string.IsNullOrEmpty(text)) return missing;
        if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) text = text.Substring(2);
        uint v;
        if (!uint.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return missing;
        if (text.Length <= 6) v |= 0xFF000000;
        return Color.FromArgb((int)v);
    }

    /// <summary>
    /// Colours each pixel from the grid cell under it: the first colour rule whose filter the cell passes gives an explicit
    /// colour, the grey of one band or the red/green/blue of three bands; with no colour style the surface band is shaded grey.
    /// </summary>
    public static void StylizeGrid(void* bits, GridColorStyle* colorStyle, GridSurfaceStyle* surfaceStyle, int width, int height, GisGrid* grid)
    {
        var data = (GisGridData)GisObjectHelper.Target((GisIDisposable*)grid);
        MdfNode colors = MdfNode.Of(colorStyle), surface = MdfNode.Of(surfaceStyle);
        List<MdfNode> rules = colors == null ? new List<MdfNode>() : colors.Sub("Rules").Items;
        int* px = (int*)bits;
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
            {
                int cell = (y * data.Height / height) * data.Width + x * data.Width / width;
                Color c = Color.White;
                MdfNode rule = rules.Find(rl => Passes(rl.Get("Filter"), data, cell));
                if (rule != null)
                    c = CellColor(rule.Find("Color"), data, cell);
                else if (surface != null)
                {
                    int v = Level(data, surface.Get("Band"), cell);
                    c = Color.FromArgb(v, v, v);
                }
                px[y * width + x] = c.ToArgb();
            }
    }

    static Color CellColor(MdfNode color, GisGridData data, int cell)
    {
        if (color == null) return Color.White;
        if (color.Kind == "GridColorExplicit") return ParseColor(color.Get("ExplicitColor"), Color.White);
        if (color.Kind == "GridColorBand") { int v = Level(data, color.Get("Band"), cell); return Color.FromArgb(v, v, v); }
        return Color.FromArgb(Level(data, color.Sub("RedBand").Get("Band"), cell), Level(data, color.Sub("GreenBand").Get("Band"), cell),
            Level(data, color.Sub("BlueBand").Get("Band"), cell));
    }

    static int Level(GisGridData data, string band, int cell)
    {
        double[] values;
        if (!data.Bands.TryGetValue(band ?? "", out values)) return 0;
        return (int)Math.Max(0, Math.Min(255, values[cell]));
    }

    /// <summary>An empty filter passes every cell; otherwise "[Band] op number" with op one of &lt; &lt;= &gt; &gt;= = &lt;&gt;.</summary>
    static bool Passes(string filter, GisGridData data, int cell)
    {
        if (string.IsNullOrWhiteSpace(filter)) return true;
        Match m = Regex.Match(filter, @"^\s*\[?(\w+)\]?\s*(<=|>=|<>|<|>|=)\s*(-?[\d.]+)\s*$");
        double[] values;
        if (!m.Success || !data.Bands.TryGetValue(m.Groups[1].Value, out values)) return false;
        double v = values[cell], limit = double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
        switch (m.Groups[2].Value)
        {
            case "<": return v < limit;
            case "<=": return v <= limit;
            case ">": return v > limit;
            case ">=": return v >= limit;
            case "=": return v == limit;
            default: return v != limit;
        }
    }
}
