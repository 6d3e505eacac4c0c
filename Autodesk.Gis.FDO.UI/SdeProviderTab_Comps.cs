/*
 * ArcSDE connection panel. Activated fills the server, instance, user, password and data store
 * fields from the connection's properties, and Deactivated writes the same five back. The test
 * button passes the provider name and data store combo to the shared implementation to test the
 * connection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Gis.FDO.UI;

internal partial class SdeProviderTab : Panel, IProviderPanel
{
	private void InitializeComponent()
	{
		m_pLabelHeader = new Label();
		m_pServerLabel = new Label();
		m_pServerBox = new TextBox();
		m_pInstanceLabel = new Label();
		m_pInstanceBox = new TextBox();
		m_pLabelLogin = new Label();
		m_pUserLabel = new Label();
		m_pUserBox = new TextBox();
		m_pPasswdLabel = new Label();
		m_pPasswdBox = new TextBox();
		m_pTestButton = new Button();
		m_pSourceLabel = new Label();
		m_pSourceCombo = new ComboBox();

		m_pLabelHeader.Text = "Connect to an ArcSDE server with " + m_pProviderName + ".";
		m_pLabelHeader.SetBounds(8, 8, 340, 20);
		m_pServerLabel.Text = "Server:";
		m_pServerLabel.SetBounds(16, 34, 100, 16);
		m_pServerBox.SetBounds(120, 32, 220, 20);
		m_pInstanceLabel.Text = "Instance:";
		m_pInstanceLabel.SetBounds(16, 60, 100, 16);
		m_pInstanceBox.SetBounds(120, 58, 220, 20);
		m_pLabelLogin.Text = "Login";
		m_pLabelLogin.SetBounds(8, 86, 340, 16);
		m_pUserLabel.Text = "User name:";
		m_pUserLabel.SetBounds(16, 108, 100, 16);
		m_pUserBox.SetBounds(120, 106, 220, 20);
		m_pPasswdLabel.Text = "Password:";
		m_pPasswdLabel.SetBounds(16, 134, 100, 16);
		m_pPasswdBox.SetBounds(120, 132, 220, 20);
		m_pPasswdBox.UseSystemPasswordChar = true;
		m_pTestButton.Text = "Test Connection";
		m_pTestButton.SetBounds(220, 160, 120, 24);
		m_pTestButton.Click += new EventHandler(TestButtonClick);
		m_pSourceLabel.Text = "Data store:";
		m_pSourceLabel.SetBounds(16, 198, 100, 16);
		m_pSourceCombo.SetBounds(120, 196, 220, 20);

		Controls.AddRange(new Control[] { m_pLabelHeader, m_pServerLabel, m_pServerBox, m_pInstanceLabel, m_pInstanceBox, m_pLabelLogin, m_pUserLabel, m_pUserBox, m_pPasswdLabel, m_pPasswdBox, m_pTestButton, m_pSourceLabel, m_pSourceCombo });
		Size = new Size(360, 300);
	}

	// Shown: the boxes take the connection's values.
	public void Activated()
	{
		FDOConfigureDataSourceDialog dialog = FDOConfigureDataSourceDialog.Instance;
		m_pServerBox.Text = dialog.GetProperty("Server");
		m_pInstanceBox.Text = dialog.GetProperty("Instance");
		m_pUserBox.Text = dialog.GetProperty("Username");
		m_pPasswdBox.Text = dialog.GetProperty("Password");
		m_pSourceCombo.Text = dialog.GetProperty("DataStore");
	}

	// Hidden: the connection takes the boxes' values.
	public void Deactivated()
	{
		FDOConfigureDataSourceDialog dialog = FDOConfigureDataSourceDialog.Instance;
		// Every field is written each time the panel is left, under the same names Activated
		// reads.
		dialog.SetProperty("Server", m_pServerBox.Text);
		dialog.SetProperty("Instance", m_pInstanceBox.Text);
		dialog.SetProperty("Username", m_pUserBox.Text);
		dialog.SetProperty("Password", m_pPasswdBox.Text);
		dialog.SetProperty("DataStore", m_pSourceCombo.Text);
	}

	// Establishes the connection with the values given: its data stores fill the list, or the
	// reason it failed shows.
	private void TestButtonClick(object sender, System.EventArgs args)
	{
		FDOConfigureDataSourceDialogImp.Instance.TestConnection(this, m_pProviderName, m_pSourceCombo);
	}
}
