// Stand-in for Word (see README.md): a story (the main text or the footnotes) held in memory, a character at a time
// with its formatting, with the live ranges that follow its edits and a plain fixed-metrics layout.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    internal class Ch
    {
        internal char C;
        internal Style Style;
        internal Font Direct = new Font();
        internal ParagraphFormat Format; // only on a paragraph mark
    }

    internal class Line
    {
        internal int Start, End, Column, Page;
        internal float Top;
        internal ParagraphFormat Format;
    }

    internal class Story
    {
        internal const float PageWidth = 432, PageHeight = 648;
        internal readonly Document Document;
        internal readonly List<Ch> Chars = new List<Ch>();
        readonly List<WeakReference<Range>> ranges = new List<WeakReference<Range>>();

        internal Story(Document document)
        {
            Document = document;
            Chars.Add(new Ch { C = '\r', Format = new ParagraphFormat { style = document.Styles.Normal } });
        }

        internal void Register(Range range) => ranges.Add(new WeakReference<Range>(range));

        internal string Text(int start, int end) => new string(Chars.Skip(start).Take(end - start).Select(ch => ch.C).ToArray());

        internal List<int> Marks() => Enumerable.Range(0, Chars.Count).Where(i => Chars[i].C == '\u0002').ToList();

        /// <summary>Writes text over [start, end), rewriting only the characters between the common head and tail.</summary>
        internal void Replace(int start, int end, string text)
        {
            int head = 0, tail = 0;
            while (head < end - start && head < text.Length && Chars[start + head].C == text[head]) head++;
            while (tail < end - start - head && tail < text.Length - head && Chars[end - 1 - tail].C == text[text.Length - 1 - tail]) tail++;
            Edit(start + head, end - tail, text.Substring(head, text.Length - head - tail));
        }

        /// <summary>Replaces [a, b) by plain text and moves every live range of the story with the edit.</summary>
        void Edit(int a, int b, string text)
        {
            Chars.RemoveRange(a, b - a);
            int mark = a;
            while (Chars[mark].C != '\r') mark++;
            ParagraphFormat format = Chars[mark].Format;
            Chars.InsertRange(a, text.Select(c => new Ch { C = c, Format = c == '\r' ? format.Copy() : null }));
            int delta = text.Length - (b - a);
            ranges.RemoveAll(reference => !reference.TryGetTarget(out _));
            foreach (WeakReference<Range> reference in ranges)
            {
                reference.TryGetTarget(out Range range);
                range.Start = range.Start <= a ? range.Start : range.Start >= b ? range.Start + delta : a;
                range.End = range.End <= a ? range.End : range.End >= b ? range.End + delta : a;
            }
        }

        /// <summary>Start and end (after its mark) of each paragraph that [start, end) touches.</summary>
        internal List<(int Start, int End)> Paragraphs(int start, int end)
        {
            var paragraphs = new List<(int, int)>();
            int paragraphStart = Math.Min(start, Chars.Count - 1);
            while (paragraphStart > 0 && Chars[paragraphStart - 1].C != '\r') paragraphStart--;
            while (true)
            {
                int paragraphEnd = paragraphStart;
                while (Chars[paragraphEnd].C != '\r') paragraphEnd++;
                paragraphs.Add((paragraphStart, ++paragraphEnd));
                if (paragraphEnd >= end || paragraphEnd >= Chars.Count) return paragraphs;
                paragraphStart = paragraphEnd;
            }
        }

        internal IEnumerable<ParagraphFormat> ParagraphFormats(int start, int end) => Paragraphs(start, end).Select(p => Chars[p.End - 1].Format);

        internal ParagraphFormat ParagraphFormatAt(int position) => ParagraphFormats(position, position).First();

        /// <summary>A character's font value: direct formatting, else its character style, else its paragraph style.</summary>
        internal float Effective(int position, Func<Font, float?> value, Style paragraphStyle = null)
        {
            Ch ch = Chars[Math.Min(position, Chars.Count - 1)];
            paragraphStyle = paragraphStyle ?? ParagraphFormatAt(position).style;
            return (value(ch.Direct) ?? (ch.Style == null ? null : value(ch.Style.Font)) ?? value(paragraphStyle.Font)).Value;
        }

        float Width(int position, Style paragraphStyle)
        {
            if (Chars[position].C == '\r' || Chars[position].C == '\v') return 0;
            return Effective(position, f => f.sizeBi, paragraphStyle) / 2 * Effective(position, f => f.scaling, paragraphStyle) / 100
                + Effective(position, f => f.spacing, paragraphStyle);
        }

        /// <summary>
        /// Lays the story out in the document's columns: a line takes characters while they fit the column and breaks
        /// after the last space that fits; a line that would pass the bottom goes to the next column, right to left.
        /// </summary>
        internal List<Line> Lines()
        {
            TextColumns columns = Document.PageSetup.TextColumns;
            var lines = new List<Line>();
            int column = 1, page = 1;
            float top = 0;
            foreach ((int Start, int End) paragraph in Paragraphs(0, Chars.Count))
            {
                ParagraphFormat format = Chars[paragraph.End - 1].Format;
                top += format.SpaceBefore;
                for (int start = paragraph.Start, end; start < paragraph.End; start = end)
                {
                    float width = 0;
                    int afterSpace = start;
                    for (end = start; ; end++)
                    {
                        char c = Chars[end].C;
                        if (c == '\r' || c == '\v') { end++; break; }
                        width += Width(end, format.style);
                        if (width > columns.Width && end > start) { if (afterSpace > start) end = afterSpace; break; }
                        if (c == ' ') afterSpace = end + 1;
                    }
                    if (top + format.LineSpacing > PageHeight)
                    {
                        top = 0;
                        if (++column > columns.Count) { column = 1; page++; }
                    }
                    lines.Add(new Line { Start = start, End = end, Column = column, Page = page, Top = top, Format = format });
                    top += format.LineSpacing;
                }
                top += format.SpaceAfter;
            }
            return lines;
        }

        /// <summary>The index of the line that holds the position; past the last line for the story's end.</summary>
        internal static int LineIndex(List<Line> lines, int position)
        {
            int index = 0;
            while (index < lines.Count && position >= lines[index].End) index++;
            return index;
        }

        internal Line LineAt(int position)
        {
            List<Line> lines = Lines();
            return lines[Math.Min(LineIndex(lines, position), lines.Count - 1)];
        }

        /// <summary>The horizontal position from the left of the column: its width less the characters before it on its line.</summary>
        internal float Horizontal(int position, out Line line)
        {
            line = LineAt(position);
            float before = 0;
            for (int i = line.Start; i < position && i < line.End; i++) before += Width(i, line.Format.style);
            return Document.PageSetup.TextColumns.Width - before;
        }
    }
}
