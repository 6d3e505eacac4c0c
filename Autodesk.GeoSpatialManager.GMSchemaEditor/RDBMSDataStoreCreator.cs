/*
 * A dialog collects the settings for a new Oracle, MySQL or SQL Server data store: name, optional
 * password, description, coordinate system, XY extents, resolution and, for Oracle, a table space.
 * Callers get the one shared form from one of the three static factory methods, which set the
 * coordinate-system mode and refill every control. The typed properties turn the controls' text
 * back into values, and because OK closes the form only after ValidateDataValues passes, they
 * parse without error at that point. Coordinate systems come either from a caller-supplied name
 * list (Oracle) or from an outside picker reached through the SelectCoordSystemClick event and
 * checked as WKT.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// The constructor is private, so instances come only from OracleInstance, MySQLInstance or
    /// SQLServerInstance.
    /// </summary>
    public class RDBMSDataStoreCreator : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDataStoreName;
        private System.Windows.Forms.TextBox EditName;
        private System.Windows.Forms.Label lblPasswd;
        private System.Windows.Forms.Label lblConfirmPasswd;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox EditDescription;
        private System.Windows.Forms.Label lblCS;
        private System.Windows.Forms.TextBox EditMinX;
        private System.Windows.Forms.TextBox EditMinY;
        private System.Windows.Forms.TextBox EditMaxX;
        private System.Windows.Forms.TextBox EditMaxY;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.TextBox EditResolution;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.MaskedTextBox EditPassword;
        private System.Windows.Forms.MaskedTextBox EditConfirmPassword;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TextBox csName;
        private System.Windows.Forms.Label lblExtents;
        private System.Windows.Forms.Button btnCSPicker;
        private System.Windows.Forms.ComboBox cmbTableSpace;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label lblMinimum;
        private System.Windows.Forms.Label lblMaximum;

        /// <summary>
        /// True only after OracleInstance: the coordinate system must then be one of the names in
        /// _lstCSName and the picker button opens the list picker; when false, the text is checked
        /// as a WKT-based coordinate system and picking goes through the SelectCoordSystemClick
        /// event.
        /// </summary>
        private bool _isSRIDAllowed;
        private System.Collections.ArrayList _lstSRID;
        /// <summary>
        /// Names of the allowed coordinate systems in SRID mode, null otherwise; CSName and
        /// validation match against it by exact, case-sensitive comparison.
        /// </summary>
        private System.Collections.ArrayList _lstCSName;
        /// <summary>
        /// WKT strings read at the same index as the matching entry of _lstCSName; null outside
        /// SRID mode.
        /// </summary>
        private System.Collections.ArrayList _lstWkt;

        /// <summary>
        /// Returns the chosen coordinate system string, or null when nothing was chosen.
        /// </summary>
        public delegate string SelectCoordSystemClickHandler();

        private SelectCoordSystemClickHandler selectCoordSystemClickHandler;

        /// <summary>
        /// The accessors are synchronized on this instance, so adding and removing handlers from
        /// different threads does not lose updates. Only the non-SRID branch of btnCSPicker_Click
        /// raises it, and with several subscribers the value from the last one is used.
        /// </summary>
        public event SelectCoordSystemClickHandler SelectCoordSystemClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { selectCoordSystemClickHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { selectCoordSystemClickHandler -= value; }
        }

        /// <summary>
        /// The single dialog shared by all three factory methods; it is created on first use and
        /// afterwards reinitialized rather than replaced, so state such as the event subscribers
        /// carries over between uses.
        /// </summary>
        private static RDBMSDataStoreCreator _creator;

        /// <summary>
        /// Existing data store names from the last initialization; ValidateDataValues rejects a new
        /// name equal to any of them.
        /// </summary>
        private System.Collections.ArrayList _lstDataStore;

        public string DataStoreName
        {
            get { return EditName.Text; }
        }

        public string Passwd
        {
            get { return EditPassword.Text; }
        }

        public string Description
        {
            get { return EditDescription.Text; }
        }

        public string TableSpace
        {
            get
            {
                // Nothing is selected for MySQL and SQL Server, because their initialization
                // clears the list, so this returns an empty string there.
                if (cmbTableSpace.SelectedItem == null)
                    return "";
                else
                    return (string)cmbTableSpace.SelectedItem;
            }
        }

        public double MinX
        {
            get
            {
                // A blank or whitespace-only field means 0.0; other text goes to Double.Parse with
                // the current culture, which throws on bad input, so read this only after
                // ValidateDataValues has passed.
                if (EditMinX.Text.Trim() != "")
                    return Double.Parse(EditMinX.Text);
                else
                    return 0.0;
            }
        }

        public double MinY
        {
            get
            {
                // Same rule as MinX: blank gives 0.0, anything else is parsed.
                if (EditMinY.Text.Trim() != "")
                    return Double.Parse(EditMinY.Text);
                else
                    return 0.0;
            }
        }

        public double MaxX
        {
            get
            {
                // Same rule as MinX: blank gives 0.0, anything else is parsed.
                if (EditMaxX.Text.Trim() != "")
                    return Double.Parse(EditMaxX.Text);
                else
                    return 0.0;
            }
        }

        public double MaxY
        {
            get
            {
                // Same rule as MinX: blank gives 0.0, anything else is parsed.
                if (EditMaxY.Text.Trim() != "")
                    return Double.Parse(EditMaxY.Text);
                else
                    return 0.0;
            }
        }

        public string CSName
        {
            get
            {
                // In SRID mode the text is returned only when it is exactly one of the known
                // names; anything else yields an empty string.
                if (_isSRIDAllowed)
                {
                    if (_lstCSName.Contains(csName.Text))
                        return csName.Text;
                    else
                        return "";
                }
                else
                {
                    // Outside SRID mode an unsupported coordinate system also yields empty; a
                    // supported one is returned as WKT, passed through when the text already looks
                    // like WKT and converted from a coordinate system name when it does not.
                    if (CoordSysHelper.CheckForSupportedWktBasedCoordsys(csName.Text, false))
                    {
                        if (CoordSysHelper.IsPossiblyWkt(csName.Text))
                            return csName.Text;
                        else
                            return CoordSysHelper.ConvertCSToWkt(csName.Text);
                    }
                    else
                        return "";
                }
            }
        }

        public double Resolution
        {
            // There is no blank fallback here; ValidateDataValues requires this field to parse,
            // and Double.Parse throws otherwise.
            get { return Double.Parse(EditResolution.Text); }
        }

        /// <summary>
        /// Proposes a name one higher than the largest numeric suffix found after the localized
        /// prefix. The prefix must match at the start, ignoring case, and a suffix that does not
        /// parse as an integer counts as 0. With a prefix of "DS" and names "ds3", "DS10", "DSx"
        /// and "Other" the indices are 3, 10, 0 and none, so the result is "DS11"; an empty list
        /// gives the prefix plus "1".
        /// </summary>
        public string DefaultDSName(System.Collections.ArrayList lstDataStore)
        {
            int nMaxIndex = 0;
            string strPrefix = LocalizedStrings.GetString("DSCreator.DefaultDSPrefix");
            string strPrefixLower = strPrefix.ToLower();

            foreach (string dataStore in lstDataStore)
            {
                int dsIndex = 0;
                int matchPos = dataStore.ToLower().IndexOf(strPrefixLower);
                if (matchPos == 0)
                {
                    try
                    {
                        // The suffix starts at the prefix's length; a name equal to the prefix
                        // leaves an empty suffix, which fails to parse and falls back to 0.
                        dsIndex = int.Parse(dataStore.Substring(strPrefix.Length));
                    }
                    catch (Exception)
                    {
                        dsIndex = 0;
                    }
                    if (dsIndex > nMaxIndex)
                    {
                        nMaxIndex = dsIndex;
                    }
                }
            }

            return strPrefix + (nMaxIndex + 1).ToString();
        }

        /// <summary>
        /// Oracle setup turns on SRID mode and stores the name lists before filling the controls,
        /// because CSName, validation and the picker read those lists later.
        /// </summary>
        public static RDBMSDataStoreCreator OracleInstance(string storeName, string passwd,
            string description, string tableSpace, System.Collections.ArrayList lstDataStore,
            System.Collections.ArrayList lstTableSpace, System.Collections.ArrayList lstSRID, System.Collections.ArrayList lstCSNames, System.Collections.ArrayList lstWktString, string csName,
            System.Collections.ArrayList lstExtents, double xyTolerance)
        {
            if (_creator == null)
            {
                _creator = new RDBMSDataStoreCreator();
            }
            _creator.Text = LocalizedStrings.GetString("DSCreator.CreateOracleDS");
            _creator._isSRIDAllowed = true;
            _creator._lstSRID = lstSRID;
            _creator._lstCSName = lstCSNames;
            _creator._lstWkt = lstWktString;
            _creator.InitializeOracleDataValues(storeName, passwd,
                description, tableSpace, lstDataStore, lstTableSpace,
                csName, lstExtents, xyTolerance);
            return _creator;
        }

        /// <summary>
        /// Switches SRID mode off and drops any lists an earlier Oracle use left on the shared
        /// form, so CSName and validation take the WKT path; fileName becomes the suggested store
        /// name.
        /// </summary>
        public static RDBMSDataStoreCreator MySQLInstance(string fileName, string description,
            System.Collections.ArrayList lstDataStore,
            string csName, System.Collections.ArrayList lstExtents, double xyTolerance)
        {
            if (_creator == null)
            {
                _creator = new RDBMSDataStoreCreator();
            }
            _creator.Text = LocalizedStrings.GetString("DSCreator.CreateMysqlDS");
            _creator._isSRIDAllowed = false;
            _creator._lstSRID = null;
            _creator._lstCSName = null;
            _creator._lstWkt = null;
            _creator.InitializeMySQLDataValues(fileName,
               description, lstDataStore,
                csName, lstExtents, xyTolerance);
            return _creator;
        }

        /// <summary>
        /// Same steps as MySQLInstance apart from the title and the name label.
        /// </summary>
        public static RDBMSDataStoreCreator SQLServerInstance(string storeName, string description,
           ArrayList lstDataStore,
            string csName, ArrayList lstExtents, double xyTolerance)
        {
            if (_creator == null)
            {
                _creator = new RDBMSDataStoreCreator();
            }
            _creator.Text = LocalizedStrings.GetString("DSCreator.CreateSqlServerDS");
            _creator._isSRIDAllowed = false;
            _creator._lstSRID = null;
            _creator._lstCSName = null;
            _creator._lstWkt = null;
            _creator.InitializeSQLServerDataValues(storeName, description,
               lstDataStore,
                csName, lstExtents, xyTolerance);
            return _creator;
        }

        /// <summary>
        /// Refills every control so nothing from an earlier use of the shared form remains. A blank
        /// or whitespace name is replaced by DefaultDSName; storeName and lstExtents must not be
        /// null.
        /// </summary>
        private void InitializeSQLServerDataValues(string storeName, string description,
          ArrayList lstDataStore, string csName,
            ArrayList lstExtents, double xyTolerance)
        {
            this.lblDataStoreName.Text = LocalizedStrings.GetString("DSCreator.DSSQLNameText");

            if (storeName.Trim().Length > 0)
                this.EditName.Text = storeName;
            else
                this.EditName.Text = this.DefaultDSName(lstDataStore);
            // This provider takes no password: both boxes are emptied and disabled, which also
            // makes ValidateDataValues skip the password check.
            this.EditPassword.Text = "";
            this.EditPassword.Enabled = false;
            this.EditConfirmPassword.Text = "";
            this.EditConfirmPassword.Enabled = false;
            this.EditDescription.Text = description;
            this.csName.Text = csName;

            // A non-empty extents list must hold at least four boxed doubles in the order minimum
            // X, minimum Y, maximum X, maximum Y, or the casts and indexing throw; an empty list
            // leaves all four fields blank, which the properties read as 0.0.
            if (lstExtents.Count > 0)
            {
                this.EditMinX.Text = "" + (double)lstExtents[0];
                this.EditMinY.Text = "" + (double)lstExtents[1];
                this.EditMaxX.Text = "" + (double)lstExtents[2];
                this.EditMaxY.Text = "" + (double)lstExtents[3];
            }
            else
            {
                this.EditMinX.Text = "";
                this.EditMinY.Text = "";
                this.EditMaxX.Text = "";
                this.EditMaxY.Text = "";
            }
            // Formatted with the current culture, matching the Double.Parse used to read it back.
            this.EditResolution.Text = "" + xyTolerance;
            // Emptied and disabled so TableSpace returns an empty string.
            cmbTableSpace.Items.Clear();
            cmbTableSpace.Enabled = false;
            this._lstDataStore = lstDataStore;
        }

        /// <summary>
        /// Same steps as InitializeSQLServerDataValues, differing only in the label text.
        /// </summary>
        private void InitializeMySQLDataValues(string storeName, string description,
         System.Collections.ArrayList lstDataStore, string csName,
           System.Collections.ArrayList lstExtents, double xyTolerance)
        {
            this.lblDataStoreName.Text = LocalizedStrings.GetString("DSCreator.DSMysqlNameText");

            if (storeName.Trim().Length > 0)
                this.EditName.Text = storeName;
            else
                this.EditName.Text = this.DefaultDSName(lstDataStore);
            this.EditPassword.Text = "";
            this.EditPassword.Enabled = false;
            this.EditConfirmPassword.Text = "";
            this.EditConfirmPassword.Enabled = false;
            this.EditDescription.Text = description;
            this.csName.Text = csName;

            if (lstExtents.Count > 0)
            {
                this.EditMinX.Text = "" + (double)lstExtents[0];
                this.EditMinY.Text = "" + (double)lstExtents[1];
                this.EditMaxX.Text = "" + (double)lstExtents[2];
                this.EditMaxY.Text = "" + (double)lstExtents[3];
            }
            else
            {
                this.EditMinX.Text = "";
                this.EditMinY.Text = "";
                this.EditMaxX.Text = "";
                this.EditMaxY.Text = "";
            }
            this.EditResolution.Text = "" + xyTolerance;
            cmbTableSpace.Items.Clear();
            cmbTableSpace.Enabled = false;
            this._lstDataStore = lstDataStore;
        }

        /// <summary>
        /// Same fills as the other providers, but the password boxes are enabled and both
        /// pre-filled with passwd, so an unchanged password passes the confirmation check; the
        /// table space list is filled as well.
        /// </summary>
        private void InitializeOracleDataValues(string storeName, string passwd,
            string description, string tableSpace, System.Collections.ArrayList lstDataStore,
            System.Collections.ArrayList lstTableSpace, String csName,
              System.Collections.ArrayList lstExtents, double xyTolerance)
        {
            this.lblDataStoreName.Text = LocalizedStrings.GetString("DSCreator.DSOracleNameText");

            if (storeName.Trim().Length > 0)
                this.EditName.Text = storeName;
            else
                this.EditName.Text = this.DefaultDSName(lstDataStore);

            this.EditPassword.Enabled = true;
            this.EditPassword.Text = passwd;
            this.EditConfirmPassword.Enabled = true;
            this.EditConfirmPassword.Text = passwd;
            this.EditDescription.Text = description;
            this.csName.Text = csName;

            if (lstExtents.Count > 0)
            {
                this.EditMinX.Text = "" + (double)lstExtents[0];
                this.EditMinY.Text = "" + (double)lstExtents[1];
                this.EditMaxX.Text = "" + (double)lstExtents[2];
                this.EditMaxY.Text = "" + (double)lstExtents[3];
            }
            else
            {
                this.EditMinX.Text = "";
                this.EditMinY.Text = "";
                this.EditMaxX.Text = "";
                this.EditMaxY.Text = "";
            }
            this.EditResolution.Text = "" + xyTolerance;
            cmbTableSpace.Enabled = true;
            cmbTableSpace.Items.Clear();

            int ItemIndex;
            // Each table space is added and selected when it equals tableSpace ignoring case. With
            // several matches the last stays selected; with none, no item is selected and
            // TableSpace returns empty. A null tableSpace throws once the list has an item.
            foreach (string itemText in lstTableSpace)
            {
                ItemIndex = cmbTableSpace.Items.Add(itemText);
                if (itemText.ToUpper().Equals(tableSpace.ToUpper()))
                {
                    cmbTableSpace.SelectedIndex = ItemIndex;
                }
            }
            this._lstDataStore = lstDataStore;
        }

        /// <summary>
        /// Private, so the form is built only through the factory methods, which also supply its
        /// data.
        /// </summary>
        private RDBMSDataStoreCreator()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: it shows a message,
        /// sometimes moves focus to the offending box, and returns false. The DataStore built here
        /// serves only to call its name and description validators.
        /// </summary>
        private bool ValidateDataValues()
        {
            DataStore ds = new DataStore(null, "temp", "temp", null, false, false);

            NameValidatingError nError = ds.ValidateName(this.EditName.Text);
            // An empty name is reported as a warning and forbidden characters as an error; both
            // return focus to the name box.
            if (nError == NameValidatingError.ErrEmpty)
            {
                GMErrorHandler.Instance().HandleWarning(this,
                              LocalizedStrings.GetString("DSCreator.EmptyDSName"));

                this.EditName.Focus();
                return false;
            }
            else if (nError == NameValidatingError.ErrSpecialCharacter)
            {
                GMErrorHandler.Instance().HandleError(this,
                              LocalizedStrings.GetString("DSCreator.InvalidDSName"));
                this.EditName.Focus();
                return false;
            }
            else
            {
                // The trimmed name is compared with each existing name exactly, case included, and
                // before the length check, so a name that is both taken and too long is reported
                // as taken.
                foreach (String dsName in _lstDataStore)
                {
                    if (this.EditName.Text.Trim().Equals(dsName))
                    {
                        GMErrorHandler.Instance().HandleWarning(this,
                                      LocalizedStrings.GetString("DSCreator.ConflictDSName"));
                        this.EditName.Focus();
                        return false;
                    }
                }

                if (nError == NameValidatingError.ErrTooLong)
                {
                    String errMessage = LocalizedStrings.GetString("DSCreator.NameTooLong");
                    // Fills the $(MAXVALUE) and $(CURRENTVALUE) placeholders of the localized text
                    // with the limit and the trimmed name length.
                    errMessage = errMessage.Replace("$(MAXVALUE)", "" + DataStore.MAX_NAME);
                    errMessage = errMessage.Replace("$(CURRENTVALUE)", "" + this.EditName.Text.Trim().Length);
                    GMErrorHandler.Instance().HandleWarning(this, errMessage);
                    this.EditName.Focus();
                    return false;
                }
            }

            // The description is checked only for length, using the same placeholder filling with
            // Item.MAX_DESC_LEN as the limit.
            DescValidatingError dError = ds.ValidateDesc(this.EditDescription.Text);
            if (dError == DescValidatingError.ErrTooLong)
            {
                String errMessage = LocalizedStrings.GetString("DSCreator.DescTooLong");
                errMessage = errMessage.Replace("$(MAXVALUE)", "" + Item.MAX_DESC_LEN);
                errMessage = errMessage.Replace("$(CURRENTVALUE)", "" + this.EditDescription.Text.Trim().Length);
                GMErrorHandler.Instance().HandleWarning(this,
                        errMessage);
                this.EditName.Focus();
                return false;
            }

            // Checked only while the boxes are enabled, which happens only for Oracle: the
            // password must be non-empty and equal its confirmation exactly.
            if (this.EditPassword.Enabled)
            {
                if (this.EditPassword.Text.Equals(""))
                {
                    GMErrorHandler.Instance().HandleWarning(this,
                                  LocalizedStrings.GetString("DSCreator.EmptyPassword"));

                    this.EditPassword.Focus();
                    return false;
                }
                else if (!this.EditPassword.Text.Equals(this.EditConfirmPassword.Text))
                {
                    GMErrorHandler.Instance().HandleWarning(this,
                                  LocalizedStrings.GetString("DSCreator.IncoordinatePassword"));

                    this.EditPassword.Focus();
                    return false;
                }
            }

            // These two checks mirror the conditions under which CSName returns a non-empty value:
            // a known name in SRID mode, a supported WKT-based coordinate system otherwise.
            if (_isSRIDAllowed)
            {
                if (!_lstCSName.Contains(csName.Text))
                {
                    GMErrorHandler.Instance().HandleWarning(this,
                        LocalizedStrings.GetString("DSCreator.IncorrectCoordinateSystem"));
                    return false;
                }
                else
                {
                    int index = _lstCSName.IndexOf(csName.Text);
                    string wktString = (string)_lstWkt[index];
                }
            }

            if (!_isSRIDAllowed)
            {
                if (!CoordSysHelper.CheckForSupportedWktBasedCoordsys(csName.Text, false))
                {
                    GMErrorHandler.Instance().HandleWarning(this,
                    LocalizedStrings.GetString("DSCreator.IncorrectCoordinateSystem"));
                    return false;
                }
            }

            // An extent box may be left blank, which the properties read as 0.0, but any text in
            // it must parse as a double.
            if ((this.EditMinX.Text.Trim() != "") && (!this.ValidateDouble(this.EditMinX.Text)))
            {
                GMErrorHandler.Instance().HandleWarning(this,
                              LocalizedStrings.GetString("DSCreator.IncorrectMinXFormat"));
                return false;
            }

            if ((this.EditMinY.Text.Trim() != "") && (!this.ValidateDouble(this.EditMinY.Text)))
            {
                GMErrorHandler.Instance().HandleWarning(this,
                              LocalizedStrings.GetString("DSCreator.IncorrectMinYFormat"));
                return false;
            }

            if ((this.EditMaxX.Text.Trim() != "") && (!this.ValidateDouble(this.EditMaxX.Text)))
            {
                GMErrorHandler.Instance().HandleWarning(this,
                              LocalizedStrings.GetString("DSCreator.IncorrectMaxXFormat"));
                return false;
            }

            if ((this.EditMaxY.Text.Trim() != "") && (!this.ValidateDouble(this.EditMaxY.Text)))
            {
                GMErrorHandler.Instance().HandleWarning(this,
                              LocalizedStrings.GetString("DSCreator.IncorrectMaxYFormat"));
                return false;
            }

            // Resolution has no blank exception, so the Resolution property can always parse once
            // this passes.
            if (!this.ValidateDouble(this.EditResolution.Text))
            {
                GMErrorHandler.Instance().HandleWarning(this,
                              LocalizedStrings.GetString("DSCreator.IncorrectResolutionFormat"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the same culture-dependent Double.Parse as the properties, so a value accepted here
        /// parses there too; any exception, including the one for null, counts as invalid.
        /// </summary>
        private bool ValidateDouble(string value)
        {
            try
            {
                double.Parse(value);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// OK button is clicked.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // An invalid form stays open with its values so the user can correct them.
            if (!this.ValidateDataValues())
                return;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel button is clicked.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btnCSPicker_Click(object sender, EventArgs e)
        {
            // Outside SRID mode the choice is handed to the event's subscriber; nothing happens if
            // none is attached, and a null result leaves all fields unchanged.
            if (this._isSRIDAllowed == false)
            {
                if (this.selectCoordSystemClickHandler != null)
                {
                    string strSelectedCS = selectCoordSystemClickHandler();
                    if (strSelectedCS != null)
                    {
                        this.csName.Text = strSelectedCS;
                        double x1, y1, x2, y2;
                        // Extents are overwritten only when limits are available and the X range
                        // is not zero wide; limits of 0, 0, 0, 0, for example, keep whatever
                        // extents were already entered.
                        if (CoordSysHelper.GetCoordsysLimits(strSelectedCS, out x1, out y1, out x2, out y2))
                        {
                            if (x1 != x2)
                            {
                                EditMinX.Text = x1.ToString();
                                EditMinY.Text = y1.ToString();
                                EditMaxX.Text = x2.ToString();
                                EditMaxY.Text = y2.ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                this.SelectOracleCS();
            }
        }

        /// <summary>
        /// Shows the known names in a picker and, on OK, copies the name at the picker's returned
        /// index; any other result leaves the text as it was.
        /// </summary>
        private void SelectOracleCS()
        {
            OracleCSPicker picker = new OracleCSPicker(this._lstCSName);
            DialogResult result = picker.ShowDialog();
            if (result == DialogResult.OK)
            {
                csName.Text = (string)_lstCSName[picker.CSIndex];
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit Dispose, not on the
            // finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RDBMSDataStoreCreator));
            this.label1 = new System.Windows.Forms.Label();
            this.lblDataStoreName = new System.Windows.Forms.Label();
            this.EditName = new System.Windows.Forms.TextBox();
            this.lblPasswd = new System.Windows.Forms.Label();
            this.lblConfirmPasswd = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.EditDescription = new System.Windows.Forms.TextBox();
            this.lblCS = new System.Windows.Forms.Label();
            this.EditMinX = new System.Windows.Forms.TextBox();
            this.EditMinY = new System.Windows.Forms.TextBox();
            this.EditMaxX = new System.Windows.Forms.TextBox();
            this.EditMaxY = new System.Windows.Forms.TextBox();
            this.lblX = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.EditResolution = new System.Windows.Forms.TextBox();
            this.lblResolution = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMinimum = new System.Windows.Forms.Label();
            this.lblMaximum = new System.Windows.Forms.Label();
            this.EditConfirmPassword = new System.Windows.Forms.MaskedTextBox();
            this.EditPassword = new System.Windows.Forms.MaskedTextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.csName = new System.Windows.Forms.TextBox();
            this.btnCSPicker = new System.Windows.Forms.Button();
            this.lblExtents = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbTableSpace = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblDataStoreName
            // 
            resources.ApplyResources(this.lblDataStoreName, "lblDataStoreName");
            this.lblDataStoreName.Name = "lblDataStoreName";
            // 
            // EditName
            // 
            resources.ApplyResources(this.EditName, "EditName");
            this.EditName.Name = "EditName";
            // 
            // lblPasswd
            // 
            resources.ApplyResources(this.lblPasswd, "lblPasswd");
            this.lblPasswd.Name = "lblPasswd";
            // 
            // lblConfirmPasswd
            // 
            resources.ApplyResources(this.lblConfirmPasswd, "lblConfirmPasswd");
            this.lblConfirmPasswd.Name = "lblConfirmPasswd";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // EditDescription
            // 
            resources.ApplyResources(this.EditDescription, "EditDescription");
            this.EditDescription.Name = "EditDescription";
            // 
            // lblCS
            // 
            resources.ApplyResources(this.lblCS, "lblCS");
            this.lblCS.Name = "lblCS";
            // 
            // EditMinX
            // 
            resources.ApplyResources(this.EditMinX, "EditMinX");
            this.EditMinX.Name = "EditMinX";
            // 
            // EditMinY
            // 
            resources.ApplyResources(this.EditMinY, "EditMinY");
            this.EditMinY.Name = "EditMinY";
            // 
            // EditMaxX
            // 
            resources.ApplyResources(this.EditMaxX, "EditMaxX");
            this.EditMaxX.Name = "EditMaxX";
            // 
            // EditMaxY
            // 
            resources.ApplyResources(this.EditMaxY, "EditMaxY");
            this.EditMaxY.Name = "EditMaxY";
            // 
            // lblX
            // 
            resources.ApplyResources(this.lblX, "lblX");
            this.lblX.Name = "lblX";
            // 
            // lblY
            // 
            resources.ApplyResources(this.lblY, "lblY");
            this.lblY.Name = "lblY";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.label1, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.label11, 1, 17);
            this.tableLayoutPanel4.Controls.Add(this.EditResolution, 1, 16);
            this.tableLayoutPanel4.Controls.Add(this.lblResolution, 1, 15);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel2, 1, 14);
            this.tableLayoutPanel4.Controls.Add(this.lblCS, 1, 11);
            this.tableLayoutPanel4.Controls.Add(this.EditDescription, 1, 9);
            this.tableLayoutPanel4.Controls.Add(this.lblDescription, 1, 8);
            this.tableLayoutPanel4.Controls.Add(this.EditConfirmPassword, 1, 7);
            this.tableLayoutPanel4.Controls.Add(this.lblConfirmPasswd, 1, 6);
            this.tableLayoutPanel4.Controls.Add(this.EditPassword, 1, 5);
            this.tableLayoutPanel4.Controls.Add(this.lblPasswd, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.EditName, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.lblDataStoreName, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel3, 1, 12);
            this.tableLayoutPanel4.Controls.Add(this.lblExtents, 1, 13);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel1, 1, 19);
            this.tableLayoutPanel4.Controls.Add(this.cmbTableSpace, 1, 18);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // EditResolution
            // 
            resources.ApplyResources(this.EditResolution, "EditResolution");
            this.EditResolution.Name = "EditResolution";
            // 
            // lblResolution
            // 
            resources.ApplyResources(this.lblResolution, "lblResolution");
            this.lblResolution.Name = "lblResolution";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.lblX, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblY, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.EditMaxY, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.EditMinX, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.EditMaxX, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.EditMinY, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblMinimum, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblMaximum, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // lblMinimum
            // 
            resources.ApplyResources(this.lblMinimum, "lblMinimum");
            this.lblMinimum.Name = "lblMinimum";
            // 
            // lblMaximum
            // 
            resources.ApplyResources(this.lblMaximum, "lblMaximum");
            this.lblMaximum.Name = "lblMaximum";
            // 
            // EditConfirmPassword
            // 
            resources.ApplyResources(this.EditConfirmPassword, "EditConfirmPassword");
            this.EditConfirmPassword.Name = "EditConfirmPassword";
            this.EditConfirmPassword.PasswordChar = '*';
            // 
            // EditPassword
            // 
            resources.ApplyResources(this.EditPassword, "EditPassword");
            this.EditPassword.Name = "EditPassword";
            this.EditPassword.PasswordChar = '*';
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.csName, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnCSPicker, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // csName
            // 
            resources.ApplyResources(this.csName, "csName");
            this.csName.Name = "csName";
            // 
            // btnCSPicker
            // 
            resources.ApplyResources(this.btnCSPicker, "btnCSPicker");
            this.btnCSPicker.Name = "btnCSPicker";
            this.btnCSPicker.UseVisualStyleBackColor = true;
            this.btnCSPicker.Click += new System.EventHandler(this.btnCSPicker_Click);
            // 
            // lblExtents
            // 
            resources.ApplyResources(this.lblExtents, "lblExtents");
            this.lblExtents.Name = "lblExtents";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnHelp, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cmbTableSpace
            // 
            resources.ApplyResources(this.cmbTableSpace, "cmbTableSpace");
            this.cmbTableSpace.FormattingEnabled = true;
            this.cmbTableSpace.Name = "cmbTableSpace";
            // 
            // RDBMSDataStoreCreator
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanel4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RDBMSDataStoreCreator";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
