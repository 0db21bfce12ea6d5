using Microsoft.Office.Interop.Word;

namespace Klei_Kodesh.Models
{

    /// <summary>
    /// Helpers built on Word's Find that act on the paragraphs the user selected.
    /// </summary>
    public static class CostumeWordInterop
    {
        /// <summary>
        /// Get the selection range to command on it.
        /// </summary>
        public static Range GetSelectionRange()
        {
            Range selectionRange = Globals.ThisAddIn.Application.Selection.Range;
            // expand selction range to paragraph select
            selectionRange.SetRange(Start: selectionRange.Paragraphs.First.Range.Start,
                                    End: selectionRange.Paragraphs.Last.Range.End);


            return selectionRange;
        }

        /// <summary>
        /// Adds a thin space and an em space after every footnote reference,
        /// and turns those followed by a normal whitespace into a single non-breaking space
        /// </summary>
        public static void AdjustSpaceAfterFootNoteRefrences(Range selectionRange)
        {
            // find any footnote reference mark and append a thin space and an em space after it
            ClearFindAndReplaceParameters();
            Find find = selectionRange.Find;
            find.Text = @"^f";
            // ^& puts the found mark back, so mark "1" becomes "1", U+2009, U+2003 rather than
            // being replaced.
            find.Replacement.Text = @"^&" + '\u2009'+'\u2003';
            find.Forward = true;
            find.Wrap = WdFindWrap.wdFindStop;
            find.Execute(Replace: WdReplace.wdReplaceAll);

            // find the added spaces when a normal whitespace follows them
            find.Text = "\u2009\u2003 ";
            // Must run after the first pass, whose Forward and Wrap it reuses: "1", thin, em,
            // space becomes "1" and one U+00A0.
            find.Replacement.Text = "\u00A0";
            find.Execute(Replace: WdReplace.wdReplaceAll);
        }

        /// <summary>
        /// Clears all find replace parameters
        /// </summary>
        public static void ClearFindAndReplaceParameters()
        {
            // Find options persist between searches, so they are reset here; this resets the
            // selection's Find, not the searched range's.
            Selection selection = Globals.ThisAddIn.Application.Selection;

            selection.Find.ClearFormatting();
            selection.Find.Replacement.ClearFormatting();

            // (Text:="")
            selection.Find.Text = "";
            // (Replacement.Text:="")
            selection.Find.Replacement.Text = "";
            // (Forward:=True)
            selection.Find.Forward = true;
            // (Wrap:=wdFindStop)
            selection.Find.Wrap = WdFindWrap.wdFindStop;
            //(Format: = False)
            selection.Find.Format = false;
            //(MatchCase: = False)
            selection.Find.MatchCase = false;
            //(MatchWholeWord: = False)
            selection.Find.MatchWholeWord = false;
            //(MatchWildcards: = False)
            selection.Find.MatchWildcards = false;
            //(MatchSoundsLike: = False)
            selection.Find.MatchSoundsLike = false;
            //(MatchAllWordForms: = False)
            selection.Find.MatchAllWordForms = false;
        }
    }
}
