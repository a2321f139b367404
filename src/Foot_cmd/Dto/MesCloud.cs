namespace Foot_cmd.Dto
{
    /// <summary>
    /// One foot's measurement values, as MesAllUp sends them.
    /// </summary>
    public class MesCloud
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

        public MesCloud(FootMeasureDto foot)
        {
            length = foot.length;
            width = foot.width;
            heel_girth = foot.heel_girth;
            instep_girth = foot.instep_girth;
            ball_girth = foot.ball_girth;
            arch_height = foot.arch_height;
            bunion_index = foot.bunion_index;
            pronation_index = foot.pronation_index;
            arch_index = foot.arch_index;
            toe_type = foot.toe_type;
            bunion_type = foot.bunion_type;
            pronation_type = foot.pronation_type;
            arch_type = foot.arch_type;
        }
    }
}
