namespace Foot_cmd.Dto
{
    /// <summary>
    /// 左右脚测量结果
    /// </summary>
    public class MeasurementDto
    {
        public FootMeasureDto left { get; set; } = new FootMeasureDto();
        public FootMeasureDto right { get; set; } = new FootMeasureDto();
    }

    /// <summary>
    /// One foot: sizes in mm, indices, and the type codes the report texts are chosen by.
    /// </summary>
    public class FootMeasureDto
    {
        public double length { get; set; }
        public double width { get; set; }
        public double heel_girth { get; set; }
        public double instep_girth { get; set; }
        public double ball_girth { get; set; }
        public double arch_height { get; set; }
        public double bunion_index { get; set; }
        public double pronation_index { get; set; }
        public double arch_index { get; set; }
        public int toe_type { get; set; }
        public int bunion_type { get; set; }
        public int pronation_type { get; set; }
        public int arch_type { get; set; }
    }
}
