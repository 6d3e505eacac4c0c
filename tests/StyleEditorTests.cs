/*
 * Opens the vector and grid style editors through the StyleUIStarter singleton. It checks the
 * palette's state and the reference counts of the native callback, session and colour-selection
 * objects the dialog borrows. Those objects are created once and shared by every test, with a
 * count of one at rest, so each test must close or cancel the dialog to bring the counts back.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Gis;
using Autodesk.Gis.MdfModel;
using Xunit;

public unsafe class StyleEditorTests
{
    /// <summary>
    /// Created with null arguments. While the dialog holds one of these objects, its count rises by
    /// one.
    /// </summary>
    static readonly ISetLDFXMLObject* Callback = GisObjectHelper.Create<ISetLDFXMLObject>(null);
    static readonly IColorSelection* ColorSelection = GisObjectHelper.Create<IColorSelection>(null);
    static readonly IGWSLayerSourceSession* Session = GisObjectHelper.Create<IGWSLayerSourceSession>(null);

    static StyleUIStarter OpenVector()
    {
        StyleUIStarter starter = StyleUIStarter.Instance();
        starter.ShowStyleDialog(StyleTests.Parse(StyleTests.Vector).VectorLayer, Session, Callback, ColorSelection);
        return starter;
    }

    /// <summary>
    /// OnDropDown and OnDropDownClosed are protected, so reflection raises the combo box's
    /// drop-down events without a real click.
    /// </summary>
    static void Raise(ComboBox box, string method)
    {
        typeof(ComboBox).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
    }

    [Fact]
    public void TheDialogIsActiveWhileThePaletteShowsAndNotAfterClose()
    {
        StyleUIStarter starter = OpenVector();
        try
        {
            Assert.Same(starter, StyleUIStarter.Instance());
            Assert.True(starter.IsStyleDialogActive());
            // The four rules are the vector layer's one point rule, two line rules and one area
            // rule.
            Assert.Equal(4, starter.Editor.Rules.Count);
            Assert.Equal(2, Callback->m_base.m_refCount);
            Assert.Equal(2, Session->m_base.m_refCount);
        }
        finally
        {
            starter.CloseStyleDialog();
        }
        Assert.False(starter.IsStyleDialogActive());
        Assert.False(starter.Palette.Visible);
        // Closing releases the references taken on opening, so the counts drop back to one.
        Assert.Equal(1, Callback->m_base.m_refCount);
        Assert.Equal(1, Session->m_base.m_refCount);
    }

    [Fact]
    public void AComboDropDownKeepsThePaletteFocusAndItsCloseRestoresTheSavedSetting()
    {
        StyleUIStarter starter = OpenVector();
        try
        {
            foreach (bool saved in new[] { false, true })
            {
                // Both starting values are tried. Opening the drop-down forces KeepFocus on in
                // each case, and closing must restore exactly the value saved before.
                starter.Palette.KeepFocus = saved;
                Raise(starter.Editor.ScaleRangeBox, "OnDropDown");
                Assert.True(starter.Palette.KeepFocus);
                Raise(starter.Editor.ScaleRangeBox, "OnDropDownClosed");
                Assert.Equal(saved, starter.Palette.KeepFocus);
            }
        }
        finally
        {
            starter.CloseStyleDialog();
        }
    }

    [Fact]
    public void CancelReleasesTheContextAndHidesThePalette()
    {
        StyleUIStarter starter = OpenVector();
        Assert.Equal(2, ColorSelection->m_base.m_refCount);
        Button cancel = null;
        // The loop keeps the last Button among the editor's direct child controls.
        foreach (Control c in starter.Editor.Controls)
            if (c is Button) cancel = (Button)c;
        cancel.PerformClick();
        Assert.False(starter.IsStyleDialogActive());
        Assert.Equal(1, ColorSelection->m_base.m_refCount);
        Assert.Equal(1, Callback->m_base.m_refCount);
        // A second cancel after the dialog is gone releases nothing more, so the count stays at
        // one.
        starter.CancelButtonClicked(null, EventArgs.Empty);
        Assert.Equal(1, ColorSelection->m_base.m_refCount);
    }

    [Fact]
    public void ResettingTheGridRebuildsTheEditorOnlyForAnotherGrid()
    {
        StyleUIStarter starter = StyleUIStarter.Instance();
        MgdGisGrid grid = StyleTests.MakeGrid();
        starter.ShowGridStyleDialog(StyleTests.Parse(StyleTests.Grid).GridLayer, (void*)grid.GetInternalOject(), Callback, ColorSelection);
        try
        {
            // The grid dialog leaves the vector editor either absent or hidden.
            Assert.False(starter.Editor != null && starter.Editor.Visible);
            // There are three rules, one for each ColorRule in the grid definition.
            Assert.Equal(3, starter.GridEditor.Rules.Count);
            object preview = starter.GridEditor.Preview;
            Assert.NotNull(preview);
            // Resetting with the same grid keeps the existing preview object. Another grid
            // produces a new preview bound to that grid, with the same three rules.
            starter.ResetGridDialogContext((void*)grid.GetInternalOject());
            Assert.Same(preview, starter.GridEditor.Preview);
            MgdGisGrid other = StyleTests.MakeGrid();
            starter.ResetGridDialogContext((void*)other.GetInternalOject());
            Assert.NotSame(preview, starter.GridEditor.Preview);
            Assert.Equal(other.GetInternalOject(), starter.GridEditor.GisGrid.GetInternalOject());
            Assert.Equal(3, starter.GridEditor.Rules.Count);
        }
        finally
        {
            starter.CloseStyleDialog();
        }
    }
}
