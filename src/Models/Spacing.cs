/*
 * Reads and writes paragraph spacing and character spacing in Word. Getters take no range: they
 * read the first paragraph of the current selection, so a multi-paragraph selection reports only
 * that paragraph's values. Setters act on the range the caller passes. The paragraph setters show
 * an exception's message in a message box instead of throwing.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Windows;

namespace Klei_Kodesh.Models
{
    static public class Spacing
    {
        static public float GetSpaceBefore()
        {
            Range curPar = Globals.ThisAddIn.Application.Selection.Range.Paragraphs[1].Range;
            // Collapsing in the default direction leaves an insertion point at the paragraph
            // start, so the value read is that paragraph's own format.
            curPar.Collapse(Type.Missing);
            return curPar.ParagraphFormat.SpaceBefore;
        }

        static public void SetSpaceBefore(Range range, float value)
        {
            try
            {
                range.ParagraphFormat.SpaceBefore = value ;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        static public float GetSpaceAfter()
        {
            Range curPar = Globals.ThisAddIn.Application.Selection.Range.Paragraphs[1].Range;
            curPar.Collapse(Type.Missing);
            return curPar.ParagraphFormat.SpaceAfter;
        }

        static public void SetSpaceAfter(Range range, float value)
        {
            try
            {
                range.ParagraphFormat.SpaceAfter = value ;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        static public float GetLineSpacing()
        {
            Range curPar = Globals.ThisAddIn.Application.Selection.Range.Paragraphs[1].Range;
            curPar.Collapse(Type.Missing);
            return curPar.ParagraphFormat.LineSpacing;
        }

        static public void SetLineSpacing(Range range, float value)
        {
            try
            {
                range.ParagraphFormat.LineSpacing = value ;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        static public float GetSpaceBetweenWords()
        {
            Range range = Globals.ThisAddIn.Application.Selection.Range.Paragraphs[1].Range;
            range.Collapse(Type.Missing);
            // Moves the insertion point up to the first space in the paragraph. MoveEnd then
            // extends it by one character, so the range holds just that space.
            range.MoveUntil(" ", Type.Missing);
            range.MoveEnd(Type.Missing, Type.Missing);
            return range.Font.Spacing;
        }

        static public void SetSpaceBetweenWords(Range range, float value)
        {
            Find find = range.Find;
            find.ClearFormatting();

            find.Text = " ";
            find.Replacement.Text = " ";
            // Each space is replaced by itself, so the text is unchanged and only the
            // replacement's character spacing is applied. wdFindStop keeps the change inside the
            // passed range.
            find.Replacement.Font.Spacing = value;

            find.Forward = true;
            find.Wrap = WdFindWrap.wdFindStop;

            find.Execute(Replace: WdReplace.wdReplaceAll);

        }

        static public void SetFontStretch(Range range , float value)
        {
            // Unlike SetSpaceBetweenWords, this sets the same Font.Spacing on every character in
            // the range, not only on spaces.
            range.Font.Spacing = value;
        }

        static public float GetFontStretch(Range range) 
        {
            return  range.Font.Spacing;
        }
    }

}
