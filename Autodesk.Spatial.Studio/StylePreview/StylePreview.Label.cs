/*
 * Copies a cached label's text symbol into native text-definition and string records. Three
 * lenient parsers turn its colour, alignment and number strings into native values and fall back
 * on bad input.
 */
using System;
using System.Globalization;
using Autodesk.Gis.MdfModel;

namespace Autodesk.Spatial.Studio.StylePreview
{
	public partial class StylePreview
	{
		/// <summary>
		/// Copies the cached label's text symbol into the native text definition: colours, alignment,
		/// background style, rotation, font name and height.
		/// </summary>
		unsafe void UpdateTextDef()
		{
			MdfTextSymbol symbol = m_label.Symbol;
			// An unparsable colour string leaves the native colour as it was.
			SetColor(Module1.TextDefTextColor(m_textDef), symbol.ForegroundColor);
			SetColor(Module1.TextDefFrameColor(m_textDef), symbol.BackgroundColor);
			*Module1.TextDefHAlign(m_textDef) = Alignment(symbol.HorizontalAlignment, "Left", "Center", "Right");
			*Module1.TextDefVAlign(m_textDef) = Alignment(symbol.VerticalAlignment, "Top", "Halfline", "Baseline");
			*Module1.TextDefBackgroundStyle(m_textDef) = Alignment(symbol.BackgroundStyle, "Transparent", "Opaque", "Ghosted");
			*Module1.TextDefRotation(m_textDef) = Number(((MdfSymbol)symbol).Rotation);
			RS_FontDef* font = Module1.TextDefFont(m_textDef);
			*Module1.FontDefHeight(font) = MdfLengthConversion.UnitToMeters(((MdfSymbol)symbol).Unit, Number(((MdfSymbol)symbol).SizeY));
			fixed (char* name = symbol.FontName)
			{
				Module1.NativeStringAssign(Module1.FontDefName(font), name);
			}
		}

		/// <summary>Copies the cached label's text into the native label string.</summary>
		unsafe void UpdateLabelText()
		{
			fixed (char* text = m_label.Symbol.Text)
			{
				Module1.NativeStringAssign(m_labelText, text);
			}
		}

		/// <summary>
		/// Reads the string as hexadecimal AARRGGBB: "FF0000FF" gives alpha 255, red 0, green 0 and
		/// blue 255, while six digits such as "00FF00" give alpha 0; a "#" or "0x" prefix fails to
		/// parse.
		/// </summary>
		static unsafe void SetColor(RS_Color* target, string argb)
		{
			uint value;
			if (!uint.TryParse(argb, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
				return;
			*Module1.ColorAlpha(target) = (int)(value >> 24);
			*Module1.ColorRed(target) = (int)(value >> 16 & 0xFF);
			*Module1.ColorGreen(target) = (int)(value >> 8 & 0xFF);
			*Module1.ColorBlue(target) = (int)(value & 0xFF);
		}

		/// <summary>
		/// Returns the name's index after stripping quotes, e.g. "'Center'" gives 1; null or an
		/// unknown name gives 0.
		/// </summary>
		static int Alignment(string value, params string[] names)
		{
			int i = Array.IndexOf(names, (value ?? "").Trim('\'', '"'));
			return i < 0 ? 0 : i;
		}

		static double Number(string value)
		{
			double d;
			// Invariant culture without thousands separators: "1.5" gives 1.5, while "1,5" fails
			// and gives 0.
			return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
		}
	}
}
