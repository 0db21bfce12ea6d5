/*
 * Checks that word spacing, font stretch and paragraph spacing set through Spacing read back
 * through its getters, which take their range from the current selection where no range is passed.
 */
using Klei_Kodesh.Models;
using Microsoft.Office.Interop.Word;
using Xunit;
using static Klei_Kodesh.Tests.AddIn;

namespace Klei_Kodesh.Tests
{
    public class SpacingTests
    {
        [Fact]
        public void SpaceBetweenWords_IsSetOnTheSpacesOnly_AndReadBack()
        {
            Document doc = Start(Words(3), Words(3));
            doc.Paragraphs[1].Range.Select();

            Spacing.SetSpaceBetweenWords(doc.Paragraphs[1].Range, 2.5f);

            Assert.Equal(2.5f, Spacing.GetSpaceBetweenWords());
            // The paragraph's own Font.Spacing stays 0, so the 2.5 sits on the spaces alone; once
            // paragraph 2, never set, is selected the getter reads 0.
            Assert.Equal(0, doc.Paragraphs[1].Range.Font.Spacing);
            doc.Paragraphs[2].Range.Select();
            Assert.Equal(0, Spacing.GetSpaceBetweenWords());
        }

        [Fact]
        public void FontStretch_IsSetAndReadBack()
        {
            Document doc = Start(Words(3));

            Spacing.SetFontStretch(doc.Content, 1.5f);

            Assert.Equal(1.5f, Spacing.GetFontStretch(doc.Content));
        }

        [Fact]
        public void ParagraphSpacing_IsReadFromTheSelectionsFirstParagraph()
        {
            Document doc = Start(Words(3), Words(3));
            // Only paragraph 1 gets these values, so reading them with the whole document selected
            // shows the getters use the first paragraph.
            ParagraphFormat first = doc.Paragraphs[1].Range.ParagraphFormat;
            first.SpaceBefore = 3;
            first.SpaceAfter = 6;
            first.LineSpacing = 14;
            doc.Content.Select();

            Assert.Equal(3, Spacing.GetSpaceBefore());
            Assert.Equal(6, Spacing.GetSpaceAfter());
            Assert.Equal(14, Spacing.GetLineSpacing());
        }
    }
}
