/*
 * Oracle connection panel. Activated copies the connection's Username, Password, Service and
 * DataStore properties into the boxes, and Deactivated writes them back. The test button hands the
 * provider name and the data store combo to the shared dialog implementation to test the
 * connection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Gis.FDO.UI;

internal partial class OracleProviderTab : Panel, IProviderPanel
{
	private void InitializeComponent()
	{
		m_pLabelHeader = new Label();
		m_pLabelLogin = new Label();
		m_pUserLabel = new Label();
		m_pUserBox = new TextBox();
		m_pPasswdLabel = new Label();
		m_pPasswdBox = new TextBox();
		m_pLabelService = new Label();
		m_pSvcBox = new TextBox();
		m_pTestButton = new Button();
		m_pLabelSpecify = new Label();
		m_pSourceCombo = new ComboBox();

		m_pLabelHeader.Text = "Connect to an Oracle database with " + m_pProviderName + ".";
		m_pLabelHeader.SetBounds(8, 8, 340, 20);
		m_pLabelLogin.Text = "Login";
		m_pLabelLogin.SetBounds(8, 34, 340, 16);
		m_pUserLabel.Text = "User name:";
		m_pUserLabel.SetBounds(16, 56, 100, 16);
		m_pUserBox.SetBounds(120, 54, 220, 20);
		m_pPasswdLabel.Text = "Password:";
		m_pPasswdLabel.SetBounds(16, 82, 100, 16);
		m_pPasswdBox.SetBounds(120, 80, 220, 20);
		m_pPasswdBox.UseSystemPasswordChar = true;
		m_pLabelService.Text = "Service:";
		m_pLabelService.SetBounds(16, 108, 100, 16);
		m_pSvcBox.SetBounds(120, 106, 220, 20);
		m_pTestButton.Text = "Test Connection";
		m_pTestButton.SetBounds(220, 134, 120, 24);
		m_pTestButton.Click += new EventHandler(TestButtonClick);
		m_pLabelSpecify.Text = "Data store:";
		m_pLabelSpecify.SetBounds(16, 172, 100, 16);
		m_pSourceCombo.SetBounds(120, 170, 220, 20);

		Controls.AddRange(new Control[] { m_pLabelHeader, m_pLabelLogin, m_pUserLabel, m_pUserBox, m_pPasswdLabel, m_pPasswdBox, m_pLabelService, m_pSvcBox, m_pTestButton, m_pLabelSpecify, m_pSourceCombo });
		Size = new Size(360, 300);
	}

	// Shown: the boxes take the connection's values.
	public void Activated()
	{
		FDOConfigureDataSourceDialog dialog = FDOConfigureDataSourceDialog.Instance;
		m_pUserBox.Text = dialog.GetProperty("Username");
		m_pPasswdBox.Text = dialog.GetProperty("Password");
		m_pSvcBox.Text = dialog.GetProperty("Service");
		m_pSourceCombo.Text = dialog.GetProperty("DataStore");
	}

	// Hidden: the connection takes the boxes' values.
	public void Deactivated()
	{
		FDOConfigureDataSourceDialog dialog = FDOConfigureDataSourceDialog.Instance;
		// The property names match those Activated reads, so leaving the tab and coming back shows
		// the same values.
		dialog.SetProperty("Username", m_pUserBox.Text);
		dialog.SetProperty("Password", m_pPasswdBox.Text);
		dialog.SetProperty("Service", m_pSvcBox.Text);
		dialog.SetProperty("DataStore", m_pSourceCombo.Text);
	}

	// Establishes the connection with the values given: its data stores fill the list, or the
	// reason it failed shows.
	private void TestButtonClick(object sender, System.EventArgs args)
	{
		FDOConfigureDataSourceDialogImp.Instance.TestConnection(this, m_pProviderName, m_pSourceCombo);
	}
}
