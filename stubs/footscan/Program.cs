// Stand-in for the modelling tool footscan.exe, which can't be had here. "footscan <asc> <outdir>"
// reads the merged point cloud and writes outdir/scan.json (status, time and, for each foot, the
// length and width taken from its points; the feet are split at the middle of x), blank
// placeholder images in outdir/images and the models the upload sends in outdir/3d_models.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

class Program
{
    // KeysteoClassification: OK, NoHaveFoot, DataPointLess
    const int OK = 0, NoHaveFoot = 1, DataPointLess = 2;
    const int MinPoints = 1000;

    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: footscan <asc> <outdir>");
            return 2;
        }
        string outDir = args[1];
        Directory.CreateDirectory(outDir);
        List<double[]> points = new List<double[]>();
        if (File.Exists(args[0]))
        {
            foreach (string line in File.ReadLines(args[0]))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 3
                    && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
                    points.Add(new[] { x, y });
            }
        }
        int status = points.Count == 0 ? NoHaveFoot : points.Count < MinPoints ? DataPointLess : OK;
        string measurement = "";
        if (status == OK)
        {
            double minX = double.MaxValue, maxX = double.MinValue;
            foreach (double[] p in points)
            {
                minX = Math.Min(minX, p[0]);
                maxX = Math.Max(maxX, p[0]);
            }
            double middle = (minX + maxX) / 2;
            measurement = ",\"measurement\":{\"left\":" + Foot(points, p => p[0] < middle)
                + ",\"right\":" + Foot(points, p => p[0] >= middle) + "}";
            WriteFiles(outDir);
        }
        File.WriteAllText(Path.Combine(outDir, "scan.json"), "{\"status\":" + status + ",\"time\":\""
            + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" + measurement + "}");
        return 0;
    }

    /// <summary>Length (along y) and width (along x) of one foot's points, in mm.</summary>
    static string Foot(List<double[]> points, Func<double[], bool> side)
    {
        double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
        foreach (double[] p in points)
        {
            if (!side(p))
                continue;
            minX = Math.Min(minX, p[0]);
            maxX = Math.Max(maxX, p[0]);
            minY = Math.Min(minY, p[1]);
            maxY = Math.Max(maxY, p[1]);
        }
        return string.Format(CultureInfo.InvariantCulture, "{{\"length\":{0:0.0},\"width\":{1:0.0}}}", maxY - minY, maxX - minX);
    }

    static void WriteFiles(string outDir)
    {
        string images = Path.Combine(outDir, "images");
        Directory.CreateDirectory(images);
        foreach (string name in new[] { "toe.jpg", "heel.jpg", "arch.jpg" })
        {
            using (Bitmap blank = new Bitmap(220, 180))
            {
                using (Graphics g = Graphics.FromImage(blank))
                {
                    g.Clear(Color.WhiteSmoke);
                    g.DrawEllipse(Pens.SteelBlue, 70, 10, 80, 160);
                }
                blank.Save(Path.Combine(images, name), ImageFormat.Jpeg);
            }
        }
        string models = Path.Combine(outDir, "3d_models");
        Directory.CreateDirectory(models);
        foreach (string name in new[] { "feet", "feet_simple", "left", "left_sole", "right", "right_sole", "soles" })
            File.WriteAllText(Path.Combine(models, name + ".stl"), "solid " + name + "\nendsolid " + name + "\n");
    }
}
