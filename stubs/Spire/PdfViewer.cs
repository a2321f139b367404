// Plain stand-in for Spire's PDF viewer control (not served): a WinForms control that shows the
// first page of a PDF, rendered by pdftoppm from Debian's poppler-utils.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Spire.PdfViewer.Forms
{
    public class PdfViewer : UserControl
    {
        private readonly PictureBox page = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

        public PdfViewer()
        {
            Controls.Add(page);
        }

        public void LoadFromFile(string filePath)
        {
            string prefix = Path.Combine(Path.GetTempPath(), "pdfviewer-" + Guid.NewGuid().ToString("N"));
            ProcessStartInfo start = new ProcessStartInfo("pdftoppm", "-f 1 -l 1 -r 100 -png -singlefile \"" + filePath + "\" \"" + prefix + "\"")
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(start))
                process.WaitForExit();
            if (!File.Exists(prefix + ".png"))
                throw new FileNotFoundException("Cannot render the PDF", filePath);
            Image old = page.Image;
            page.Image = new Bitmap(new MemoryStream(File.ReadAllBytes(prefix + ".png")));
            old?.Dispose();
            File.Delete(prefix + ".png");
        }
    }
}
