/*
 * Applies and removes three typesetting effects on the paragraphs of a Word range, and a null
 * range is replaced by CostumeWordInterop.GetSelectionRange(). The effects are a distinct look for
 * each paragraph's first word, a widened hair space after a line break inserted under the first
 * word, and a tab-centered last line. Each apply method filters paragraphs the same way: more
 * lines than paragraphsToSkip, an alignment not in alignmentsToSkip, and a style name listed in
 * stylesNotToSkip. When the selection is in a footnote or endnote, work goes to footnote variants,
 * which call AdjustSpaceAfterFootNoteRefrences first and step past a leading footnote reference
 * mark. The window and last-line apply methods run their remove counterparts first, so a second
 * run replaces the inserted characters instead of stacking them.
 */
using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Linq;
using Klei_Kodesh.Models;
using MessageBox = System.Windows.MessageBox;
using WordInterop = Microsoft.Office.Interop.Word;
using System;

namespace Klei_Kodesh
{
    /// <summary>
    /// Holds no state besides firstWordStyle; every method takes its target range as a parameter
    /// and works directly on the active document.
    /// </summary>
    public static class Paragraphs_TypeSetting
    {
        /// <summary>
        /// Set by CreateFirstWordStyle at the start of each FirstWordWithStyle call and read by it
        /// and its footnote variant, so those reads depend on that call having run first.
        /// </summary>
        private static Style firstWordStyle;

        /// <summary>
        /// True takes the Font dialog route, where the user's chosen settings go onto each first
        /// word as direct formatting; false applies the shared character style instead.
        /// </summary>
        public static void FirstWord(Range selectionRange, int paragraphsToSkip, List<WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip, bool withoutAppliedStyle)
        {
            if (withoutAppliedStyle)
            {
                FirstWordWithoutStyle(selectionRange, paragraphsToSkip, alignmentsToSkip, stylesNotToSkip);
            }
            else
            {
                FirstWordWithStyle(selectionRange, paragraphsToSkip, alignmentsToSkip, stylesNotToSkip);
            }
        }

        public static void FirstWordWithStyle(Range selectionRange, int paragraphsToSkip
            , List<WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip)
        {
            // Looked up or created on every call, so the style always belongs to whichever
            // document is active now.
            CreateFirstWordStyle();
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
           
            // The pane is tested on the live Selection, not on selectionRange, so a range passed
            // in is routed by where the cursor is.
            if (Globals.ThisAddIn.Application.Selection
                .get_Information(WdInformation.wdInFootnoteEndnotePane)) //Footnotes or endnotes
            {
                FirstWordWithStyle_FootNotes(selectionRange, paragraphsToSkip, alignmentsToSkip, stylesNotToSkip);
            }
            else
            {
                foreach (Paragraph paragraph in selectionRange.Paragraphs)
                {
                    Range currentParagraphRange = paragraph.Range;
                    WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                    var paragraphStyle = currentParagraphRange.get_Style();
                    // With paragraphsToSkip = 1, one-line paragraphs are left alone, while a
                    // three-line paragraph passes if its alignment is not listed and its style
                    // name is in stylesNotToSkip; an empty stylesNotToSkip therefore matches no
                    // paragraph.
                    if (paragraph.Range.ComputeStatistics(WdStatistic.wdStatisticLines) > paragraphsToSkip
                        && !alignmentsToSkip.Contains(alignment)
                        && stylesNotToSkip.Contains(paragraphStyle.NameLocal))
                    {
                        string errorString = "";
                        // A failure on one paragraph is shown in a message box and the loop
                        // continues with the next paragraph.
                        try
                        {
                            // Collapse with no argument moves to the paragraph start, and
                            // MoveEndUntil then extends the end up to, not including, the first
                            // space or paragraph mark, so the range covers only the first word; a
                            // one-word paragraph stops at its mark.
                            currentParagraphRange.Collapse();
                            currentParagraphRange.MoveEndUntil(" \r");
                            currentParagraphRange.set_Style(firstWordStyle);
                        }
                        catch (Exception ex) { if (errorString != ex.Message) { errorString = ex.Message; MessageBox.Show(errorString); } }
                    }
                }
            }
        }

        public static void FirstWordWithoutStyle(Range selectionRange, int paragraphsToSkip, List<WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip)
        {
            // Switched back on at the end of this method for both branches, since the last two
            // statements sit after the if/else.
            Globals.ThisAddIn.Application.ScreenUpdating = false;
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
            if (Globals.ThisAddIn.Application.Selection.get_Information(WdInformation.wdInFootnoteEndnotePane))
            {
                FirstWordWithoutStyle_FootNotes(selectionRange, paragraphsToSkip, alignmentsToSkip, stylesNotToSkip);
            }
            else
            {
                Dialog fontDialog = Globals.ThisAddIn.Application.Dialogs[WdWordDialog.wdDialogFormatFont];  // instance created
                // Display shows the Font dialog without applying it and returns -1 when the user
                // confirms with OK; any other result skips every paragraph.
                if (fontDialog.Display() == -1)
                {
                    foreach (Paragraph paragraph in selectionRange.Paragraphs)
                    {
                        Range currentParagraphRange = paragraph.Range;
                        WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                        var paragraphStyle = currentParagraphRange.get_Style();
                        if (paragraph.Range.ComputeStatistics(WdStatistic.wdStatisticLines) > paragraphsToSkip
                            && !alignmentsToSkip.Contains(alignment)
                            && stylesNotToSkip.Contains(paragraphStyle.NameLocal))
                        {
                            string errorString = "";
                            try
                            {
                                currentParagraphRange.Collapse();
                                currentParagraphRange.MoveEndUntil(" \r");
                                // Execute applies the dialog's settings to the current selection,
                                // so each first word must be selected just before it.
                                currentParagraphRange.Select();
                                fontDialog.Execute();
                            }
                            catch (Exception ex) { if (errorString != ex.Message) { errorString = ex.Message; MessageBox.Show(errorString); } }
                        }
                    }
                }
            }
            // Restores the user's selection, which the loop left on the last first word it
            // formatted.
            selectionRange.Select();
            Globals.ThisAddIn.Application.ScreenUpdating = true;
        }

        private static void FirstWordWithStyle_FootNotes(Range selectionRange, int paragraphsToSkip
            , List<WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip)
        {
            // Passed a Duplicate so the helper cannot move or resize selectionRange, whose
            // paragraphs are walked next.
            CostumeWordInterop.AdjustSpaceAfterFootNoteRefrences(selectionRange.Duplicate);
            foreach (Paragraph paragraph in selectionRange.Paragraphs)
            {
                Range currentParagraphRange = paragraph.Range;
                WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                var paragraphStyle = currentParagraphRange.get_Style();
                if (currentParagraphRange.ComputeStatistics(WdStatistic.wdStatisticLines) > paragraphsToSkip
                    && !alignmentsToSkip.Contains(alignment)
                    && stylesNotToSkip.Contains(paragraphStyle.NameLocal))
                {
                    try
                    {
                        currentParagraphRange.Collapse(); currentParagraphRange.MoveEndUntil(" \r");
                        char chr = currentParagraphRange.Text.ToCharArray()[0]; //2=Footnote reference
                        // For a paragraph opening with a reference mark, the start moves up to the
                        // first no-break space and one character past it, so the style lands on
                        // the text after that space. An empty first-word range makes the indexing
                        // above throw, and the empty catch skips that paragraph.
                        switch ((int)chr)
                        {
                            case 2:
                                currentParagraphRange.MoveStartUntil("\u00a0");
                                currentParagraphRange.MoveStart();
                                break;
                        }
                        currentParagraphRange.set_Style(firstWordStyle);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Unlike the other public entry points it does not switch screen updating itself;
        /// FirstWordWithoutStyle wraps it.
        /// </summary>
        public static void FirstWordWithoutStyle_FootNotes(Range selectionRange, int paragraphsToSkip
            , List<WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip)
        {
            Dialog fontDialog = Globals.ThisAddIn.Application.Dialogs[WdWordDialog.wdDialogFormatFont];  // instance created
            // The dialog is answered before AdjustSpaceAfterFootNoteRefrences runs, so cancelling
            // leaves the footnotes untouched.
            if (fontDialog.Display() == -1)
            {
                CostumeWordInterop.AdjustSpaceAfterFootNoteRefrences(selectionRange.Duplicate);
                foreach (Paragraph paragraph in selectionRange.Paragraphs)
                {
                    Range currentParagraphRange = paragraph.Range;
                    WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                    var paragraphStyle = currentParagraphRange.get_Style();
                    if (currentParagraphRange.ComputeStatistics(WdStatistic.wdStatisticLines) > paragraphsToSkip
                        && !alignmentsToSkip.Contains(alignment)
                        && stylesNotToSkip.Contains(paragraphStyle.NameLocal))
                    {
                        try
                        {
                            currentParagraphRange.Collapse(); currentParagraphRange.MoveEndUntil(" \r");
                            char chr = currentParagraphRange.Text.ToCharArray()[0]; //2=Footnote reference
                            switch ((int)chr)
                            {
                                case 2:
                                    currentParagraphRange.MoveStartUntil("\u00a0");
                                    currentParagraphRange.MoveStart();
                                    break;
                            }
                            // Selected because Execute works on the current selection, not on the
                            // range.
                            currentParagraphRange.Select();
                            fontDialog.Execute();
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the first-word formatting by rewriting each first word's characters in place
        /// rather than by resetting a style.
        /// </summary>
        public static void RemoveFirstWordStyle(Range selectionRange)
        {
            Globals.ThisAddIn.Application.ScreenUpdating = false;
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
            if (Globals.ThisAddIn.Application.Selection
                .get_Information(WdInformation.wdInFootnoteEndnotePane)) //Footnotes or endnotes
            {
                RemoveFirstWordStyleInFootNotes(selectionRange);
            } //checking if the object is in the footnote pane
            else
            {
                foreach (Paragraph paragraph in selectionRange.Paragraphs)
                {
                    Range currentParagraphRange = paragraph.Range;
                    WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                    // Requiring a space means MoveEndUntil(" ") below stops inside this paragraph
                    // instead of running on into a later one.
                    if (currentParagraphRange.Text.Contains(" "))
                    {
                        try //The 'Collapse' command will throw an exception in case there was no "first word" in the paragraph
                        {
                            currentParagraphRange.Collapse(); currentParagraphRange.MoveEndUntil(" ");
                            // MoveEnd adds the space itself, so for a paragraph starting "abc def"
                            // the range becomes "abc " and the word is rewritten with its trailing
                            // space.
                            currentParagraphRange.MoveEnd();
                            string text = currentParagraphRange.Text; // don't use text = Range.Text -its buggey
                            // The string is saved before clearing because the range is empty after
                            // the first assignment; the second assignment writes the same
                            // characters back, so the text content ends unchanged.
                            currentParagraphRange.Text = ""; currentParagraphRange.Text = text;
                        }
                        catch { }
                    }
                }
            }
            // Screen updating comes back before the reselect, so the restored selection is drawn.
            Globals.ThisAddIn.Application.ScreenUpdating = true;
            selectionRange.Select();
        }

        public static void RemoveFirstWordStyleInFootNotes(Range selectionRange)
        {
            // Unlike the apply variants, the helper receives selectionRange itself rather than a
            // Duplicate.
            CostumeWordInterop.AdjustSpaceAfterFootNoteRefrences(selectionRange);
            foreach (Paragraph paragraph in selectionRange.Paragraphs)
                {
                    Range currentParagraphRange = paragraph.Range;
                    WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                    if (currentParagraphRange.Text.Contains(" "))
                    {
                        try //The 'Collapse' command will throw an exception in case there was no "first word" in the paragraph
                        {
                            currentParagraphRange.Collapse();
                            currentParagraphRange.MoveEndUntil(" ");
                            char chr = currentParagraphRange.Text.ToCharArray()[0]; //2=Footnote reference
                            // A leading footnote reference is skipped the same way as when
                            // applying, so the reference mark itself is never rewritten.
                            switch ((int)chr)
                            {
                                case 2:
                                    currentParagraphRange.MoveStartUntil("\u00a0");
                                    currentParagraphRange.MoveStart();
                                    break;
                            }
                            // Selection happens before MoveEnd, so the trailing space is added to
                            // the range only for the rewrite.
                            currentParagraphRange.Select();
                            currentParagraphRange.MoveEnd();
                            string text = currentParagraphRange.Text; // don't use text = Range.Text -its buggey
                            currentParagraphRange.Text = ""; currentParagraphRange.Text = text;
                        }
                        catch { }
                    }
                }
        }

        /// <summary>
        /// Searches every style by local name; an existing style is reused with whatever font it
        /// already has, and only a newly added character style gets bold complex-script text two
        /// points larger than the size it starts with.
        /// </summary>
        private static void CreateFirstWordStyle()
        {
            Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            // Checking whether the Style already Exist.
            List<Style> styleList = doc.Styles.Cast<Style>().ToList();
            firstWordStyle = styleList.FirstOrDefault(style => style.NameLocal == "מילה ראשונה");
            // Creating a Style if it does not Exist.
            if (firstWordStyle == null)
            {
                firstWordStyle = doc.Styles.Add("מילה ראשונה", WdStyleType.wdStyleTypeCharacter);
                firstWordStyle.Font.BoldBi = 1; firstWordStyle.Font.SizeBi += 2;
            }
            // Set on both paths, so even a reused style is shown in the Quick Style gallery.
            firstWordStyle.QuickStyle = true;
        }
        //end of first  word style

        public static void WindowUnderFirstWord(Range selectionRange, int paragraphsToSkip, 
            List<WordInterop.WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip)
        {
            Globals.ThisAddIn.Application.ScreenUpdating = false;
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
            // Shared through ref by every CreateWindowUnderFirstWord call in this run, so the same
            // error message repeated on consecutive paragraphs is shown only once.
            string errorString = "";           
            
            // A Duplicate is passed because a successful Find redefines the range it runs on,
            // which would shrink selectionRange before the loop.
            RemoveWindowUnderFirstWord(selectionRange.Duplicate);
            if (Globals.ThisAddIn.Application.Selection
                .get_Information(WdInformation.wdInFootnoteEndnotePane)) //Footnotes or endnotes
            {
                CostumeWordInterop.AdjustSpaceAfterFootNoteRefrences(selectionRange);
            }
            // Paragraphs are fetched by index and Count is read again on each pass.
            for (int i = 1; i <= selectionRange.Paragraphs.Count; i++)
            {
                Paragraph paragraph = selectionRange.Paragraphs[i];
                Range currentParagraphRange = paragraph.Range;
                WordInterop.WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                var paragraphStyle = currentParagraphRange.get_Style();
                if (paragraph.Range.ComputeStatistics(WordInterop.WdStatistic.wdStatisticLines) > paragraphsToSkip
                    && !alignmentsToSkip.Contains(alignment)
                    && stylesNotToSkip.Contains(paragraphStyle.NameLocal))
                {
                    CreateWindowUnderFirstWord(currentParagraphRange, ref errorString);
                }
            }
            selectionRange.Select();
            Globals.ThisAddIn.Application.ScreenUpdating = true;
        }

        /// <summary>
        /// Builds the window for one paragraph: measures where the second word starts, breaks the
        /// next line, and widens a hair space by the measured distance.
        /// </summary>
        private static void CreateWindowUnderFirstWord(Range paragraphRange, ref string errorString)
        {
            try
            {
                paragraphRange.Collapse();
                // MoveUntil moves the collapsed range to the first space and Move steps one
                // character past it, to the start of the second word, whose horizontal position is
                // recorded.
                paragraphRange.MoveUntil(" ");
                paragraphRange.Move();
                Single leftPos1 = (Single)paragraphRange.get_Information(WordInterop.WdInformation.wdHorizontalPositionRelativeToTextBoundary);
                // GoTo returns the start of the line after the one holding that position,
                // replacing the parameter's range object.
                paragraphRange = paragraphRange.GoTo(WordInterop.WdGoToItem.wdGoToLine,
                    WordInterop.WdGoToDirection.wdGoToNext, Type.Missing, Type.Missing);
                // A manual line break plus hair space is written at that line start, and
                // collapsing after them gives the point where the text now resumes.
                paragraphRange.Text = "\v\u200a"; paragraphRange.Collapse(WordInterop.WdCollapseDirection.wdCollapseEnd);
                Single leftPos2 = (Single)paragraphRange.get_Information(WordInterop.WdInformation.wdHorizontalPositionRelativeToTextBoundary);
                // Previous() is the hair space just written; its character spacing becomes
                // leftPos2 - leftPos1, e.g. positions 300 and 340 give 40 points.
                paragraphRange.Previous().Font.Spacing = leftPos2 - leftPos1;
            }
            catch (Exception ex) { if (errorString != ex.Message) { errorString = ex.Message; MessageBox.Show(ex.Message); } }
        }

        public static void DoubleWindowUnderFirstWord(Range selectionRange, int paragraphsToSkip, List<WordInterop.WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip)
        {
            Globals.ThisAddIn.Application.ScreenUpdating = false;
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
            // Two breaks go onto the second and third lines, so the threshold is raised to at
            // least 2: a value of 0 or 1 becomes 2 and only paragraphs of three or more lines
            // qualify.
            paragraphsToSkip = Math.Max(2, paragraphsToSkip);
            RemoveWindowUnderFirstWord(selectionRange.Duplicate);

            // Tests wdInFootnote or wdInEndnote rather than the pane flag the other methods use.
            if (Globals.ThisAddIn.Application.Selection.get_Information(WdInformation.wdInFootnote) ||
                Globals.ThisAddIn.Application.Selection.get_Information(WdInformation.wdInEndnote)) { //Footnotes or endnotes
                CostumeWordInterop.AdjustSpaceAfterFootNoteRefrences(selectionRange);
            }
            
            string errorString = "";
            for (int i = 1; i <= selectionRange.Paragraphs.Count; i++)
            {
                Paragraph paragraph = selectionRange.Paragraphs[i];
                Range currentParagraphRange = paragraph.Range;
                WordInterop.WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                var paragraphStyle = currentParagraphRange.get_Style();
                if (paragraph.Range.ComputeStatistics(WordInterop.WdStatistic.wdStatisticLines) > paragraphsToSkip
                    && !alignmentsToSkip.Contains(alignment)
                    && stylesNotToSkip.Contains(paragraphStyle.NameLocal))
                {
                    try
                    {
                        // The steps down to the first Spacing assignment repeat
                        // CreateWindowUnderFirstWord inline so leftPos1 and leftPos2 stay
                        // available for the second line.
                        currentParagraphRange.Collapse();
                        currentParagraphRange.MoveUntil(" ");
                        currentParagraphRange.Move(); //This is the problematic operation in case the paragraph doesn't contains any "words" at all.
                        float leftPos1 = (float)currentParagraphRange.get_Information(WdInformation.wdHorizontalPositionRelativeToTextBoundary);
                        currentParagraphRange = currentParagraphRange.GoTo(WdGoToItem.wdGoToLine, WdGoToDirection.wdGoToNext, Type.Missing, Type.Missing);
                        currentParagraphRange.Text = "\v\u200a"; currentParagraphRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                        float leftPos2 = (float)currentParagraphRange.get_Information(WdInformation.wdHorizontalPositionRelativeToTextBoundary);
                        currentParagraphRange.Previous().Font.Spacing = leftPos2 - leftPos1;

                        //creating a return line on the next line as well
                        currentParagraphRange = currentParagraphRange.GoTo(WdGoToItem.wdGoToLine, WdGoToDirection.wdGoToNext, Type.Missing, Type.Missing);
                        // After the Text assignment the range covers the two new characters, so
                        // Characters.Last is the second hair space, widened by the same amount as
                        // the first.
                        currentParagraphRange.Text = "\v\u200a"; currentParagraphRange.Characters.Last.Font.Spacing = leftPos2 - leftPos1;
                    }
                    catch (Exception ex) { if (errorString != ex.Message) { errorString = ex.Message; MessageBox.Show(ex.Message); } }
                }
            }
            selectionRange.Select();
            Globals.ThisAddIn.Application.ScreenUpdating = true;
        }
        //end of window under first word

        //remove window under first word style
        public static void RemoveWindowUnderFirstWord(Range selectionRange)
        {
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
            // Copied before the Find, because a successful Execute redefines selectionRange to the
            // match.
            Range duplicateRange = selectionRange.Duplicate;
            try
            {
                CostumeWordInterop.ClearFindAndReplaceParameters();
                WordInterop.Find find = selectionRange.Find;
                find.Text = "\v\u200a";
                find.Replacement.Text = "";
                find.Forward = true;
                find.Wrap = WordInterop.WdFindWrap.wdFindStop;
                // Replaces only the first match; wdFindStop keeps the search from going past the
                // end of selectionRange.
                find.Execute(Replace: WordInterop.WdReplace.wdReplaceOne);
            }
            catch { }
            // Runs on the untouched copy, so the replace-all covers the full original extent.
            RemoveRemainingWindowsUnderFirstWord(duplicateRange);
        }

        /// <summary>
        /// Deletes every remaining line break plus hair space pair within the given range.
        /// </summary>
        private static void RemoveRemainingWindowsUnderFirstWord(Range selectionRange)
        {
            try
            {
                CostumeWordInterop.ClearFindAndReplaceParameters();
                WordInterop.Find find = selectionRange.Find;
                find.Text = "\v\u200a";
                find.Replacement.Text = "";
                find.Forward = true;
                find.Wrap = WordInterop.WdFindWrap.wdFindStop;
                find.Execute(Replace: WordInterop.WdReplace.wdReplaceAll);
            }
            catch
            {
            }
        }
        //end of remove window under first word

        public static void CenterLastLine(Range selectionRange, int paragraphsToSkip
            , List<WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip)
        {            
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
            // Runs first so paragraphs already set to distribute are back to justify and their old
            // tabs are gone before the alignment check below reads them.
            RemoveCenterLastLine(selectionRange);
            // Sets the whole document's default tab stop to zero points, not just that of the
            // selection.
            Globals.ThisAddIn.Application.ActiveDocument.DefaultTabStop = Globals.ThisAddIn.Application.CentimetersToPoints(0);
            foreach (Paragraph paragraph in selectionRange.Paragraphs)
            {
                // Tab stops are cleared on every paragraph in the range, including those the
                // filter then skips.
                paragraph.TabStops.ClearAll();
                Range currentParagraphRange = paragraph.Range;
                WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                var paragraphStyle = currentParagraphRange.get_Style();
                if (currentParagraphRange.ComputeStatistics(WdStatistic.wdStatisticLines) > paragraphsToSkip
                    && !alignmentsToSkip.Contains(alignment)
                    && stylesNotToSkip.Contains(paragraphStyle.NameLocal))
                {
                    try
                    {
                        // Sets distributed alignment, pulls End back one character to leave out
                        // the paragraph mark, and appends a tab right before that mark;
                        // RemoveCenterLastLine's second search deletes exactly this tab.
                        currentParagraphRange.ParagraphFormat.Alignment = WordInterop.WdParagraphAlignment.wdAlignParagraphDistribute;
                        currentParagraphRange.End -= 1;
                        currentParagraphRange.InsertAfter("\t");
                    }
                    catch { }
                }
            }
        }

        public static void AlternativeCenterLastLine(Range selectionRange, int paragraphsToSkip
            , List<WdParagraphAlignment> alignmentsToSkip, List<string> stylesNotToSkip)
        {
            Globals.ThisAddIn.Application.ScreenUpdating = false;
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
            // Read once before the loop, so every paragraph takes the same branch as the
            // selection's location.
            bool selectionIsFootnoteOrEndnote = Globals.ThisAddIn.Application.Selection.get_Information(WdInformation.wdInFootnoteEndnotePane);
            string errorString = "";
            RemoveCenterLastLine(selectionRange);
            foreach (Paragraph paragraph in selectionRange.Paragraphs)
            {
                Range currentParagraphRange = paragraph.Range;
                WordInterop.WdParagraphAlignment alignment = currentParagraphRange.ParagraphFormat.Alignment;
                var paragraphStyle = currentParagraphRange.get_Style();
                if (currentParagraphRange.ComputeStatistics(WordInterop.WdStatistic.wdStatisticLines) > paragraphsToSkip
                    && !alignmentsToSkip.Contains(alignment)
                    && stylesNotToSkip.Contains(paragraphStyle.NameLocal))
                {
                    try
                    {
                        float tabWidth = 0;
                        currentParagraphRange.ParagraphFormat.Alignment = WordInterop.WdParagraphAlignment.wdAlignParagraphJustify;
                        if (!selectionIsFootnoteOrEndnote) //Normal text
                        {
                            // The center stop sits at half the column width, e.g. a 450-point
                            // column gives a stop at 225 points.
                            tabWidth = currentParagraphRange.PageSetup.TextColumns.Width / 2;
                            paragraph.TabStops.ClearAll();
                            paragraph.TabStops.Add(tabWidth, WordInterop.WdAlignmentTabAlignment.wdCenter);
                            // Collapsing to the end lands after the paragraph mark, so going to
                            // the previous line reaches the start of this paragraph's last line.
                            currentParagraphRange.Collapse(WordInterop.WdCollapseDirection.wdCollapseEnd);
                            currentParagraphRange = currentParagraphRange.GoTo(WordInterop.WdGoToItem.wdGoToLine, WordInterop.WdGoToDirection.wdGoToPrevious);
                            // The line break and tab written there put the last line on its own
                            // line, where the tab carries it to the center stop; Scaling of 9
                            // percent narrows the two inserted characters.
                            currentParagraphRange.Text = "\v\t"; currentParagraphRange.Font.Scaling = 9;
                        } //end if the selected paragraph is not a footnote or an endnote
                        else //Footnote or endnote
                        {
                            // The width comes from the page setup at the footnote's reference mark
                            // in the main text; a paragraph holding no footnote makes Footnotes[1]
                            // throw, and the catch reports it.
                            int indexOfFootnote = currentParagraphRange.Footnotes[1].Index;
                            Range footnoteReference = currentParagraphRange.Document.Footnotes[indexOfFootnote].Reference;

                            tabWidth = footnoteReference.PageSetup.TextColumns.Width / 2;                            
                            currentParagraphRange.ParagraphFormat.TabStops.ClearAll();
                            currentParagraphRange.ParagraphFormat.TabStops.Add(tabWidth, WordInterop.WdAlignmentTabAlignment.wdCenter);
                            // End moves back over the paragraph mark and the collapse leaves the
                            // insertion point just before it, on the last line.
                            currentParagraphRange.End -= 1;
                            currentParagraphRange.Collapse(WordInterop.WdCollapseDirection.wdCollapseEnd);
                            currentParagraphRange.Select();
                            //Without the 2 lines below the \t will write one char to the left.
                            Globals.ThisAddIn.Application.Selection.HomeKey(WdUnits.wdLine);
                            Globals.ThisAddIn.Application.Selection.TypeText("\u000B\t");
                        }
                    }
                    catch (Exception ex) { if (errorString != ex.Message) { errorString = ex.Message; MessageBox.Show(ex.Message); } }
                }                
            }
            // The original selection is restored, since the footnote branch moved it to the last
            // processed line.
            selectionRange.Select();
            Globals.ThisAddIn.Application.ScreenUpdating = true;
        }

        public static void RemoveCenterLastLine(Range selectionRange)
        {
            if (selectionRange == null) { selectionRange = CostumeWordInterop.GetSelectionRange(); }
            Range currentParagraphRange;
            foreach (Paragraph paragraph in selectionRange.Paragraphs)
            {
                currentParagraphRange = paragraph.Range;
                // Only distributed paragraphs are reset, to justify; other alignments stay as they
                // are.
                if (currentParagraphRange.ParagraphFormat.Alignment == WordInterop.WdParagraphAlignment.wdAlignParagraphDistribute)
                {
                    currentParagraphRange.ParagraphFormat.Alignment = WordInterop.WdParagraphAlignment.wdAlignParagraphJustify;
                }
            }
            CostumeWordInterop.ClearFindAndReplaceParameters();
            WordInterop.Find find = selectionRange.Find;
            // Deletes each line break plus tab pair that AlternativeCenterLastLine inserted; the
            // tab stops it added are not removed here.
            find.Text = "\v\t";
            find.Replacement.Text = "";
            find.Forward = true;
            find.Wrap = WordInterop.WdFindWrap.wdFindStop;
            find.Execute(Replace: WordInterop.WdReplace.wdReplaceAll);
            // In a replacement, "^p" is a paragraph mark. This removes the tab that CenterLastLine
            // puts just before a paragraph mark; Forward and Wrap carry over from the first search.
            find.Text = "\t^p"; find.Replacement.Text = "^p";
            find.Execute(Replace: WordInterop.WdReplace.wdReplaceAll);
        }
    }
}
