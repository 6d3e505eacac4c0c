/*
 * Holds a two-part name: a feature source name and an extension name, joined by a separator
 * character that starts as a period. The parts come either from splitting one string at its first
 * period, or from two separate values given as managed strings or as pointers to null-terminated
 * characters. Equals and IsComplete check both parts, and ToString joins them with the current
 * separator.
 */
using System;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    class QualifiedExtensionName : IDisposable
    {
        private string m_FSName;
        private string m_ExtName;
        private char m_Separator;

        private QualifiedExtensionName()
        { 
        //disable default cinstructor
            m_FSName = null;
            m_ExtName = null;
            m_Separator = '.';
        }

        public QualifiedExtensionName(string QualifiedNameString)
        {
            m_Separator = '.';
            if (QualifiedNameString != null )
            {
                // Splits at the first period only, so "src.ext.v" gives "src" and "ext.v". An
                // index of 0 (a leading period) or -1 (no period) leaves both parts null, which
                // IsComplete then reports as false.
                int i = QualifiedNameString.IndexOf(m_Separator);
                if (i > 0)
                {
                    m_FSName = QualifiedNameString.Substring(0, i);
                    m_ExtName = QualifiedNameString.Substring(i+1);

                }
            }
        }

        public unsafe QualifiedExtensionName(char* FSName, char* ExtName)
        {
            m_FSName = new string(FSName);
            m_ExtName = new string(ExtName);
            m_Separator = '.';
        }

        public QualifiedExtensionName(String FSName, String ExtName)
        {
            m_FSName = FSName;
            m_ExtName = ExtName;
            m_Separator = '.';
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object Obj)
        {
            // Requires the exact runtime type, so a subclass instance never compares equal. If
            // this instance has a null part, the result is false even when the other instance's
            // part is also null.
            if (Obj != null && Obj.GetType().Equals(typeof(QualifiedExtensionName)))
            {
                String fs, ext;
                if (m_FSName != null)
                {
                    fs = ((QualifiedExtensionName)Obj).m_FSName;
                    if (m_FSName.Equals(fs))
                    {
                        if (m_ExtName != null)
                        {
                            ext = ((QualifiedExtensionName)Obj).m_ExtName;
                            if (m_ExtName.Equals(ext))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public bool IsComplete
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Both parts must be non-null and non-empty, so "src." yields an empty extension
                // name and fails here.
                if (m_FSName != null && m_ExtName != null && string.Compare(m_FSName, "") != 0 && string.Compare(m_ExtName, "") != 0)
                {
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Changing the separator affects only ToString; the string constructor always splits at a
        /// period.
        /// </summary>
        public char Separator
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            get { return m_Separator; }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            set { m_Separator = value; }
        }

        public String ExtensionName
        {
            get
            {
                return m_ExtName;
            }
            set
            {
                m_ExtName = value;
            }
        }

        public String FeatureSourceName
        {
            get
            {
                return m_FSName;
            }
        }


        public override String ToString()
        {
            // With separator '.', parts "src" and "ext" give "src.ext". A null part adds nothing,
            // so a null source and "ext" give ".ext".
            return m_FSName + m_Separator + m_ExtName;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDispose)
        {
        }
        public void Dispose()
        {
            // The virtual overload is called first so that a subclass can add its own cleanup;
            // finalization is then suppressed.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
