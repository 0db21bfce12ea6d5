// Stand-in for Word (see README.md): the document, its two stories (main text and footnotes), styles, footnotes,
// paragraphs and page setup.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Document
    {
        internal readonly Application Application;
        internal readonly Story Main, Notes;

        internal Document(Application application)
        {
            Application = application;
            Main = new Story(this);
            Notes = new Story(this);
        }

        public Range Content => new Range(Main, 0, Main.Chars.Count);
        public Paragraphs Paragraphs => Content.Paragraphs;
        public Styles Styles { get; } = new Styles();
        public Footnotes Footnotes => new Footnotes(this, Enumerable.Range(1, Main.Marks().Count).ToList());
        public float DefaultTabStop { get; set; } = 36;
        public PageSetup PageSetup { get; } = new PageSetup();
    }

    public class Styles : IEnumerable
    {
        internal readonly Style Normal = new Style("Normal", WdStyleType.wdStyleTypeParagraph, new Font { sizeBi = 12, scaling = 100, spacing = 0, boldBi = 0 });
        readonly List<Style> styles = new List<Style>();

        internal Styles() { styles.Add(Normal); }

        /// <summary>A new style whose font starts from Normal's.</summary>
        public Style Add(string Name, WdStyleType Type = WdStyleType.wdStyleTypeParagraph)
        {
            Style style = new Style(Name, Type, new Font { sizeBi = Normal.Font.SizeBi, scaling = Normal.Font.Scaling, spacing = Normal.Font.Spacing, boldBi = Normal.Font.BoldBi });
            styles.Add(style);
            return style;
        }

        /// <summary>
        /// Only Normal and the styles added through Add are enumerated, unlike Word, whose Styles
        /// collection also holds its built-in styles.
        /// </summary>
        public IEnumerator GetEnumerator() => styles.GetEnumerator();
    }

    public class Style
    {
        internal readonly WdStyleType Type;

        internal Style(string name, WdStyleType type, Font font)
        {
            NameLocal = name;
            Type = type;
            Font = font;
        }

        public string NameLocal { get; }
        public Font Font { get; }
        public bool QuickStyle { get; set; }
    }

    /// <summary>Footnotes by their 1-based index in the document, which is the order of their marks.</summary>
    public class Footnotes
    {
        readonly Document document;
        readonly List<int> indexes;

        internal Footnotes(Document document, List<int> indexes)
        {
            this.document = document;
            this.indexes = indexes;
        }

        public int Count => indexes.Count;
        public Footnote this[int Index] => new Footnote(document, indexes[Index - 1]);

        /// <summary>Puts a mark after the range and the paragraph "mark, space, text" in the footnotes story.</summary>
        public Footnote Add(Range Range, string Text)
        {
            int index = document.Main.Marks().Count(mark => mark < Range.End);
            document.Main.Replace(Range.End, Range.End, "\u0002");
            List<int> marks = document.Notes.Marks();
            string note = "\u0002 " + Text;
            int end = document.Notes.Chars.Count - 1;
            if (index < marks.Count) document.Notes.Replace(marks[index], marks[index], note + "\r");
            else document.Notes.Replace(end, end, marks.Count == 0 ? note : "\r" + note);
            return new Footnote(document, index + 1);
        }
    }

    public class Footnote
    {
        readonly Document document;

        internal Footnote(Document document, int index)
        {
            this.document = document;
            Index = index;
        }

        public int Index { get; }

        /// <summary>The mark in the main text.</summary>
        public Range Reference
        {
            get
            {
                int mark = document.Main.Marks()[Index - 1];
                return new Range(document.Main, mark, mark + 1);
            }
        }

        /// <summary>Its text in the footnotes story, after its mark.</summary>
        public Range Range
        {
            get
            {
                int mark = document.Notes.Marks()[Index - 1];
                return new Range(document.Notes, mark + 1, document.Notes.Paragraphs(mark, mark)[0].End - 1);
            }
        }
    }

    public class Paragraphs : IEnumerable
    {
        readonly List<Paragraph> paragraphs;

        internal Paragraphs(List<Paragraph> paragraphs) { this.paragraphs = paragraphs; }

        public int Count => paragraphs.Count;
        public Paragraph this[int Index] => paragraphs[Index - 1];
        public Paragraph First => paragraphs[0];
        public Paragraph Last => paragraphs[paragraphs.Count - 1];
        public IEnumerator GetEnumerator() => paragraphs.GetEnumerator();
    }

    public class Paragraph
    {
        readonly Range range;

        internal Paragraph(Range range) { this.range = range; }

        /// <summary>A new range over the paragraph, through its mark.</summary>
        public Range Range => range.Duplicate;
        public TabStops TabStops => range.ParagraphFormat.TabStops;
    }

    public class PageSetup
    {
        public TextColumns TextColumns { get; } = new TextColumns();
    }

    public class TextColumns
    {
        public int Count { get; private set; } = 1;
        public float Spacing { get; set; } = 18;
        /// <summary>
        /// Width is read-only here and worked out from the page width, column count and spacing,
        /// unlike Word, where a column's width can also be set.
        /// </summary>
        public float Width => (Story.PageWidth - Spacing * (Count - 1)) / Count;

        public void SetCount(int NumColumns) => Count = NumColumns;
    }
}
