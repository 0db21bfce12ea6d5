// Stand-in for Word (see README.md): the application, its selection, built-in dialogs and undo record. It holds one
// document in memory and draws nothing.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Application()
        {
            ActiveDocument = new Document(this);
            Selection = new Selection(new Range(ActiveDocument.Main, 0, 0));
            Dialogs = new Dialogs(this);
        }

        public Document ActiveDocument { get; }
        public Selection Selection { get; }
        public UndoRecord UndoRecord { get; } = new UndoRecord();
        public bool ScreenUpdating { get; set; } = true;
        public Dialogs Dialogs { get; }

        public float CentimetersToPoints(float Centimeters) => Centimeters * 28.35f;
    }

    /// <summary>One dialog of each kind, kept with the settings its person chose.</summary>
    public class Dialogs
    {
        readonly Application application;
        readonly Dictionary<WdWordDialog, Dialog> dialogs = new Dictionary<WdWordDialog, Dialog>();

        internal Dialogs(Application application) { this.application = application; }

        public Dialog this[WdWordDialog Index]
        {
            get
            {
                if (!dialogs.TryGetValue(Index, out Dialog dialog)) dialogs[Index] = dialog = new Dialog(application, Index);
                return dialog;
            }
        }
    }

    public class Selection
    {
        internal Range Current;

        internal Selection(Range current) { Current = current; }

        /// <summary>A new range with the selection's extent.</summary>
        public Range Range => Current.Duplicate;
        public Find Find => Current.Find;
        public dynamic get_Information(WdInformation Type) => Current.get_Information(Type);

        public void HomeKey(object Unit = null, object Extend = null)
        {
            Line line = Current.Story.LineAt(Current.Start);
            Current.SetRange(line.Start, line.Start);
        }

        public void TypeText(string Text)
        {
            Current.Text = Text;
            Current.Collapse(WdCollapseDirection.wdCollapseEnd);
        }
    }

    /// <summary>
    /// One of Word's built-in dialogs. The person at it is played by whoever sets it up: the settings they choose
    /// (font dialog: Font; paragraph dialog: ParagraphFormat; columns dialog: TextColumns) and whether they Confirm.
    /// </summary>
    public class Dialog
    {
        readonly Application application;
        readonly WdWordDialog kind;

        internal Dialog(Application application, WdWordDialog kind)
        {
            this.application = application;
            this.kind = kind;
        }

        public bool Confirm { get; set; }
        public Font Font { get; } = new Font();
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();
        public int TextColumns { get; set; } = 1;

        public int Display(object TimeOut = null) => Confirm ? -1 : 0;

        public void Execute()
        {
            Range selection = application.Selection.Current;
            if (kind == WdWordDialog.wdDialogFormatFont) Font.ApplyTo(selection);
            else if (kind == WdWordDialog.wdDialogFormatParagraph) ParagraphFormat.ApplyTo(selection);
            else application.ActiveDocument.PageSetup.TextColumns.SetCount(TextColumns);
        }

        public int Show(ref object TimeOut)
        {
            int result = Display();
            if (result == -1) Execute();
            return result;
        }
    }

    public class UndoRecord
    {
        public bool IsRecordingCustomRecord { get; private set; }
        public string CustomRecordName { get; private set; } = "";

        public void StartCustomRecord(string Name = "")
        {
            IsRecordingCustomRecord = true;
            CustomRecordName = Name;
        }

        public void EndCustomRecord()
        {
            IsRecordingCustomRecord = false;
            CustomRecordName = "";
        }
    }
}
