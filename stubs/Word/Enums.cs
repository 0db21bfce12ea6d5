// Stand-in for Word (see README.md): the enums of Word's interop assembly that the add-in uses, with Word's values.
namespace Microsoft.Office.Interop.Word
{
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3, wdAlignParagraphDistribute = 4 }

    public enum WdInformation
    {
        wdActiveEndPageNumber = 3, wdHorizontalPositionRelativeToPage = 5, wdVerticalPositionRelativeToPage = 6,
        wdHorizontalPositionRelativeToTextBoundary = 7, wdInFootnoteEndnotePane = 25, wdInFootnote = 35, wdInEndnote = 36
    }

    public enum WdStatistic { wdStatisticLines = 1, wdStatisticPages = 2 }

    public enum WdStyleType { wdStyleTypeParagraph = 1, wdStyleTypeCharacter = 2 }

    public enum WdWordDialog { wdDialogFormatFont = 174, wdDialogFormatParagraph = 175, wdDialogFormatColumns = 177 }

    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }

    public enum WdGoToItem { wdGoToLine = 3 }

    public enum WdGoToDirection { wdGoToNext = 2, wdGoToPrevious = 3 }

    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1 }

    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }

    public enum WdAlignmentTabAlignment { wdLeft = 0, wdCenter = 1, wdRight = 2 }

    /// <summary>
    /// Word's WdUnits has more members, such as wdWord and wdParagraph; only these two exist here.
    /// </summary>
    public enum WdUnits { wdCharacter = 1, wdLine = 5 }
}
