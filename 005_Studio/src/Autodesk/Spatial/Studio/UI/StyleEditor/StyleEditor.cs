using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Gis.MdfModel;

namespace Autodesk.Spatial.Studio.UI.StyleEditor
{
	/// <summary>
	/// Style editor of a vector layer: a combo box of the layer's scale ranges and, for the chosen range,
	/// a list of its rules with the preview of each; Cancel closes it. The combo box's drop-down and the
	/// Cancel button are reported through the events below.
	/// </summary>
	public class StyleEditor : UserControl
	{
		MdfVectorLayerDefinition m_layer;
		readonly ComboBox m_scaleRanges = new ComboBox();
		readonly ListView m_rules = new ListView();
		readonly ImageList m_previews = new ImageList();
		readonly Button m_cancel = new Button();

		public event EventHandler ComboboxDropDown;
		public event EventHandler ComboboxDropDownClose;
		public event EventHandler CancelButtonClicked;

		public StyleEditor()
		{
			m_scaleRanges.DropDownStyle = ComboBoxStyle.DropDownList;
			m_scaleRanges.Dock = DockStyle.Top;
			m_scaleRanges.DropDown += (s, e) => { if (ComboboxDropDown != null) ComboboxDropDown(s, e); };
			m_scaleRanges.DropDownClosed += (s, e) => { if (ComboboxDropDownClose != null) ComboboxDropDownClose(s, e); };
			m_scaleRanges.SelectedIndexChanged += (s, e) => ShowRange(m_scaleRanges.SelectedIndex);
			m_previews.ImageSize = new Size(48, 24);
			m_previews.ColorDepth = ColorDepth.Depth32Bit;
			m_rules.View = View.Details;
			m_rules.Columns.Add("Rule", 200);
			m_rules.Columns.Add("Filter", 200);
			m_rules.SmallImageList = m_previews;
			m_rules.Dock = DockStyle.Fill;
			m_cancel.Text = "Cancel";
			m_cancel.Dock = DockStyle.Bottom;
			m_cancel.Click += (s, e) => { if (CancelButtonClicked != null) CancelButtonClicked(s, e); };
			Controls.Add(m_rules);
			Controls.Add(m_scaleRanges);
			Controls.Add(m_cancel);
		}

		public MdfVectorLayerDefinition Layer { get { return m_layer; } }

		/// <summary>The rows shown for the chosen scale range (one per rule).</summary>
		public ListView.ListViewItemCollection Rules { get { return m_rules.Items; } }

		public ComboBox ScaleRangeBox { get { return m_scaleRanges; } }

		public void SetContents(MdfVectorLayerDefinition layer)
		{
			m_layer = layer;
			m_scaleRanges.Items.Clear();
			foreach (MdfVectorScaleRange range in layer.ScaleRanges)
				m_scaleRanges.Items.Add(range.MinScale + " - " + range.MaxScale);
			if (m_scaleRanges.Items.Count > 0)
				m_scaleRanges.SelectedIndex = 0;
			else
				ShowRange(-1);
		}

		void ShowRange(int index)
		{
			m_rules.Items.Clear();
			m_previews.Images.Clear();
			if (index < 0)
				return;
			MdfVectorScaleRange range = (MdfVectorScaleRange)m_layer.ScaleRanges[index];
			foreach (MdfFeatureTypeStyle style in range.FeatureTypeStyles)
				for (int i = 0; i < style.Rules.Count; i++)
				{
					MdfRule rule = (MdfRule)style.Rules[i];
					m_previews.Images.Add(StylePreview.StylePreview.CreateSingleStylePreview(style, 48, 24, i));
					ListViewItem item = new ListViewItem(rule.LegendLabel, m_previews.Images.Count - 1);
					item.SubItems.Add(rule.Filter);
					m_rules.Items.Add(item);
				}
		}
	}
}
