/*
 * Opens the style palette on either a vector layer or a grid layer and shows one editor in it.
 * Each show method first releases the native references held from the last call, creates the
 * palette and its editor if they are missing, and takes new references to the callbacks it is
 * given. It then loads the layer into the editor and makes that editor the only visible one. Keep
 * and Drop pair AddRef with Release, and ReleaseDialogContext releases every held pointer and sets
 * it to null.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;
using Autodesk.Gis;
using Autodesk.Gis.MdfModel;
using Autodesk.Spatial.Studio.UI.StyleEditor;

public partial class StyleUIStarter
{
    /// <summary>
    /// Opens the style palette on a vector layer: keeps the session and callbacks for the editing
    /// context and shows the layer's styles in the style editor.
    /// </summary>
    public unsafe void ShowStyleDialog(MdfVectorLayerDefinition layer, IGWSLayerSourceSession* pSession, ISetLDFXMLObject* pCallback, IColorSelection* pCSCallback)
    {
        // Releases the references from the previous show before new ones are kept, so each field
        // holds at most one reference at a time.
        ReleaseDialogContext();
        CreatePalette();
        // The editor is built once, and later calls reuse it, so its events are wired once and its
        // palette tab is added once.
        if (m_stylEdit == null)
        {
            m_stylEdit = new StyleEditor();
            m_stylEdit.ComboboxDropDown += ComboboxDropDown;
            m_stylEdit.ComboboxDropDownClose += ComboboxDropDownClose;
            m_stylEdit.CancelButtonClicked += CancelButtonClicked;
            m_pallete.Add("Style", m_stylEdit);
        }
        // Each pointer is passed to Keep through its m_base member, which is typed as
        // GisIDisposable, and the returned pointer is cast back to the interface type for storage.
        m_pSession = (IGWSLayerSourceSession*) Keep(&pSession->m_base);
        m_pCallback = (ISetLDFXMLObject*) Keep(&pCallback->m_base);
        m_pCSCallback = (IColorSelection*) Keep(&pCSCallback->m_base);
        m_stylEdit.SetContents(layer);
        ShowEditor(m_stylEdit);
    }

    /// <summary>
    /// Opens the style palette on a grid layer drawn from the native grid <paramref name="pGisGrid"/>.
    /// </summary>
    public unsafe void ShowGridStyleDialog(MdfGridLayerDefinition layer, void* pGisGrid, ISetLDFXMLObject* pCallback, IColorSelection* pCSCallback)
    {
        ReleaseDialogContext();
        CreatePalette();
        if (m_gridStyleEditor == null)
        {
            m_gridStyleEditor = new GridLayerStyleEditor();
            m_gridStyleEditor.ComboboxDropDown += ComboboxDropDown;
            m_gridStyleEditor.ComboboxDropDownClose += ComboboxDropDownClose;
            m_gridStyleEditor.CancelButtonClicked += CancelButtonClicked;
            m_pallete.Add("Grid Style", m_gridStyleEditor);
        }
        // The grid path keeps only the grid callback and the color callback, so m_pSession and
        // m_pCallback remain null after the release above.
        m_pGridLayerCallback = (ISetLDFXMLObject*) Keep(&pCallback->m_base);
        m_pCSCallback = (IColorSelection*) Keep(&pCSCallback->m_base);
        // The native grid is wrapped in MgdGisGrid for the editor, and no reference is kept on it
        // here.
        m_gridStyleEditor.SetContents(layer, new MgdGisGrid(new IntPtr(pGisGrid)));
        ShowEditor(m_gridStyleEditor);
    }

    public PaletteSet Palette { get { return m_pallete; } }
    public StyleEditor Editor { get { return m_stylEdit; } }
    public GridLayerStyleEditor GridEditor { get { return m_gridStyleEditor; } }

    void CreatePalette()
    {
        if (m_pallete == null)
            m_pallete = new PaletteSet("Style Editor");
    }

    /// <summary>
    /// Hides every existing editor except the one passed in; after a grid show that follows a
    /// vector show, m_stylEdit.Visible becomes false.
    /// </summary>
    void ShowEditor(Control editor)
    {
        if (m_stylEdit != null)
            m_stylEdit.Visible = m_stylEdit == editor;
        if (m_gridStyleEditor != null)
            m_gridStyleEditor.Visible = m_gridStyleEditor == editor;
        m_pallete.Visible = true;
    }

    /// <summary>Holds one reference to a native callback or session for the editing context.</summary>
    static unsafe GisIDisposable* Keep(GisIDisposable* p)
    {
        // A null pointer is returned unchanged, without AddRef.
        if (p != null)
            GisObjectHelper.AddRef(p);
        return p;
    }

    static unsafe void Drop(GisIDisposable* p)
    {
        if (p != null)
            GisObjectHelper.Release(p);
    }

    /// <summary>Releases the session and callbacks of the editing context.</summary>
    unsafe void ReleaseDialogContext()
    {
        Drop((GisIDisposable*) m_pSession);
        Drop((GisIDisposable*) m_pCallback);
        Drop((GisIDisposable*) m_pGridLayerCallback);
        Drop((GisIDisposable*) m_pCSCallback);
        // Setting the fields to null after Drop keeps a repeated call from releasing the same
        // pointers twice.
        m_pSession = null;
        m_pCallback = null;
        m_pGridLayerCallback = null;
        m_pCSCallback = null;
    }
}
