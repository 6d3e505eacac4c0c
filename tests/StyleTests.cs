/*
 * Parses the layer-definition XML in Vector and Grid into the Mdf model with MdfSax2Parser. It
 * then checks the parsed values, cloning, collection change events, and the bitmaps StylePreview
 * draws from styles and from a grid. Vector holds one scale range with point, line and area styles
 * in that order, which Style indexes as 0, 1 and 2. Grid holds three colour rules: one explicit
 * colour, one band triplet and one single band. The preview tests read pixels, so their
 * coordinates and expected colours follow from the sizes passed in and the ARGB colours in the
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.Gis;
using Autodesk.Gis.MdfModel;
using Autodesk.Spatial.Studio.StylePreview;
using Xunit;

public class StyleTests
{
    internal const string Vector = @"<LayerDefinition><VectorLayerDefinition>
<ResourceID>Library://T.LayerDefinition</ResourceID><FeatureName>S:Roads</FeatureName><FeatureNameType>FeatureClass</FeatureNameType>
<Filter>LANES &gt; 1</Filter><Geometry>Geom</Geometry>
<PropertyMapping><Name>NAME</Name><Value>Name</Value></PropertyMapping>
<VectorScaleRange><MinScale>0</MinScale><MaxScale>5000</MaxScale>
<PointTypeStyle><PointRule><LegendLabel>P</LegendLabel><PointSymbolization2D><Mark><Shape>Square</Shape>
<Fill><ForegroundColor>FFFF0000</ForegroundColor></Fill></Mark></PointSymbolization2D></PointRule></PointTypeStyle>
<LineTypeStyle>
<LineRule><LegendLabel>A</LegendLabel><LineSymbolization2D><Thickness>6</Thickness><Color>FF0000FF</Color></LineSymbolization2D></LineRule>
<LineRule><LegendLabel>B</LegendLabel><LineSymbolization2D><Thickness>6</Thickness><Color>FF00FF00</Color></LineSymbolization2D></LineRule>
</LineTypeStyle>
<AreaTypeStyle><AreaRule><LegendLabel>Z</LegendLabel><AreaSymbolization2D><Fill><ForegroundColor>FFFFFF00</ForegroundColor></Fill>
<Stroke><Thickness>3</Thickness><Color>FF800080</Color></Stroke></AreaSymbolization2D></AreaRule></AreaTypeStyle>
</VectorScaleRange></VectorLayerDefinition></LayerDefinition>";

    internal const string Grid = @"<LayerDefinition><GridLayerDefinition><FeatureName>T:Dem</FeatureName><GridScaleRange><ColorStyle>
<ColorRule><LegendLabel>Low</LegendLabel><Filter>[Elevation] &lt; 100</Filter><Color><ExplicitColor>FF0000FF</ExplicitColor></Color></ColorRule>
<ColorRule><LegendLabel>Mid</LegendLabel><Filter>[Elevation] &lt; 200</Filter><Color><Bands><RedBand><Band>R</Band></RedBand><GreenBand><Band>G</Band></GreenBand><BlueBand><Band>B</Band></BlueBand></Bands></Color></ColorRule>
<ColorRule><LegendLabel>High</LegendLabel><Color><Band>Elevation</Band></Color></ColorRule>
</ColorStyle></GridScaleRange></GridLayerDefinition></LayerDefinition>";

    /// <summary>
    /// Invalid text does not throw here. It leaves Succeeded false and both layers null, as
    /// TextThatIsNoDefinitionDoesNotSucceed checks.
    /// </summary>
    internal static MdfSax2Parser Parse(string xml)
    {
        var parser = new MdfSax2Parser();
        parser.ParseString(xml);
        return parser;
    }

    /// <summary>A 3 x 1 grid: elevations 50, 150, 250; R/G/B bands 10/20/30 everywhere.</summary>
    internal static unsafe MgdGisGrid MakeGrid()
    {
        var data = new GisGridData { Width = 3, Height = 1 };
        data.Bands["Elevation"] = new double[] { 50, 150, 250 };
        data.Bands["R"] = new double[] { 10, 10, 10 };
        data.Bands["G"] = new double[] { 20, 20, 20 };
        data.Bands["B"] = new double[] { 30, 30, 30 };
        // CreateNative returns a native pointer, which MgdGisGrid wraps.
        return new MgdGisGrid((IntPtr)data.CreateNative());
    }

    /// <summary>
    /// Index i follows the XML order within the first scale range: 0 is the point style, 1 the line
    /// style and 2 the area style.
    /// </summary>
    static MdfFeatureTypeStyle Style(MdfSax2Parser p, int i) { return (MdfFeatureTypeStyle)((MdfVectorScaleRange)p.VectorLayer.ScaleRanges[0]).FeatureTypeStyles[i]; }

    [Fact]
    public void ParsingAVectorLayerGivesItsRangesStylesRulesAndSymbols()
    {
        MdfSax2Parser p = Parse(Vector);
        Assert.True(p.Succeeded);
        Assert.Null(p.GridLayer);
        MdfVectorLayerDefinition layer = p.VectorLayer;
        Assert.Equal("S:Roads", layer.FeatureName);
        Assert.Equal("Geom", layer.Geometry);
        // The escaped &gt; in the filter text comes back as >.
        Assert.Equal("LANES > 1", layer.Filter);
        Assert.Equal("Name", ((MdfNameStringPair)layer.PropertyMappings[0]).Value);
        var range = (MdfVectorScaleRange)Assert.Single(layer.ScaleRanges);
        Assert.Equal(5000, range.MaxScale);
        Assert.Equal(3, range.FeatureTypeStyles.Count);
        var point = (MdfPointRule)Assert.Single(Style(p, 0).Rules);
        var mark = Assert.IsType<MdfMarkSymbol>(point.Symbolization.Symbol);
        Assert.Equal("FFFF0000", mark.Fill.ForegroundColor);
        // Rules[1] is line rule B, whose colour is FF00FF00.
        var line = (MdfLineRule)Style(p, 1).Rules[1];
        Assert.Equal("FF00FF00", ((MdfLineSymbolization2D)line.Symbolizations[0]).Color);
        Assert.Equal("FF800080", ((MdfAreaRule)Style(p, 2).Rules[0]).Symbolization.Stroke.Color);
    }

    [Fact]
    public void ParsingAGridLayerGivesItsColourRules()
    {
        MdfSax2Parser p = Parse(Grid);
        Assert.True(p.Succeeded);
        Assert.Null(p.VectorLayer);
        var rules = ((MdfGridScaleRange)p.GridLayer.ScaleRanges[0]).ColorStyle.Rules;
        Assert.Equal("FF0000FF", Assert.IsType<MdfGridColorExplicit>(((MdfGridColorRule)rules[0]).GridColor).ExplicitColor);
        var bands = Assert.IsType<MdfGridColorBands>(((MdfGridColorRule)rules[1]).GridColor);
        // The three band names are joined so that the whole triplet is checked in one assert.
        Assert.Equal("R/G/B", bands.RedBand.Band + "/" + bands.GreenBand.Band + "/" + bands.BlueBand.Band);
        Assert.Equal("Elevation", Assert.IsType<MdfGridColorBand>(((MdfGridColorRule)rules[2]).GridColor).Band);
    }

    [Theory]
    [InlineData("<MapLayer/>")]
    [InlineData("<LayerDefinition><Unknown><A>1</A></Unknown></LayerDefinition>")]
    [InlineData("<LayerDefinition><VectorLayerDefinition>")]
    public void TextThatIsNoDefinitionDoesNotSucceed(string xml)
    {
        // The cases are a wrong root element, an unknown child of LayerDefinition, and a document
        // cut off before its end tags; none of them yields a layer.
        MdfSax2Parser p = Parse(xml);
        Assert.False(p.Succeeded);
        Assert.Null(p.VectorLayer);
        Assert.Null(p.GridLayer);
    }

    [Fact]
    public void ACloneIsIndependentOfItsOriginal()
    {
        MdfVectorLayerDefinition layer = Parse(Vector).VectorLayer;
        // The clone copies deeply. Changing the copy's colour and removing one of its styles
        // leaves the parsed layer with three styles and FF0000FF.
        var copy = (MdfVectorLayerDefinition)layer.Clone();
        Assert.Equal("S:Roads", copy.FeatureName);
        Assert.Equal("LANES > 1", copy.Filter);
        var copyRange = (MdfVectorScaleRange)copy.ScaleRanges[0];
        var copyRule = (MdfLineRule)((MdfFeatureTypeStyle)copyRange.FeatureTypeStyles[1]).Rules[0];
        ((MdfLineSymbolization2D)copyRule.Symbolizations[0]).Color = "FF123456";
        copyRange.FeatureTypeStyles.RemoveAt(0);
        var range = (MdfVectorScaleRange)layer.ScaleRanges[0];
        Assert.Equal(3, range.FeatureTypeStyles.Count);
        var rule = (MdfLineRule)((MdfFeatureTypeStyle)range.FeatureTypeStyles[1]).Rules[0];
        Assert.Equal("FF0000FF", ((MdfLineSymbolization2D)rule.Symbolizations[0]).Color);

        var gridRule = (MdfGridColorRule)((MdfGridScaleRange)Parse(Grid).GridLayer.ScaleRanges[0]).ColorStyle.Rules[1];
        // Grid rules clone the same way: renaming the copy's red band leaves the source rule's
        // band at R.
        var gridCopy = (MdfGridColorRule)gridRule.Clone();
        Assert.Equal("Mid", gridCopy.LegendLabel);
        ((MdfGridColorBands)gridCopy.GridColor).RedBand.Band = "X";
        Assert.Equal("R", ((MdfGridColorBands)gridRule.GridColor).RedBand.Band);
        Assert.Equal("X", ((MdfGridColorBands)gridCopy.GridColor).RedBand.Band);
    }

    [Fact]
    public void CollectionsReportEachChange()
    {
        MdfFeatureTypeStyle style = Style(Parse(Vector), 1);
        var seen = new List<string>();
        // Each change is recorded as its kind, old index and new index, with -1 for a side that
        // has no index.
        style.Rules.CollectionChanged += (s, e) => seen.Add(e.Change + " " + e.OldIndex + " " + e.NewIndex);
        int modelChanges = 0;
        style.ModelChanged += (s, e) => modelChanges++;
        // The line style starts with rules A and B, so the added rule lands at index 2.
        style.Rules.Add(new MdfLineRule());
        // Replacing an item is reported as a removal at 0 followed by an addition at 0. The four
        // calls therefore yield five events and five model changes.
        style.Rules[0] = new MdfLineRule();
        style.Rules.RemoveAt(1);
        style.Rules.Clear();
        Assert.Equal(new[] { "Added -1 2", "Removed 0 -1", "Added -1 0", "Removed 1 -1", "Cleared -1 -1" }, seen);
        Assert.Equal(5, modelChanges);
    }

    [Fact]
    public void PreviewsDrawTheStylesOwnColours()
    {
        MdfSax2Parser p = Parse(Vector);
        using (Bitmap point = StylePreview.CreateSingleStylePreview(Style(p, 0), 40, 40, 0))
            Assert.Equal(Color.Red.ToArgb(), point.GetPixel(20, 20).ToArgb());
        using (Bitmap area = StylePreview.CreateSingleStylePreview(Style(p, 2), 40, 40, 0))
        {
            // The centre shows the yellow fill, x 4 the purple stroke, and the corner the white
            // background.
            Assert.Equal(Color.Yellow.ToArgb(), area.GetPixel(20, 20).ToArgb());
            Assert.Equal(Color.FromArgb(128, 0, 128).ToArgb(), area.GetPixel(4, 20).ToArgb());
            Assert.Equal(Color.White.ToArgb(), area.GetPixel(0, 0).ToArgb());
        }
        using (Bitmap range = StylePreview.CreateRangeStylePreview(Style(p, 1), 80, 40))
        {
            // The 80-pixel-wide range preview puts rule A's blue in the left half and rule B's
            // lime only in the right half.
            Assert.Contains(Color.Blue.ToArgb(), Colors(range, 0, 40));
            Assert.DoesNotContain(Color.Lime.ToArgb(), Colors(range, 0, 40));
            Assert.Contains(Color.Lime.ToArgb(), Colors(range, 40, 80));
        }
        ((MdfAreaRule)Style(p, 2).Rules[0]).Symbolization.Fill.ForegroundColor = "FF00FFFF";
        // A preview drawn after the model is edited shows the new fill, so previews read the model
        // at the time they are drawn.
        using (Bitmap area = StylePreview.CreateSingleStylePreview(Style(p, 2), 40, 40, 0))
            Assert.Equal(Color.Cyan.ToArgb(), area.GetPixel(20, 20).ToArgb());
    }

    [Fact]
    public void GridPreviewsColourEachCellByTheFirstRuleItPasses()
    {
        var range = (MdfGridScaleRange)Parse(Grid).GridLayer.ScaleRanges[0];
        // Each cell takes the first rule it passes. Elevation 50 is below 100 and gets explicit
        // blue. Elevation 150 fails that filter but is below 200, so it takes bands R, G and B as
        // 10, 20, 30. Elevation 250 fails both filters and falls to the unfiltered Elevation band,
        // drawn as grey 250.
        using (Bitmap bmp = StylePreview.CreateGridRangeStylePreview(range.ColorStyle, null, 3, 1, MakeGrid()))
        {
            Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
            Assert.Equal(Color.FromArgb(250, 250, 250).ToArgb(), bmp.GetPixel(2, 0).ToArgb());
        }
    }

    [Fact]
    public void ABitmapOfASymbolizationPreviewsItInAOneRuleStyle()
    {
        MdfSax2Parser p = Parse(Vector);
        var preview = new StylePreview();
        var symbolization = ((MdfPointRule)Style(p, 0).Rules[0]).Symbolization;
        // CreateBitmap draws the symbolization on white at 30 by 30 pixels and 96 dpi, and its red
        // mark covers the centre.
        using (Bitmap bmp = preview.CreateBitmap(symbolization, 30, 30, 96, Color.White))
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(15, 15).ToArgb());
        // A zero width yields null instead of a bitmap.
        Assert.Null(preview.CreateBitmap(symbolization, 0, 30, 96, Color.White));
        preview.Dispose();
    }

    /// <summary>
    /// Collects the distinct ARGB values over the full height for columns x0 up to but not
    /// including x1.
    /// </summary>
    static HashSet<int> Colors(Bitmap b, int x0, int x1)
    {
        var set = new HashSet<int>();
        for (int x = x0; x < x1; x++)
            for (int y = 0; y < b.Height; y++)
                set.Add(b.GetPixel(x, y).ToArgb());
        return set;
    }
}
