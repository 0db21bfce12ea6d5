using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;

namespace Klei_Kodesh
{
    /// <summary>
    /// The start. Word loads the add-in and hands in its Application and task panes; the add-in shows WPFControl in a
    /// task pane of its own.
    /// </summary>
    public partial class ThisAddIn
    {
        public Word.Application Application;
        public CustomTaskPaneCollection CustomTaskPanes;

        public ThisAddIn(Word.Application application, CustomTaskPaneCollection customTaskPanes)
        {
            Application = application;
            CustomTaskPanes = customTaskPanes;
            Globals.ThisAddIn = this;
        }

        public void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // The WPF pane is hosted in a WinForms UserControl, which is what a task pane holds.
            UserControl taskPaneHost = new UserControl();
            taskPaneHost.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new WPFControl() });
            CustomTaskPane taskPane = CustomTaskPanes.Add(taskPaneHost, "כלי קודש");
            taskPane.Visible = true;
        }
    }

    public static class Globals
    {
        public static ThisAddIn ThisAddIn;
    }
}
