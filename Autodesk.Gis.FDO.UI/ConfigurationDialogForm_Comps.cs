/*
 * Builds the data source configuration dialog and drives its tabs. Picking a provider makes its
 * connection through the shared FDOConfigureDataSourceDialogImp instance. It then shows a
 * Connection tab with that provider's panel and an All Properties tab listing every connection
 * property. Switching tabs calls Deactivated on the IProviderPanel being left and Activated on the
 * one shown, so values pass through the shared instance. On OK the connection is tested before the
 * dialog may close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Gis.FDO.UI
{
	internal partial class ConfigurationDialogForm : System.Windows.Forms.Form
	{
		// The built-in provider tab made for the active provider (null for a registered panel).
		private System.Windows.Forms.Control m_pBuiltInTab;

		public ConfigurationDialogForm()
		{
			InitializeComponent();

			// The providers of the registry; the one the file names is selected, which connects it.
			string current = FDOConfigureDataSourceDialogImp.Instance.ConfiguredProviderName;
			// Providers are listed in registry order, and only the one matching the configured
			// name is selected and connected. With no match, only the Provider tab shows.
			foreach (string provName in FDOConfigureDataSourceDialogImp.Instance.ProviderNames)
			{
				ListViewItem item = m_pProviderListView.Items.Add(provName);
				if (provName == current)
				{
					item.Selected = true;
					establishConnection(item.Index);
				}
			}
		}

		private void InitializeComponent()
		{
			m_pTabControl = new TabControl();
			m_pProviderTab = new TabPage();
			m_pConnectionTab = new TabPage();
			m_pAllTab = new TabPage();
			m_pProivderLabel = new Label();
			m_pListPanel1 = new Panel();
			m_pProviderListView = new ListView();
			m_pProviderHeader = new ColumnHeader();
			m_pSpacerPanelLeft1 = new Panel();
			m_pSpacerPanelRight1 = new Panel();
			m_pNextPanel = new Panel();
			m_pNextButton = new Button();
			m_pAllLabel = new Label();
			m_pListPanel2 = new Panel();
			m_pPropertyListView = new ListView();
			m_pNameHeader = new ColumnHeader();
			m_pValueHeader = new ColumnHeader();
			m_pSpacerPanelLeft2 = new Panel();
			m_pSpacerPanelRight2 = new Panel();
			m_pEditButtonPanel = new Panel();
			m_pEditValueButton = new Button();
			m_pButtonPanel = new Panel();
			m_pAcceptButton = new Button();
			m_pCancelButton = new Button();
			m_pHelpButton = new Button();

			// Provider tab: the list of providers and the Next button.
			m_pProivderLabel.Dock = DockStyle.Top;
			m_pProivderLabel.Height = 28;
			m_pProivderLabel.Padding = new Padding(8, 8, 0, 0);
			m_pProivderLabel.Text = "Select the data provider:";
			m_pProviderHeader.Text = "Provider";
			m_pProviderHeader.Width = 340;
			m_pProviderListView.Columns.Add(m_pProviderHeader);
			m_pProviderListView.Dock = DockStyle.Fill;
			m_pProviderListView.View = View.Details;
			m_pProviderListView.FullRowSelect = true;
			m_pProviderListView.HideSelection = false;
			m_pProviderListView.MultiSelect = false;
			m_pProviderListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			m_pProviderListView.SelectedIndexChanged += new EventHandler(providerListIndexChanged);
			m_pProviderListView.MouseMove += new MouseEventHandler(MouseMoveProvider);
			m_pProviderListView.MouseUp += new MouseEventHandler(MouseUpProvider);
			m_pSpacerPanelLeft1.Dock = DockStyle.Left;
			m_pSpacerPanelLeft1.Width = 8;
			m_pSpacerPanelRight1.Dock = DockStyle.Right;
			m_pSpacerPanelRight1.Width = 8;
			m_pListPanel1.Dock = DockStyle.Fill;
			m_pListPanel1.Controls.Add(m_pProviderListView);
			m_pListPanel1.Controls.Add(m_pSpacerPanelLeft1);
			m_pListPanel1.Controls.Add(m_pSpacerPanelRight1);
			m_pNextButton.Text = "Next >";
			m_pNextButton.Size = new Size(80, 24);
			m_pNextButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_pNextButton.Click += new EventHandler(nextButtonClick);
			m_pNextPanel.Dock = DockStyle.Bottom;
			m_pNextPanel.Height = 36;
			m_pNextPanel.Controls.Add(m_pNextButton);
			m_pNextButton.Location = new Point(m_pNextPanel.Width - 88, 6);
			m_pProviderTab.Text = "Provider";
			m_pProviderTab.Controls.Add(m_pListPanel1);
			m_pProviderTab.Controls.Add(m_pProivderLabel);
			m_pProviderTab.Controls.Add(m_pNextPanel);

			// Connection tab: holds the active provider's panel.
			m_pConnectionTab.Text = "Connection";

			// All tab: every connection property with its value.
			m_pAllLabel.Dock = DockStyle.Top;
			m_pAllLabel.Height = 28;
			m_pAllLabel.Padding = new Padding(8, 8, 0, 0);
			m_pAllLabel.Text = "Connection properties:";
			m_pNameHeader.Text = "Property";
			m_pNameHeader.Width = 150;
			m_pValueHeader.Text = "Value";
			m_pValueHeader.Width = 190;
			m_pPropertyListView.Columns.Add(m_pNameHeader);
			m_pPropertyListView.Columns.Add(m_pValueHeader);
			m_pPropertyListView.Dock = DockStyle.Fill;
			m_pPropertyListView.View = View.Details;
			m_pPropertyListView.FullRowSelect = true;
			m_pPropertyListView.HideSelection = false;
			m_pPropertyListView.MultiSelect = false;
			m_pPropertyListView.DoubleClick += new EventHandler(propertyDoubleClick);
			m_pSpacerPanelLeft2.Dock = DockStyle.Left;
			m_pSpacerPanelLeft2.Width = 8;
			m_pSpacerPanelRight2.Dock = DockStyle.Right;
			m_pSpacerPanelRight2.Width = 8;
			m_pListPanel2.Dock = DockStyle.Fill;
			m_pListPanel2.Controls.Add(m_pPropertyListView);
			m_pListPanel2.Controls.Add(m_pSpacerPanelLeft2);
			m_pListPanel2.Controls.Add(m_pSpacerPanelRight2);
			m_pEditValueButton.Text = "Edit Value...";
			m_pEditValueButton.Size = new Size(100, 24);
			m_pEditValueButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_pEditValueButton.Click += new EventHandler(editValueButtonClick);
			m_pEditButtonPanel.Dock = DockStyle.Bottom;
			m_pEditButtonPanel.Height = 36;
			m_pEditButtonPanel.Controls.Add(m_pEditValueButton);
			m_pEditValueButton.Location = new Point(m_pEditButtonPanel.Width - 108, 6);
			m_pAllTab.Text = "All Properties";
			m_pAllTab.Controls.Add(m_pListPanel2);
			m_pAllTab.Controls.Add(m_pAllLabel);
			m_pAllTab.Controls.Add(m_pEditButtonPanel);

			// Only the provider tab shows until a provider is connected.
			m_pTabControl.Dock = DockStyle.Fill;
			m_pTabControl.TabPages.Add(m_pProviderTab);
			m_pTabControl.SelectedIndexChanged += new EventHandler(tabSelectedIndexChanged);
			m_pLastActiveTab = m_pProviderTab;

			// OK, Cancel and Help.
			m_pAcceptButton.Text = "OK";
			m_pAcceptButton.Size = new Size(80, 24);
			m_pAcceptButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_pAcceptButton.Click += new EventHandler(acceptButtonClick);
			m_pCancelButton.Text = "Cancel";
			m_pCancelButton.Size = new Size(80, 24);
			m_pCancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_pCancelButton.Click += new EventHandler(cancelButtonClick);
			m_pHelpButton.Text = "Help";
			m_pHelpButton.Size = new Size(80, 24);
			m_pHelpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_pHelpButton.Click += new EventHandler(helpButtonClick);
			m_pButtonPanel.Dock = DockStyle.Bottom;
			m_pButtonPanel.Height = 40;
			m_pButtonPanel.Width = 400;
			m_pButtonPanel.Controls.Add(m_pAcceptButton);
			m_pButtonPanel.Controls.Add(m_pCancelButton);
			m_pButtonPanel.Controls.Add(m_pHelpButton);
			m_pAcceptButton.Location = new Point(400 - 264, 8);
			m_pCancelButton.Location = new Point(400 - 176, 8);
			m_pHelpButton.Location = new Point(400 - 88, 8);

			ClientSize = new Size(400, 420);
			Controls.Add(m_pTabControl);
			Controls.Add(m_pButtonPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Configure Data Source";
			AcceptButton = m_pAcceptButton;
			CancelButton = m_pCancelButton;
			FormClosing += new FormClosingEventHandler(formClosing);
		}

		// Makes the connection of the provider at index in the list and shows its panel (a
		// registered panel, else a built-in tab) or, without one, only the property list.
		private void establishConnection(int index)
		{
			FDOConfigureDataSourceDialogImp imp = FDOConfigureDataSourceDialogImp.Instance;
			string provName = m_pProviderListView.Items[index].Text;
			// Picking the provider that is already active keeps its connection, panel and values
			// instead of creating them again.
			if (provName == imp.ActiveProviderName)
			{
				return;
			}
			imp.CreateConnection(provName);

			// The old panel comes off the tab before the built-in tab is disposed. A registered
			// panel is asked for first, and a built-in tab is made only when none is registered.
			m_pConnectionTab.Controls.Clear();
			disposeBuiltInTab();
			Control panel = imp.GetProviderPanel(provName);
			if (panel == null)
			{
				panel = m_pBuiltInTab = createProviderTab(provName);
			}
			if (panel != null)
			{
				panel.Dock = DockStyle.Fill;
				m_pConnectionTab.Controls.Add(panel);
				if (!m_pTabControl.TabPages.Contains(m_pConnectionTab))
				{
					// Index 1 puts the Connection tab right after the Provider tab; the All
					// Properties tab is added at the end below.
					m_pTabControl.TabPages.Insert(1, m_pConnectionTab);
				}
			}
			else
			{
				m_pTabControl.TabPages.Remove(m_pConnectionTab);
			}
			if (!m_pTabControl.TabPages.Contains(m_pAllTab))
			{
				m_pTabControl.TabPages.Add(m_pAllTab);
			}
			fillPropertyList();
		}

		private static Control createProviderTab(string provName)
		{
			// The first case-insensitive match wins. A name containing both ".SDF" and ".Oracle"
			// gets the SDF tab, and "SDE" matches anywhere in the name, without a dot.
			if (provName.IndexOf(".SDF", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return new SDFProviderTab(provName);
			}
			if (provName.IndexOf(".Oracle", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return new OracleProviderTab(provName);
			}
			if (provName.IndexOf("SDE", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return new SdeProviderTab(provName);
			}
			return null;
		}

		private void disposeBuiltInTab()
		{
			if (m_pBuiltInTab is SDFProviderTab)
			{
				((SDFProviderTab)m_pBuiltInTab).DisposeTab();
			}
			else if (m_pBuiltInTab is OracleProviderTab)
			{
				((OracleProviderTab)m_pBuiltInTab).DisposeTab();
			}
			else if (m_pBuiltInTab is SdeProviderTab)
			{
				((SdeProviderTab)m_pBuiltInTab).DisposeTab();
			}
			m_pBuiltInTab = null;
		}

		// The panel on the tab being left writes its values back, the panel on the tab now shown
		// reads them, and the property list shows the values of the moment.
		protected void tabSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The panel being left is deactivated before the selected tab is recorded, so its
			// values reach the connection before the next tab reads them.
			if (m_pLastActiveTab == m_pConnectionTab && null != connectionPanel)
			{
				connectionPanel.Deactivated();
			}
			m_pLastActiveTab = m_pTabControl.SelectedTab;
			if (m_pLastActiveTab == m_pConnectionTab && null != connectionPanel)
			{
				connectionPanel.Activated();
			}
			else if (m_pLastActiveTab == m_pAllTab)
			{
				fillPropertyList();
			}
		}

		// The provider panel the connection tab holds, or null.
		private IProviderPanel connectionPanel
		{
			get
			{
				return m_pConnectionTab.Controls.Count > 0 ? m_pConnectionTab.Controls[0] as IProviderPanel : null;
			}
		}

		private void fillPropertyList()
		{
			FDOConfigureDataSourceDialogImp imp = FDOConfigureDataSourceDialogImp.Instance;
			m_pPropertyListView.Items.Clear();
			foreach (string name in imp.PropertyNames)
			{
				ListViewItem item = m_pPropertyListView.Items.Add(name);
				item.SubItems.Add(imp.GetProperty(name));
			}
		}

		protected unsafe void editValueButtonClick(object sender, System.EventArgs e)
		{
			if (m_pPropertyListView.SelectedItems.Count == 0)
			{
				return;
			}
			// The name stays pinned while the modal edit dialog holds it.
			fixed (char* pPropName = m_pPropertyListView.SelectedItems[0].Text)
			{
				using (EditDialog dialog = new EditDialog(pPropName))
				{
					if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						fillPropertyList();
					}
				}
			}
		}

		protected void helpButtonClick(object sender, System.EventArgs e)
		{
			// The host shows the help topic of the provider panel that is showing.
			IProviderPanel panel = connectionPanel;
			if (null != panel)
			{
				Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp(panel.HelpFile, panel.HelpKeyword);
			}
		}

		// On OK the connection is established to check the properties; when it fails its message
		// shows and the dialog stays open with the provider's panel.
		private void formClosing(object sender, FormClosingEventArgs e)
		{
			// Any close other than OK disposes the built-in tab without testing the connection.
			if (DialogResult != System.Windows.Forms.DialogResult.OK)
			{
				disposeBuiltInTab();
				return;
			}
			string message = FDOConfigureDataSourceDialogImp.Instance.TestConnection();
			if (message == null)
			{
				disposeBuiltInTab();
				return;
			}
			MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Both cancelling the close and resetting DialogResult to None keep the dialog open,
			// so the user can correct values and press OK again.
			e.Cancel = true;
			DialogResult = System.Windows.Forms.DialogResult.None;
			// The built-in tab is used if there is one, else the active provider's registered
			// panel. It goes back on the Connection tab only while that tab exists, and is
			// activated only when shown.
			Control panel = m_pBuiltInTab ?? FDOConfigureDataSourceDialogImp.Instance.GetProviderPanel(FDOConfigureDataSourceDialogImp.Instance.ActiveProviderName);
			if (panel != null && m_pTabControl.TabPages.Contains(m_pConnectionTab))
			{
				m_pConnectionTab.Controls.Add(panel);
				if (m_pTabControl.SelectedTab == m_pConnectionTab && panel is IProviderPanel)
				{
					((IProviderPanel)panel).Activated();
				}
			}
			fillPropertyList();
		}
	}
}
