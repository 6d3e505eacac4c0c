/*
 * Keeps one shared object that holds the style palette set, the style editor, a grid style editor
 * and native callback and session pointers. The combobox handlers work as a pair: the dropdown
 * handler saves the palette's KeepFocus setting, and the close handler puts it back. Cancel and
 * close both call ReleaseDialogContext before they hide a visible palette.
 */
using System;
using Autodesk.AutoCAD.Windows;
using Autodesk.Spatial.Studio.UI.StyleEditor;
using Autodesk.Gis;
using Autodesk.Spatial.Studio.Fdo;
using Autodesk.Gis.Resource;

partial class StyleUIStarter
{
    static StyleUIStarter m_sUiStarter = null;
    /// <summary>
    /// Creates the object on the first call and returns that same object on every later call.
    /// </summary>
    public static StyleUIStarter Instance()
    {
        if (m_sUiStarter == null)
        {
            m_sUiStarter = new StyleUIStarter();
        }

        return m_sUiStarter;
    }

    PaletteSet m_pallete;
    StyleEditor m_stylEdit;
    unsafe ISetLDFXMLObject* m_pCallback;
    unsafe IGWSLayerSourceSession* m_pSession;
    GridLayerStyleEditor m_gridStyleEditor;
    unsafe ISetLDFXMLObject* m_pGridLayerCallback;
    unsafe IColorSelection* m_pCSCallback;
    /// <summary>
    /// KeepFocus value saved by ComboboxDropDown and restored by ComboboxDropDownClose.
    /// </summary>
    bool m_bPaletteKeepFocusBackup;

    public unsafe StyleUIStarter()
    {
        m_pallete = null;
        m_stylEdit = null;
        m_pCallback = null;
        m_pSession = null;

        m_gridStyleEditor = null;
        m_pGridLayerCallback = null;
        m_pCSCallback = null;
    }

    public unsafe void ResetGridDialogContext(void* pGisGrid)
    {
        // Rebuilds the grid editor contents only when the native grid pointer differs from the one
        // it already wraps, and keeps the current layer; m_gridStyleEditor must be non-null here.
        if (m_gridStyleEditor.GisGrid.GetInternalOject() != (IntPtr)pGisGrid)
        {
            m_gridStyleEditor.SetContents(m_gridStyleEditor.Layer, new MgdGisGrid(new IntPtr(pGisGrid)));
        }
    } 

    public void ComboboxDropDown(Object source, EventArgs args)
    {
        PaletteSet pPaletteSet = m_pallete;

        if (pPaletteSet != null)
        {
            // Saves the current value for the close handler, then keeps focus on the palette while
            // the list is open.
            m_bPaletteKeepFocusBackup = pPaletteSet.KeepFocus;
            m_pallete.KeepFocus = true;
        }
    }

    public void ComboboxDropDownClose(Object source, EventArgs args)
    {
        PaletteSet pPaletteSet = m_pallete;
        if (pPaletteSet != null) 
        {
            pPaletteSet.KeepFocus = m_bPaletteKeepFocusBackup;
        }
    }

    public void CancelButtonClicked(Object source, EventArgs args)
    {
        PaletteSet pPaletteSet = m_pallete;
        if (pPaletteSet != null && pPaletteSet.Visible)
        {
            ReleaseDialogContext();
            m_pallete.Visible = false;
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool IsStyleDialogActive()
    {
        // Returns false when no palette has been created yet.
        return m_pallete != null && m_pallete.Visible;
    }

    public void CloseStyleDialog()
    {
        PaletteSet pPaletteSet = m_pallete;
        if (pPaletteSet != null && pPaletteSet.Visible)
        {
            ReleaseDialogContext();
            m_pallete.Visible = false;
        }
    }


    public void Dispose()
    {
        // Only suppresses finalization; no fields are released here.
        GC.SuppressFinalize(this);
    }

}
