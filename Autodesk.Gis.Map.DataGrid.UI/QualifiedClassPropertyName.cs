/*
 * Parses a text of the form "FS:Class.Property" into its three parts, and holds a plain text-box
 * grid column whose values take that form.
 */
using System;

namespace Autodesk.Gis.Map.DataGrid.UI
{
    /// <summary>
    /// A property of a class of a feature source, written "FS:Class.Property".
    /// </summary>
    class QualifiedClassPropertyName
    {
        private string m_FSName;
        private string m_ClassName;
        private string m_PropertyName;

        public QualifiedClassPropertyName(string qualifiedName)
        {
            if (qualifiedName != null)
            {
                int i = qualifiedName.IndexOf(':');
                // LastIndexOf lets the class name contain dots: "FS:A.B.C" gives class "A.B" and
                // property "C".
                int j = qualifiedName.LastIndexOf('.');
                // Each part must be non-empty or all three fields stay null; "FS:.P" and "FS:C."
                // both fail.
                if (i > 0 && j > i + 1 && j < qualifiedName.Length - 1)
                {
                    m_FSName = qualifiedName.Substring(0, i);
                    m_ClassName = qualifiedName.Substring(i + 1, j - i - 1);
                    m_PropertyName = qualifiedName.Substring(j + 1);
                }
            }
        }

        public bool IsComplete
        {
            get { return !string.IsNullOrEmpty(m_FSName) && !string.IsNullOrEmpty(m_ClassName) && !string.IsNullOrEmpty(m_PropertyName); }
        }

        public string FeatureSourceName { get { return m_FSName; } }
        public string ClassName { get { return m_ClassName; } }

        public override string ToString()
        {
            // On an incomplete name the null parts concatenate as empty text, giving ":.".
            return m_FSName + ":" + m_ClassName + "." + m_PropertyName;
        }
    }

    /// <summary>
    /// A grid column whose cells take a qualified property name.
    /// </summary>
    internal class ComboTreeColumn : System.Windows.Forms.DataGridViewColumn
    {
        public ComboTreeColumn()
            : base(new System.Windows.Forms.DataGridViewTextBoxCell())
        {
            SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        }
    }
}
