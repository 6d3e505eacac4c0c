using System;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// Tells the user about messages and exceptions of the bulk copy dialog.
    /// </summary>
    public class ExceptionHandler
    {
        private static ExceptionHandler handler = new ExceptionHandler();

        private ExceptionHandler() { }

        public static ExceptionHandler Handler
        {
            get { return handler; }
        }

        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        public void LogMessage(string message)
        {
            MessageBox.Show(message, LocalizedStrings.GetString("BulkCopyForm.Title"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows an exception to the user. A null exception shows nothing.
        /// </summary>
        public void Push(Exception e)
        {
            if (e == null)
            {
                return;
            }
            MessageBox.Show(e.Message, LocalizedStrings.GetString("BulkCopyForm.Title"),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
