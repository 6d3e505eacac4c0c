/*
 * Tests drive the modal configure-data-source dialog through its singleton while it is on screen.
 * They reach its private controls by reflection to pick providers, switch tabs, type values and
 * press buttons. Open hooks Application.Idle around the blocking ShowDialog call, so each step
 * runs on the UI thread inside the dialog's own message loop. A step's exception is held and
 * rethrown only after the dialog closes. Each test works in a fresh temporary folder: the
 * constructor creates it and Dispose deletes it with everything the test saved there.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.DataStore;
using Autodesk.Gis.FDO.UI;
using Xunit;

/// <summary>The configure-data-source dialog, opened as the host opens it, driven while it shows.</summary>
public class ConfigureDataSourceTests : IDisposable
{
    /// <summary>
    /// Provider name used both to find the SDF row in the dialog's provider list and to create SDF
    /// stores directly in NewSdf.
    /// </summary>
    const string Sdf = "OSGeo.SDF.3.0";
    /// <summary>
    /// The GUID in "N" format (32 hex digits, no hyphens) gives each test instance its own folder,
    /// so saved .fdl and .sdf files never collide between tests.
    /// </summary>
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "cds-" + Guid.NewGuid().ToString("N"));

    public ConfigureDataSourceTests() { Directory.CreateDirectory(m_dir); }

    /// <summary>
    /// Recursive delete, so stores and configuration files written by the dialog go too.
    /// </summary>
    public void Dispose() { Directory.Delete(m_dir, true); }

    /// <summary>
    /// Reads a private instance field by its exact name; a wrong or renamed name makes GetField
    /// return null and the call throws here rather than at an assertion.
    /// </summary>
    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Call(object o, string name)
    {
        // Calls a private event handler the way a click would, with a null sender and
        // EventArgs.Empty as the two arguments.
        o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
    }

    /// <summary>Opens the dialog on FILE as the host does and runs the steps on it, one per idle turn once it shows; the dialog is cancelled if the steps leave it open.</summary>
    static DialogResult Open(string file, params Action<Form>[] steps)
    {
        // First exception from a step; once set, later steps are skipped, and it is rethrown after
        // ShowDialog returns so the test fails outside the message loop.
        Exception failure = null;
        // Index of the next step; it moves on once per idle turn that finds the dialog ready, so
        // each step sees what the previous one caused after pending messages ran.
        int next = 0;
        EventHandler idle = (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is ConfigurationDialogForm && f.Visible);
            // Skip this turn while the dialog is not yet visible, already closing, or covered by
            // another modal form such as a message box. With two steps, steps[0] runs, then
            // steps[1], after which next is 2 and the dialog is cancelled.
            if (form == null || next > steps.Length || form.DialogResult != DialogResult.None || Application.OpenForms.Cast<Form>().Any(f => f != form && f.Visible && f.Modal))
                return;
            try
            {
                if (failure == null && next < steps.Length)
                    steps[next](form);
            }
            catch (Exception x) { failure = x; }
            // Cancel only when the last step left DialogResult unset; a step that pressed OK keeps
            // its OK. With no steps the dialog is cancelled on the first ready turn.
            if (++next >= steps.Length && form.DialogResult == DialogResult.None)
                form.DialogResult = DialogResult.Cancel;
        };
        // Must be attached before ShowDialog, which blocks until the dialog closes; the finally
        // detaches it even if ShowDialog throws, so later tests get no stray handler.
        Application.Idle += idle;
        DialogResult result;
        try { result = FDOConfigureDataSourceDialog.Instance.ShowDialog(file, null); }
        finally { Application.Idle -= idle; }
        // The step's exception becomes the inner exception, keeping its assertion message and
        // stack.
        if (failure != null)
            throw new Exception("Driving the dialog failed", failure);
        return result;
    }

    static void SelectProvider(Form form, string provider)
    {
        ListView list = Field<ListView>(form, "m_pProviderListView");
        // First throws when no row has that text; selecting the row makes the dialog swap in that
        // provider's panel on the connection tab.
        list.Items.Cast<ListViewItem>().First(i => i.Text == provider).Selected = true;
    }

    static void ShowTab(Form form, string tab)
    {
        // The argument is the page's field name, not its visible caption.
        Field<TabControl>(form, "m_pTabControl").SelectedTab = Field<TabPage>(form, tab);
    }

    /// <summary>
    /// The tests take the provider's panel to be the first child of the connection tab page.
    /// </summary>
    static Control Panel(Form form) { return Field<TabPage>(form, "m_pConnectionTab").Controls[0]; }

    /// <summary>
    /// Creates an empty SDF store through the provider's create-data-store command, so a test has a
    /// file the connection check can open.
    /// </summary>
    string NewSdf()
    {
        string path = Path.Combine(m_dir, "parcels.sdf");
        using (var c = FeatureAccessManager.GetConnectionManager().CreateConnection(Sdf))
        using (var create = (ICreateDataStore)c.CreateCommand(CommandType.CreateDataStore))
        {
            create.DataStoreProperties.SetProperty("File", path);
            create.Execute();
        }
        return path;
    }

    [Fact]
    public void Job1_OpensOnNewFile_ListsRegistryProviders_SelectionShowsTabOrPropertyList()
    {
        string file = Path.Combine(m_dir, "new.fdl");
        var result = Open(file, form =>
        {
            // The dialog must list the registry's providers in the same order, not just the same
            // set.
            var names = FeatureAccessManager.GetProviderRegistry().GetProviders().Select(p => p.Name).ToArray();
            Assert.Equal(names, Field<ListView>(form, "m_pProviderListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            Assert.True(FDOConfigureDataSourceDialog.Instance.IsConfigureDialogActive);
            Assert.Equal(file, FDOConfigureDataSourceDialog.Instance.FDLFileName);

            SelectProvider(form, Sdf);
            Assert.IsType<SDFProviderTab>(Panel(form));
            SelectProvider(form, "Autodesk.Oracle.3.0");
            Assert.IsType<OracleProviderTab>(Panel(form));
            SelectProvider(form, "OSGeo.ArcSDE.3.0");
            Assert.IsType<SdeProviderTab>(Panel(form));

            // No panel: only the provider tab and the generic property list.
            SelectProvider(form, "OSGeo.MySQL.3.0");
            // A provider without a panel leaves just two pages, the provider page and the
            // all-properties page.
            var tabs = Field<TabControl>(form, "m_pTabControl").TabPages.Cast<TabPage>().ToArray();
            Assert.Equal(new[] { Field<TabPage>(form, "m_pProviderTab"), Field<TabPage>(form, "m_pAllTab") }, tabs);
            Assert.Equal(new[] { "Username", "Password", "Service", "DataStore" },
                Field<ListView>(form, "m_pPropertyListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        });
        // The driver cancelled after the single step; a cancelled dialog writes no file and clears
        // the active flag.
        Assert.Equal(DialogResult.Cancel, result);
        Assert.False(File.Exists(file));
        Assert.False(FDOConfigureDataSourceDialog.Instance.IsConfigureDialogActive);
    }

    /// <summary>
    /// unsafe is needed because EditDialog takes the property name as a fixed char pointer.
    /// </summary>
    [Fact]
    public unsafe void Job2_PropertiesEditedOnTabAndInEditDialog_ConnectionCheckGivesTheMessage()
    {
        string absent = Path.Combine(m_dir, "absent.sdf");
        Open(Path.Combine(m_dir, "a.fdl"), form =>
        {
            var dialog = FDOConfigureDataSourceDialog.Instance;
            SelectProvider(form, Sdf);
            ShowTab(form, "m_pConnectionTab");
            Field<TextBox>(Panel(form), "m_pFileTextBox").Text = absent;
            // Moving to the all-properties tab is what carries the panel's text into the property
            // list, shown both by GetProperty and by the first row's value column.
            ShowTab(form, "m_pAllTab");
            Assert.Equal(absent, dialog.GetProperty("File"));
            Assert.Equal(absent, Field<ListView>(form, "m_pPropertyListView").Items[0].SubItems[1].Text);

            // The enumerable property is edited from its value list.
            fixed (char* name = "ReadOnly")
            using (var edit = new EditDialog(name))
            {
                // Shown modeless so its controls exist and their visibility can be checked without
                // a nested loop.
                edit.Show();
                ComboBox values = Field<ComboBox>(edit, "m_pValueComboBox");
                // An enumerable property is edited from a visible combo box of its allowed values;
                // the File property further down gets a text box instead.
                Assert.True(values.Visible);
                Assert.Equal(new object[] { "FALSE", "TRUE" }, values.Items.Cast<object>().ToArray());
                values.Text = "TRUE";
                // The accept handler writes the combo's text back to the dialog's properties.
                Call(edit, "acceptButtonClick");
            }
            Assert.Equal("TRUE", dialog.GetProperty("ReadOnly"));
            fixed (char* name = "File")
            using (var edit = new EditDialog(name))
            {
                edit.Show();
                Assert.True(Field<TextBox>(edit, "m_pValueTextBox").Visible);
                // Reset clears the text box to an empty string.
                Call(edit, "resetButtonClick");
                Assert.Equal("", Field<TextBox>(edit, "m_pValueTextBox").Text);
            }

            // TestConnection returns the message instead of throwing: a missing store and an empty
            // required File give different texts.
            Assert.Equal("Data store '" + absent + "' does not exist.", FDOConfigureDataSourceDialogImp.Instance.TestConnection());
            dialog.SetProperty("File", "");
            Assert.Equal("Connection property 'File' is required.", FDOConfigureDataSourceDialogImp.Instance.TestConnection());
        });
    }

    [Fact]
    public void TestButton_EstablishesTheConnection_AndListsTheServiceDataStores()
    {
        // An empty .fdostore file in the service folder; the test expects the store list to show
        // it as "main", without the extension.
        File.WriteAllText(Path.Combine(m_dir, "main.fdostore"), "");
        Open(Path.Combine(m_dir, "o.fdl"), form =>
        {
            SelectProvider(form, "Autodesk.Oracle.3.0");
            ShowTab(form, "m_pConnectionTab");
            Control tab = Panel(form);
            Field<TextBox>(tab, "m_pUserBox").Text = "scott";
            Field<TextBox>(tab, "m_pPasswdBox").Text = "tiger";
            Field<TextBox>(tab, "m_pSvcBox").Text = m_dir;
            Call(tab, "TestButtonClick");
            Assert.Equal(new object[] { "main" }, Field<ComboBox>(tab, "m_pSourceCombo").Items.Cast<object>().ToArray());
            // The password typed on the panel is readable back from the dialog's properties after
            // the test click.
            Assert.Equal("tiger", FDOConfigureDataSourceDialog.Instance.GetProperty("Password"));
        });
    }

    [Fact]
    public void Job3_OkSavesTheFile_AConnectionFromTheFileSeesIt_ReopeningShowsIt()
    {
        // The store must exist, because OK runs the connection check before saving.
        string sdf = NewSdf();
        string file = Path.Combine(m_dir, "b.fdl");
        var result = Open(file, form =>
        {
            SelectProvider(form, Sdf);
            ShowTab(form, "m_pConnectionTab");
            Field<TextBox>(Panel(form), "m_pFileTextBox").Text = sdf;
            Field<CheckBox>(Panel(form), "m_pReadOnlyCheck").Checked = true;
            Field<Button>(form, "m_pAcceptButton").PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);

        unsafe
        {
            // Reads the saved file back with native calls and copies each stored property onto a
            // new connection's properties, then opens it.
            var conf = FdoNative.LoadConfiguration(file);
            var connection = FdoNative.CreateConnection(FdoNative.GetProviderName(conf));
            var properties = FdoNative.GetConnectionProperties(connection);
            foreach (string name in FdoNative.GetPropertyNames(conf))
                FdoNative.SetProperty(properties, name, FdoNative.GetProperty(conf, name));
            Assert.Equal(2, FdoNative.Open(connection));
            Assert.Equal(sdf, FdoNative.GetProperty(properties, "File"));
            Assert.Equal("TRUE", FdoNative.GetProperty(properties, "ReadOnly"));
        }

        // Reopening the same file must select the saved provider and refill the panel's file box
        // and read-only check.
        Open(file, form =>
        {
            Assert.Equal(Sdf, Field<ListView>(form, "m_pProviderListView").SelectedItems[0].Text);
            ShowTab(form, "m_pConnectionTab");
            Assert.Equal(sdf, Field<TextBox>(Panel(form), "m_pFileTextBox").Text);
            Assert.True(Field<CheckBox>(Panel(form), "m_pReadOnlyCheck").Checked);
        });
    }

    [Fact]
    public void Job3_OkWithAFailingConnectionKeepsTheDialogAndSavesNothing()
    {
        string file = Path.Combine(m_dir, "c.fdl");
        // Set by the closure when a modal form appears, proving the failure message was shown.
        Form message = null;
        var result = Open(file, form =>
        {
            SelectProvider(form, Sdf);
            ShowTab(form, "m_pConnectionTab");
            Field<TextBox>(Panel(form), "m_pFileTextBox").Text = Path.Combine(m_dir, "absent.sdf");
            // The message box is closed as soon as it shows.
            EventHandler closeBox = null;
            // Removes itself before closing the box, so only the first modal form that appears is
            // closed.
            closeBox = (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible && f.Modal);
                if (box != null) { Application.Idle -= closeBox; message = box; box.Close(); }
            };
            Application.Idle += closeBox;
            // PerformClick returns only after the message box closes; its modal loop still raises
            // Application.Idle, which lets closeBox find it.
            try { Field<Button>(form, "m_pAcceptButton").PerformClick(); }
            finally { Application.Idle -= closeBox; }
        }, form =>
        {
            // Runs on a later idle turn, after the box is gone, because Open waits while another
            // modal form is visible.
            Assert.NotNull(message);
            Assert.True(form.Visible);
            Assert.Equal(DialogResult.None, form.DialogResult);
            Assert.IsType<SDFProviderTab>(Panel(form));
        });
        // Cancel comes from Open's driver after the second step; nothing was saved.
        Assert.Equal(DialogResult.Cancel, result);
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void Job4_RegisteredPanelShowsForItsProvider_AndWorksThroughThePanelApi()
    {
        var dialog = FDOConfigureDataSourceDialog.Instance;
        var panel = new Host.ExampleProviderPanel();
        string file = Path.Combine(m_dir, "d.fdl");
        // Registered on the shared singleton before opening; the finally unregisters it so later
        // tests see the built-in panels.
        dialog.RegisterProviderPanel(Host.Program.ExamplePanelProvider, panel);
        try
        {
            var result = Open(file, form =>
            {
                SelectProvider(form, Host.Program.ExamplePanelProvider);
                Assert.Same(panel, Panel(form));
                ShowTab(form, "m_pConnectionTab");
                Assert.Equal(Host.Program.ExamplePanelProvider, dialog.get_ActiveProviderName());
                // The example panel holds one text box per connection property, named after it, in
                // the dialog's property-name order.
                Assert.Equal(dialog.get_PropertyNames(), panel.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<TextBox>().Select(t => t.Name).ToArray());
                panel.Controls.OfType<TableLayoutPanel>().Single().Controls["DefaultFileLocation"].Text = m_dir;
                Field<Button>(form, "m_pAcceptButton").PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            // The value typed into the panel is written to the file as a Property element.
            Assert.Contains("<Property name=\"DefaultFileLocation\">" + m_dir + "</Property>", File.ReadAllText(file));
        }
        finally
        {
            dialog.UnRegisterProviderControl(Host.Program.ExamplePanelProvider);
        }
    }

    [Fact]
    public void Registry_AddsOncePerProvider_AnswersNullForUnknown_RemovesQuietly()
    {
        var dialog = FDOConfigureDataSourceDialog.Instance;
        var panel = new Panel();
        dialog.RegisterProviderPanel("Test.Provider", panel);
        try
        {
            Assert.Same(panel, dialog.GetProviderPanel("Test.Provider"));
            // A second registration under the same provider name throws ArgumentException and
            // leaves the first panel registered.
            Assert.Throws<ArgumentException>(() => dialog.RegisterProviderPanel("Test.Provider", new Panel()));
        }
        finally
        {
            dialog.UnRegisterProviderControl("Test.Provider");
        }
        // After unregistering, lookup gives null, and unregistering again does not throw.
        Assert.Null(dialog.GetProviderPanel("Test.Provider"));
        dialog.UnRegisterProviderControl("Test.Provider");
    }

    [Fact]
    public void Job5_TabsHelpFileAndKeyword_HelpButton_SdfBrowseFilter()
    {
        // The expected help file is the .chm beside the tabs' assembly.
        string help = Path.ChangeExtension(typeof(SDFProviderTab).Assembly.Location, ".chm");
        var tabs = new IProviderPanel[] { new SDFProviderTab(Sdf), new OracleProviderTab("Autodesk.Oracle.3.0"), new SdeProviderTab("OSGeo.ArcSDE.3.0") };
        Assert.Equal(new[] { help, help, help }, tabs.Select(t => t.HelpFile).ToArray());
        Assert.Equal(new[] { "SDF connection", "Oracle connection", "ArcSDE connection" }, tabs.Select(t => t.HelpKeyword).ToArray());
        // The browse filter and any string the library lacks (read back empty).
        Func<int, object> load = id => typeof(SDFProviderTab).Assembly.GetType("Module1").GetMethod("LoadResourceString", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { id });
        Assert.Equal("SDF files (*.sdf)|*.sdf|All files (*.*)|*.*", load(128));
        // An id with no string in the library reads back as an empty string rather than an
        // exception.
        Assert.Equal("", load(999));

        Open(Path.Combine(m_dir, "e.fdl"), form =>
        {
            SelectProvider(form, "OSGeo.ArcSDE.3.0");
            ShowTab(form, "m_pConnectionTab");
            Field<Button>(form, "m_pHelpButton").PerformClick();
            // The help button opens the active tab's help; the host's Application records the last
            // file and topic asked for.
            Assert.Equal(help, Autodesk.AutoCAD.ApplicationServices.Application.LastHelpFile);
            Assert.Equal("ArcSDE connection", Autodesk.AutoCAD.ApplicationServices.Application.LastHelpTopic);
        });
    }
}
