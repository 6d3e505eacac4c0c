namespace Autodesk.Gis.MdfModel
{
	public partial class MdfFontSymbol : MdfSymbol
	{
		/// <summary>
		/// Wraps a native font symbol pointer; the base class holds it as a generic symbol, so the
		/// cast here must match the real native type.
		/// </summary>
		public unsafe MdfFontSymbol(global::MdfModel.FontSymbol* fontSymbol) : base((global::MdfModel.Symbol*) fontSymbol)
		{
		}

		/// <summary>
		/// Builds a fresh native font symbol and copies each field across, so the clone shares no
		/// native storage with this instance.
		/// </summary>
		public unsafe override object Clone()
		{
			global::MdfModel.FontSymbol* fontSymbolPtr2;
			MdfFontSymbol symbol1 = new MdfFontSymbol();
			global::MdfModel.FontSymbol* internalFontSymbol = symbol1.GetInternalFontSymbol();
			fontSymbolPtr2 = this.GetInternalFontSymbol();
			MdfNative.SetFontName(internalFontSymbol, MdfNative.GetFontName(fontSymbolPtr2));
			MdfNative.SetCharacter(internalFontSymbol, MdfNative.GetCharacter(fontSymbolPtr2));
			MdfNative.SetForegroundColor(internalFontSymbol, MdfNative.GetForegroundColor(fontSymbolPtr2));
			MdfNative.SetBold(internalFontSymbol, MdfNative.GetBold(fontSymbolPtr2));
			MdfNative.SetItalic(internalFontSymbol, MdfNative.GetItalic(fontSymbolPtr2));
			MdfNative.SetUnderlined(internalFontSymbol, MdfNative.GetUnderlined(fontSymbolPtr2));
			// Unit, size, rotation, aspect and insertion point live on the base symbol, so they
			// are read and written through the symbol cast.
			MdfNative.SetUnit((global::MdfModel.Symbol*) internalFontSymbol, MdfNative.GetUnit((global::MdfModel.Symbol*) fontSymbolPtr2));
			MdfNative.SetSizeContext((global::MdfModel.Symbol*) internalFontSymbol, MdfNative.GetSizeContext((global::MdfModel.Symbol*) fontSymbolPtr2));
			MdfNative.SetSizeX((global::MdfModel.Symbol*) internalFontSymbol, MdfNative.GetSizeX((global::MdfModel.Symbol*) fontSymbolPtr2));
			MdfNative.SetSizeY((global::MdfModel.Symbol*) internalFontSymbol, MdfNative.GetSizeY((global::MdfModel.Symbol*) fontSymbolPtr2));
			MdfNative.SetRotation((global::MdfModel.Symbol*) internalFontSymbol, MdfNative.GetRotation((global::MdfModel.Symbol*) fontSymbolPtr2));
			MdfNative.SetMaintainAspect((global::MdfModel.Symbol*) internalFontSymbol, MdfNative.GetMaintainAspect((global::MdfModel.Symbol*) fontSymbolPtr2));
			MdfNative.SetInsertionPointX((global::MdfModel.Symbol*) internalFontSymbol, MdfNative.GetInsertionPointX((global::MdfModel.Symbol*) fontSymbolPtr2));
			MdfNative.SetInsertionPointY((global::MdfModel.Symbol*) internalFontSymbol, MdfNative.GetInsertionPointY((global::MdfModel.Symbol*) fontSymbolPtr2));
			return symbol1;
		}

		public unsafe string FontName
		{
			get
			{
				// Native strings are converted to a managed string on every read; callers get a
				// new copy each time, not a live view.
				return new string(MdfNative.ToChars(MdfNative.GetFontName(this.GetInternalFontSymbol())));
			}
		}

		/// <summary>
		/// Returned as a signed byte straight from native code; no character-set conversion is
		/// applied.
		/// </summary>
		public unsafe sbyte Character
		{
			get
			{
				return MdfNative.GetCharacter(this.GetInternalFontSymbol());
			}
		}

		public unsafe string ForegroundColor
		{
			get
			{
				return new string(MdfNative.ToChars(MdfNative.GetForegroundColor(this.GetInternalFontSymbol())));
			}
		}

		/// <summary>
		/// Bold, italic and underlined are exposed as strings, not booleans, matching how the
		/// native getters return them.
		/// </summary>
		public unsafe string Bold
		{
			get
			{
				return new string(MdfNative.ToChars(MdfNative.GetBold(this.GetInternalFontSymbol())));
			}
		}

		public unsafe string Italic
		{
			get
			{
				return new string(MdfNative.ToChars(MdfNative.GetItalic(this.GetInternalFontSymbol())));
			}
		}

		public unsafe string Underlined
		{
			get
			{
				return new string(MdfNative.ToChars(MdfNative.GetUnderlined(this.GetInternalFontSymbol())));
			}
		}

		internal unsafe global::MdfModel.FontSymbol* GetInternalFontSymbol()
		{
			// Only valid when the wrapped object really is a font symbol; the cast is unchecked.
			return (global::MdfModel.FontSymbol*) base.GetInternalObject();
		}
	}
}
