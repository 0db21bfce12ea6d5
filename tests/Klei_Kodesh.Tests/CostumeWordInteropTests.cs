/*
 * Checks two helpers on a started document: that the selection range is widened to whole
 * paragraphs, and how the spaces after footnote reference marks are rewritten.
 */
using Klei_Kodesh.Models;
using Microsoft.Office.Interop.Word;
using Xunit;
using static Klei_Kodesh.Tests.AddIn;

namespace Klei_Kodesh.Tests
{
    public class CostumeWordInteropTests
    {
        [Fact]
        public void GetSelectionRange_WidensTheSelectionToWholeParagraphs()
        {
            Document doc = Start("אבג", "דהו זחט", "טיכ למנ", "סעפ");
            Range selection = doc.Content;
            // The selection runs from the third character of paragraph 2 to the third of paragraph
            // 3, so it cuts into both paragraphs and the widening must reach back and forward to
            // their ends, marks included.
            selection.SetRange(doc.Paragraphs[2].Range.Start + 2, doc.Paragraphs[3].Range.Start + 2);
            selection.Select();

            Range widened = CostumeWordInterop.GetSelectionRange();

            Assert.Equal("דהו זחט\rטיכ למנ\r", widened.Text);
        }

        [Fact]
        public void AdjustSpaceAfterFootNoteRefrences_AddsThinAndEmSpace_OrOneNoBreakSpaceWhereASpaceFollowed()
        {
            Document doc = Start(Words(3));
            AddFootnotes(doc);

            CostumeWordInterop.AdjustSpaceAfterFootNoteRefrences(doc.Content);

            Assert.Equal("מילה\u0002\u00a0מילה מילה\u0002\u2009\u2003\r", doc.Content.Text);
        }
    }
}
