using Microsoft.Office.Interop.Word;
using Xunit;
using static Klei_Kodesh.Tests.AddIn;

namespace Klei_Kodesh.Tests
{
    public class AlignColumnsTests
    {
        /// <summary>
        /// Twelve paragraphs of five lines with 10 pt after: on page 1 the right column ends with the first line of the
        /// tenth paragraph at 642 pt, and the left one with the twelfth at 188 pt.
        /// </summary>
        static Document StartTwelveParagraphs(int columns)
        {
            Document doc = Start(Words(30), Words(30), Words(30), Words(30), Words(30), Words(30),
                                 Words(30), Words(30), Words(30), Words(30), Words(30), Words(30));
            doc.PageSetup.TextColumns.SetCount(columns);
            doc.Content.ParagraphFormat.SpaceAfter = 10;
            return doc;
        }

        static float Bottom(Range range) => (float)range.get_Information(WdInformation.wdVerticalPositionRelativeToPage) + 12;

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TwoColumnsOfAPage_EndLevel(bool wholeDocument)
        {
            Document doc = StartTwelveParagraphs(2);
            doc.Paragraphs[11].Range.Select();

            if (wholeDocument) AlignColumns.AlignColumns_WholeDoc();
            else AlignColumns.AlignColumns_Selection();

            Assert.Equal(642, Bottom(doc.Paragraphs[10].Range));
            Assert.Equal(642, Bottom(doc.Paragraphs[12].Range.Characters.Last));
        }

        [Fact]
        public void OneColumn_IsLeftUnchanged()
        {
            Document doc = StartTwelveParagraphs(1);

            AlignColumns.AlignColumns_WholeDoc();

            foreach (Paragraph paragraph in doc.Paragraphs) Assert.Equal(10, paragraph.Range.ParagraphFormat.SpaceAfter);
        }
    }
}
