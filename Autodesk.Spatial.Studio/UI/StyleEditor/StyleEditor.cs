using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Gis.MdfModel;

namespace Autodesk.Spatial.Studio.UI.StyleEditor
{
	/// <summary>
	/// Style editor of a vector layer: a combo box of the layer's scale ranges and, for the chosen range,
	/// a list of its rules with the preview of each; Cancel closes it.
	/// </summary>
	public class StyleEditor : ScaleRangeStyleEditor
	{
		MdfVectorLayerDefinition m_layer;
		readonly ListView m_rules = new ListView();
		readonly ImageList m_previews = new ImageList();

		public StyleEditor()
		{
			m_previews.ImageSize = new Size(48, 24);
			m_previews.ColorDepth = ColorDepth.Depth32Bit;
			m_rules.View = View.Details;
			m_rules.Columns.Add("Rule", 200);
			m_rules.Columns.Add("Filter", 200);
			m_rules.SmallImageList = m_previews;
			m_rules.Dock = DockStyle.Fill;
			Controls.Add(m_rules);
			Controls.Add(m_scaleRanges);
			Controls.Add(m_cancel);
		}

		/// <summary>The rows shown for the chosen scale range (one per rule).</summary>
		public ListView.ListViewItemCollection Rules { get { return m_rules.Items; } }

		public void SetContents(MdfVectorLayerDefinition layer)
		{
			m_layer = layer;
			SetScaleRanges(layer.ScaleRanges.Cast<MdfVectorScaleRange>().Select(range => range.MinScale + " - " + range.MaxScale));
		}

		protected override void ShowRange(int index)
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
