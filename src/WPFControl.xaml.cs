/*
 * A Word add-in panel whose buttons run paragraph typesetting, column alignment and spacing
 * changes on the active document through Paragraphs_TypeSetting, AlignColumns and Spacing. The
 * typesetting, removal and column buttons wrap their work in a named Word custom undo record, so
 * each of those clicks can be undone as one step. Checkbox handlers keep shared state:
 * paragraphsToSkip, alignmentsToSkip and the checked styles in activeDocumentStylesList. Each
 * typesetting call reads that state afresh. The spin boxes load the document's value when the
 * mouse enters their panel and write to the selection when their value changes, with a flag per
 * box so loading does not write back. Other buttons open Word's built-in format dialogs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Word;
using Klei_Kodesh.Models;

namespace Klei_Kodesh
{
    public partial class WPFControl : UserControl
    {
        /// <summary>
        /// These three constants are the only values the skip checkboxes ever put into
        /// alignmentsToSkip.
        /// </summary>
        const WdParagraphAlignment alignmentRight = WdParagraphAlignment.wdAlignParagraphRight;
        const WdParagraphAlignment alignmentLeft = WdParagraphAlignment.wdAlignParagraphLeft;
        const WdParagraphAlignment alignmentCenter = WdParagraphAlignment.wdAlignParagraphCenter;

        /// <summary>
        /// Passed to every typesetting call; it starts at 1 and SkipLines_CheckBox_CheckChanged
        /// recomputes it as 0 to 3 from the three skip checkboxes.
        /// </summary>
        int paragraphsToSkip = 1;
        /// <summary>
        /// Passed to every typesetting call; the three Skip...Paragraphs handlers add or remove one
        /// entry each, and their Contains check keeps each alignment in the list at most once.
        /// </summary>
        List<WdParagraphAlignment> alignmentsToSkip = new List<WdParagraphAlignment>();
        /// <summary>
        /// Bound as the DataContext of ActiveStylesComboBox in the constructor;
        /// GetCheckedStyleNames is called at each click, so a change made in the combo box applies
        /// to the next typesetting action.
        /// </summary>
        ActiveDocumentStylesList activeDocumentStylesList = new ActiveDocumentStylesList();

        /// <summary>
        /// Fetched once in the constructor and shared by every handler that opens and closes a
        /// custom undo record.
        /// </summary>
        UndoRecord undoRecord;

        /// <summary>
        /// Each flag is true only while a MouseEnter loads the document's value into its box.
        /// </summary>
        bool doNotSetSpaceBefore = false;
        bool doNotSetSpaceAfter = false;
        bool doNotSetLineSpacing = false;
        bool doNotSetWordsSpacing = false;
        bool doNotSetCharachterWidth = false;

        public WPFControl()
        {
            InitializeComponent();
            // Read after InitializeComponent, so the field is set before any button can be
            // clicked.
            undoRecord = Globals.ThisAddIn.Application.UndoRecord;
            ActiveStylesComboBox.DataContext = activeDocumentStylesList;
        }

        private void FirstWord_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A failure to start the record is swallowed so the formatting still runs; the
                // string passed becomes the entry's name in Word's undo list.
                undoRecord.StartCustomRecord("עיצוב מילה ראשונה");
            } catch {  }

            try
            {
                // Passing null as the range leaves the choice of range to FirstWord, unlike DoAll,
                // which passes the selection; GetValueOrDefault turns an indeterminate checkbox
                // into false.
                Paragraphs_TypeSetting.FirstWord(null, paragraphsToSkip, alignmentsToSkip,
                                                activeDocumentStylesList.GetCheckedStyleNames(), FirstWordWithoutStyle_CheckBox.IsChecked.GetValueOrDefault());
                // EndCustomRecord is called on both the success and the failure path, so the
                // record is closed even when the formatting throws; the exception itself is
                // dropped.
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void LastLine_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("מירכוז שורה אחרונה");
            }
            catch { }

            try
            {
                // IsChecked is a bool?, so comparing with true treats an indeterminate box as
                // unchecked.
                if (AlternativeCenterLastLine_CheckBox.IsChecked == true)
                {
                    Paragraphs_TypeSetting.AlternativeCenterLastLine(null, paragraphsToSkip, alignmentsToSkip, activeDocumentStylesList.GetCheckedStyleNames());
                }
                else
                {
                    Paragraphs_TypeSetting.CenterLastLine(null, paragraphsToSkip, alignmentsToSkip, activeDocumentStylesList.GetCheckedStyleNames());
                }
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void Window_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("חלון מתחת למילה הראשונה");
            }
            catch { }

            try
            {
                Paragraphs_TypeSetting.WindowUnderFirstWord(null, paragraphsToSkip, alignmentsToSkip, activeDocumentStylesList.GetCheckedStyleNames());
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void DoubleWindow_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("חלון כפול מתחת למילה הראשונה");
            }
            catch { }

            try
            {
                Paragraphs_TypeSetting.DoubleWindowUnderFirstWord(null, paragraphsToSkip, alignmentsToSkip,
                                                                activeDocumentStylesList.GetCheckedStyleNames());
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void DoAll_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("החל עיצובי פיסקה בסגנון ספרי קודש");
            }
            catch { }

            try
            {
                // One selection range is read once and feeds all three steps, applied in the order
                // first word, window, then last line.
                Range selectionRange = CostumeWordInterop.GetSelectionRange();

                // Duplicate gives this step its own Range over the same span, so anything
                // FirstWord does to its range object leaves selectionRange unchanged for the later
                // steps.
                Paragraphs_TypeSetting.FirstWord(selectionRange.Duplicate, paragraphsToSkip, alignmentsToSkip,
                                                activeDocumentStylesList.GetCheckedStyleNames(), FirstWordWithoutStyle_CheckBox.IsChecked.GetValueOrDefault());
                Paragraphs_TypeSetting.WindowUnderFirstWord(selectionRange.Duplicate, paragraphsToSkip, alignmentsToSkip,
                                                            activeDocumentStylesList.GetCheckedStyleNames());
                if (AlternativeCenterLastLine_CheckBox.IsChecked == true)                    
                {
                    // Only the last step receives the original range, since nothing runs after it.
                    Paragraphs_TypeSetting.AlternativeCenterLastLine(selectionRange, paragraphsToSkip, alignmentsToSkip, activeDocumentStylesList.GetCheckedStyleNames());
                }
                else
                {
                    Paragraphs_TypeSetting.CenterLastLine(selectionRange, paragraphsToSkip, alignmentsToSkip, activeDocumentStylesList.GetCheckedStyleNames());
                }
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }            
        }

        private void SkipLines_CheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            // The null check makes the handler do nothing while the later checkboxes are not yet
            // assigned, as when a Checked event fires during InitializeComponent.
            if (Skip2Lines_CheckBox != null && Skip3Lines_CheckBox != null)
            {
                // A lower box is disabled while the next higher one is checked, so boxes can only
                // be cleared from the top down.
                Skip1Lines_CheckBox.IsEnabled = Skip2Lines_CheckBox.IsChecked == false;
                Skip2Lines_CheckBox.IsEnabled = Skip3Lines_CheckBox.IsChecked == false;

                // The highest checked box wins: with boxes 1 and 2 checked and 3 clear the count
                // is 2, and with none checked it is 0.
                if (Skip3Lines_CheckBox.IsChecked == true)
                {
                    paragraphsToSkip = 3;
                }
                else if (Skip2Lines_CheckBox.IsChecked == true)
                {
                    paragraphsToSkip = 2;
                }
                else
                {
                    if (Skip1Lines_CheckBox.IsChecked == true)
                        paragraphsToSkip = 1;
                    else
                        paragraphsToSkip = 0;
                }
            }
        }

        private void SkipCenteredParagraphs_CheckChanged(object sender, RoutedEventArgs e)
        {
            // When the box is checked and the alignment is absent it is added; in every other case
            // it is removed if present.
            if (SkipCenteredParagraphs.IsChecked == true && !alignmentsToSkip.Contains(alignmentCenter))
            {
                alignmentsToSkip.Add(alignmentCenter);
            }
            else if (alignmentsToSkip.Contains(alignmentCenter))
            {
                alignmentsToSkip.Remove(alignmentCenter);
            }
        }

        private void SkipRightAlignedParagraphs_CheckChanged(object sender, RoutedEventArgs e)
        {
            // Same add-or-remove rule as for centered paragraphs, applied to right alignment.
            if (SkipRightAlignedParagraphs.IsChecked == true && !alignmentsToSkip.Contains(alignmentRight))
            {
                alignmentsToSkip.Add(alignmentRight);
            }
            else if (alignmentsToSkip.Contains(alignmentRight))
            {
                alignmentsToSkip.Remove(alignmentRight);
            }
        }

        private void SkipLeftAlignedParagraphs_CheckChanged(object sender, RoutedEventArgs e)
        {
            // Same add-or-remove rule, applied to left alignment.
            if (SkipLeftAlignedParagraphs.IsChecked == true && !alignmentsToSkip.Contains(alignmentLeft))
            {
                alignmentsToSkip.Add(alignmentLeft);
            }
            else if (alignmentsToSkip.Contains(alignmentLeft))
            {
                alignmentsToSkip.Remove(alignmentLeft);
            }
        }

        private void RemoveFirstWordStyle_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("הסר עיצוב מילה ראשונה");
            }
            catch { }

            try
            {
                // The removal actions take the current selection directly and ignore the skip
                // settings and style filter.
                Paragraphs_TypeSetting.RemoveFirstWordStyle(CostumeWordInterop.GetSelectionRange());
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void RemoveCenterLastLine_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("הסר מירכוז שורה אחרונה");
            }
            catch { }

            try
            {
                Paragraphs_TypeSetting.RemoveCenterLastLine(CostumeWordInterop.GetSelectionRange());
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void RemoveWindowUnderFirstWord_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("הסר חלון מתחת למילה הראשונה");
            }
            catch { }

            try
            {
                Paragraphs_TypeSetting.RemoveWindowUnderFirstWord(CostumeWordInterop.GetSelectionRange());
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void RemoveAll_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("הסר כל עיצובי פסקה בסגנון ספרי קודש");
            }
            catch { }

            try
            {
                // The removals run in reverse of DoAll's apply order: window first, then last
                // line, then first word.
                Range selectionRange = CostumeWordInterop.GetSelectionRange();

                // The duplicates and sequence below are important, because we are testing it after the evaluation, and the rangeType
                // attribute might change while perfomming one of these functions.
                Paragraphs_TypeSetting.RemoveWindowUnderFirstWord(selectionRange.Duplicate);
                Paragraphs_TypeSetting.RemoveCenterLastLine(selectionRange.Duplicate);
                Paragraphs_TypeSetting.RemoveFirstWordStyle(selectionRange);
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }            
        }

        private void AlignColumns_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("יישור טורים");
            }
            catch { }

            try
            {
                // Works on the whole document; the selection variant below uses the same undo
                // name.
                AlignColumns.AlignColumns_WholeDoc();
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void AlignColumnsInSelection_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                undoRecord.StartCustomRecord("יישור טורים");
            }
            catch { }

            try
            {
                AlignColumns.AlignColumns_Selection();
                undoRecord.EndCustomRecord();
            }
            catch
            {
                undoRecord.EndCustomRecord();
            }
        }

        private void textColumnsDialog_Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens Word's built-in Format Columns dialog; Type.Missing fills the optional timeout
            // argument of Dialog.Show.
            Dialog textColumns = Globals.ThisAddIn.Application.Dialogs[WdWordDialog.wdDialogFormatColumns];
            object missing = Type.Missing;
            textColumns.Show(ref missing);
        }

        /// <summary>
        /// Each value change writes straight to the selection's range, so every step of the spin
        /// box reformats the document at once.
        /// </summary>
        private void PragraphSpaceAfter_UpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<float> e)
        {
            // The flag swallows the ValueChanged raised when MouseEnter loads the document's
            // current value, so hovering does not write that value back to the selection.
            if (!doNotSetSpaceAfter)
                Spacing.SetSpaceAfter(Globals.ThisAddIn.Application.Selection.Range, PragraphSpaceAfter_UpDown.Value);
        }

        /// <summary>
        /// Each time the mouse enters the panel, the box is refreshed from Spacing.GetSpaceAfter,
        /// so editing starts from the document's value rather than a stale one.
        /// </summary>
        private void PragraphSpaceAfter_UpDown_Panel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Set around the assignment: it raises ValueChanged at once, or not at all when the value is unchanged.
            doNotSetSpaceAfter = true;
            PragraphSpaceAfter_UpDown.Value = Spacing.GetSpaceAfter();
            doNotSetSpaceAfter = false;
        }

        // ------------------------------------------------------ PragraphSpaceBefore_UpDown ----------------
        private void PragraphSpaceBefore_UpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<float> e)
        {
            // Same guard as for space after, so loading the document's value on MouseEnter is not
            // written back.
            if (!doNotSetSpaceBefore)
                Spacing.SetSpaceBefore(Globals.ThisAddIn.Application.Selection.Range, PragraphSpaceBefore_UpDown.Value);
        }

        private void PragraphSpaceBefore_UpDown_Panel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Set around the assignment: it raises ValueChanged at once, or not at all when the value is unchanged.
            doNotSetSpaceBefore = true;
            PragraphSpaceBefore_UpDown.Value = Spacing.GetSpaceBefore();
            doNotSetSpaceBefore = false;
        }

        // ------------------------------------------------------ LinesSpacing_UpDown ----------------
        private void LinesSpacing_UpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<float> e)
        {
            // Same guard pattern, for line spacing.
            if (!doNotSetLineSpacing)
                Spacing.SetLineSpacing(Globals.ThisAddIn.Application.Selection.Range, LinesSpacing_UpDown.Value);
        }

        private void LinesSpacing_UpDown_Panel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Set around the assignment: it raises ValueChanged at once, or not at all when the value is unchanged.
            doNotSetLineSpacing = true;
            LinesSpacing_UpDown.Value = Spacing.GetLineSpacing();
            doNotSetLineSpacing = false;
        }

        // ------------------------------------------------------ WordsSpacing_UpDown ----------------
        private void WordsSpacing_UpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<float> e)
        {
            // Same guard pattern, for word spacing.
            if (!doNotSetWordsSpacing)
                Spacing.SetSpaceBetweenWords(Globals.ThisAddIn.Application.Selection.Range, WordsSpacing_UpDown.Value);
        }

        private void WordsSpacing_UpDown_Panel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The flag must be cleared after the assignment, or every later user change to this
            // box would be ignored.
            doNotSetWordsSpacing = true;
            WordsSpacing_UpDown.Value = Spacing.GetSpaceBetweenWords();
            doNotSetWordsSpacing = false;
        }

        // ------------------------------------------------------ Reset buttons ----------------        
        private const float default_PragraphSpaceAfter_UpDown = 8;
        /// <summary>
        /// Space before resets to 0 inline, while space after and line spacing use named constants.
        /// </summary>
        private void PragraphSpaceBefore_ResetButton_Click(object sender, RoutedEventArgs e)
        {
            // With the flag clear, this assignment may raise ValueChanged and write the value
            // once; the explicit call below also covers the case where the box already held 0 and
            // no event fires.
            PragraphSpaceBefore_UpDown.Value = 0;
            Spacing.SetSpaceBefore(Globals.ThisAddIn.Application.Selection.Range, PragraphSpaceBefore_UpDown.Value);
        }

        private void PragraphSpaceAfter_ResetButton_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the space-before reset, using default_PragraphSpaceAfter_UpDown.
            PragraphSpaceAfter_UpDown.Value = default_PragraphSpaceAfter_UpDown;
            Spacing.SetSpaceAfter(Globals.ThisAddIn.Application.Selection.Range, PragraphSpaceAfter_UpDown.Value);
        }

        /// <summary>
        /// Reset value for line spacing, written both to the box and to the selection.
        /// </summary>
        private const float default_LinesSpacing_UpDown = 12.95f;
        private void LineSpacing_ResetButton_Click(object sender, RoutedEventArgs e)
        {
            LinesSpacing_UpDown.Value = default_LinesSpacing_UpDown;
            Spacing.SetLineSpacing(Globals.ThisAddIn.Application.Selection.Range, LinesSpacing_UpDown.Value);
        }
        
        private void WordsSpacing_ResetButton_Click(object sender, RoutedEventArgs e)
        {
            // Word spacing resets to 0 inline, like space before.
            WordsSpacing_UpDown.Value = 0;
            Spacing.SetSpaceBetweenWords(Globals.ThisAddIn.Application.Selection.Range, WordsSpacing_UpDown.Value);
        }

        private const float default_CharachterWidth_UpDown = 0;
        private void CharachterWidth_ResetButton_Click(object sender, RoutedEventArgs e)
        {
            CharachterWidth_UpDown.Value = default_CharachterWidth_UpDown;
            // Passes the constant rather than reading the box back; the two are equal after the
            // assignment above.
            Spacing.SetFontStretch(Globals.ThisAddIn.Application.Selection.Range, default_CharachterWidth_UpDown);
        }

        // ------------------------------------------------------ CharachterWidth_UpDown ----------------
        private void CharachterWidth_UpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<float> e)
        {
            // Same guard pattern; character width is applied through Spacing.SetFontStretch.
            if (!doNotSetCharachterWidth)
                Spacing.SetFontStretch(Globals.ThisAddIn.Application.Selection.Range, CharachterWidth_UpDown.Value);
        }

        private void CharachterWidth_UpDown_Panel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            doNotSetCharachterWidth = true;
            // Unlike the other getters in this control, GetFontStretch is given the selection
            // range explicitly.
            CharachterWidth_UpDown.Value = Spacing.GetFontStretch(Globals.ThisAddIn.Application.Selection.Range);
            doNotSetCharachterWidth = false;
        }

        private void ParagraphSettings_Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens Word's built-in Paragraph dialog, with Type.Missing for the optional timeout.
            Dialog paragraph = Globals.ThisAddIn.Application.Dialogs[WdWordDialog.wdDialogFormatParagraph];
            object missing = Type.Missing;
            paragraph.Show(ref missing);
        }

        private void FontSettings_Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens Word's built-in Font dialog in the same way.
            Dialog font = Globals.ThisAddIn.Application.Dialogs[WdWordDialog.wdDialogFormatFont];
            object missing = Type.Missing;
            font.Show(ref missing);
        }

        private void FilterByStyle_Button_Click(object sender, RoutedEventArgs e)
        {
            // UpdateActiveStyleList runs before the drop-down opens, so the items shown are the
            // list as updated at this click.
            activeDocumentStylesList.UpdateActiveStyleList();
            ActiveStylesComboBox.IsDropDownOpen = true;
        }
    }
}
