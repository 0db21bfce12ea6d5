// Stand-in for Word (see README.md): a live range of a story, and Find on it.
using System;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        internal readonly Story Story;
        Find find;

        internal Range(Story story, int start, int end)
        {
            Story = story;
            Start = start;
            End = end;
            story.Register(this);
        }

        public int Start { get; set; }
        public int End { get; set; }

        public string Text
        {
            get => Story.Text(Start, End);
            set
            {
                int start = Start;
                Story.Replace(start, End, value);
                SetRange(start, start + value.Length);
            }
        }

        public Range Duplicate => new Range(Story, Start, End);
        public Paragraphs Paragraphs => new Paragraphs(Story.Paragraphs(Start, End).Select(p => new Paragraph(new Range(Story, p.Start, p.End))).ToList());
        public Characters Characters => new Characters(this);
        public Find Find => find ?? (find = new Find(this));
        public Font Font => new Font(this);
        public ParagraphFormat ParagraphFormat => new ParagraphFormat(this);
        public PageSetup PageSetup => Story.Document.PageSetup;
        public Document Document => Story.Document;

        /// <summary>The footnotes whose marks are in the range, in either story.</summary>
        public Footnotes Footnotes
        {
            get
            {
                var marks = Story.Marks();
                return new Footnotes(Story.Document, Enumerable.Range(1, marks.Count).Where(i => marks[i - 1] >= Start && marks[i - 1] < End).ToList());
            }
        }

        public void Collapse(object Direction = null)
        {
            if (Equals(Direction, WdCollapseDirection.wdCollapseEnd)) Start = End;
            else End = Start;
        }

        /// <summary>
        /// Unit and Count are ignored: the range always collapses to its end and moves one
        /// character on, which Word does only when both are left at their defaults.
        /// </summary>
        public void Move(object Unit = null, object Count = null) => Start = End = End + 1;
        /// <summary>
        /// Unit and Count are ignored here too, so each call moves the start or end by exactly one
        /// character, unlike Word, which moves by the given unit and count.
        /// </summary>
        public void MoveStart(object Unit = null, object Count = null) => Start++;
        public void MoveEnd(object Unit = null, object Count = null) => End++;

        /// <summary>Forward from the position until the character there is in the set, or the story ends.</summary>
        int Until(int position, object Cset)
        {
            while (position < Story.Chars.Count && ((string)Cset).IndexOf(Story.Chars[position].C) < 0) position++;
            return position;
        }

        /// <summary>
        /// Count is ignored, so the search only runs forward with no limit, unlike Word, where a
        /// negative Count searches backward.
        /// </summary>
        public void MoveUntil(object Cset, object Count = null) => Start = End = Until(Start, Cset);
        public void MoveEndUntil(object Cset, object Count = null) => End = Until(End, Cset);

        public void MoveStartUntil(object Cset, object Count = null)
        {
            Start = Until(Start, Cset);
            End = Math.Max(Start, End);
        }

        public void SetRange(int Start, int End)
        {
            this.Start = Start;
            this.End = End;
        }

        public void Select() => Story.Document.Application.Selection.Current = Duplicate;

        public void InsertAfter(string Text)
        {
            Story.Replace(End, End, Text);
            End += Text.Length;
        }

        /// <summary>The character before the range.</summary>
        public Range Previous(object Unit = null, object Count = null) => new Range(Story, Start - 1, Start);

        /// <summary>Collapsed at the start of the line after, or before, the line that holds the range's start.</summary>
        public Range GoTo(object What = null, object Which = null, object Count = null, object Name = null)
        {
            var lines = Story.Lines();
            int index = Story.LineIndex(lines, Start);
            index = Equals(Which, WdGoToDirection.wdGoToPrevious) ? Math.Max(index - 1, 0) : Math.Min(index + 1, lines.Count - 1);
            return new Range(Story, lines[index].Start, lines[index].Start);
        }

        public int ComputeStatistics(WdStatistic Statistic)
        {
            var lines = Story.Lines().Where(line => line.End > Start && line.Start < End).ToList();
            return Statistic == WdStatistic.wdStatisticPages ? lines.Select(line => line.Page).Distinct().Count() : lines.Count;
        }

        /// <summary>The paragraph style of the first paragraph.</summary>
        public dynamic get_Style() => Story.ParagraphFormatAt(Start).style;

        /// <summary>A character style formats the characters, a paragraph style the paragraphs.</summary>
        public void set_Style(object Style)
        {
            Style style = (Style)Style;
            if (style.Type == WdStyleType.wdStyleTypeCharacter)
                for (int i = Start; i < End; i++) Story.Chars[i].Style = style;
            else
                foreach (ParagraphFormat format in Story.ParagraphFormats(Start, End)) format.style = style;
        }

        public dynamic get_Information(WdInformation Type)
        {
            switch (Type)
            {
                case WdInformation.wdInFootnoteEndnotePane:
                case WdInformation.wdInFootnote:
                    return Story == Story.Document.Notes;
                case WdInformation.wdInEndnote:
                    return false;
                case WdInformation.wdActiveEndPageNumber:
                    return Story.LineAt(End > Start ? End - 1 : End).Page;
                case WdInformation.wdVerticalPositionRelativeToPage:
                    return Story.LineAt(Start).Top;
                case WdInformation.wdHorizontalPositionRelativeToTextBoundary:
                    return Story.Horizontal(Start, out _);
                default: // wdHorizontalPositionRelativeToPage: the column's left edge is added; column 1 is on the right
                    TextColumns columns = PageSetup.TextColumns;
                    float horizontal = Story.Horizontal(Start, out Line line);
                    return horizontal + (columns.Count - line.Column) * (columns.Width + columns.Spacing);
            }
        }
    }

    public class Characters
    {
        readonly Range range;

        internal Characters(Range range) { this.range = range; }

        public Range Last => new Range(range.Story, range.End - 1, range.End);
    }

    /// <summary>Literal search inside the range only; "^p" is a paragraph mark, "^f" a footnote mark, "^&amp;" in a replacement the found text.</summary>
    public class Find
    {
        readonly Range range;

        internal Find(Range range) { this.range = range; }

        public string Text { get; set; } = "";
        public Replacement Replacement { get; } = new Replacement();
        /// <summary>
        /// Forward, Wrap, Format and the Match options are stored but Execute reads none of them,
        /// so matching is always forward, literal and case-sensitive, where Word applies each of
        /// them.
        /// </summary>
        public bool Forward { get; set; } = true;
        public WdFindWrap Wrap { get; set; }
        public bool Format { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool MatchWildcards { get; set; }
        public bool MatchSoundsLike { get; set; }
        public bool MatchAllWordForms { get; set; }

        public void ClearFormatting() => Format = false;

        static string Decode(string text) => text.Replace("^p", "\r").Replace("^f", "\u0002");

        /// <summary>
        /// With wdReplaceNone or wdReplaceOne the first match becomes the range; with wdReplaceAll every match is
        /// replaced and the range keeps its extent. Returns whether anything was found.
        /// </summary>
        public bool Execute(object Replace = null)
        {
            string pattern = Decode(Text);
            WdReplace replace = Replace is WdReplace r ? r : WdReplace.wdReplaceNone;
            bool found = false;
            for (int from = range.Start; pattern.Length > 0 && from <= range.End;)
            {
                int at = range.Story.Text(0, range.Story.Chars.Count).IndexOf(pattern, from, range.End - from, StringComparison.Ordinal);
                if (at < 0) break;
                found = true;
                int end = at + pattern.Length;
                if (replace != WdReplace.wdReplaceNone)
                {
                    string text = Decode(Replacement.Text).Replace("^&", range.Story.Text(at, end));
                    range.Story.Replace(at, end, text);
                    end = at + text.Length;
                    Replacement.Font.ApplyTo(new Range(range.Story, at, end));
                }
                if (replace != WdReplace.wdReplaceAll)
                {
                    range.SetRange(at, end);
                    break;
                }
                from = end;
            }
            return found;
        }
    }

    public class Replacement
    {
        public string Text { get; set; } = "";
        public Font Font { get; private set; } = new Font();

        public void ClearFormatting() => Font = new Font();
    }
}
