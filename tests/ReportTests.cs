/*
 * Checks the PDF report in Chinese, English and Japanese layouts against a scanned record. Each
 * case builds a record folder through Support.MakeRecord and fills a fresh FootAllDto with fixed
 * values. SpirePdf then writes or edits a PDF, and its text is read back through pdftotext. Report
 * loads a language table into the static Form2.language before drawing, and Template reads
 * Form2.lanSet. Further cases check that nothing is written with a short table or a missing
 * folder, that person info and the QR code can be redrawn in place, and the sample form's three
 * steps.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Foot_cmd;
using Foot_cmd.Dto;
using Xunit;

namespace Tests
{
    public class ReportTests
    {
        /// <summary>
        /// An expression-bodied property, so the path is built again on each use from whatever
        /// Form2.lanSet holds at that moment.
        /// </summary>
        private static string Template => Support.Dir + "FootSdkApi/toe_report_template_" + Form2.lanSet + ".pdf";
        private static readonly string Resources = Support.Dir + "FootSdkApi";

        /// <summary>A measure folder with footscan's images, and a customer with set type codes.</summary>
        private static (FootAllDto, string) Scan(string name)
        {
            string dir = Support.MakeRecord("report-" + name);
            FootAllDto dto = new FootAllDto();
            dto.user.name = name;
            dto.user.sex = 1;
            // The report shows this rounded to one decimal, so every layout looks for 245.4.
            dto.measurement.left.length = 245.36;
            dto.measurement.left.bunion_type = 2;
            dto.measurement.left.arch_type = 3;
            // The right foot's arch code differs from the left's, so the Japanese arch panel can
            // show which foot comes first.
            dto.measurement.right.arch_type = 0;
            return (dto, dir);
        }

        private static string Report(string lanSet, string name, bool japaneseLayout = false)
        {
            // The form is disposed at once; only the static language table it loads is kept for
            // the drawing below.
            using (Form2 form = Support.Start())
                form.LoadLanguage(lanSet);
            var (dto, dir) = Scan(name);
            string pdf = dir + "/new_report.pdf";
            if (japaneseLayout)
                SpirePdf.EditPdfJAP(ref dto, Template, pdf, Resources, dir, Form2.language);
            else
                SpirePdf.EditPdf(ref dto, Template, pdf, Resources, dir, Form2.language);
            // EditPdf fills dto.MesInfo through the ref parameter, and archTesting must come from
            // the same table passed in.
            Assert.Equal(Form2.language["str294"], dto.MesInfo.archTesting);
            return Support.PdfText(pdf);
        }

        [Fact]
        public void ChineseReportHoldsTheCustomerTheLengthAndTheTextsOfTheTypeCodes()
        {
            string text = Report("CN", "张三");
            // The template's label and the value stand on one line.
            Assert.Matches("姓名 +张三", text);
            Assert.Contains("男", text);
            Assert.Contains("245.4", text);
            Assert.Contains("中度", text);
            Assert.Contains("拇外翻", text);
            Assert.Contains("足弓偏高", text);
        }

        [Fact]
        public void EnglishReportUsesTheEnglishTable()
        {
            string text = Report("EN", "Alice");
            Assert.Contains("Alice", text);
            Assert.Contains("Male", text);
            Assert.Contains("245.4", text);
            Assert.Contains("Bunion:", text);
            Assert.Contains("The arch is high.", text);
        }

        [Fact]
        public void JapaneseLayoutDrawsItsOwnLabels()
        {
            string text = Report("JAP", "山田", true);
            Assert.Contains("山田", text);
            Assert.Matches("性別 +男性", text);
            Assert.Contains("245.4", text);
            Assert.Contains("外反母趾", text);
            // The arch panel gives the right foot first, each foot's type under its own index.
            Assert.Matches(@"正常 +ハイアーチ\(\n", text);
        }

        [Fact]
        public void NothingIsWrittenWithAShortTableOrAMissingFolder()
        {
            Support.Start().Dispose();
            var (dto, dir) = Scan("refused");
            string pdf = dir + "/refused.pdf";
            // A copy of the table cut to at most 399 entries; the call must leave no file behind.
            SpirePdf.EditPdf(ref dto, Template, pdf, Resources, dir, Form2.language.Take(399).ToDictionary(p => p.Key, p => p.Value));
            Assert.False(File.Exists(pdf));
            // The folder argument names a directory that is never created, which must also stop
            // the write.
            SpirePdf.EditPdf(ref dto, Template, pdf, Resources, dir + "/missing", Form2.language);
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void PersonInfoAndQrCodeAreRedrawnInAnExistingReport()
        {
            Support.Start().Dispose();
            string dir = Support.MakeRecord("report-update");
            string pdf = dir + "/toe_report.pdf";
            // MakeRecord's hand-on has already written toe_report.pdf, and it holds the record's
            // name.
            Assert.Contains("report-update", Support.PdfText(pdf));
            FootAllDto dto = new FootAllDto();
            dto.user.name = "李四";
            SpirePdf.UpdatePdfPersonInfo(ref dto, pdf);
            // The new details are painted over the old ones, as the report's own code does.
            Assert.Contains("李四", Support.PdfText(pdf));

            // The line count includes pdfimages' header, so only the difference between the two
            // counts matters.
            int images = Support.Run("pdfimages", "-list " + pdf).Split('\n').Length;
            // UpdatePdfQrcode takes only the PDF path, so the code image must be made first; one
            // added image is expected.
            NordeVikSdk.Form_manageFile.Create_QrCode("https://example.test/report");
            SpirePdf.UpdatePdfQrcode(pdf);
            Assert.Equal(images + 1, Support.Run("pdfimages", "-list " + pdf).Split('\n').Length);
        }

        [Fact]
        public void SampleFormIsMadeCopiedAndStrippedOfItsFields()
        {
            Support.Start().Dispose();
            // The sample-form steps take no arguments and work in the current directory set by
            // Start, so the picture is copied there, overwriting any earlier copy.
            File.Copy(Support.MakeRecord("report-form") + "/images/toe.jpg", "toe.jpg", true);
            SpirePdf.CreatPdf();
            Assert.Contains("AcroForm", Support.PdfInfo("PDF表单.pdf"));
            Assert.Contains("姓名", Support.PdfText("PDF表单.pdf"));
            // Run in this order, each step is checked on the file it leaves: created with a form,
            // filled, then with its fields removed but its text kept.
            SpirePdf.editPDF();
            Assert.Contains("AcroForm", Support.PdfInfo("填充PDF表单域.pdf"));
            SpirePdf.deletePdf();
            string info = Support.PdfInfo("删除PDF表单域.pdf");
            Assert.Contains("Form:", info);
            Assert.DoesNotContain("AcroForm", info);
            Assert.Contains("姓名", Support.PdfText("删除PDF表单域.pdf"));
        }
    }
}
