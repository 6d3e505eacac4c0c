using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.Spatial.Studio.UI.StyleEditor
{
	/// <summary>
	/// What the style editors share: a combo box of the layer's scale ranges, whose choice shows through
	/// <see cref="ShowRange"/>, and a Cancel button. The combo box's drop-down and the Cancel button are
	/// reported through the events below. Each editor adds the controls in its own layout.
	/// </summary>
	public abstract class ScaleRangeStyleEditor : UserControl
	{
		protected readonly ComboBox m_scaleRanges = new ComboBox();
		protected readonly Button m_cancel = new Button();

		public event EventHandler ComboboxDropDown;
		public event EventHandler ComboboxDropDownClose;
		public event EventHandler CancelButtonClicked;

		protected ScaleRangeStyleEditor()
		{
			m_scaleRanges.DropDownStyle = ComboBoxStyle.DropDownList;
			m_scaleRanges.Dock = DockStyle.Top;
			m_scaleRanges.DropDown += (s, e) => { if (ComboboxDropDown != null) ComboboxDropDown(s, e); };
			m_scaleRanges.DropDownClosed += (s, e) => { if (ComboboxDropDownClose != null) ComboboxDropDownClose(s, e); };
			m_scaleRanges.SelectedIndexChanged += (s, e) => ShowRange(m_scaleRanges.SelectedIndex);
			m_cancel.Text = "Cancel";
			m_cancel.Dock = DockStyle.Bottom;
			m_cancel.Click += (s, e) => { if (CancelButtonClicked != null) CancelButtonClicked(s, e); };
		}

		public ComboBox ScaleRangeBox { get { return m_scaleRanges; } }

		/// <summary>Lists the scale ranges ("min - max") and shows the first; nothing without ranges.</summary>
		protected void SetScaleRanges(IEnumerable<string> ranges)
		{
			m_scaleRanges.Items.Clear();
			foreach (string range in ranges)
				m_scaleRanges.Items.Add(range);
			if (m_scaleRanges.Items.Count > 0)
				m_scaleRanges.SelectedIndex = 0;
			else
				ShowRange(-1);
		}

		/// <summary>Shows the range at the index (-1: none).</summary>
		protected abstract void ShowRange(int index);
	}
}
