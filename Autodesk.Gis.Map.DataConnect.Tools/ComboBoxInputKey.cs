/*
 * A drop-down list that reports Return and Escape as input keys, so those keys reach its own key
 * events instead of being taken by the form's dialog-key handling. Every other key keeps the base
 * ComboBox decision.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
    public class ComboBoxInputKey : ComboBox
    {
        #region Private - Constructors

        public ComboBoxInputKey()
        {
        }

        #endregion

    #region Private - IDisposable support

    private void ReleaseResources()
        {
        }

        /// <summary>
        /// WinForms asks this before key events fire. Returning true for Return and Escape lets a
        /// KeyPress handler see them and end an edit.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            bool fIsInputKey;
            switch (keyData)
            {
                case Keys.Return:
                case Keys.Escape:
                    fIsInputKey = true;
                    break;
                default:
                    fIsInputKey = base.IsInputKey(keyData);
                    break;
            }
            return fIsInputKey;
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #endregion
    }
}
