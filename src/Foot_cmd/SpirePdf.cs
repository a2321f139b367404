/*
 * Writes a person's foot-measurement results onto a PDF report template with Spire.Pdf, and also
 * holds a few standalone routines that build, copy and strip a sample form. EditPdf and EditPdfJAP
 * load a template and draw onto its first page at fixed coordinates: personal details, length,
 * width and girth figures, three result images and three left/right analysis panels. They then
 * save the result to a new path and store the chosen texts on json.MesInfo. UpdatePdfPersonInfo
 * and UpdatePdfQrcode reopen a finished report and overwrite it in place. All text goes through
 * DrawText and all images through DrawPicture, which paint a box first so the new content covers
 * whatever lies beneath it. Labels come from a language dictionary keyed by strings such as
 * "str347", and GetToeSet, GetHeelSet and GetArchSet turn integer type codes into those labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Foot_cmd.Common;
using Foot_cmd.Dto;

using Spire.Pdf;
using Spire.Pdf.Widget;
using Spire.Pdf.Fields;
using Spire.Pdf.Actions;
using Spire.Pdf.Graphics;
using Spire.Pdf.Annotations.Appearance;
using Spire.Pdf.Annotations;

namespace Foot_cmd
{
    /// <summary>
    /// Everything here is static: the fonts and colours below are created once and shared by every
    /// call. The only other shared state is the PdfTest flag, which changes how every text and
    /// image box is outlined.
    /// </summary>
    public static class SpirePdf
    {
        /// <summary>
        /// These three are created once when the type loads. DrawText and DrawPicture below build
        /// their own brushes and pens from Color values on each call.
        /// </summary>
        private static PdfSolidBrush brown = new PdfSolidBrush(new PdfRGBColor(Color.Brown)); //画笔用于画字体颜色
        private static PdfSolidBrush black = new PdfSolidBrush(new PdfRGBColor(Color.Black));
        private static PdfPen pen = new PdfPen(new PdfRGBColor(Color.Blue));

        /// <summary>
        /// There are three sizes of one face. font (7.5) is used for body text and values, fontS
        /// (6.5) for the measurement figures and the upper rows of each analysis panel, and fontSs
        /// (6) only for the small EN-only labels beside the girths.
        /// </summary>
        private static PdfTrueTypeFont font = new PdfTrueTypeFont(new Font("微软雅黑", 7.5f, FontStyle.Regular), true);//创建字体格式
        private static PdfTrueTypeFont fontS = new PdfTrueTypeFont(new Font("微软雅黑", 6.5f, FontStyle.Regular), true);//创建字体格式
        private static PdfTrueTypeFont fontSs = new PdfTrueTypeFont(new Font("微软雅黑", 6f, FontStyle.Regular), true);//创建字体格式

        /// <summary>
        /// Gray is used for values and body text. Blue is used for the JAP labels and for all
        /// measurement figures. The blue comes from a hex string, so changing it means editing the
        /// #RRGGBB text.
        /// </summary>
        private static Color fontColorGray = Color.DimGray;//创建字体格式
        private static Color fontColorBlue = ColorTranslator.FromHtml("#1A9BF7");//创建字体格式

        /// <summary>
        /// 签名区域测试
        /// </summary>
        public static bool PdfTest = false;


        /// <summary>
        /// 更新二维码图片
        /// </summary>
        /// <param name="PdfPath"></param>
        public static void UpdatePdfQrcode(string PdfPath)
        {
            // Any exception from loading, drawing or saving is logged and swallowed here, so the
            // caller cannot tell whether the file was changed.
            try
            {
                // The report must already exist, because this method edits a finished file in
                // place rather than starting from a template.
                if (!File.Exists(PdfPath))
                {
                    Log.Error("UpdatePdfQrcode : ", "文件夹路径出错, 退出 PDF QRcode 更新 ");
                    return;
                }

                PdfDocument pdf = new PdfDocument();
                pdf.LoadFromFile(PdfPath);
                // Only the first page is touched. A document with no pages throws on this index,
                // and the catch below logs it.
                PdfPageBase page1 = pdf.Pages[0];

                // The path is relative, so it resolves against the process's current working
                // directory, not the PDF's folder.
                string QRCodePath = "QRCode-path.jpg";

                if (File.Exists(QRCodePath))
                {
                    // This draws an 83×83 square with its top-left corner at (455, 101).
                    // DrawPicture first paints a white square of the same size, so an earlier code
                    // image at that spot is fully covered.
                    DrawPicture(ref page1, QRCodePath, 455, 101, 83, 83);
                }
                else
                {
                    // A missing image is only logged. The document is still saved below, with that
                    // area left as it was.
                    Log.Error("UpdatePdfQrcode : ", "二维码图片不存在 :" + QRCodePath);
                }

                // The file is saved back over the one it was loaded from.
                pdf.SaveToFile(PdfPath, FileFormat.PDF);
                pdf.Close();
            }
            catch (Exception exc)
            {
                Log.Error("UpdatePdfQrcode : Exception ", exc.ToString());
            }
        }

        /// <summary>
        /// 更新 PDF 姓名及信息
        /// </summary>
        /// <param name="json"></param>
        /// <param name="PdfPath"></param>
        public static void UpdatePdfPersonInfo(ref FootAllDto json, string PdfPath)
        {
            try
            {
                // The method edits an existing report in place, so the file has to be there
                // already; otherwise it logs and returns without throwing.
                if (!File.Exists(PdfPath))
                {
                    Log.Error("UpdatePdfPersonInfo : ", "文件夹路径出错, 退出 PDF 个人信息更新 ");
                    return;
                }

                // This method reads its labels from Form2.language, whereas EditPdf receives its
                // dictionary as a parameter. A key missing from this dictionary throws
                // KeyNotFoundException, which the catch logs and rethrows.
                Dictionary<string, string> lan = Form2.language;

                PdfDocument pdf = new PdfDocument();
                pdf.LoadFromFile(PdfPath);
                PdfPageBase page1 = pdf.Pages[0];

                // y starts at 91 for the store and time row. It then steps by 37 to 128, by 21 to
                // 149 and by 21 to 170 for the three rows of personal data. Both branches use the
                // same steps and the same value columns, so values land in the same cells
                // whichever branch runs.
                float x = 50, y = 65 + 26;

                // With "JAP", the method draws its own labels, a blue heading bar and the values.
                // Otherwise it writes only the values, at the same coordinates.
                if (Form2.lanSet == "JAP")
                {
                    // This fills a white block 400 wide and 91 high from (50, 91) before anything
                    // else is drawn, so text already in that region is painted over.
                    DrawText(ref page1, "", font, Color.White, Color.White, x + 0, y + 0, 200 + 200, 91);    //仅为防止挤压， 增加强度， 无任何实际功能

                    DrawText(ref page1, lan["str177"], font, fontColorBlue, Color.White, x + 4, y, 20, 10);
                    DrawText(ref page1, json.device.store, font, fontColorGray, Color.White, x + 28, y, 200, 10);
                    DrawText(ref page1, lan["str178"], font, fontColorBlue, Color.White, x + 310, y, 20, 10);
                    DrawText(ref page1, json.time, font, fontColorGray, Color.White, x + 330, y, 80, 10);


                    // This draws a blue bar 402 wide and 20 high at y + 13 (104 on this pass). The
                    // next call writes white text on the same blue, 4 points lower, so the text
                    // sits inside the bar.
                    DrawText(ref page1, "", font, Color.White, fontColorBlue, x + 0, y + 13, 402, 20);

                    DrawText(ref page1, lan["str171"], font, Color.White, fontColorBlue, x + 185, y + 17, 40, 10);
                    // y = 128, the row for name, sex and age. Labels sit at x + 8, x + 130 and x +
                    // 260, and their values 32 to 40 points to the right.
                    y += 37;
                    DrawText(ref page1, lan["str55"], font, fontColorBlue, Color.White, x + 8, y, 20, 10);
                    DrawText(ref page1, json.user.name, font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, lan["str170"], font, fontColorBlue, Color.White, x + 130, y, 20, 10);
                    // Only a sex code of 1 selects str366. Every other value, including 0, gets
                    // str367.
                    DrawText(ref page1, json.user.sex == 1 ? lan["str366"] : lan["str367"], font, fontColorGray, Color.White, x + 170, y, 80, 10);

                    DrawText(ref page1, lan["str172"], font, fontColorBlue, Color.White, x + 260, y, 20, 10);
                    DrawText(ref page1, json.age.ToString(), font, fontColorGray, Color.White, x + 300, y, 80, 10);

                    y += 21;
                    DrawText(ref page1, lan["str87"], font, fontColorBlue, Color.White, x + 8, y, 20, 10);
                    // Numbers become text with their default ToString and the unit text is
                    // appended with no space between them. For example, a stature of 170 becomes
                    // "170" followed by lan["str88"].
                    DrawText(ref page1, json.user.stature.ToString() + lan["str88"], font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, lan["str85"], font, fontColorBlue, Color.White, x + 130, y, 20, 10);
                    DrawText(ref page1, json.user.weight.ToString() + lan["str86"], font, fontColorGray, Color.White, x + 170, y, 80, 10);

                    DrawText(ref page1, lan["str174"], font, fontColorBlue, Color.White, x + 260, y, 40, 10);
                    DrawText(ref page1, json.user.shoeSize.ToString(), font, fontColorGray, Color.White, x + 300, y, 80, 10);

                    // y = 170, the last row, with phone and email. The email box is wider (100)
                    // than the other value boxes (80).
                    y += 21;
                    DrawText(ref page1, lan["str175"], font, fontColorBlue, Color.White, x + 8, y, 20, 10);
                    DrawText(ref page1, json.user.phone, font, fontColorGray, Color.White, x + 40, y, 80, 10);

                    DrawText(ref page1, lan["str400"], font, fontColorBlue, Color.White, x + 130, y, 40, 10);
                    DrawText(ref page1, json.user.email, font, fontColorGray, Color.White, x + 170, y, 100, 10);
                }
                else
                {
                    // This uses the same value coordinates as the JAP branch but draws no labels,
                    // no heading bar and no white backing block.
                    DrawText(ref page1, json.device.store, font, fontColorGray, Color.White, x + 28, y, 200, 10);

                    DrawText(ref page1, json.time, font, fontColorGray, Color.White, x + 330, y, 80, 10);
                    y += 37;
                    DrawText(ref page1, json.user.name, font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, json.user.sex == 1 ? lan["str366"] : lan["str367"], font, fontColorGray, Color.White, x + 170, y, 80, 10);
                    DrawText(ref page1, json.age.ToString(), font, fontColorGray, Color.White, x + 300, y, 80, 10);

                    y += 21;
                    DrawText(ref page1, json.user.stature.ToString() + lan["str88"], font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, json.user.weight.ToString() + lan["str86"], font, fontColorGray, Color.White, x + 170, y, 80, 10);
                    DrawText(ref page1, json.user.shoeSize.ToString(), font, fontColorGray, Color.White, x + 300, y, 80, 10);

                    y += 21;
                    DrawText(ref page1, json.user.phone, font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, json.user.email, font, fontColorGray, Color.White, x + 170, y, 100, 10);

                }


                // The input file is overwritten. If a lookup or draw throws before this point, the
                // exception skips the save and the file on disk stays as it was.
                pdf.SaveToFile(PdfPath, FileFormat.PDF);
                pdf.Close();
            }
            catch (Exception exc)
            {
                // Logged and passed on, so the caller knows the report was not changed.
                Log.Error("UpdatePdfPersonInfo : Exception ", exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// 编辑 PDF
        /// </summary>
        /// <param name="json"></param>
        /// <param name="readPdfPath"></param>
        /// <param name="savePdfPath"></param>
        /// <param name="readResoursePath"></param>
        /// <param name="readMeasurePath"></param>
        /// <param name="lan"></param>
        public static void EditPdf(ref FootAllDto json, string readPdfPath, string savePdfPath, string readResoursePath, string readMeasurePath, Dictionary<String, String> lan)
        {
            // The document is declared outside the try block so the catch can close it when the
            // failure happens after it was created.
            PdfDocument pdf = null;
            try
            {
                // Every early return below leaves savePdfPath unwritten and json.MesInfo
                // unchanged, and the caller gets no exception.
                if (json == null)
                {
                    Log.Error("EditPdf : 用户 JSON 数据 为空", " 退出生成PDF");
                    return;
                }

                Log.Info("EditPdf : 路径检测 ", " 	PDF模板 ：" + readPdfPath);
                Log.Info("EditPdf : 用户算法测量文件夹 ", " 	算法输出 ：" + readMeasurePath);
                Log.Info("EditPdf : 资源文件夹 ", " 	ResourseFile ：" + readResoursePath);

                // The template has to be a file and both folders have to exist before anything is
                // loaded. Images are later read from readMeasurePath.
                if (!File.Exists(readPdfPath)
                    || !Directory.Exists(readMeasurePath)
                    || !Directory.Exists(readResoursePath))
                {
                    Log.Error("EditPdf : ", "文件夹路径出错, 退出 PDF 生成 ");
                    return;
                }

                // The size check stops a short table before drawing starts. It does not check
                // individual keys, so a table with 400 or more entries that lacks one needed key
                // still throws later, and the catch below handles that.
                if (lan.Count < 400)
                {
                    Log.Error("EditPdf : ", "语言 XML 统计数据条数少于 400 个, 退出 PDF 生成 ");
                    return;
                }


                pdf = new PdfDocument();
                pdf.LoadFromFile(readPdfPath);
                PdfPageBase page1 = pdf.Pages[0];
                // Indexing the second page requires a template with at least two pages. A one-page
                // template throws here, and the catch logs the error and closes the document.
                PdfPageBase page2 = pdf.Pages[1];


                //print basic information
                float x = 50, y = 65 + 26;

                // This is the same header block as in UpdatePdfPersonInfo, but it reads the
                // dictionary passed in. Both branches leave y at 170.
                if (Form2.lanSet == "JAP")
                {
                    DrawText(ref page1, "", font, Color.White, Color.White, x + 0, y + 0, 200 + 200, 91);    //仅为防止挤压， 增加强度， 无任何实际功能

                    DrawText(ref page1, lan["str177"], font, fontColorBlue, Color.White, x + 4, y, 20, 10);
                    DrawText(ref page1, json.device.store, font, fontColorGray, Color.White, x + 28, y, 200, 10);
                    DrawText(ref page1, lan["str178"], font, fontColorBlue, Color.White, x + 310, y, 20, 10);
                    DrawText(ref page1, json.time, font, fontColorGray, Color.White, x + 330, y, 80, 10);


                    // The blue heading bar at y + 13 = 104, with the white heading text from
                    // str171 placed inside it by the next call.
                    DrawText(ref page1, "", font, Color.White, fontColorBlue, x + 0, y + 13, 402, 20);

                    DrawText(ref page1, lan["str171"], font, Color.White, fontColorBlue, x + 185, y + 17, 40, 10);
                    y += 37;
                    DrawText(ref page1, lan["str55"], font, fontColorBlue, Color.White, x + 8, y, 20, 10);
                    DrawText(ref page1, json.user.name, font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, lan["str170"], font, fontColorBlue, Color.White, x + 130, y, 20, 10);
                    DrawText(ref page1, json.user.sex == 1 ? lan["str366"] : lan["str367"], font, fontColorGray, Color.White, x + 170, y, 80, 10);

                    DrawText(ref page1, lan["str172"], font, fontColorBlue, Color.White, x + 260, y, 20, 10);
                    DrawText(ref page1, json.age.ToString(), font, fontColorGray, Color.White, x + 300, y, 80, 10);

                    y += 21;
                    DrawText(ref page1, lan["str87"], font, fontColorBlue, Color.White, x + 8, y, 20, 10);
                    DrawText(ref page1, json.user.stature.ToString() + lan["str88"], font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, lan["str85"], font, fontColorBlue, Color.White, x + 130, y, 20, 10);
                    DrawText(ref page1, json.user.weight.ToString() + lan["str86"], font, fontColorGray, Color.White, x + 170, y, 80, 10);

                    DrawText(ref page1, lan["str174"], font, fontColorBlue, Color.White, x + 260, y, 40, 10);
                    DrawText(ref page1, json.user.shoeSize.ToString(), font, fontColorGray, Color.White, x + 300, y, 80, 10);

                    y += 21;
                    DrawText(ref page1, lan["str175"], font, fontColorBlue, Color.White, x + 8, y, 20, 10);
                    DrawText(ref page1, json.user.phone, font, fontColorGray, Color.White, x + 40, y, 80, 10);

                    DrawText(ref page1, lan["str400"], font, fontColorBlue, Color.White, x + 130, y, 40, 10);
                    DrawText(ref page1, json.user.email, font, fontColorGray, Color.White, x + 170, y, 100, 10);
                }
                else
                {
                    DrawText(ref page1, json.device.store, font, fontColorGray, Color.White, x + 28, y, 200, 10);

                    DrawText(ref page1, json.time, font, fontColorGray, Color.White, x + 330, y, 80, 10);
                    y += 37;
                    DrawText(ref page1, json.user.name, font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, json.user.sex == 1 ? lan["str366"] : lan["str367"], font, fontColorGray, Color.White, x + 170, y, 80, 10);
                    DrawText(ref page1, json.age.ToString(), font, fontColorGray, Color.White, x + 300, y, 80, 10);

                    y += 21;
                    DrawText(ref page1, json.user.stature.ToString() + lan["str88"], font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, json.user.weight.ToString() + lan["str86"], font, fontColorGray, Color.White, x + 170, y, 80, 10);
                    DrawText(ref page1, json.user.shoeSize.ToString(), font, fontColorGray, Color.White, x + 300, y, 80, 10);

                    y += 21;
                    DrawText(ref page1, json.user.phone, font, fontColorGray, Color.White, x + 40, y, 80, 10);
                    DrawText(ref page1, json.user.email, font, fontColorGray, Color.White, x + 170, y, 100, 10);

                }



                // Both header branches end at y = 170, so this moves y to 197.
                y += 10 + 17;

                string str_wideType = "", str_wideDesc = "", str_wideFit = "";
                // Only the left foot's toe_type picks the fit and introduction texts. Codes 0, 1
                // and 2 each map to their own three keys, and any other code maps to str347 for
                // all three.
                switch (json.measurement.left.toe_type)
                {
                    case 0:
                        str_wideType = lan["str305"];
                        str_wideDesc = lan["str308"];

                        str_wideFit = lan["str313"];
                        break;
                    case 1:
                        str_wideType = lan["str304"];
                        str_wideDesc = lan["str307"];

                        str_wideFit = lan["str314"];
                        break;
                    case 2:
                        str_wideType = lan["str303"];
                        str_wideDesc = lan["str306"];

                        str_wideFit = lan["str315"];

                        break;
                    default:
                        str_wideType = lan["str347"];
                        str_wideDesc = lan["str347"];

                        str_wideFit = lan["str347"];
                        break;
                }
                // The results are stored on json.MesInfo so the caller can read them after the
                // call. If a later step throws, the fields set before it keep their new values
                // even though no PDF is saved.
                json.MesInfo.fitShoes = str_wideFit;
                json.MesInfo.footTypeIntroduce = str_wideDesc;

                // y = 207, so the length and width figures sit at y + 48 = 255.
                y += 10;
                // ToString("f1") rounds to one decimal; for example, 245.37 becomes "245.4". The
                // left foot's length and width go at x + 5 and x + 138.
                DrawText(ref page1, json.measurement.left.length.ToString("f1"), fontS, fontColorBlue, Color.White, x + 5, y + 48, 30, 20);
                DrawText(ref page1, (json.measurement.left.width).ToString("f1"), fontS, fontColorBlue, Color.White, x + 138, y + 48, 30, 20);

                // The EN layout moves the right-foot cells 16 and 24 points to the right and
                // narrows them to 15 wide. All other settings use the 30- and 37-wide cells at x +
                // 97 and x + 225.
                if (Form2.lanSet == "EN")
                {
                    DrawText(ref page1, json.measurement.right.length.ToString("f1"), fontS, fontColorBlue, Color.White, x + 113, y + 48, 15, 20);
                    DrawText(ref page1, (json.measurement.right.width).ToString("f1"), fontS, fontColorBlue, Color.White, x + 249, y + 48, 15, 20);
                }
                else
                {
                    DrawText(ref page1, json.measurement.right.length.ToString("f1"), fontS, fontColorBlue, Color.White, x + 97, y + 48, 30, 20);
                    DrawText(ref page1, (json.measurement.right.width).ToString("f1"), fontS, fontColorBlue, Color.White, x + 225, y + 48, 37, 20);
                }



                // For EN only, small labels in fontSs go beside both columns of girths at y + 28,
                // y + 48 and y + 68, that is 10 points above each girth value. The same three keys
                // are used for both feet.
                if (Form2.lanSet == "EN")
                {
                    DrawText(ref page1, lan["str211"], fontSs, fontColorGray, Color.White, x + 271, y + 28, 28, 10);
                    DrawText(ref page1, lan["str212"], fontSs, fontColorGray, Color.White, x + 277, y + 48, 20, 10);
                    DrawText(ref page1, lan["str213"], fontSs, fontColorGray, Color.White, x + 271, y + 68, 46, 10);
                    DrawText(ref page1, lan["str211"], fontSs, fontColorGray, Color.White, x + 371, y + 28, 28, 10);
                    DrawText(ref page1, lan["str212"], fontSs, fontColorGray, Color.White, x + 379, y + 48, 20, 10);
                    DrawText(ref page1, lan["str213"], fontSs, fontColorGray, Color.White, x + 354, y + 68, 46, 10);
                }

                // The girths are drawn in three rows 20 apart (y + 38, y + 58 and y + 78), with
                // the left foot at x + 277 and the right foot at x + 380. With y = 207, the heel
                // girth row is at 245.
                DrawText(ref page1, json.measurement.left.heel_girth.ToString("f1"), fontS, fontColorBlue, Color.White, x + 277, y + 38, 20, 10);
                DrawText(ref page1, json.measurement.left.instep_girth.ToString("f1"), fontS, fontColorBlue, Color.White, x + 277, y + 58, 20, 10);
                DrawText(ref page1, json.measurement.left.ball_girth.ToString("f1"), fontS, fontColorBlue, Color.White, x + 277, y + 78, 30, 15);
                DrawText(ref page1, json.measurement.right.heel_girth.ToString("f1"), fontS, fontColorBlue, Color.White, x + 380, y + 38, 18, 10);
                DrawText(ref page1, json.measurement.right.instep_girth.ToString("f1"), fontS, fontColorBlue, Color.White, x + 380, y + 58, 18, 10);
                DrawText(ref page1, json.measurement.right.ball_girth.ToString("f1"), fontS, fontColorBlue, Color.White, x + 380, y + 78, 17, 17);
                // A single arch-height figure is drawn, taken from the right foot's measurement,
                // at the far right of the row.
                DrawText(ref page1, json.measurement.right.arch_height.ToString("f1"), fontS, fontColorBlue, Color.White, x + 465, y + 79, 20, 15);



                // y = 352. The image row hangs around this line: the toe image starts 5 points
                // above it, the arch image 4 above, and the heel image 13 below.
                y += 145;
                // The result images must be in an images subfolder of the measurement folder,
                // under these fixed names.
                string toePath = Path.Combine(readMeasurePath, "images", "toe.jpg");
                string heelPath = Path.Combine(readMeasurePath, "images", "heel.jpg");
                string archPath = Path.Combine(readMeasurePath, "images", "arch.jpg");

                // A missing image is logged and skipped. The report is still produced, and that
                // slot keeps whatever the template shows there.
                if (File.Exists(toePath))
                {
                    DrawPicture(ref page1, toePath, x + 30, y - 5, 110, 90);
                }
                else
                {
                    Log.Error("EditPdf : ", "toePath :" + toePath);
                }
                if (File.Exists(heelPath))
                {
                    // The heel image is forced to 130×68. DrawPicture stretches any source to
                    // exactly that size.
                    DrawPicture(ref page1, heelPath, x + 184, y + 13, 130, 68);
                }
                else
                {
                    Log.Error("EditPdf : ", "heelPath : " + heelPath);
                }

                if (File.Exists(archPath))
                {
                    DrawPicture(ref page1, archPath, x + 360, y - 4, 100, 90);
                    Log.Info("EditPdf : ", "图片透明背景 archPath : " + archPath);
                }
                else
                {
                    Log.Error("EditPdf : ", "archPath : " + archPath);
                }


                //左右脚文本描述
                DrawText(ref page1, lan["str127"], font, fontColorGray, Color.White, x + 430, y - 25, 20, 10);
                // The two foot labels are drawn twice: above the arch image at y - 25 (327) in
                // gray, and at y + 105 (457) as white text on dark gray boxes.
                DrawText(ref page1, lan["str128"], font, fontColorGray, Color.White, x + 365, y - 25, 20, 10);
                DrawText(ref page1, lan["str127"], font, Color.White, ColorTranslator.FromHtml("#4A4A4A"), x + 378, y + 105, 20, 10);
                DrawText(ref page1, lan["str128"], font, Color.White, ColorTranslator.FromHtml("#484848"), x + 338, y + 105, 20, 10);
                // y = 472, the top edge of the three analysis panels.
                y += 120;


                // The toe panel takes its two values from bunion_index and its two labels from
                // GetToeSet, one per foot. The out arguments write straight into the struct's
                // fields.
                LRInfo toeInfo = new LRInfo();
                toeInfo.left_val = json.measurement.left.bunion_index;
                toeInfo.left_color = GetToeSet(json.measurement.left.bunion_type, lan, out toeInfo.left_str);
                toeInfo.right_val = json.measurement.right.bunion_index;
                toeInfo.right_color = GetToeSet(json.measurement.right.bunion_type, lan, out toeInfo.right_str);
                toeInfo.desc = "";
                // The panel texts follow only the left foot's bunion_type. Code 0 picks one set,
                // -1 picks str347, and every other code, including 1 to 4 and any unexpected
                // value, picks the third set.
                switch (json.measurement.left.bunion_type)
                {
                    case 0:
                        toeInfo.define = lan["str295"];
                        toeInfo.effect = lan["str344"];
                        toeInfo.suggest = lan["str345"];
                        toeInfo.sports = lan["str346"];
                        break;
                    case -1:
                        toeInfo.define = lan["str347"];
                        toeInfo.effect = lan["str347"];
                        toeInfo.suggest = lan["str347"];
                        toeInfo.sports = lan["str347"];
                        break;
                    default:
                        toeInfo.define = lan["str280"];
                        toeInfo.effect = lan["str319"];
                        toeInfo.suggest = lan["str320"];
                        toeInfo.sports = lan["str321"];
                        break;
                }
                // This panel goes at x + 0 (50). The heel and arch panels follow at x + 166 and x
                // + 332, so the three panels are spaced 166 apart.
                DrawLeftRightInfo(ref page1, toeInfo, font, fontColorGray, Color.WhiteSmoke, Color.White, x + 0, y);

                json.MesInfo.thumbTesting = toeInfo.define;


                // Unlike the toe and arch panels, the heel panel fills desc, so DrawLeftRightInfo
                // also draws the descriptive box to the right of the two values.
                LRInfo heelInfo = new LRInfo();
                heelInfo.left_val = json.measurement.left.pronation_index;
                heelInfo.left_color = GetHeelSet(json.measurement.left.pronation_type, lan, out heelInfo.left_str);
                heelInfo.right_val = json.measurement.right.pronation_index;
                heelInfo.right_color = GetHeelSet(json.measurement.right.pronation_type, lan, out heelInfo.right_str);
                // Codes 1 and 3 share define, effect, suggest and sports and differ only in desc;
                // codes 2 and 4 work the same way. All four use sports key str323.
                switch (json.measurement.left.pronation_type)
                {
                    case 0:
                        heelInfo.desc = lan["str329"];
                        heelInfo.define = lan["str281"];
                        heelInfo.effect = lan["str353"];
                        heelInfo.suggest = lan["str352"];
                        heelInfo.sports = lan["str351"];
                        break;
                    case 1:
                        heelInfo.desc = lan["str330"];
                        heelInfo.define = lan["str282"];
                        heelInfo.effect = lan["str335"];
                        heelInfo.suggest = lan["str322"];
                        heelInfo.sports = lan["str323"];
                        break;
                    case 2:
                        heelInfo.desc = lan["str331"];
                        heelInfo.define = lan["str283"];
                        heelInfo.effect = lan["str334"];
                        heelInfo.suggest = lan["str350"];
                        heelInfo.sports = lan["str323"];
                        break;
                    case 3:
                        heelInfo.desc = lan["str332"];
                        heelInfo.define = lan["str282"];
                        heelInfo.effect = lan["str335"];
                        heelInfo.suggest = lan["str322"];
                        heelInfo.sports = lan["str323"];
                        break;
                    case 4:
                        heelInfo.desc = lan["str333"];
                        heelInfo.define = lan["str283"];
                        heelInfo.effect = lan["str334"];
                        heelInfo.suggest = lan["str350"];
                        heelInfo.sports = lan["str323"];
                        break;
                    default:
                        heelInfo.desc = lan["str347"];
                        heelInfo.define = lan["str347"];
                        heelInfo.effect = lan["str347"];
                        heelInfo.suggest = lan["str347"];
                        heelInfo.sports = lan["str347"];
                        break;
                }
                DrawLeftRightInfo(ref page1, heelInfo, font, fontColorGray, Color.WhiteSmoke, Color.White, x + 166, y);

                json.MesInfo.heelTesting = heelInfo.define;

                LRInfo archInfo = new LRInfo();

                archInfo.left_val = json.measurement.right.arch_index;
                archInfo.left_color = GetArchSet(json.measurement.right.arch_type, lan, out archInfo.left_str);
                archInfo.right_val = json.measurement.left.arch_index;
                archInfo.right_color = GetArchSet(json.measurement.left.arch_type, lan, out archInfo.right_str);
                archInfo.desc = "";
                // Codes 1 and 3 share one text set and codes 2 and 4 share another. This matches
                // how GetArchSet groups the same codes by label prefix.
                switch (json.measurement.left.arch_type)
                {
                    case 0:
                        archInfo.define = lan["str293"];
                        archInfo.effect = lan["str364"];
                        archInfo.suggest = lan["str363"];
                        archInfo.sports = lan["str362"];
                        break;
                    case 1:
                    case 3:
                        archInfo.define = lan["str294"];
                        archInfo.effect = lan["str324"];
                        archInfo.suggest = lan["str361"];
                        archInfo.sports = lan["str360"];
                        break;
                    case 2:
                    case 4:
                        archInfo.define = lan["str284"];
                        archInfo.effect = lan["str324"];
                        archInfo.suggest = lan["str325"];
                        archInfo.sports = lan["str326"];
                        break;
                    default:
                        archInfo.define = lan["str347"];
                        archInfo.effect = lan["str347"];
                        archInfo.suggest = lan["str347"];
                        archInfo.sports = lan["str347"];
                        break;
                }
                DrawLeftRightInfo(ref page1, archInfo, font, fontColorGray, Color.WhiteSmoke, Color.White, x + 332, y);

                json.MesInfo.archTesting = archInfo.define;


                // y = 675. The closing summary line is drawn here in a box 480 wide and 32 high.
                y += 203;
                int left_arch = json.measurement.left.arch_type;
                int right_arch = json.measurement.right.arch_type;
                int left_pronation = json.measurement.left.pronation_type;
                int right_pronation = json.measurement.right.pronation_type;

                string str = "";
                // The summary is built from the arch codes first. A left code of 1 or 3 (or 2 or
                // 4) decides on its own; a left code of 0 lets the right code decide. For example,
                // left 0 with right 3 gives str316, left 2 gives str317 whatever the right code
                // is, and left 0 with right 5 leaves the string empty.
                switch (left_arch)
                {
                    case 0:
                        if (left_arch == 0 && right_arch == 0)
                        {
                            str = lan["str348"];
                        }
                        else if (left_arch == 0 && right_arch != 0)
                        {
                            if (right_arch == 1 || right_arch == 3)
                            {
                                str = lan["str316"];
                            }
                            else if (right_arch == 2 || right_arch == 4)
                            {
                                str = lan["str317"];
                            }
                        }
                        break;
                    case 1:
                    case 3:
                        str = lan["str316"];
                        break;
                    case 2:
                    case 4:
                        str = lan["str317"];
                        break;
                }
                // The same rule applies to pronation, and the result is appended with no
                // separator. For example, left 0 with right 0 appends str359, and left 1 appends
                // str358. A left code outside 0 to 4 appends nothing.
                switch (left_pronation)
                {
                    case 0:
                        if (left_pronation == 0 && right_pronation == 0)
                        {
                            str += lan["str359"];
                        }
                        else if (left_pronation == 0 && right_pronation != 0)
                        {
                            if (right_pronation == 1 || right_pronation == 3)
                            {
                                str += lan["str358"];
                            }
                            else if (right_pronation == 2 || right_pronation == 4)
                            {
                                str += lan["str357"];
                            }
                        }
                        break;
                    case 1:
                    case 3:
                        str += lan["str358"];
                        break;
                    case 2:
                    case 4:
                        str += lan["str357"];
                        break;
                }
                // When neither switch matched, an empty white box is still drawn and
                // footTypeAnalysis is set to "".
                DrawText(ref page1, str, font, fontColorGray, Color.White, x + 8, y, 480, 32);

                json.MesInfo.footTypeAnalysis = str;

                // The result is saved to savePdfPath, so the template at readPdfPath is never
                // modified.
                pdf.SaveToFile(savePdfPath, FileFormat.PDF);
                pdf.Close();
            }
            catch (Exception exc)
            {
                // Failures are logged and printed but not rethrown. The caller sees a normal
                // return, and savePdfPath may not exist afterwards.
                Log.Error("EditPdf : Exception ", " PDF生成异常信息 : " + exc.ToString());
                Console.WriteLine(exc.ToString());
                // pdf is still null when the failure came before the document was created, so the
                // null-conditional call skips the close.
                pdf?.Close();
            }
        }
        /// <summary>
        /// 编辑 PDF -- JAP
        /// </summary>
        /// <param name="json"></param>
        /// <param name="readPdfPath"></param>
        /// <param name="savePdfPath"></param>
        /// <param name="readResoursePath"></param>
        /// <param name="readMeasurePath"></param>
        /// <param name="lan"></param>
        public static void EditPdfJAP(ref FootAllDto json, string readPdfPath, string savePdfPath, string readResoursePath, string readMeasurePath, Dictionary<String, String> lan)
        {
            // This follows the same flow as EditPdf, with a different header arrangement and its
            // own coordinates. The guards, MesInfo updates, panel texts and summary rules are the
            // same as in EditPdf.
            PdfDocument pdf = null;
            try
            {
                if (json == null)
                {
                    Log.Error("EditPdf : 用户 JSON 数据 为空", " 退出生成PDF");
                    return;
                }

                Log.Info("EditPdf : 路径检测 ", " 	PDF模板 ：" + readPdfPath);
                Log.Info("EditPdf : 用户算法测量文件夹 ", " 	算法输出 ：" + readMeasurePath);
                Log.Info("EditPdf : 资源文件夹 ", " 	ResourseFile ：" + readResoursePath);

                if (!File.Exists(readPdfPath)
                    || !Directory.Exists(readMeasurePath)
                    || !Directory.Exists(readResoursePath))
                {
                    Log.Error("EditPdf : ", "文件夹路径出错, 退出 PDF 生成 ");
                    return;
                }

                // As in EditPdf, a table with fewer than 400 entries stops the run before the
                // template is loaded.
                if (lan.Count < 400)
                {
                    Log.Error("EditPdf : ", "语言 XML 统计数据条数少于 400 个, 退出 PDF 生成 ");
                    return;
                }


                pdf = new PdfDocument();
                pdf.LoadFromFile(readPdfPath);
                PdfPageBase page1 = pdf.Pages[0];
                // This needs the same two-page template; a one-page file throws here and is caught
                // below.
                PdfPageBase page2 = pdf.Pages[1];


                // All measurement values in this layout use font rather than the smaller fontS.

                //print basic information
                float x = 50, y = 65 + 26;

                // y goes 91 → 124 → 145 → 166 across three rows of three columns. The columns sit
                // at about x + 40, x + 190 and x + 290, with small shifts on the last row.
                y += 33;
                DrawText(ref page1, json.user.name, font, fontColorGray, Color.White, x + 40, y, 70, 10);
                // Stature and weight share one cell. For example, 170 and 60 become "170" + str88
                // + " / " + "60" + str86.
                DrawText(ref page1, json.user.stature.ToString() + lan["str88"] + " / " + json.user.weight.ToString() + lan["str86"], font, fontColorGray, Color.White, x + 190, y, 70, 10);
                DrawText(ref page1, json.device.store, font, fontColorGray, Color.White, x + 290, y, 100, 10);
                y += 21;
                // As in EditPdf, only a sex code of 1 selects str366; every other value gets
                // str367.
                DrawText(ref page1, json.user.sex == 1 ? lan["str366"] : lan["str367"], font, fontColorGray, Color.White, x + 40, y, 70, 10);
                DrawText(ref page1, json.user.shoeSize.ToString(), font, fontColorGray, Color.White, x + 190, y, 70, 10);
                DrawText(ref page1, json.time, font, fontColorGray, Color.White, x + 290, y, 80, 10);

                y += 21;
                DrawText(ref page1, json.age.ToString(), font, fontColorGray, Color.White, x + 40, y, 70, 10);
                DrawText(ref page1, json.user.phone, font, fontColorGray, Color.White, x + 195, y, 70, 10);
                DrawText(ref page1, json.user.email, font, fontColorGray, Color.White, x + 310, y, 80, 10);



                // y = 197 here, the same value EditPdf reaches at this point.
                y += 31;

                string str_wideType = "", str_wideDesc = "", str_wideFit = "";
                // The same toe_type rule as in EditPdf: codes 0 to 2 each pick three keys, and
                // anything else picks str347.
                switch (json.measurement.left.toe_type)
                {
                    case 0:
                        str_wideType = lan["str305"];
                        str_wideDesc = lan["str308"];
                        str_wideFit = lan["str313"];
                        break;
                    case 1:
                        str_wideType = lan["str304"];
                        str_wideDesc = lan["str307"];
                        str_wideFit = lan["str314"];
                        break;
                    case 2:
                        str_wideType = lan["str303"];
                        str_wideDesc = lan["str306"];
                        str_wideFit = lan["str315"];
                        break;
                    default:
                        str_wideType = lan["str347"];
                        str_wideDesc = lan["str347"];
                        str_wideFit = lan["str347"];
                        break;
                }
                json.MesInfo.fitShoes = str_wideFit;
                json.MesInfo.footTypeIntroduce = str_wideDesc;

                // y = 209, two more than in EditPdf, so the length and width figures sit at y + 45
                // = 254. All four values use the same x positions as EditPdf's non-EN layout.
                y += 12;
                DrawText(ref page1, json.measurement.left.length.ToString("f1"), font, fontColorBlue, Color.White, x + 5, y + 45, 30, 20);
                DrawText(ref page1, json.measurement.right.length.ToString("f1"), font, fontColorBlue, Color.White, x + 97, y + 45, 30, 20);
                DrawText(ref page1, (json.measurement.left.width).ToString("f1"), font, fontColorBlue, Color.White, x + 138, y + 45, 30, 20);
                DrawText(ref page1, (json.measurement.right.width).ToString("f1"), font, fontColorBlue, Color.White, x + 225, y + 45, 35, 20);

                // The girth rows here are at y + 37, y + 55 and y + 81, so the spacing is uneven,
                // unlike EditPdf's 20-point steps.
                DrawText(ref page1, json.measurement.left.heel_girth.ToString("f1"), font, fontColorBlue, Color.White, x + 277, y + 37, 20, 10);
                DrawText(ref page1, json.measurement.left.instep_girth.ToString("f1"), font, fontColorBlue, Color.White, x + 277, y + 55, 20, 10);
                DrawText(ref page1, json.measurement.left.ball_girth.ToString("f1"), font, fontColorBlue, Color.White, x + 277, y + 81, 20, 10);
                DrawText(ref page1, json.measurement.right.heel_girth.ToString("f1"), font, fontColorBlue, Color.White, x + 379, y + 37, 20, 10);
                DrawText(ref page1, json.measurement.right.instep_girth.ToString("f1"), font, fontColorBlue, Color.White, x + 379, y + 55, 20, 10);
                DrawText(ref page1, json.measurement.right.ball_girth.ToString("f1"), font, fontColorBlue, Color.White, x + 379, y + 81, 20, 10);
                DrawText(ref page1, json.measurement.right.arch_height.ToString("f1"), font, fontColorBlue, Color.White, x + 465, y + 76, 20, 15);


                // y = 352 again, so the image row lands at the same height as in EditPdf even
                // though the rows above it differ.
                y += 143;
                string toePath = Path.Combine(readMeasurePath, "images", "toe.jpg");
                string heelPath = Path.Combine(readMeasurePath, "images", "heel.jpg");
                string archPath = Path.Combine(readMeasurePath, "images", "arch.jpg");

                if (File.Exists(toePath))
                {
                    DrawPicture(ref page1, toePath, x + 30, y - 5, 110, 90);
                }
                else
                {
                    Log.Error("EditPdf : ", "toePath :" + toePath);
                }
                if (File.Exists(heelPath))
                {
                    // The heel image here is 65 high with its top at y + 15, compared with 68 and
                    // y + 13 in EditPdf.
                    DrawPicture(ref page1, heelPath, x + 184, y + 15, 130, 65);
                }
                else
                {
                    Log.Error("EditPdf : ", "heelPath : " + heelPath);
                }

                if (File.Exists(archPath))
                {
                    DrawPicture(ref page1, archPath, x + 360, y - 4, 100, 90);
                    Log.Info("EditPdf : ", "图片透明背景 archPath : " + archPath);
                }
                else
                {
                    Log.Error("EditPdf : ", "archPath : " + archPath);
                }


                //左右脚文本描述
                DrawText(ref page1, lan["str127"], font, fontColorGray, Color.White, x + 430, y - 25, 20, 10);
                DrawText(ref page1, lan["str128"], font, fontColorGray, Color.White, x + 365, y - 25, 20, 10);
                // Both labels under the images use the same dark fill here, whereas EditPdf uses
                // two slightly different grays.
                DrawText(ref page1, lan["str127"], font, Color.White, ColorTranslator.FromHtml("#545d6c"), x + 378, y + 105, 20, 10);
                DrawText(ref page1, lan["str128"], font, Color.White, ColorTranslator.FromHtml("#545d6c"), x + 338, y + 105, 20, 10);
                // y = 472, the same panel top as in EditPdf.
                y += 120;



                // The three panel blocks from here match EditPdf: each takes its values and labels
                // from both feet and its texts from the left foot's type code.
                LRInfo toeInfo = new LRInfo();
                toeInfo.left_val = json.measurement.left.bunion_index;
                toeInfo.left_color = GetToeSet(json.measurement.left.bunion_type, lan, out toeInfo.left_str);
                toeInfo.right_val = json.measurement.right.bunion_index;
                toeInfo.right_color = GetToeSet(json.measurement.right.bunion_type, lan, out toeInfo.right_str);
                toeInfo.desc = "";
                switch (json.measurement.left.bunion_type)
                {
                    case 0:
                        toeInfo.define = lan["str295"];
                        toeInfo.effect = lan["str344"];
                        toeInfo.suggest = lan["str345"];
                        toeInfo.sports = lan["str346"];
                        break;
                    case -1:
                        toeInfo.define = lan["str347"];
                        toeInfo.effect = lan["str347"];
                        toeInfo.suggest = lan["str347"];
                        toeInfo.sports = lan["str347"];
                        break;
                    default:
                        toeInfo.define = lan["str280"];
                        toeInfo.effect = lan["str319"];
                        toeInfo.suggest = lan["str320"];
                        toeInfo.sports = lan["str321"];
                        break;
                }
                DrawLeftRightInfo(ref page1, toeInfo, font, fontColorGray, Color.WhiteSmoke, Color.White, x + 0, y);

                json.MesInfo.thumbTesting = toeInfo.define;


                LRInfo heelInfo = new LRInfo();
                heelInfo.left_val = json.measurement.left.pronation_index;
                heelInfo.left_color = GetHeelSet(json.measurement.left.pronation_type, lan, out heelInfo.left_str);
                heelInfo.right_val = json.measurement.right.pronation_index;
                heelInfo.right_color = GetHeelSet(json.measurement.right.pronation_type, lan, out heelInfo.right_str);
                switch (json.measurement.left.pronation_type)
                {
                    case 0:
                        heelInfo.desc = lan["str329"];
                        heelInfo.define = lan["str281"];
                        heelInfo.effect = lan["str353"];
                        heelInfo.suggest = lan["str352"];
                        heelInfo.sports = lan["str351"];
                        break;
                    case 1:
                        heelInfo.desc = lan["str330"];
                        heelInfo.define = lan["str282"];
                        heelInfo.effect = lan["str335"];
                        heelInfo.suggest = lan["str322"];
                        heelInfo.sports = lan["str323"];
                        break;
                    case 2:
                        heelInfo.desc = lan["str331"];
                        heelInfo.define = lan["str283"];
                        heelInfo.effect = lan["str334"];
                        heelInfo.suggest = lan["str350"];
                        heelInfo.sports = lan["str323"];
                        break;
                    case 3:
                        heelInfo.desc = lan["str332"];
                        heelInfo.define = lan["str282"];
                        heelInfo.effect = lan["str335"];
                        heelInfo.suggest = lan["str322"];
                        heelInfo.sports = lan["str323"];
                        break;
                    case 4:
                        heelInfo.desc = lan["str333"];
                        heelInfo.define = lan["str283"];
                        heelInfo.effect = lan["str334"];
                        heelInfo.suggest = lan["str350"];
                        heelInfo.sports = lan["str323"];
                        break;
                    default:
                        heelInfo.desc = lan["str347"];
                        heelInfo.define = lan["str347"];
                        heelInfo.effect = lan["str347"];
                        heelInfo.suggest = lan["str347"];
                        heelInfo.sports = lan["str347"];
                        break;
                }
                DrawLeftRightInfo(ref page1, heelInfo, font, fontColorGray, Color.WhiteSmoke, Color.White, x + 166, y);

                json.MesInfo.heelTesting = heelInfo.define;

                LRInfo archInfo = new LRInfo();

                archInfo.left_val = json.measurement.right.arch_index;
                archInfo.left_color = GetArchSet(json.measurement.right.arch_type, lan, out archInfo.left_str);

                // The chosen arch labels are printed to the console as well. This output does not
                // affect the document.
                Console.WriteLine("archInfo.left_str :" + archInfo.left_str);
                archInfo.right_val = json.measurement.left.arch_index;
                archInfo.right_color = GetArchSet(json.measurement.left.arch_type, lan, out archInfo.right_str);
                Console.WriteLine("archInfo.right_str :" + archInfo.right_str);

                archInfo.desc = "";
                switch (json.measurement.left.arch_type)
                {
                    case 0:
                        archInfo.define = lan["str293"];
                        archInfo.effect = lan["str364"];
                        archInfo.suggest = lan["str363"];
                        archInfo.sports = lan["str362"];
                        break;
                    case 1:
                    case 3:
                        archInfo.define = lan["str294"];
                        archInfo.effect = lan["str324"];
                        archInfo.suggest = lan["str361"];
                        archInfo.sports = lan["str360"];
                        break;
                    case 2:
                    case 4:
                        archInfo.define = lan["str284"];
                        archInfo.effect = lan["str324"];
                        archInfo.suggest = lan["str325"];
                        archInfo.sports = lan["str326"];
                        break;
                    default:
                        archInfo.define = lan["str347"];
                        archInfo.effect = lan["str347"];
                        archInfo.suggest = lan["str347"];
                        archInfo.sports = lan["str347"];
                        break;
                }
                DrawLeftRightInfo(ref page1, archInfo, font, fontColorGray, Color.WhiteSmoke, Color.White, x + 332, y);

                json.MesInfo.archTesting = archInfo.define;


                // y = 675; the summary uses the same arch-then-pronation rule as in EditPdf.
                y += 203;
                int left_arch = json.measurement.left.arch_type;
                int right_arch = json.measurement.right.arch_type;
                int left_pronation = json.measurement.left.pronation_type;
                int right_pronation = json.measurement.right.pronation_type;

                string str = "";
                switch (left_arch)
                {
                    case 0:
                        if (left_arch == 0 && right_arch == 0)
                        {
                            str = lan["str348"];
                        }
                        else if (left_arch == 0 && right_arch != 0)
                        {
                            if (right_arch == 1 || right_arch == 3)
                            {
                                str = lan["str316"];
                            }
                            else if (right_arch == 2 || right_arch == 4)
                            {
                                str = lan["str317"];
                            }
                        }
                        break;
                    case 1:
                    case 3:
                        str = lan["str316"];
                        break;
                    case 2:
                    case 4:
                        str = lan["str317"];
                        break;
                }
                switch (left_pronation)
                {
                    case 0:
                        if (left_pronation == 0 && right_pronation == 0)
                        {
                            str += lan["str359"];
                        }
                        else if (left_pronation == 0 && right_pronation != 0)
                        {
                            if (right_pronation == 1 || right_pronation == 3)
                            {
                                str += lan["str358"];
                            }
                            else if (right_pronation == 2 || right_pronation == 4)
                            {
                                str += lan["str357"];
                            }
                        }
                        break;
                    case 1:
                    case 3:
                        str += lan["str358"];
                        break;
                    case 2:
                    case 4:
                        str += lan["str357"];
                        break;
                }
                DrawText(ref page1, str, font, fontColorGray, Color.White, x + 8, y, 480, 32);

                json.MesInfo.footTypeAnalysis = str;
                // The same save and error handling as EditPdf: the result goes to savePdfPath, and
                // failures are logged, printed and swallowed.
                pdf.SaveToFile(savePdfPath, FileFormat.PDF);
                pdf.Close();

            }
            catch (Exception exc)
            {
                Log.Error("EditPdf : Exception ", " PDF生成异常信息 : " + exc.ToString());
                Console.WriteLine(exc.ToString());
                pdf?.Close();
            }
        }



        /// <summary>
        /// Holds the values, labels, colours and texts for one analysis panel. Because it is a
        /// struct, DrawLeftRightInfo receives a copy, and nothing it changes reaches the caller.
        /// </summary>
        public struct LRInfo
        {
            /// <summary>
            /// The panel's numeric index for each foot, printed with two decimals.
            /// </summary>
            public double left_val;
            public string left_str;
            /// <summary>
            /// The colour each foot's label is drawn in, as returned by the Get*Set helpers.
            /// </summary>
            public Color left_color;
            public double right_val;
            public string right_str;
            public Color right_color;
            /// <summary>
            /// desc is drawn only when it is not exactly "". The toe and arch panels set it to ""
            /// to keep that box off.
            /// </summary>
            public string desc;
            public string define;
            public string effect;
            public string suggest;
            public string sports;
        };

        /// <summary>
        /// Lays out one panel with its top-left corner at (x, y). The two values sit side by side
        /// in the top row, with the two labels 17 below them and an optional desc box to the right.
        /// Below that, define, effect, suggest and sports are stacked at y + 44, y + 97, y + 120
        /// and y + 143. The upper part always uses the static fontS; the font argument affects only
        /// the four lower blocks.
        /// </summary>
        public static void DrawLeftRightInfo(ref PdfPageBase page, LRInfo info, PdfTrueTypeFont font, Color front, Color backUp, Color backDown, float x, float y)
        {
            try
            {
                // f2 gives two decimals; for example, 0.5 becomes "0.50". The left value goes at x
                // + 5 and the right value at x + 45, each in a 25-wide box.
                DrawText(ref page, info.left_val.ToString("f2"), fontS, front, backUp, x + 5, y, 25, 15);
                DrawText(ref page, info.right_val.ToString("f2"), fontS, front, backUp, x + 45, y, 25, 15);
                // The labels are drawn in the colours the Get*Set helpers returned, not in the
                // front colour used for everything else.
                DrawText(ref page, info.left_str, fontS, info.left_color, backUp, x + 3, y + 17, 35, 20);
                DrawText(ref page, info.right_str, fontS, info.right_color, backUp, x + 41, y + 17, 35, 20);
                // A null desc is not equal to "", so it passes this test. DrawText then turns the
                // null into an empty string and draws an empty box.
                if (info.desc != "")
                {
                    DrawText(ref page, info.desc, fontS, front, backUp, x + 81, y + 5, 78, 30);
                }
                // define gets the tallest box (49) so it can hold longer text. The three rows
                // below it are 20 high, with gaps of 4, 3 and 3 points between them.
                DrawText(ref page, info.define, font, front, backDown, x + 37, y + 44, 124, 49);
                DrawText(ref page, info.effect, font, front, backDown, x + 37, y + 97, 124, 20);
                DrawText(ref page, info.suggest, font, front, backDown, x + 37, y + 120, 124, 20);
                DrawText(ref page, info.sports, font, front, backDown, x + 37, y + 143, 124, 20);
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// 拇外翻（Bunion）测试
        /// </summary>
        /// <param name="type"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Color GetToeSet(int type, Dictionary<String, String> lan, out string str)
        {
            //颜色设置
            switch (type)
            {
                // Every branch returns DimGray and differs only in the label written to str. A code
                // outside 0-4 gives the no-data text.
                case 0:
                    //normal
                    str = lan["str275"];
                    // Codes 0 to 4 each map to their own key, str275 to str279.
                    break;
                case 1:
                    //mild
                    str = lan["str276"];
                    break;
                case 2:
                    //moderate
                    str = lan["str277"];
                    break;
                case 3:
                    //severe
                    str = lan["str278"];
                    break;
                case 4:
                    //severe
                    str = lan["str279"];
                    break;
                default:
                    // When a key is absent from lan, the lookup throws before str is assigned, and
                    // the exception reaches the caller's catch.
                    str = lan["str347"];
                    break;
            }
            return Color.DimGray;
        }
        /// <summary>
        /// 足跟倾斜（Pronation）测试
        /// </summary>
        /// <param name="type"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Color GetHeelSet(int type, Dictionary<String, String> lan, out string str)
        {
            //颜色设置
            switch (type)
            {
                // Codes 1 to 4 pair a grade key with a second key in parentheses. Codes 1 and 2
                // share str276, codes 3 and 4 share str278, odd codes use str382 and even codes
                // use str381. For example, code 4 gives lan["str278"] + "(" + lan["str381"] + ")".
                case 0:
                    //normal
                    str = lan["str275"];
                    break;
                case 1:
                    //mild
                    str = lan["str276"] + "(" + lan["str382"] + ")";
                    break;
                case 2:
                    //moderate
                    str = lan["str276"] + "(" + lan["str381"] + ")";
                    break;
                case 3:
                    //severe
                    str = lan["str278"] + "(" + lan["str382"] + ")";
                    break;
                case 4:
                    //severe
                    str = lan["str278"] + "(" + lan["str381"] + ")";
                    break;
                // Any other code, including negative ones, gets str347 with no parentheses.
                default:
                    str = lan["str347"];
                    break;
            }
            // The colour is the same for every code; only the label text varies.
            return Color.DimGray;
        }

        /// <summary>
        /// 足弓分析（Arch）测试
        /// </summary>
        /// <param name="type"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Color GetArchSet(int type, Dictionary<String, String> lan, out string str)
        {
            //颜色设置
            switch (type)
            {
                // Code 0 uses str275, the same key the other two helpers use for code 0.
                case 0:
                    str = lan["str275"];
                    break;
                case 1:
                    // Odd codes use prefix str301 and even codes use str302. Codes 1 and 2 take
                    // suffix str383, and codes 3 and 4 take str385. For example, code 3 gives
                    // lan["str301"] + "(" + lan["str385"] + ")".
                    str = lan["str301"] + "(" + lan["str383"] + ")";
                    break;
                case 2:
                    str = lan["str302"] + "(" + lan["str383"] + ")";
                    break;
                case 3:
                    str = lan["str301"] + "(" + lan["str385"] + ")";
                    break;
                case 4:
                    str = lan["str302"] + "(" + lan["str385"] + ")";
                    break;
                default:
                    // Codes outside 0 to 4 give str347 alone.
                    str = lan["str347"];
                    break;
            }
            // This returns a fixed colour, as the other two helpers do.
            return Color.DimGray;
        }
        /// <summary>
        /// 输出文字在 PDF 的 对应坐标上
        /// </summary>
        /// <param name="page"></param>
        /// <param name="s"></param>
        /// <param name="font"></param>
        /// <param name="force"></param>
        /// <param name="back"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        public static void DrawText(ref PdfPageBase page, string s, PdfTrueTypeFont font, Color force, Color back, float x, float y, float w, float h)
        {
            // Any exception from the canvas is swallowed without logging. A failed call leaves
            // that box or its text missing, and the caller carries on drawing.
            try
            {
                // Null becomes an empty string, so the background box is still painted and
                // DrawString gets a real string.
                s = s == null ? "" : s;
                // The box is given by its top-left corner and size in page units, the same
                // coordinates every caller above passes.
                RectangleF drawRectangle = new RectangleF(x, y, w, h);
                // In test mode the border is light pink so each box can be seen. Otherwise the
                // border and fill share the back colour, so the box only covers what lies under
                // it.
                if (PdfTest)
                    page.Canvas.DrawRectangle(new PdfPen(new PdfRGBColor(Color.LightPink)),
                         new PdfSolidBrush(new PdfRGBColor(back)),
                         drawRectangle);
                else
                    page.Canvas.DrawRectangle(new PdfPen(new PdfRGBColor(back)),
                         new PdfSolidBrush(new PdfRGBColor(back)),
                         drawRectangle);

                // The text is drawn after the rectangle; swapping the two calls would paint the
                // box over the text. The string is laid out inside drawRectangle rather than at a
                // single point.
                page.Canvas.DrawString(s, font, new PdfSolidBrush(new PdfRGBColor(force)),
                         drawRectangle, false);
            }
            catch (Exception exc)
            {
            }
        }
        /// <summary>
        /// 输出图片在 PDF 的 对应坐标上
        /// </summary>
        /// <param name="page"></param>
        /// <param name="filePath"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        public static void DrawPicture(ref PdfPageBase page, string filePath, float x, float y, float w, float h)
        {
            // Errors, including a missing or unreadable image, are logged with the file path and
            // swallowed, so the page keeps whatever was drawn before.
            try
            {
                // The image is loaded first, so a bad file fails before the white box is painted
                // and the page is left untouched.
                PdfImage pic = PdfImage.FromFile(filePath);
                RectangleF drawRectangle = new RectangleF(x, y, w, h);
                // The fill is always white here, whatever the page shows, unlike DrawText, which
                // takes its fill colour as a parameter.
                if (PdfTest)
                    page.Canvas.DrawRectangle(new PdfPen(new PdfRGBColor(Color.LightPink)),
                   new PdfSolidBrush(new PdfRGBColor(Color.White)),
                   drawRectangle);
                else
                    page.Canvas.DrawRectangle(new PdfPen(new PdfRGBColor(Color.White)),
                   new PdfSolidBrush(new PdfRGBColor(Color.White)),
                   drawRectangle);
                // The image is scaled to exactly w × h, regardless of its own aspect ratio.
                page.Canvas.DrawImage(pic, x, y, w, h);
            }
            catch (Exception exc)
            {
                Log.Error("DrawPicture : Exception ", filePath + " : " + exc.Message);
            }
        }










        /// <summary>
        /// 创建 PDF
        /// </summary>
        public static void CreatPdf()
        {
            //创建PDF文档并添加页面
            PdfDocument doc = new PdfDocument();
            // Builds a one-page sample form from scratch and does not read any report data. There
            // is no try block, so any error goes straight to the caller.
            PdfPageBase page1 = doc.Pages.Add();
            // x = 60 is where every field rectangle starts, and the field labels are drawn at x =
            // 10. y moves down after each field.
            float x = 60, y = 20;
            //创建绘制字符串所用的画刷与字体
            PdfSolidBrush brush = new PdfSolidBrush(new PdfRGBColor(Color.Brown)); //画笔用于画字体颜色
            PdfSolidBrush brushBlack = new PdfSolidBrush(new PdfRGBColor(Color.Black));
            PdfTrueTypeFont font = new PdfTrueTypeFont(new Font("微软雅黑", 11, FontStyle.Regular), true);//创建字体格式
            page1.BackgroundColor = Color.Gray;
            //绘制圆弧
            PdfPen redPen = new PdfPen(new PdfRGBColor(Color.Blue));
            RectangleF rectangle = new RectangleF(x, y, 150, 150);
            // Draws an arc inside the 150×150 square at (60, 20), starting at 30 degrees and
            // sweeping 50 degrees.
            page1.Canvas.DrawArc(redPen, rectangle, 30, 50);

            #region 添加表单域

            // 姓名
            page1.Canvas.DrawString("姓名:", font, brush, new PointF(10, y));
            // The text box is 150 wide and 18 high, level with its label. y then advances 30 to
            // the next row.
            RectangleF rectangle1 = new RectangleF(x, y, 150, 18);

            //添加文本框域
            PdfTextBoxField textBoxField = new PdfTextBoxField(page1, "姓名");
            textBoxField.Bounds = rectangle1;
            textBoxField.Font = font;
            doc.Form.Fields.Add(textBoxField);
            y += 30;
            //复选框																		
            page1.Canvas.DrawString("民族:", font, brush, new PointF(10, y));
            RectangleF rectangle2 = new RectangleF(x, y, 15, 15);
            // These are two separate check-box fields, both unchecked at first. Because they are
            // independent fields, both can be ticked at the same time.
            PdfCheckBoxField checkBoxField1 = new PdfCheckBoxField(page1, "选项1");
            checkBoxField1.Bounds = rectangle2;
            checkBoxField1.Checked = false;
            page1.Canvas.DrawString("汉族", font, brushBlack, new PointF(x + 20, y));
            RectangleF rectangle3 = new RectangleF(x + 70, y, 15, 15);
            PdfCheckBoxField checkBoxField2 = new PdfCheckBoxField(page1, "选项2");
            checkBoxField2.Bounds = rectangle3;
            checkBoxField2.Checked = false;
            page1.Canvas.DrawString("少数民族", font, brushBlack, new PointF(x + 90, y));
            // Both check boxes are added to the form only after their labels have been drawn.
            doc.Form.Fields.Add(checkBoxField1);
            doc.Form.Fields.Add(checkBoxField2);
            y += 30;

            page1.Canvas.DrawString("分公司:", font, brush, new PointF(10, y));
            // The list box is 50 high, so y advances 60 afterwards instead of the usual 30.
            RectangleF rectangle4 = new RectangleF(x, y, 150, 50);
            PdfListBoxField listBoxField = new PdfListBoxField(page1, "分公司");
            listBoxField.Items.Add(new PdfListFieldItem("成都", "成都"));
            listBoxField.Items.Add(new PdfListFieldItem("武汉", "武汉"));
            listBoxField.Items.Add(new PdfListFieldItem("深圳", "深圳"));
            listBoxField.Bounds = rectangle4;
            listBoxField.Font = font;
            doc.Form.Fields.Add(listBoxField);
            y += 60;

            //单选按钮
            page1.Canvas.DrawString("性别:", font, brush, new PointF(10, y));
            // Unlike the check boxes, the two items belong to one radio field, so choosing one
            // clears the other.
            PdfRadioButtonListField rbtnLstField = new PdfRadioButtonListField(page1, "性别");
            PdfRadioButtonListItem rbtnLstFirstItem = new PdfRadioButtonListItem("选项1");
            RectangleF rectangle5 = new RectangleF(x, y, 15, 15);
            rbtnLstFirstItem.Bounds = rectangle5;
            page1.Canvas.DrawString("男", font, brushBlack, new PointF(x + 20, y));
            PdfRadioButtonListItem rbtnLstSecondItem = new PdfRadioButtonListItem("选项2");
            RectangleF rectangle6 = new RectangleF(x + 70, y, 15, 15);
            rbtnLstSecondItem.Bounds = rectangle6;
            page1.Canvas.DrawString("女", font, brushBlack, new PointF(x + 90, y));
            // The items are added to the field before the field is added to the form, so both
            // options are part of the form together.
            rbtnLstField.Items.Add(rbtnLstFirstItem);
            rbtnLstField.Items.Add(rbtnLstSecondItem);
            doc.Form.Fields.Add(rbtnLstField);
            y += 30;

            //组合框
            page1.Canvas.DrawString("部门:", font, brush, new PointF(10, y));
            // The combo box has the same 150×18 size as the text box and offers four fixed items.
            RectangleF rectangle7 = new RectangleF(x, y, 150, 18);
            PdfComboBoxField comboBoxField = new PdfComboBoxField(page1, "部门");
            comboBoxField.Bounds = rectangle7;
            comboBoxField.Items.Add(new PdfListFieldItem("财务", "财务"));
            comboBoxField.Items.Add(new PdfListFieldItem("技术", "技术"));
            comboBoxField.Items.Add(new PdfListFieldItem("采购", "采购"));
            comboBoxField.Items.Add(new PdfListFieldItem("销售", "销售"));
            comboBoxField.Font = font;
            doc.Form.Fields.Add(comboBoxField);
            y += 30;

            //添加签名域
            page1.Canvas.DrawString("签名:", font, brush, new PointF(10, y));
            PdfSignatureField signatureField = new PdfSignatureField(page1, "签名域");
            // The signature field is 150 wide and 80 high; y then advances 90.
            RectangleF rectangle8 = new RectangleF(x, y, 150, 80);
            signatureField.Bounds = rectangle8;
            doc.Form.Fields.Add(signatureField);
            y += 90;

            //添加提交按钮
            page1.Canvas.DrawString("按钮:", font, brush, new PointF(10, y));
            RectangleF rectangle9 = new RectangleF(x, y, 50, 18);
            PdfButtonField buttonField = new PdfButtonField(page1, "按钮");
            buttonField.Bounds = rectangle9;
            buttonField.Text = "提交";
            buttonField.Font = font;
            // Pressing the button submits the form data, in HTML format, to the address set in the
            // action.
            PdfSubmitAction submitAction = new PdfSubmitAction("https://www.****.com"); //提交路径
            submitAction.DataFormat = SubmitDataFormat.Html;
            buttonField.Actions.MouseDown = submitAction;
            doc.Form.Fields.Add(buttonField);
            #endregion

            //签名的图片的高度宽度都要改，否则会被压缩//印章
            PdfRubberStampAnnotation rubberStampAnnotation = null;
            // The stamp annotation covers a 100×100 area with its top-left corner at (300, 300).
            RectangleF rectangle11 = new RectangleF(new PointF(300, 300), new SizeF(100, 100));
            rubberStampAnnotation = new PdfRubberStampAnnotation(rectangle11);
            PdfAppearance appearance1 = new PdfAppearance(rubberStampAnnotation);
            // toe.jpg is read from the working directory. If it is absent, the exception ends the
            // method before anything is saved.
            PdfImage image = PdfImage.FromFile("toe.jpg");
            // The image is drawn at its own size at the origin of a 300×300 template, which then
            // becomes the stamp's normal appearance.
            PdfTemplate template = new PdfTemplate(300, 300);
            template.Graphics.DrawImage(image, 0, 0);
            appearance1.Normal = template;
            rubberStampAnnotation.Appearance = appearance1;
            page1.AnnotationsWidget.Add(rubberStampAnnotation);
            page1.BackgroundColor = Color.Gray;

            //保存文档
            doc.SaveToFile("PDF表单.pdf", FileFormat.PDF);
            // The form was saved as "PDF表单.pdf" in the working directory, the name editPDF and
            // deletePdf load.
            doc.Close();
        }
        /// <summary>
        /// 编辑 PDF
        /// </summary>
        public static void editPDF()
        {
            //加载包含表单内容的PDF文档
            if (!File.Exists("PDF表单.pdf"))
            {
                // Returns without any message when the form file has not been created yet.
                return;
            }
            PdfDocument doc = new PdfDocument();
            doc.LoadFromFile("PDF表单.pdf");
            PdfFormWidget pdfForm = (PdfFormWidget)doc.Form;//获取表单信息
            // The form fields are read from the loaded file, which is then saved under a new name.
            PdfFormFieldWidgetCollection fields = pdfForm.FieldsWidget;

            //保存文档
            doc.SaveToFile("填充PDF表单域.pdf", FileFormat.PDF);
            // The loaded document is saved as "填充PDF表单域.pdf", and the source form file is left as
            // it was.
            doc.Close();
        }

        /// <summary>
        /// 删除 PDF
        /// </summary>
        public static void deletePdf()
        {
            // Unlike editPDF, this method does not check that the form file exists before loading
            // it.
            PdfDocument doc = new PdfDocument();

            doc.LoadFromFile("PDF表单.pdf");
            PdfFormWidget formWidget = doc.Form as PdfFormWidget;
            // The loop walks from the last field down to index 0, so each removal only shifts
            // entries already visited. Counting upward would skip the field after each removed
            // one.
            for (int index = formWidget.FieldsWidget.List.Count - 1; index >= 0; index--)
            {
                var field = formWidget.FieldsWidget.List[index] as PdfField;
                //删除该域
                formWidget.FieldsWidget.Remove(field);
            }

            //保存文档
            doc.SaveToFile("删除PDF表单域.pdf");
            // The stripped document was written to "删除PDF表单域.pdf", so the source form keeps its
            // fields.
            doc.Close();
        }
    }
}
