using System.Linq;
using Klei_Kodesh;
using Microsoft.Office.Interop.Word;
using Xunit;

// Globals.ThisAddIn is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Klei_Kodesh.Tests
{
    /// <summary>Starts the add-in as Word would, on a document of one paragraph per string.</summary>
    internal static class AddIn
    {
        internal static Document Start(params string[] paragraphs)
        {
            Application word = new Application();
            new ThisAddIn(word, null);
            word.ActiveDocument.Content.Text = string.Join("\r", paragraphs) + "\r";
            return word.ActiveDocument;
        }

        /// <summary>Four-letter words: fourteen to a line in one column, six in each of two.</summary>
        internal static string Words(int count) => string.Join(" ", Enumerable.Repeat("מילה", count));

        /// <summary>Adds two footnotes to the first paragraph, after its first word and at its end.</summary>
        internal static void AddFootnotes(Document doc)
        {
            Range first = doc.Content;
            first.SetRange(4, 4);
            doc.Footnotes.Add(first, "הערה ראשונה כאן");
            Range end = doc.Paragraphs[1].Range.Characters.Last;
            end.Collapse();
            doc.Footnotes.Add(end, "הערה שנייה כאן");
        }

        /// <summary>Selects the footnotes story from the first footnote to the last.</summary>
        internal static void SelectFootnotes(Document doc)
        {
            Range notes = doc.Footnotes[1].Range;
            notes.End = doc.Footnotes[doc.Footnotes.Count].Range.End;
            notes.Select();
        }

        /// <summary>A 'b' for each bold character of the range, else '.'.</summary>
        internal static string Bold(Range range) => new string(Enumerable.Range(range.Start, range.End - range.Start).Select(i =>
        {
            Range character = range.Duplicate;
            character.SetRange(i, i + 1);
            return character.Font.BoldBi == 1 ? 'b' : '.';
        }).ToArray());
    }
}
