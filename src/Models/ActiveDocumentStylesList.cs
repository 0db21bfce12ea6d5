using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace Klei_Kodesh.Models
{
    /// <summary>
    /// The style filter's drop-down: a check box for each paragraph style that the active document's paragraphs use.
    /// </summary>
    public class ActiveDocumentStylesList : ObservableCollection<CheckBox>
    {
        /// <summary>
        /// A style already listed keeps its check, a new one starts checked, and one no longer used drops out.
        /// </summary>
        public void UpdateActiveStyleList()
        {
            List<string> styleNames = new List<string>();
            foreach (Paragraph paragraph in Globals.ThisAddIn.Application.ActiveDocument.Paragraphs)
            {
                string styleName = paragraph.Range.get_Style().NameLocal;
                if (!styleNames.Contains(styleName)) styleNames.Add(styleName);
            }
            foreach (CheckBox styleCheckBox in this.Where(checkBox => !styleNames.Contains((string)checkBox.Content)).ToList())
            {
                Remove(styleCheckBox);
            }
            foreach (string styleName in styleNames.Where(name => !this.Any(checkBox => (string)checkBox.Content == name)))
            {
                Add(new CheckBox { Content = styleName, IsChecked = true });
            }
        }

        /// <summary>
        /// Before the filter is first opened the list is filled, so every style in use counts.
        /// </summary>
        public List<string> GetCheckedStyleNames()
        {
            if (Count == 0) UpdateActiveStyleList();
            return this.Where(checkBox => checkBox.IsChecked == true).Select(checkBox => (string)checkBox.Content).ToList();
        }
    }
}
