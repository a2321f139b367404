// Replacement for Spire.PDF's graphics classes (not served): pens, brushes, fonts, images and the
// canvas that SpirePdf.cs draws on, over PDFsharp 6.2.4. Fonts come from WenQuanYi Micro Hei
// (Debian's fonts-wqy-microhei), which draws Latin, Chinese and Japanese text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Spire.Pdf.Graphics
{
    public class PdfRGBColor
    {
        internal readonly XColor Color;

        public PdfRGBColor(Color color)
        {
            Color = XColor.FromArgb(color.A, color.R, color.G, color.B);
        }
    }

    public class PdfSolidBrush
    {
        internal readonly XSolidBrush Brush;

        public PdfSolidBrush(PdfRGBColor color)
        {
            Brush = new XSolidBrush(color.Color);
        }
    }

    public class PdfPen
    {
        internal readonly XPen Pen;

        public PdfPen(PdfRGBColor color)
        {
            Pen = new XPen(color.Color, 0.5);
        }
    }

    public class PdfTrueTypeFont
    {
        internal readonly XFont Font;

        static PdfTrueTypeFont()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new CollectionFontResolver();
        }

        /// <summary>The font's family, size and style; unicode embeds it for any text.</summary>
        public PdfTrueTypeFont(Font font, bool unicode)
        {
            XFontStyleEx style = (font.Bold ? XFontStyleEx.Bold : 0) | (font.Italic ? XFontStyleEx.Italic : 0);
            Font = new XFont(font.OriginalFontName ?? font.Name, font.SizeInPoints, style,
                new XPdfFontOptions(unicode ? PdfFontEncoding.Unicode : PdfFontEncoding.WinAnsi));
        }
    }

    /// <summary>
    /// Gives every family that is not installed (all the report names) one face taken out of the
    /// TrueType-outline collection wqy-microhei.ttc; PDFsharp reads no collection itself.
    /// </summary>
    internal class CollectionFontResolver : IFontResolver
    {
        internal static string CollectionPath = "/usr/share/fonts/truetype/wqy/wqy-microhei.ttc";
        private static byte[] face;

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo("wqy-microhei", bold, italic);
        }

        public byte[] GetFont(string faceName)
        {
            return face ?? (face = FirstFace(File.ReadAllBytes(CollectionPath)));
        }

        /// <summary>Copies the collection's first font into a standalone TrueType file.</summary>
        private static byte[] FirstFace(byte[] ttc)
        {
            if (Encoding.ASCII.GetString(ttc, 0, 4) != "ttcf")
                return ttc;
            int start = ReadInt(ttc, 12);
            int tables = (ttc[start + 4] << 8) | ttc[start + 5];
            int headerLength = 12 + tables * 16;
            MemoryStream output = new MemoryStream();
            output.Write(ttc, start, headerLength);
            byte[] header = output.ToArray();
            for (int i = 0; i < tables; i++)
            {
                int record = 12 + i * 16;
                int offset = ReadInt(header, record + 8);
                int length = ReadInt(header, record + 12);
                WriteInt(header, record + 8, (int)output.Length);
                output.Write(ttc, offset, length);
                while (output.Length % 4 != 0)
                    output.WriteByte(0);
            }
            byte[] result = output.ToArray();
            Array.Copy(header, result, headerLength);
            return result;
        }

        private static int ReadInt(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

        private static void WriteInt(byte[] b, int i, int v)
        {
            b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
        }
    }

    public class PdfImage
    {
        internal readonly XImage Image;

        private PdfImage(XImage image)
        {
            Image = image;
        }

        /// <summary>Reads the file at once: a missing or unreadable image throws here.</summary>
        public static PdfImage FromFile(string path)
        {
            return new PdfImage(XImage.FromFile(path));
        }
    }

    /// <summary>A drawing surface whose content becomes a form XObject, e.g. a stamp's appearance.</summary>
    public class PdfTemplate
    {
        public PdfTemplate(float width, float height)
        {
            Size = new XSize(width, height);
        }

        internal XSize Size;

        public PdfCanvas Graphics { get; } = new PdfCanvas();
    }

    /// <summary>Records drawing calls, in page coordinates (points, origin top left).</summary>
    public class PdfCanvas
    {
        internal readonly List<Action<XGraphics>> Operations = new List<Action<XGraphics>>();

        internal void Replay(XGraphics gfx)
        {
            foreach (Action<XGraphics> operation in Operations)
                operation(gfx);
            Operations.Clear();
        }

        public void DrawRectangle(PdfPen pen, PdfSolidBrush brush, RectangleF rectangle)
        {
            Operations.Add(gfx => gfx.DrawRectangle(pen.Pen, brush.Brush, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height));
        }

        public void DrawArc(PdfPen pen, RectangleF rectangle, float startAngle, float sweepAngle)
        {
            Operations.Add(gfx => gfx.DrawArc(pen.Pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, startAngle, sweepAngle));
        }

        public void DrawImage(PdfImage image, float x, float y, float width, float height)
        {
            Operations.Add(gfx => gfx.DrawImage(image.Image, x, y, width, height));
        }

        /// <summary>Draws the image at its own size in points.</summary>
        public void DrawImage(PdfImage image, float x, float y)
        {
            Operations.Add(gfx => gfx.DrawImage(image.Image, x, y, image.Image.PointWidth, image.Image.PointHeight));
        }

        public void DrawString(string s, PdfTrueTypeFont font, PdfSolidBrush brush, PointF point)
        {
            Operations.Add(gfx => gfx.DrawString(s, font.Font, brush.Brush, point.X, point.Y, XStringFormats.TopLeft));
        }

        /// <summary>
        /// Lays the text out inside the rectangle: lines break at spaces, or between any two
        /// characters where a word (or Chinese and Japanese text) is wider than the line, and lines
        /// below the rectangle's height are left out (the first line is always drawn).
        /// </summary>
        public void DrawString(string s, PdfTrueTypeFont font, PdfSolidBrush brush, RectangleF rectangle, bool htmlTags)
        {
            Operations.Add(gfx =>
            {
                double lineHeight = font.Font.GetHeight();
                double y = rectangle.Y;
                foreach (string line in BreakLines(gfx, s, font.Font, rectangle.Width))
                {
                    if (y > rectangle.Y && y + lineHeight > rectangle.Bottom)
                        break;
                    gfx.DrawString(line, font.Font, brush.Brush, rectangle.X, y, XStringFormats.TopLeft);
                    y += lineHeight;
                }
            });
        }

        private static List<string> BreakLines(XGraphics gfx, string s, XFont font, double width)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in s.Replace("\r", "").Split('\n'))
            {
                string line = "";
                foreach (char c in paragraph)
                {
                    if (line.Length > 0 && gfx.MeasureString(line + c, font).Width > width)
                    {
                        int space = line.LastIndexOf(' ');
                        if (c != ' ' && space > 0 && c < 0x2E80)
                        {
                            lines.Add(line.Substring(0, space));
                            line = line.Substring(space + 1);
                        }
                        else
                        {
                            lines.Add(line);
                            line = "";
                        }
                        if (c == ' ' && line.Length == 0)
                            continue;
                    }
                    line += c;
                }
                lines.Add(line);
            }
            return lines;
        }
    }
}
