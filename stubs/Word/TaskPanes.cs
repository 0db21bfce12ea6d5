// Stand-in for VSTO's task panes (see README.md), which the host program hands to an add-in: showing a pane shows its
// control in a WinForms window of its own.
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPaneCollection
    {
        public CustomTaskPane Add(UserControl control, string title) => new CustomTaskPane(control, title);
    }

    public class CustomTaskPane
    {
        readonly Form window;

        internal CustomTaskPane(UserControl control, string title)
        {
            Control = control;
            control.Dock = DockStyle.Fill;
            window = new Form { Text = title, Width = 320, Height = 720 };
            window.Controls.Add(control);
        }

        public UserControl Control { get; }

        public bool Visible
        {
            get => window.Visible;
            set => window.Visible = value;
        }
    }
}
