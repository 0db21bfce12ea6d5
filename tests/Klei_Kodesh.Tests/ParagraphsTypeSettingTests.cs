/*
 * Drives the paragraph type-setting commands on documents built by AddIn.Start and checks the
 * text, alignment and bold that result. Each test selects a range before calling a command, and
 * most pass CostumeWordInterop.GetSelectionRange() as the range. Bold is read one character at a
 * time through AddIn.Bold, so a string of dots means no bold character remains.
 */
using System.Collections.Generic;
using Klei_Kodesh.Models;
using Microsoft.Office.Interop.Word;
using Xunit;
using static Klei_Kodesh.Tests.AddIn;

namespace Klei_Kodesh.Tests
{
    public class ParagraphsTypeSettingTests
    {
        /// <summary>
        /// A list of the one style name Normal; in the centring test it keeps paragraph 4, given
        /// another style, out.
        /// </summary>
        static readonly List<string> normalOnly = new List<string> { "Normal" };

        [Fact]
        public void RemoveFirstWordStyle_TakesTheStyleOffEachFirstWord_AndKeepsTheText()
        {
            Document doc = Start("ראשון " + Words(3), "שני " + Words(3));
            Style firstWord = doc.Styles.Add("מילה ראשונה", WdStyleType.wdStyleTypeCharacter);
            firstWord.Font.BoldBi = 1;
            foreach (Paragraph paragraph in doc.Paragraphs)
            {
                // Collapse brings the range to the paragraph's start and MoveEndUntil stretches it
                // up to, not over, the first space, so only the first word gets the style.
                Range word = paragraph.Range;
                word.Collapse();
                word.MoveEndUntil(" ");
                word.set_Style(firstWord);
            }
            // The text is kept so the test can prove that taking the style off changes no
            // character.
            string text = doc.Content.Text;
            doc.Content.Select();

            Paragraphs_TypeSetting.RemoveFirstWordStyle(CostumeWordInterop.GetSelectionRange());

            Assert.Equal(text, doc.Content.Text);
            Assert.Equal(new string('.', text.Length), Bold(doc.Content));
        }

        [Fact]
        public void RemoveFirstWordStyle_InFootnotes_TakesTheStyleOffTheWordAfterEachMark()
        {
            Document doc = Start(Words(3));
            AddFootnotes(doc);
            Style firstWord = doc.Styles.Add("מילה ראשונה", WdStyleType.wdStyleTypeCharacter);
            firstWord.Font.BoldBi = 1;
            for (int i = 1; i <= 2; i++)
            {
                Range word = doc.Footnotes[i].Range;
                // Each footnote range begins with one character before its text, so start + 1 to
                // start + 5 covers the four letters of the note's first word.
                word.SetRange(word.Start + 1, word.Start + 5);
                word.set_Style(firstWord);
            }
            SelectFootnotes(doc);

            Paragraphs_TypeSetting.RemoveFirstWordStyle(CostumeWordInterop.GetSelectionRange());

            // The lengths 16 and 15 are that leading character plus the 15 and 14 characters of
            // each note's text; the leading character ends as a no-break space.
            Assert.Equal("\u00a0הערה ראשונה כאן", doc.Footnotes[1].Range.Text);
            Assert.Equal("\u00a0הערה שנייה כאן", doc.Footnotes[2].Range.Text);
            Assert.Equal(new string('.', 16), Bold(doc.Footnotes[1].Range));
            Assert.Equal(new string('.', 15), Bold(doc.Footnotes[2].Range));
        }

        [Fact]
        public void RemoveWindowUnderFirstWord_RemovesEveryGapInTheSelection_AndKeepsOneOutside()
        {
            // Each gap is a line break followed by a hair space; paragraph 1 holds two and
            // paragraph 2 one, and only paragraph 1 is selected.
            Document doc = Start("אבג\v\u200aדהו\v\u200aזחט", "טיכ\v\u200aלמנ");
            doc.Paragraphs[1].Range.Select();

            Paragraphs_TypeSetting.RemoveWindowUnderFirstWord(CostumeWordInterop.GetSelectionRange());

            Assert.Equal("אבגדהוזחט\rטיכ\v\u200aלמנ\r", doc.Content.Text);
        }

        [Fact]
        public void CenterLastLine_DistributesAndTabsOnlyTheParagraphsTheFilterKeeps()
        {
            // One line (skipped by the count), two lines, centred (skipped by alignment), another style (skipped by style).
            Document doc = Start(Words(10), Words(20), Words(20), Words(20));
            doc.Content.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
            doc.Paragraphs[3].Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
            doc.Paragraphs[4].Range.set_Style(doc.Styles.Add("ציטוט", WdStyleType.wdStyleTypeParagraph));
            doc.Content.Select();

            // Only paragraph 2 passes all three filters, so it alone gets a tab before its mark
            // and distributed alignment; the default tab stop is also expected to be 0.
            Paragraphs_TypeSetting.CenterLastLine(null, 1, new List<WdParagraphAlignment> { WdParagraphAlignment.wdAlignParagraphCenter }, normalOnly);

            Assert.Equal(Words(10) + "\r" + Words(20) + "\t\r" + Words(20) + "\r" + Words(20) + "\r", doc.Content.Text);
            Assert.Equal(WdParagraphAlignment.wdAlignParagraphJustify, doc.Paragraphs[1].Range.ParagraphFormat.Alignment);
            Assert.Equal(WdParagraphAlignment.wdAlignParagraphDistribute, doc.Paragraphs[2].Range.ParagraphFormat.Alignment);
            Assert.Equal(WdParagraphAlignment.wdAlignParagraphCenter, doc.Paragraphs[3].Range.ParagraphFormat.Alignment);
            Assert.Equal(WdParagraphAlignment.wdAlignParagraphJustify, doc.Paragraphs[4].Range.ParagraphFormat.Alignment);
            Assert.Equal(0, doc.DefaultTabStop);
        }

        [Fact]
        public void RemoveCenterLastLine_RemovesBothCentringsTabs_AndJustifies()
        {
            // Paragraph 2 carries the other centring, a line break then a tab before its last
            // word, which the removal must also take out.
            Document doc = Start(Words(20), "אבג דהו\v\tזחט");
            doc.Content.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
            doc.Paragraphs[1].Range.Select();
            // A new centring first removes the old one, so centring twice leaves one tab.
            Paragraphs_TypeSetting.CenterLastLine(null, 1, new List<WdParagraphAlignment>(), normalOnly);
            Paragraphs_TypeSetting.CenterLastLine(null, 1, new List<WdParagraphAlignment>(), normalOnly);
            Assert.Equal(Words(20) + "\t\r", doc.Paragraphs[1].Range.Text);
            doc.Content.Select();

            // Removal takes out both forms and turns paragraph 1 from distributed back to
            // justified.
            Paragraphs_TypeSetting.RemoveCenterLastLine(CostumeWordInterop.GetSelectionRange());

            Assert.Equal(Words(20) + "\rאבג דהוזחט\r", doc.Content.Text);
            Assert.Equal(WdParagraphAlignment.wdAlignParagraphJustify, doc.Paragraphs[1].Range.ParagraphFormat.Alignment);
        }

        [Theory]
        [InlineData(true, ".bbbb")]
        [InlineData(false, ".....")]
        public void FirstWordWithoutStyle_FootNotes_FormatsTheWordAfterEachMark_OnlyWhenTheFontDialogIsConfirmed(bool confirm, string firstWordBold)
        {
            Document doc = Start(Words(3));
            AddFootnotes(doc);
            // The shared font dialog is set to bold and to be confirmed or cancelled, as the test
            // case says.
            Dialog fontDialog = Globals.ThisAddIn.Application.Dialogs[WdWordDialog.wdDialogFormatFont];
            fontDialog.Font.BoldBi = 1;
            fontDialog.Confirm = confirm;
            SelectFootnotes(doc);

            Paragraphs_TypeSetting.FirstWordWithoutStyle_FootNotes(CostumeWordInterop.GetSelectionRange(), 0, new List<WdParagraphAlignment>(), normalOnly);

            // When confirmed, the space before each note's first word becomes a no-break space and
            // its four letters turn bold; when cancelled both notes stay as they were.
            Assert.Equal((confirm ? "\u00a0" : " ") + "הערה ראשונה כאן", doc.Footnotes[1].Range.Text);
            Assert.Equal(firstWordBold.PadRight(16, '.'), Bold(doc.Footnotes[1].Range));
            Assert.Equal(firstWordBold.PadRight(15, '.'), Bold(doc.Footnotes[2].Range));
        }
    }
}
