/*
 * Splits a measurement into left and right MesCloud objects, each built from the dto's matching
 * side.
 */
namespace Foot_cmd.Dto
{
    public class MesAllUp
    {
        public MesCloud measurementLeft { get; set; }
        public MesCloud measurementRight { get; set; }
        public MesAllUp(MeasurementDto dto)
        {
            this.measurementLeft = new MesCloud(dto.left);
            this.measurementRight = new MesCloud(dto.right);
        }
    }
}
