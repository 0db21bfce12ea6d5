using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using Klei_Kodesh.Models;

namespace Klei_Kodesh
{
    /// <summary>
    /// Makes the two text columns of a page end level: the column whose last line ends higher gets the difference
    /// spread evenly over the space after of its paragraphs that end in it, its last one excepted.
    /// </summary>
    public static class AlignColumns
    {
        public static void AlignColumns_WholeDoc()
        {
            Align(Globals.ThisAddIn.Application.ActiveDocument.Content);
        }

        public static void AlignColumns_Selection()
        {
            Align(CostumeWordInterop.GetSelectionRange());
        }

        /// <summary>
        /// Aligns every page that the range covers. A page with an empty column, or whose short column has no
        /// paragraph to widen, is left as it is.
        /// </summary>
        private static void Align(Range range)
        {
            Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            TextColumns textColumns = doc.PageSetup.TextColumns;
            if (textColumns.Count != 2) { return; }
            Range rangeStart = range.Duplicate;
            rangeStart.Collapse();
            int firstPage = (int)rangeStart.get_Information(WdInformation.wdActiveEndPageNumber);
            int lastPage = (int)range.get_Information(WdInformation.wdActiveEndPageNumber);

            // Per page and column (right or left): where its last line ends, and the paragraphs that end in it.
            var columnBottoms = new Dictionary<(int page, bool right), float>();
            var columnParagraphs = new Dictionary<(int page, bool right), List<Paragraph>>();
            foreach (Paragraph paragraph in doc.Paragraphs)
            {
                Range line = paragraph.Range;
                line.Collapse();
                int lineCount = paragraph.Range.ComputeStatistics(WdStatistic.wdStatisticLines);
                float lineSpacing = paragraph.Range.ParagraphFormat.LineSpacing;
                (int page, bool right) column = default;
                for (int i = 0; i < lineCount; i++, line = line.GoTo(WdGoToItem.wdGoToLine, WdGoToDirection.wdGoToNext))
                {
                    // Columns run right to left: the right one starts beyond the left one's width.
                    column = ((int)line.get_Information(WdInformation.wdActiveEndPageNumber),
                              (float)line.get_Information(WdInformation.wdHorizontalPositionRelativeToPage) > textColumns.Width);
                    float bottom = (float)line.get_Information(WdInformation.wdVerticalPositionRelativeToPage) + lineSpacing;
                    columnBottoms[column] = Math.Max(bottom, columnBottoms.TryGetValue(column, out float lower) ? lower : 0);
                }
                if (!columnParagraphs.ContainsKey(column)) { columnParagraphs[column] = new List<Paragraph>(); }
                columnParagraphs[column].Add(paragraph);
            }

            for (int page = firstPage; page <= lastPage; page++)
            {
                if (!columnBottoms.TryGetValue((page, true), out float rightBottom)
                    || !columnBottoms.TryGetValue((page, false), out float leftBottom)
                    || !columnParagraphs.TryGetValue((page, rightBottom < leftBottom), out List<Paragraph> shortColumnParagraphs)) { continue; }
                int widened = shortColumnParagraphs.Count - 1;
                foreach (Paragraph paragraph in shortColumnParagraphs.Take(widened))
                {
                    paragraph.Range.ParagraphFormat.SpaceAfter += Math.Abs(rightBottom - leftBottom) / widened;
                }
            }
        }
    }
}
