// Replacement for Spire.PDF's document classes (not served): only the members SpirePdf.cs calls,
// doing the work through PDFsharp 6.2.4. Drawing on a page or template is recorded and replayed
// onto the PDFsharp page when the document is saved.
using System;
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using Spire.Pdf.Annotations;
using Spire.Pdf.Fields;
using Spire.Pdf.Graphics;
using Spire.Pdf.Widget;
using Sharp = PdfSharp.Pdf;

namespace Spire.Pdf
{
    public enum FileFormat { PDF }

    public class PdfDocument
    {
        internal Sharp.PdfDocument Doc = new Sharp.PdfDocument();
        private PdfPageCollection pages;
        private PdfFormWidget form;

        public void LoadFromFile(string fileName)
        {
            Doc = PdfReader.Open(fileName, PdfDocumentOpenMode.Modify);
            pages = null;
            form = null;
        }

        public PdfPageCollection Pages => pages ?? (pages = new PdfPageCollection(this));

        public PdfForm Form => form ?? (form = new PdfFormWidget(this));

        /// <summary>
        /// The format argument is ignored and the file is always written as PDF, whereas
        /// Spire.PDF's SaveToFile converts to the FileFormat it is given, such as XPS or DOCX.
        /// </summary>
        public void SaveToFile(string fileName, FileFormat format = FileFormat.PDF)
        {
            foreach (PdfPageBase page in Pages.Items)
                page.Render();
            Doc.Save(fileName);
        }

        public void Close()
        {
            Doc.Close();
        }
    }

    public class PdfPageCollection
    {
        private readonly PdfDocument owner;
        internal readonly List<PdfPageBase> Items = new List<PdfPageBase>();

        internal PdfPageCollection(PdfDocument owner)
        {
            this.owner = owner;
            foreach (Sharp.PdfPage page in owner.Doc.Pages)
                Items.Add(new PdfPageBase(owner, page));
        }

        public PdfPageBase this[int index] => Items[index];

        public PdfPageBase Add()
        {
            PdfPageBase page = new PdfPageBase(owner, owner.Doc.AddPage());
            Items.Add(page);
            return page;
        }
    }

    public class PdfPageBase
    {
        internal readonly PdfDocument Owner;
        internal readonly Sharp.PdfPage Page;
        private readonly List<PdfRubberStampAnnotation> stamps = new List<PdfRubberStampAnnotation>();

        internal PdfPageBase(PdfDocument owner, Sharp.PdfPage page)
        {
            Owner = owner;
            Page = page;
            AnnotationsWidget = new PdfAnnotationCollection(stamps);
        }

        public PdfCanvas Canvas { get; } = new PdfCanvas();

        public Color BackgroundColor { get; set; } = Color.Empty;

        public PdfAnnotationCollection AnnotationsWidget { get; }

        internal double Height => Page.Height.Point;

        /// <summary>Replays what was drawn since the last save onto the PDF page.</summary>
        internal void Render()
        {
            if (!BackgroundColor.IsEmpty)
            {
                using (XGraphics back = XGraphics.FromPdfPage(Page, XGraphicsPdfPageOptions.Prepend))
                    back.DrawRectangle(new XSolidBrush(XColor.FromArgb(BackgroundColor.ToArgb())), 0, 0, Page.Width.Point, Page.Height.Point);
                BackgroundColor = Color.Empty;
            }
            if (Canvas.Operations.Count > 0)
            {
                using (XGraphics gfx = XGraphics.FromPdfPage(Page, XGraphicsPdfPageOptions.Append))
                    Canvas.Replay(gfx);
            }
            foreach (PdfRubberStampAnnotation stamp in stamps)
                stamp.AddTo(this);
            stamps.Clear();
        }
    }
}
