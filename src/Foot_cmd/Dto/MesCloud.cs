using Newtonsoft.Json;

namespace Foot_cmd.Dto
{
    /// <summary>
    /// One foot's measurement values, as MesAllUp sends them.
    /// </summary>
    public class MesCloud : FootMeasureDto
    {
        public MesCloud(FootMeasureDto foot)
        {
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(foot), this);
        }
    }
}
