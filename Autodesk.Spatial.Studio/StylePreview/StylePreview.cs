/*
 * Renders map style definitions into GDI+ bitmaps by handing a locked pixel buffer to native
 * stylization routines, and keeps per-instance native drawing objects plus cached preview
 * settings. The CreateBitmap overloads clone the given symbolization or rule, wrap it in a new
 * feature type style holding one rule, and pass that style to CreateSingleStylePreview. The range
 * and grid methods take whole styles instead. The constructor allocates the native colors,
 * buffers, stroke, fill, markers, string and text definition up front. The CheckForChanges
 * overloads compare new input with the cached size, color or label, update the cache, and report
 * whether anything differed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Autodesk.Gis;
using Autodesk.Gis.MdfModel;

namespace Autodesk.Spatial.Studio.StylePreview
{

    public partial class StylePreview
	{
		/// <summary>
		/// Last size and resolution accepted by CheckForChanges(int, int, int). All three start at
		/// 0, so the first call with positive values reports a change.
		/// </summary>
		int m_width;

        int m_height;

        int m_dpi;

        /// <summary>
        /// Preview extent in meters, derived from the pixel size and dpi, plus a margin derived
        /// from the smaller extent. These are recomputed only when the size or dpi changes.
        /// </summary>
        double m_meterWidth;

        double m_meterHeight;

        double m_meterMargin;

        Color m_color;

		/// <summary>
		/// Kind of preview last prepared. CheckForChanges(MdfLabel) counts a switch to Label as a
		/// change even when the label itself is equal.
		/// </summary>
		PreviewType m_lastType;

		/// <summary>
		/// Native objects owned by this instance and allocated in the constructor. Any of them
		/// stays null if its allocation returned null.
		/// </summary>
		unsafe RS_Color* m_defaultStrokeColor;

		unsafe RS_Color* m_defaultForegroundColor;

		unsafe RS_Color* m_defaultBackgroundColor;
        //for line
		MdfLineRule m_lineRule;

        MdfLineSymbolization2D m_lineSymbolization;
		unsafe LineBuffer* m_lineBuffer;

        unsafe RS_LineStroke* m_lineStroke;
        //for area
        MdfAreaSymbolization2D m_areaSymbolization;

        unsafe LineBuffer* m_rectangleBuffer;

        unsafe RS_FillStyle* m_fillStyle;
        //for point
        MdfPointSymbolization2D m_pointSymbolization;

        unsafe LineBuffer* m_pointBuffer;

        /// <summary>
        /// Two marker definitions built identically in the constructor but kept as separate native
        /// objects.
        /// </summary>
        unsafe RS_MarkerDef* m_markerDef, m_defaultMarkerDef;
        //for label
        MdfLabel m_label;

 		unsafe NativeString* m_labelText;

        unsafe RS_TextDef* m_textDef;

        unsafe JalnoRelBitmapRenderer* m_renderer;

        unsafe PreviewSymbolManager* m_symbolManager;

        Bitmap m_bitmap;

		/// <summary>
		/// Each native object follows the same pattern. Raw memory comes from Module1.@new with a
		/// fixed byte count, and the native constructor runs on it inside try. The finally block
		/// deletes that memory only if the constructor threw, because constructed becomes true only
		/// when no exception escapes. A null allocation skips construction and leaves the field
		/// null.
		/// </summary>
		public unsafe StylePreview()
		{
			m_width = 0;
			m_height = 0;
			m_dpi = 0;
			m_color = Color.White;
			m_lastType = StylePreview.PreviewType.None;

			bool constructed = false;
			RS_Color* strokeColor = (RS_Color*)Module1.@new(16u);
			try
			{
				if (strokeColor != null)
				{
					// Writes four ints through the rgba view. Stroke and background get 0, 0, 0,
					// 255, while foreground below gets 255 in all four.
					int* rgba = (int*)strokeColor;
					rgba[0] = 0;
					rgba[1] = 0;
					rgba[2] = 0;
					rgba[3] = 255;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(strokeColor);
				}
			}
			m_defaultStrokeColor = strokeColor;

			constructed = false;
			RS_Color* foregroundColor = (RS_Color*)Module1.@new(16u);
			try
			{
				if (foregroundColor != null)
				{
					int* rgba = (int*)foregroundColor;
					rgba[0] = 255;
					rgba[1] = 255;
					rgba[2] = 255;
					rgba[3] = 255;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(foregroundColor);
				}
			}
			m_defaultForegroundColor = foregroundColor;

			constructed = false;
			RS_Color* backgroundColor = (RS_Color*)Module1.@new(16u);
			try
			{
				if (backgroundColor != null)
				{
					int* rgba = (int*)backgroundColor;
					rgba[0] = 0;
					rgba[1] = 0;
					rgba[2] = 0;
					rgba[3] = 255;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(backgroundColor);
				}
			}
			m_defaultBackgroundColor = backgroundColor;

			m_lineRule = null;
			m_lineSymbolization = null;

			constructed = false;
			LineBuffer* lineBufferMemory = (LineBuffer*)Module1.@new(264u);
			LineBuffer* lineBuffer = null;
			try
			{
				if (lineBufferMemory != null)
				{
					// The line, rectangle and point buffers are built with the same call and
					// differ only in the first argument: 2 here, 4 for the rectangle and 1 for the
					// point.
					lineBuffer = Module1.LineBufferConstruct(lineBufferMemory, 2, 0, true);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(lineBufferMemory);
				}
			}
			m_lineBuffer = lineBuffer;

			constructed = false;
			RS_LineStroke* lineStrokeMemory = (RS_LineStroke*)Module1.@new(56u);
			RS_LineStroke* lineStroke = null;
			try
			{
				if (lineStrokeMemory != null)
				{
					lineStroke = Module1.LineStrokeConstruct(lineStrokeMemory);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(lineStrokeMemory);
				}
			}
			m_lineStroke = lineStroke;

			m_areaSymbolization = null;

			constructed = false;
			LineBuffer* rectangleBufferMemory = (LineBuffer*)Module1.@new(264u);
			LineBuffer* rectangleBuffer = null;
			try
			{
				if (rectangleBufferMemory != null)
				{
					rectangleBuffer = Module1.LineBufferConstruct(rectangleBufferMemory, 4, 0, true);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(rectangleBufferMemory);
				}
			}
			m_rectangleBuffer = rectangleBuffer;

			constructed = false;
			RS_FillStyle* fillStyleMemory = (RS_FillStyle*)Module1.@new(120u);
			RS_FillStyle* fillStyle = null;
			try
			{
				if (fillStyleMemory != null)
				{
					fillStyle = Module1.FillStyleConstruct(fillStyleMemory);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(fillStyleMemory);
				}
			}
			m_fillStyle = fillStyle;

			m_pointSymbolization = null;

			constructed = false;
			LineBuffer* pointBufferMemory = (LineBuffer*)Module1.@new(264u);
			LineBuffer* pointBuffer = null;
			try
			{
				if (pointBufferMemory != null)
				{
					pointBuffer = Module1.LineBufferConstruct(pointBufferMemory, 1, 0, true);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(pointBufferMemory);
				}
			}
			m_pointBuffer = pointBuffer;

			constructed = false;
			RS_MarkerDef* markerDefMemory = (RS_MarkerDef*)Module1.@new(144u);
			RS_MarkerDef* markerDef = null;
			try
			{
				if (markerDefMemory != null)
				{
					markerDef = Module1.MarkerDefConstruct(markerDefMemory);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(markerDefMemory);
				}
			}
			m_markerDef = markerDef;

			constructed = false;
			RS_MarkerDef* defaultMarkerDefMemory = (RS_MarkerDef*)Module1.@new(144u);
			RS_MarkerDef* defaultMarkerDef = null;
			try
			{
				if (defaultMarkerDefMemory != null)
				{
					defaultMarkerDef = Module1.MarkerDefConstruct(defaultMarkerDefMemory);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(defaultMarkerDefMemory);
				}
			}
			m_defaultMarkerDef = defaultMarkerDef;

			m_label = null;

			constructed = false;
			NativeString* labelTextMemory = (NativeString*)Module1.@new(28u);
			NativeString* labelText = null;
			try
			{
				if (labelTextMemory != null)
				{
					labelText = Module1.NativeStringConstruct(labelTextMemory);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(labelTextMemory);
				}
			}
			m_labelText = labelText;

			constructed = false;
			RS_TextDef* textDefMemory = (RS_TextDef*)Module1.@new(104u);
			RS_TextDef* textDef = null;
			try
			{
				if (textDefMemory != null)
				{
					textDef = Module1.TextDefConstruct(textDefMemory);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Module1.delete(textDefMemory);
				}
			}
			m_textDef = textDef;

			// The renderer and bitmap are not created here; both start null.
			m_renderer = null;
			m_bitmap = null;
		}

        /// <summary>
        /// Returns null when either size is below 1. Otherwise the symbolization is cloned, so the
        /// temporary style never holds the caller's object. The clone becomes the Symbolization of
        /// a new single-rule point style, which is rendered with theme category 0.
        /// </summary>
        public Bitmap CreateBitmap(MdfPointSymbolization2D symbolization, int width, int height, int dpi, Color color)
        {
			if (width >= 1 && height >= 1)
			{
				MdfPointSymbolization2D mdfPointSymbolization2D = (MdfPointSymbolization2D)((MdfObject)symbolization).Clone();
				MdfPointTypeStyle mdfPointTypeStyle2 = new MdfPointTypeStyle();
				MdfPointRule mdfPointRule2 = new MdfPointRule();
				((MdfFeatureTypeStyle)mdfPointTypeStyle2).Rules.Add((object)mdfPointRule2);
				mdfPointRule2.Symbolization = mdfPointSymbolization2D;
				return CreateSingleStylePreview(mdfPointTypeStyle2, width, height, 0);
			}
			return (Bitmap)null;
        }

		/// <summary>
		/// Same flow as the point overload, using an area style and area rule.
		/// </summary>
		public Bitmap CreateBitmap(MdfAreaSymbolization2D symbolization, int width, int height, int dpi,Color color)
		{
			if (width >= 1 && height >= 1)
			{
				MdfAreaSymbolization2D mdfAreaSymbolization2D = (MdfAreaSymbolization2D)((MdfObject)symbolization).Clone();
				MdfAreaTypeStyle mdfAreaTypeStyle2 = new MdfAreaTypeStyle();
				MdfAreaRule mdfAreaRule2 = new MdfAreaRule();
				((MdfFeatureTypeStyle)mdfAreaTypeStyle2).Rules.Add((object)mdfAreaRule2);
				mdfAreaRule2.Symbolization = mdfAreaSymbolization2D;
				return CreateSingleStylePreview(mdfAreaTypeStyle2, width, height, 0);
			}
			return (Bitmap)null;
		}
    
		/// <summary>
		/// A line rule holds a list of symbolizations, so the clone is appended to Symbolizations
		/// rather than assigned.
		/// </summary>
		public Bitmap CreateBitmap(MdfLineSymbolization2D symbolization, int width, int height, int dpi, Color color)
		{
			if (width >= 1 && height >= 1)
			{
				MdfLineSymbolization2D mdfLineSymbolization2D = (MdfLineSymbolization2D)((MdfObject)symbolization).Clone();
				MdfLineTypeStyle mdfLineTypeStyle2 = new MdfLineTypeStyle();
				MdfLineRule mdfLineRule2 = new MdfLineRule();
				((MdfFeatureTypeStyle)mdfLineTypeStyle2).Rules.Add((object)mdfLineRule2);
				mdfLineRule2.Symbolizations.Add((object)mdfLineSymbolization2D);
				return CreateSingleStylePreview(mdfLineTypeStyle2, width, height, 0);
			}
			return (Bitmap)null;
		}
		
		/// <summary>
		/// Clones the whole rule, keeping all of its symbolizations, and makes it the only rule of
		/// a new line style.
		/// </summary>
		public Bitmap CreateBitmap(MdfLineRule rule, int width, int height, int dpi, Color color)
		{
			if (width >= 1 && height >= 1)
			{
				MdfLineTypeStyle mdfLineTypeStyle2 = new MdfLineTypeStyle();
				MdfLineRule mdfLineRule2 = (MdfLineRule)((MdfObject)rule).Clone();
				((MdfFeatureTypeStyle)mdfLineTypeStyle2).Rules.Add((object)mdfLineRule2);
				return CreateSingleStylePreview(mdfLineTypeStyle2, width, height, 0);
			}
			return (Bitmap)null;
		}

        /// <summary>
        /// No size check happens here, and the Bitmap constructor throws ArgumentException for a
        /// zero or negative size, so callers must pass positive dimensions.
        /// </summary>
        public unsafe static Bitmap CreateSingleStylePreview(MdfFeatureTypeStyle fts, int imgWidth, int imgHeight, int themeCategory)
        {
            MdfModel.FeatureTypeStyle* ftsi = (MdfModel.FeatureTypeStyle*)((MdfObject)fts).GetInternalObject();
            Bitmap bmp = new Bitmap(imgWidth, imgHeight);
            Rectangle rect = new Rectangle(0, 0, imgWidth, imgHeight);
            // Locks the whole image for writing as 32-bit pixels and passes Scan0 to native
            // StylizeFeatureStyle, which writes directly into that buffer. UnlockBits must follow
            // so the written pixels are committed to bmp before it is returned.
            BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
            IntPtr imgMemData = bmpData.Scan0;
            Module1.StylizeFeatureStyle(imgMemData.ToPointer(), ftsi, imgWidth, 
                imgHeight, themeCategory);
            bmp.UnlockBits(bmpData);
            return bmp;
        }

		/// <summary>
		/// Same bitmap pipeline as CreateSingleStylePreview, but it calls StylizeFeatures with the
		/// whole style and no theme category.
		/// </summary>
		public unsafe static Bitmap CreateRangeStylePreview(MdfFeatureTypeStyle fts, int imgWidth, int imgHeight)
		{
			MdfModel.FeatureTypeStyle* ftsi = (MdfModel.FeatureTypeStyle*)((MdfObject)fts).GetInternalObject();
			Bitmap bmp = new Bitmap(imgWidth, imgHeight);
			Rectangle rect = new Rectangle(0, 0, imgWidth, imgHeight);
			BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
			IntPtr imgMemData = bmpData.Scan0;
			Module1.StylizeFeatures(imgMemData.ToPointer(), ftsi, imgWidth,
				imgHeight);
			bmp.UnlockBits(bmpData);
			return bmp;
		}

		/// <summary>
		/// Either style may be null, in which case a null native pointer goes to StylizeGrid. The
		/// grid wrapper is dereferenced, so mgdGisGrid must not be null.
		/// </summary>
		public unsafe static Bitmap CreateGridRangeStylePreview(MdfGridColorStyle pColorStyle,MdfGridSurfaceStyle pSurfaceStyle, 
			int imgWidth, int imgHeight, MgdGisGrid mgdGisGrid)
		{
			MdfModel.GridColorStyle* gridColorStyle = null;
			if (null != pColorStyle)
			{
				gridColorStyle = (MdfModel.GridColorStyle*)((MdfObject)pColorStyle).GetInternalObject();
			}

			MdfModel.GridSurfaceStyle* gridSurfaceStyle = null;
			if (null != pSurfaceStyle)
			{
				gridSurfaceStyle = (MdfModel.GridSurfaceStyle*)((MdfObject)pSurfaceStyle).GetInternalObject();
			}

			GisGrid* gridImp = (GisGrid*)mgdGisGrid.GetInternalOject();
			Bitmap bmp = new Bitmap(imgWidth, imgHeight);
			Rectangle rect = new Rectangle(0, 0, imgWidth, imgHeight);
			BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
			IntPtr imgMemData = bmpData.Scan0;
			Module1.StylizeGrid(imgMemData.ToPointer(), gridColorStyle, gridSurfaceStyle,
				imgWidth, imgHeight, gridImp);
			
			bmp.UnlockBits(bmpData);
			return bmp;
		}

        /// <summary>
        /// Returns true when the preview kind switches to Label, when a label appears or
        /// disappears, or when a compared symbol property differs. The stored label is always a
        /// clone, so later edits to the caller's label are seen only when it is passed again.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckForChanges(MdfLabel label)
        {
			bool result = false;
			if (m_lastType != StylePreview.PreviewType.Label)
			{
				m_lastType = StylePreview.PreviewType.Label;
				result = true;
			}
			MdfLabel mdfLabel = m_label;
			if (mdfLabel == null && label != null)
			{
				m_label = (MdfLabel)((MdfObject)label).Clone();
				result = true;
			}
			else if (mdfLabel != null && label == null)
			{
				((MdfDisposable)mdfLabel).Dispose();
				m_label = null;
				result = true;
			}
			else if (mdfLabel != null && label != null)
			{
				// Only text, font name, size, rotation, size context, unit, both colors,
				// background style, both alignments, bold, italic and underline are compared. A
				// label differing only in other properties counts as unchanged.
				if (string.Compare(m_label.Symbol.Text, label.Symbol.Text) != 0 || string.Compare(m_label.Symbol.FontName, label.Symbol.FontName) != 0 || string.Compare(((MdfSymbol)m_label.Symbol).SizeY, ((MdfSymbol)label.Symbol).SizeY) != 0 || string.Compare(((MdfSymbol)m_label.Symbol).Rotation, ((MdfSymbol)label.Symbol).Rotation) != 0 || ((MdfSymbol)m_label.Symbol).SizeContext != ((MdfSymbol)label.Symbol).SizeContext || ((MdfSymbol)m_label.Symbol).Unit != ((MdfSymbol)label.Symbol).Unit || string.Compare(m_label.Symbol.ForegroundColor, label.Symbol.ForegroundColor) != 0 || string.Compare(m_label.Symbol.BackgroundColor, label.Symbol.BackgroundColor) != 0 || m_label.Symbol.BackgroundStyle != label.Symbol.BackgroundStyle || string.Compare(m_label.Symbol.HorizontalAlignment, label.Symbol.HorizontalAlignment) != 0 || string.Compare(m_label.Symbol.VerticalAlignment, label.Symbol.VerticalAlignment) != 0 || string.Compare(m_label.Symbol.Bold, label.Symbol.Bold) != 0 || string.Compare(m_label.Symbol.Italic, label.Symbol.Italic) != 0 || string.Compare(m_label.Symbol.Underlined, label.Symbol.Underlined) != 0)
				{
					// The old clone is disposed before it is replaced by a fresh clone.
					MdfLabel previousLabel = m_label;
					if (previousLabel != null)
					{
						((MdfDisposable)previousLabel).Dispose();
					}
					m_label = (MdfLabel)((MdfObject)label).Clone();
					result = true;
				}
			}
			// UpdateTextDef and UpdateLabelText run only when a change was found and a label
			// remains. After a removal, or a type switch with no label, neither is called.
			if (result && m_label != null)
			{
				UpdateTextDef();
				UpdateLabelText();
			}
			return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckForChanges(Color color)
        {
			// Compares packed ARGB values, so Color.White and Color.FromArgb(255, 255, 255, 255)
			// count as equal even though Color equality would not treat them so.
			bool result = color.ToArgb() != m_color.ToArgb();
			if (result)
			{
				m_color = color;
			}
			return result;
        }

        /// <summary>
        /// Caches the size and, on change, recomputes the meter extents. For example, 200×100
        /// pixels at 96 dpi gives 200/96 = 2.0833 in = 0.052917 m wide and 0.026458 m high. Because
        /// dpi is a divisor, 0 dpi yields infinite or NaN extents.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckForChanges(int width, int height, int dpi)
        {
            bool result = width != m_width || height != m_height || dpi != m_dpi;
            if (result)
            {
                m_width = width;
                m_height = height;
                m_dpi = dpi;
                m_meterWidth = MdfLengthConversion.UnitToMeters(MdfLengthUnit.Inches, (double)width / (double)dpi);
                double num2 = MdfLengthConversion.UnitToMeters(MdfLengthUnit.Inches, (double)m_height / (double)m_dpi);
                m_meterHeight = num2;
                // The margin is 10% of the smaller extent, 0.0026458 m in the example, but never
                // less than two pixels: 2/96 in = 0.00052917 m.
                if (m_meterWidth > num2)
                {
                    m_meterMargin = num2 * 0.1;
                }
                else
                {
                    m_meterMargin = m_meterWidth * 0.1;
                }
                double num3 = MdfLengthConversion.UnitToMeters(MdfLengthUnit.Inches, (2.0 / (double)m_dpi));
                if (m_meterMargin < num3)
                {
                    m_meterMargin = num3;
                }
            }
            return result;
        }

        /// <summary>
        /// Only calls GC.SuppressFinalize for this instance.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

		/// <summary>
		/// Kinds tracked in m_lastType. In this class only None, the initial value, and Label are
		/// ever assigned.
		/// </summary>
		private enum PreviewType
		{
			Line = 2,
			None = 0,
			Point = 1,
			Label = 5,
			Area = 4,
			CompositeLine = 3,
		}
    }
}
