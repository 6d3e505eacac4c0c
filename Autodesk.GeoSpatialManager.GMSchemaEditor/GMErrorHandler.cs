/*
 * Shows error, warning and yes/no message boxes through one lazily created shared instance. All
 * boxes use the same localized title, and each Handle method forwards to the matching message
 * method.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// Summary description for GMErrorHandler.
	/// </summary>
	internal class GMErrorHandler
    {
        /// <summary>
        /// Read once in the static initializer, so the title is fixed for the life of the process.
        /// </summary>
        static private string _title = LocalizedStrings.GetString("ErrorHandler.ErrorTitle");
      
        static private GMErrorHandler gmErrorHandler = null;
        //suspress the default constructor
        private GMErrorHandler() { }

        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        static public GMErrorHandler Instance()
        {
            if (gmErrorHandler == null)
            {
                gmErrorHandler = new GMErrorHandler();
            }

            return gmErrorHandler;
        }

        public void HandleException(object sender, Exception e)
        {
            // The box text is the exception message, a newline, then its stack trace.
            HandleErrorMessage(sender,e.Message + "\n" + e.StackTrace);
        }

        public void HandleError(object sender, string message)
        {
            HandleErrorMessage(sender, message);
        }

        public void HandleWarning(object sender, string message)
        {
            HanldeWarningMessage(sender, message);
        }

        public DialogResult HanldeYesNo(object sender, string message)
        {
            return HanldeYesNoMessage(sender, message);
        }

        //assumption I won't need more than one error message box at a time
        public void HandleErrorMessage(object sender, string message)
        {
            MessageBox.Show(message, _title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void HanldeWarningMessage(object sender, string message)
        {
            MessageBox.Show(message, _title, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
        }

        public DialogResult HanldeYesNoMessage(object sender, string message)
        {
            return MessageBox.Show(message, _title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public void ConsoleWriteLine(string message) {
        }
	}
}
