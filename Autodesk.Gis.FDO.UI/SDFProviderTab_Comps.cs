/*
 * SDF data store panel with a file box, a create button and a read-only check. These are exchanged
 * with the connection's File and ReadOnly properties when the panel is shown or left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Gis.FDO.UI;

internal partial class SDFProviderTab : Panel, IProviderPanel
{
	private void InitializeComponent()
	{
		m_pHeaderLabel = new Label();
		m_SurroundingPanel = new Panel();
		m_pSelectFileNameLabel = new Label();
		m_pEditPanel = new Panel();
		m_pFileTextBox = new TextBox();
		m_pSpacerBoxH = new Panel();
		m_pBrowseButton = new Button();
		m_pEditPanel2 = new Panel();
		m_pCreateButton = new Button();
		m_pReadOnlyPanel = new Panel();
		m_pReadOnlyCheck = new CheckBox();
		m_pReadOnlyLabel = new Label();

		m_pHeaderLabel.Text = "Specify the file of the " + m_pProviderName + " data store.";
		m_pHeaderLabel.Dock = DockStyle.Top;
		m_pHeaderLabel.Height = 36;
		m_pHeaderLabel.Padding = new Padding(8, 8, 8, 0);

		m_pSelectFileNameLabel.Text = "File name:";
		m_pSelectFileNameLabel.SetBounds(8, 4, 300, 16);
		m_pFileTextBox.Dock = DockStyle.Fill;
		m_pSpacerBoxH.Dock = DockStyle.Right;
		m_pSpacerBoxH.Width = 4;
		m_pBrowseButton.Text = "...";
		m_pBrowseButton.Dock = DockStyle.Right;
		m_pBrowseButton.Width = 28;
		m_pBrowseButton.Click += new EventHandler(BrowseButtonClick);
		m_pEditPanel.SetBounds(8, 22, 340, 24);
		m_pEditPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		m_pEditPanel.Controls.Add(m_pFileTextBox);
		m_pEditPanel.Controls.Add(m_pSpacerBoxH);
		m_pEditPanel.Controls.Add(m_pBrowseButton);

		m_pCreateButton.Text = "Create New...";
		m_pCreateButton.Dock = DockStyle.Right;
		m_pCreateButton.Width = 100;
		m_pCreateButton.Click += new EventHandler(CreateButtonClick);
		m_pEditPanel2.SetBounds(8, 52, 340, 24);
		m_pEditPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		m_pEditPanel2.Controls.Add(m_pCreateButton);

		m_pReadOnlyLabel.Text = "Open the file read-only";
		m_pReadOnlyLabel.Dock = DockStyle.Fill;
		m_pReadOnlyLabel.TextAlign = ContentAlignment.MiddleLeft;
		m_pReadOnlyCheck.Dock = DockStyle.Left;
		m_pReadOnlyCheck.Width = 20;
		m_pReadOnlyPanel.SetBounds(8, 84, 340, 24);
		m_pReadOnlyPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		m_pReadOnlyPanel.Controls.Add(m_pReadOnlyLabel);
		m_pReadOnlyPanel.Controls.Add(m_pReadOnlyCheck);

		m_SurroundingPanel.Size = new Size(360, 264);
		m_SurroundingPanel.Dock = DockStyle.Fill;
		m_SurroundingPanel.Controls.AddRange(new Control[] { m_pSelectFileNameLabel, m_pEditPanel, m_pEditPanel2, m_pReadOnlyPanel });

		Controls.Add(m_SurroundingPanel);
		Controls.Add(m_pHeaderLabel);
		Size = new Size(360, 300);
	}

	// Shown: the boxes take the connection's values.
	public void Activated()
	{
		FDOConfigureDataSourceDialog dialog = FDOConfigureDataSourceDialog.Instance;
		m_pFileTextBox.Text = dialog.GetProperty("File");
		// Any case of "true", such as "True", checks the box; any other value, empty included,
		// leaves it unchecked.
		m_pReadOnlyCheck.Checked = string.Compare(dialog.GetProperty("ReadOnly"), "true", true) == 0;
	}

	// Hidden: the connection takes the boxes' values.
	public void Deactivated()
	{
		FDOConfigureDataSourceDialog dialog = FDOConfigureDataSourceDialog.Instance;
		dialog.SetProperty("File", m_pFileTextBox.Text);
		dialog.SetProperty("ReadOnly", m_pReadOnlyCheck.Checked ? "TRUE" : "FALSE");
	}

	// Creates a new, empty data store file and puts its name in the box.
	private unsafe void CreateButtonClick(object sender, System.EventArgs args)
	{
		using (SaveFileDialog saveDialog = new SaveFileDialog())
		{
			saveDialog.Filter = Module1.LoadResourceString(128);
			saveDialog.RestoreDirectory = true;
			// Cancelling the save dialog leaves the file box unchanged. A failed create shows the
			// error and also leaves it unchanged.
			if (DialogResult.OK != saveDialog.ShowDialog(this.FindForm()))
			{
				return;
			}
			try
			{
				FdoNative.CreateDataStore(FDOConfigureDataSourceDialogImp.Instance.Connection, saveDialog.FileName);
				m_pFileTextBox.Text = saveDialog.FileName;
			}
			catch (Exception e)
			{
				MessageBox.Show(this.FindForm(), e.Message, m_pProviderName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
