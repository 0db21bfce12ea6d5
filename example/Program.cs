// Example host: does Word's part and no more. It makes the Word stand-in's Application, fills its document from a
// UTF-8 text file (a line per paragraph), hands it to the add-in and shows the task pane until its window is closed.
// The pane is WPF, so this runs where WPF runs (Windows).
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Klei_Kodesh;
using Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Word.Application word = new Word.Application();
        word.ActiveDocument.Content.Text = string.Join("\r", File.ReadAllLines(args[0], Encoding.UTF8)) + "\r";
        ThisAddIn addIn = new ThisAddIn(word, new CustomTaskPaneCollection());
        addIn.ThisAddIn_Startup(addIn, EventArgs.Empty);
        Application.Run(Application.OpenForms[0]);
    }
}
