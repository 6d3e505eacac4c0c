/*
 * Shows a grid layer's style one scale range at a time. SetContents stores the layer and grid and
 * hands the range labels to the base class, whose selection calls ShowRange. ShowRange lists the
 * chosen range's colour rules with a text form of each colour and builds a 200 by 100 preview over
 * the stored grid.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Gis;
using Autodesk.Gis.MdfModel;

namespace Autodesk.Spatial.Studio.UI.StyleEditor
{
	/// <summary>
	/// Style editor of a grid layer: a combo box of the layer's scale ranges, the colour rules of the chosen
	/// range and a preview of the grid in those colours; Cancel closes it.
	/// </summary>
	public class GridLayerStyleEditor : ScaleRangeStyleEditor
	{
		MdfGridLayerDefinition m_layer;
		MgdGisGrid m_grid;
		readonly ListView m_rules = new ListView();
		readonly PictureBox m_preview = new PictureBox();

		public GridLayerStyleEditor()
		{
			m_rules.View = View.Details;
			m_rules.Columns.Add("Rule", 150);
			m_rules.Columns.Add("Filter", 150);
			m_rules.Columns.Add("Colour", 200);
			m_rules.Dock = DockStyle.Fill;
			m_preview.Dock = DockStyle.Bottom;
			m_preview.Height = 100;
			m_preview.SizeMode = PictureBoxSizeMode.StretchImage;
			// Order matters for docking: WinForms docks the last-added control first, so Cancel
			// and the preview take the bottom, the combo box takes the top, and the rule list,
			// added first, fills what is left.
			Controls.Add(m_rules);
			Controls.Add(m_scaleRanges);
			Controls.Add(m_preview);
			Controls.Add(m_cancel);
		}

		public MdfGridLayerDefinition Layer { get { return m_layer; } }
		public MgdGisGrid GisGrid { get { return m_grid; } }
		public ListView.ListViewItemCollection Rules { get { return m_rules.Items; } }
		public Image Preview { get { return m_preview.Image; } }

		/// <summary>Shows the layer's colour rules and its preview over the given grid.</summary>
		public void SetContents(MdfGridLayerDefinition layer, MgdGisGrid grid)
		{
			m_layer = layer;
			m_grid = grid;
			// Labels read "min - max", e.g. "0 - 10000"; the first is selected at once, which runs
			// ShowRange(0), so the layer and grid must be stored before this call.
			SetScaleRanges(layer.ScaleRanges.Cast<MdfGridScaleRange>().Select(range => range.MinScale + " - " + range.MaxScale));
		}

		protected override void ShowRange(int index)
		{
			m_rules.Items.Clear();
			// Cleared before the index check, so -1 leaves an empty list and no image.
			m_preview.Image = null;
			if (index < 0)
				return;
			MdfGridScaleRange range = (MdfGridScaleRange)m_layer.ScaleRanges[index];
			if (range.ColorStyle != null)
				foreach (MdfGridColorRule rule in range.ColorStyle.Rules)
				{
					ListViewItem item = new ListViewItem(rule.LegendLabel);
					item.SubItems.Add(rule.Filter);
					item.SubItems.Add(Describe(rule.GridColor));
					m_rules.Items.Add(item);
				}
			// Runs even when the range has no colour style, passing null to the preview.
			m_preview.Image = StylePreview.StylePreview.CreateGridRangeStylePreview(range.ColorStyle, range.SurfaceStyle, 200, 100, m_grid);
		}

		/// <summary>
		/// Explicit colours show their text, a single band shows "Band " plus the band, and three
		/// bands show their red, green and blue bands; any other kind shows as empty.
		/// </summary>
		static string Describe(MdfGridColor color)
		{
			if (color is MdfGridColorExplicit) return ((MdfGridColorExplicit)color).ExplicitColor;
			if (color is MdfGridColorBand) return "Band " + ((MdfGridColorBand)color).Band;
			if (color is MdfGridColorBands)
			{
				MdfGridColorBands bands = (MdfGridColorBands)color;
				return "Bands " + bands.RedBand.Band + ", " + bands.GreenBand.Band + ", " + bands.BlueBand.Band;
			}
			return "";
		}
	}
}
