/*
 * Drives a modal provider-configuration dialog from its control events. Accept and Cancel both run
 * doBeforeClosing and then set DialogResult, while Next moves to the second tab. Choosing a
 * provider passes the first selected index to establishConnection. Mouse handlers keep a tooltip
 * on rows that show an image and re-select the first row when a click leaves the list empty.
 * doBeforeClosing notifies the connection tab's provider panel and then clears that tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Gis.FDO.UI
{
	internal partial class ConfigurationDialogForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Resource identifier of the tooltip text shown over provider rows that have an image.
		/// </summary>
		private const int IDS_PROVIDER_RECOMMENDED = 123;

		/// <summary>
		/// Tab whose first control is checked for an IProviderPanel in doBeforeClosing when the
		/// connection tab is selected.
		/// </summary>
		private System.Windows.Forms.TabPage m_pLastActiveTab;
		/// <summary>
		/// MouseMoveProvider creates this tooltip and disposes it whenever the hovered item
		/// changes; it is null while no tooltip is shown.
		/// </summary>
		private System.Windows.Forms.ToolTip m_pTooltip;
		/// <summary>
		/// Item that was under the cursor on the previous move event, used to detect a move to
		/// another item or to empty space.
		/// </summary>
		private System.Windows.Forms.ListViewItem m_pLastItem;

		private System.Windows.Forms.TabControl m_pTabControl;
		private System.Windows.Forms.TabPage m_pProviderTab;
		private System.Windows.Forms.Button m_pAcceptButton;
		private System.Windows.Forms.Panel m_pListPanel1;
		private System.Windows.Forms.ListView m_pProviderListView;
		private System.Windows.Forms.ColumnHeader m_pProviderHeader;
		private System.Windows.Forms.Panel m_pSpacerPanelRight1;
		private System.Windows.Forms.Panel m_pSpacerPanelLeft1;
		private System.Windows.Forms.Panel m_pNextPanel;
		private System.Windows.Forms.Button m_pNextButton;
		private System.Windows.Forms.Label m_pProivderLabel;
		private System.Windows.Forms.TabPage m_pConnectionTab;
		private System.Windows.Forms.TabPage m_pAllTab;
		private System.Windows.Forms.Panel m_pListPanel2;
		private System.Windows.Forms.ColumnHeader m_pNameHeader;
		private System.Windows.Forms.ColumnHeader m_pValueHeader;
		private System.Windows.Forms.Panel m_pSpacerPanelRight2;
		private System.Windows.Forms.Panel m_pSpacerPanelLeft2;
		private System.Windows.Forms.Panel m_pEditButtonPanel;
		private System.Windows.Forms.Button m_pEditValueButton;
		private System.Windows.Forms.Label m_pAllLabel;
		private System.Windows.Forms.Panel m_pButtonPanel;
		private System.Windows.Forms.Button m_pCancelButton;
		private System.Windows.Forms.Button m_pHelpButton;
		private System.Windows.Forms.ListView m_pPropertyListView;

		protected void acceptButtonClick(object sender, System.EventArgs e)
		{
			// This runs before DialogResult is set, because setting it on a modal form closes the
			// dialog.
			doBeforeClosing();
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		protected void nextButtonClick(object sender, System.EventArgs e)
		{
			// Guards a control with a single tab, where index 1 would be out of range.
			if (m_pTabControl.TabCount > 1)
			{
				m_pTabControl.SelectedIndex = 1;
			}
		}

		protected void cancelButtonClick(object sender, System.EventArgs e)
		{
			doBeforeClosing();
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		protected void providerListIndexChanged(object sender, System.EventArgs e)
		{
			// The selection can be empty when this fires, so nothing is done then.
			if (m_pProviderListView.SelectedIndices.Count != 0)
			{
				int index = m_pProviderListView.SelectedIndices[0];
				establishConnection(index);
			}
		}

		protected void propertyDoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a property row acts as a click on the edit button, with the same
			// sender and arguments.
			editValueButtonClick(sender, e);
		}

		protected void MouseMoveProvider(object sender, MouseEventArgs e)
		{
			if (m_pProviderListView != null)
			{
				// GetItemAt expects client coordinates, so the cursor's screen position is
				// converted to the list's coordinates first.
				System.Drawing.Point pt = Control.MousePosition;
				System.Drawing.Point listpt = m_pProviderListView.PointToClient(pt);

				ListViewItem currentItem = m_pProviderListView.GetItemAt(listpt.X, listpt.Y);

				// Active ToolTip invalidator
				if (m_pTooltip != null && currentItem != m_pLastItem)
				{
					// Hovering over another row or over empty space removes the tooltip, so a new
					// one is built only for the newly hovered item.
					m_pTooltip.RemoveAll();
					m_pTooltip.Dispose();
					m_pTooltip = null;
				}

				// Only rows with an image get a tooltip; moving from an imaged row to one whose
				// ImageIndex is -1 removes the old tooltip and creates none.
				if (m_pTooltip == null && currentItem != null && currentItem.ImageIndex >= 0)
				{
					m_pTooltip = new System.Windows.Forms.ToolTip();
					m_pTooltip.InitialDelay = 1;

					string message = Module1.LoadResourceString(IDS_PROVIDER_RECOMMENDED);
					// The text is attached to the whole list view, which is why it must be removed
					// once the cursor leaves the item.
					m_pTooltip.SetToolTip(m_pProviderListView, message);
				}

				m_pLastItem = currentItem;
			}
		}

		protected void MouseUpProvider(object sender, MouseEventArgs e)
		{
			// A click on empty space clears the selection, so the first row is selected again
			// whenever the list has items.
			if (m_pProviderListView.SelectedIndices.Count == 0 && m_pProviderListView.Items.Count > 0)
				m_pProviderListView.Items[0].Selected = true;
		}

		private void doBeforeClosing()
		{
			// The panel is told it is deactivated only while the connection tab is the selected
			// tab.
			if ((m_pTabControl.Controls[m_pTabControl.SelectedIndex] as TabPage) == m_pConnectionTab)
			{
				if (m_pLastActiveTab.Controls.Count > 0)
				{
					IProviderPanel panel = m_pLastActiveTab.Controls[0] as IProviderPanel;
					if (null != panel)
					{
						panel.Deactivated();
					}
				}
			}

			// The connection tab is cleared in every case, after the optional Deactivated call.
			m_pConnectionTab.Controls.Clear();
		}
	}
}
