// Stand-in for Word (see README.md): character and paragraph formatting. A Font or ParagraphFormat either holds its
// own values (a style's font, a character's direct formatting, a paragraph's format, a replacement's or a dialog's
// chosen settings; unset values stay null) or stands for a range: reading gives the first character's or paragraph's
// value, writing sets it on every character or paragraph in the range.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class Font
    {
        internal float? spacing, scaling, sizeBi, boldBi;
        readonly Range range;

        public Font() { }
        internal Font(Range range) { this.range = range; }

        public float Spacing { get => Get(f => f.spacing); set => Set(f => f.spacing = value); }
        public float Scaling { get => Get(f => f.scaling); set => Set(f => f.scaling = value); }
        public float SizeBi { get => Get(f => f.sizeBi); set => Set(f => f.sizeBi = value); }
        public int BoldBi { get => (int)Get(f => f.boldBi); set => Set(f => f.boldBi = value); }

        float Get(Func<Font, float?> value) => range == null ? value(this) ?? 0 : range.Story.Effective(range.Start, value);

        void Set(Action<Font> write)
        {
            if (range == null) write(this);
            else for (int i = range.Start; i < range.End; i++) write(range.Story.Chars[i].Direct);
        }

        /// <summary>Sets the values this font holds directly on the range's characters.</summary>
        internal void ApplyTo(Range target)
        {
            for (int i = target.Start; i < target.End; i++)
            {
                Font direct = target.Story.Chars[i].Direct;
                direct.spacing = spacing ?? direct.spacing;
                direct.scaling = scaling ?? direct.scaling;
                direct.sizeBi = sizeBi ?? direct.sizeBi;
                direct.boldBi = boldBi ?? direct.boldBi;
            }
        }
    }

    public class ParagraphFormat
    {
        internal WdParagraphAlignment? alignment;
        internal float? spaceBefore, spaceAfter, lineSpacing;
        internal Style style;
        internal TabStops tabStops = new TabStops();
        readonly Range range;

        public ParagraphFormat() { }
        internal ParagraphFormat(Range range) { this.range = range; }

        public WdParagraphAlignment Alignment { get => Get(p => p.alignment, WdParagraphAlignment.wdAlignParagraphLeft); set => Set(p => p.alignment = value); }
        public float SpaceBefore { get => Get(p => p.spaceBefore, 0); set => Set(p => p.spaceBefore = value); }
        public float SpaceAfter { get => Get(p => p.spaceAfter, 0); set => Set(p => p.spaceAfter = value); }
        public float LineSpacing { get => Get(p => p.lineSpacing, 12); set => Set(p => p.lineSpacing = value); }
        public TabStops TabStops => First.tabStops;

        ParagraphFormat First => range == null ? this : range.Story.ParagraphFormatAt(range.Start);

        T Get<T>(Func<ParagraphFormat, T?> value, T unset) where T : struct => value(First) ?? unset;

        void Set(Action<ParagraphFormat> write)
        {
            if (range == null) write(this);
            else foreach (ParagraphFormat format in range.Story.ParagraphFormats(range.Start, range.End)) write(format);
        }

        /// <summary>Sets the values this format holds on the range's paragraphs.</summary>
        internal void ApplyTo(Range target)
        {
            foreach (ParagraphFormat format in target.Story.ParagraphFormats(target.Start, target.End))
            {
                format.alignment = alignment ?? format.alignment;
                format.spaceBefore = spaceBefore ?? format.spaceBefore;
                format.spaceAfter = spaceAfter ?? format.spaceAfter;
                format.lineSpacing = lineSpacing ?? format.lineSpacing;
            }
        }

        /// <summary>The format a new paragraph split off this one starts with.</summary>
        internal ParagraphFormat Copy()
        {
            ParagraphFormat copy = (ParagraphFormat)MemberwiseClone();
            copy.tabStops = new TabStops();
            copy.tabStops.Stops.AddRange(tabStops.Stops);
            return copy;
        }
    }

    public class TabStops
    {
        internal readonly List<KeyValuePair<float, object>> Stops = new List<KeyValuePair<float, object>>();

        public void ClearAll() => Stops.Clear();
        public void Add(float Position, object Alignment = null) => Stops.Add(new KeyValuePair<float, object>(Position, Alignment));
    }
}
