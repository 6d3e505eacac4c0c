/*
 * Wraps a native font symbol pointer held by the MdfSymbol base, exposing its font fields as
 * read-only properties and producing copies through Clone. Each accessor re-reads the native
 * object through GetInternalFontSymbol instead of caching, so a value reflects the native state at
 * the time of the call. String-valued fields come back from native code as character data and are
 * turned into managed strings with ToChars, while the glyph itself is returned raw as an sbyte.
 */
namespace Autodesk.Gis.MdfModel
{
	public partial class MdfFontSymbol : MdfSymbol
	{
		/// <summary>
		/// The font symbol pointer is upcast to Symbol* so the base can store it;
		/// GetInternalFontSymbol later casts it back, which relies on that stored pointer really
		/// addressing a FontSymbol.
		/// </summary>
		public unsafe MdfFontSymbol(global::MdfModel.FontSymbol* fontSymbol) : base((global::MdfModel.Symbol*) fontSymbol)
		{
		}

		public unsafe override object Clone()
		{
			global::MdfModel.FontSymbol* fontSymbolPtr2;
			// The new wrapper's native object is the target, and each getter result from this
			// object is passed straight to the matching setter on it.
			MdfFontSymbol symbol1 = new MdfFontSymbol();
			global::MdfModel.FontSymbol* internalFontSymbol = symbol1.GetInternalFontSymbol();
			fontSymbolPtr2 = this.GetInternalFontSymbol();
			NativeMethods.SetFontName(internalFontSymbol, NativeMethods.GetFontName(fontSymbolPtr2));
			NativeMethods.SetCharacter(internalFontSymbol, NativeMethods.GetCharacter(fontSymbolPtr2));
			NativeMethods.SetForegroundColor(internalFontSymbol, NativeMethods.GetForegroundColor(fontSymbolPtr2));
			NativeMethods.SetBold(internalFontSymbol, NativeMethods.GetBold(fontSymbolPtr2));
			NativeMethods.SetItalic(internalFontSymbol, NativeMethods.GetItalic(fontSymbolPtr2));
			NativeMethods.SetUnderlined(internalFontSymbol, NativeMethods.GetUnderlined(fontSymbolPtr2));
			// Unit, size context, sizes, rotation, aspect and insertion point belong to the shared
			// Symbol part, so both pointers are cast to Symbol* for these calls.
			NativeMethods.SetUnit((global::MdfModel.Symbol*) internalFontSymbol, NativeMethods.GetUnit((global::MdfModel.Symbol*) fontSymbolPtr2));
			NativeMethods.SetSizeContext((global::MdfModel.Symbol*) internalFontSymbol, NativeMethods.GetSizeContext((global::MdfModel.Symbol*) fontSymbolPtr2));
			NativeMethods.SetSizeX((global::MdfModel.Symbol*) internalFontSymbol, NativeMethods.GetSizeX((global::MdfModel.Symbol*) fontSymbolPtr2));
			NativeMethods.SetSizeY((global::MdfModel.Symbol*) internalFontSymbol, NativeMethods.GetSizeY((global::MdfModel.Symbol*) fontSymbolPtr2));
			NativeMethods.SetRotation((global::MdfModel.Symbol*) internalFontSymbol, NativeMethods.GetRotation((global::MdfModel.Symbol*) fontSymbolPtr2));
			NativeMethods.SetMaintainAspect((global::MdfModel.Symbol*) internalFontSymbol, NativeMethods.GetMaintainAspect((global::MdfModel.Symbol*) fontSymbolPtr2));
			NativeMethods.SetInsertionPointX((global::MdfModel.Symbol*) internalFontSymbol, NativeMethods.GetInsertionPointX((global::MdfModel.Symbol*) fontSymbolPtr2));
			NativeMethods.SetInsertionPointY((global::MdfModel.Symbol*) internalFontSymbol, NativeMethods.GetInsertionPointY((global::MdfModel.Symbol*) fontSymbolPtr2));
			return symbol1;
		}

		public unsafe string FontName
		{
			get
			{
				return new string(NativeMethods.ToChars(NativeMethods.GetFontName(this.GetInternalFontSymbol())));
			}
		}

		public unsafe sbyte Character
		{
			get
			{
				return NativeMethods.GetCharacter(this.GetInternalFontSymbol());
			}
		}

		public unsafe string ForegroundColor
		{
			get
			{
				return new string(NativeMethods.ToChars(NativeMethods.GetForegroundColor(this.GetInternalFontSymbol())));
			}
		}

		/// <summary>
		/// Bold, Italic and Underlined are exposed as strings rather than booleans, since the
		/// native getters return character data that is converted here the same way as FontName.
		/// </summary>
		public unsafe string Bold
		{
			get
			{
				return new string(NativeMethods.ToChars(NativeMethods.GetBold(this.GetInternalFontSymbol())));
			}
		}

		public unsafe string Italic
		{
			get
			{
				return new string(NativeMethods.ToChars(NativeMethods.GetItalic(this.GetInternalFontSymbol())));
			}
		}

		public unsafe string Underlined
		{
			get
			{
				return new string(NativeMethods.ToChars(NativeMethods.GetUnderlined(this.GetInternalFontSymbol())));
			}
		}

		internal unsafe global::MdfModel.FontSymbol* GetInternalFontSymbol()
		{
			return (global::MdfModel.FontSymbol*) base.GetInternalObject();
		}
	}
}
