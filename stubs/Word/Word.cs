/*
 * Stand-in for Microsoft Word's interop assembly: Word is a host program reached over COM and is not
 * rebuilt. It holds only the members PritaVel calls. A document opened here keeps the bytes of the
 * file it was opened from, and SaveAs writes those bytes to the file it names (the extension of the
 * format is added when the name has none); no conversion is done, and the footer formatting calls
 * change nothing in the file.
 */
using System;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Imitates the Word interop calls used to export a document. Open reads the file's bytes into
    /// a Document. SaveAs writes those same bytes under the new name, adding .pdf, .rtf or .doc
    /// when the name has no extension; Word instead converts the document to the chosen format.
    /// </summary>
    public enum WdSaveFormat { wdFormatDocument, wdFormatRTF, wdFormatPDF }
    public enum WdSeekView { wdSeekMainDocument, wdSeekCurrentPageFooter }
    public enum WdBorderType { wdBorderBottom }
    public enum WdLineStyle { wdLineStyleSingle }
    public enum WdLineWidth { wdLineWidth075pt }
    public enum WdParagraphAlignment { wdAlignParagraphCenter }
    public enum WdFieldType { wdFieldPage, wdFieldNumPages }
    public enum WdSaveOptions { wdDoNotSaveChanges }

    public interface Application
    {
        Documents Documents { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : Application
    {
        public Documents Documents { get; } = new Documents();

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class Documents
    {
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return new Document(File.ReadAllBytes((string)FileName));
        }
    }

    public class Document
    {
        private readonly byte[] content;

        public Window ActiveWindow { get; } = new Window();

        internal Document(byte[] content)
        {
            this.content = content;
        }

        public void Activate()
        {
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            string name = (string)FileName;
            if (Path.GetExtension(name) == "")
                name += (WdSaveFormat)FileFormat == WdSaveFormat.wdFormatPDF ? ".pdf" : (WdSaveFormat)FileFormat == WdSaveFormat.wdFormatRTF ? ".rtf" : ".doc";
            File.WriteAllBytes(name, content);
        }
    }

    public class Window
    {
        public Pane ActivePane { get; } = new Pane();
        public Selection Selection { get; } = new Selection();

        public void Close(ref object SaveChanges, ref object RouteDocument)
        {
        }
    }

    public class Pane
    {
        public View View { get; } = new View();
    }

    public class View
    {
        public WdSeekView SeekView { get; set; }
    }

    public class Selection
    {
        public Borders Borders { get; } = new Borders();
        public Paragraphs Paragraphs { get; } = new Paragraphs();
        public Font Font { get; } = new Font();
        public Fields Fields { get; } = new Fields();
        public Range Range { get; } = new Range();

        /// <summary>
        /// This stub inserts nothing, unlike Word, which types the text at the selection, so footer
        /// text never reaches the saved file.
        /// </summary>
        public void TypeText(string Text)
        {
        }
    }

    public class Borders
    {
        private readonly Border bottom = new Border();

        public Border this[WdBorderType index] => bottom;
    }

    public class Border
    {
        public WdLineStyle LineStyle { get; set; }
        public WdLineWidth LineWidth { get; set; }
    }

    public class Paragraphs
    {
        public WdParagraphAlignment Alignment { get; set; }
    }

    public class Font
    {
        public string Name { get; set; }
        public float Size { get; set; }
        public int Bold { get; set; }
    }

    public class Range
    {
    }

    public class Field
    {
    }

    public class Fields
    {
        /// <summary>
        /// Unlike Word, this stub adds no field to the document; it only returns an empty Field.
        /// </summary>
        public Field Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting)
        {
            return new Field();
        }
    }
}
