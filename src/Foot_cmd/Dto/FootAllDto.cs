namespace Foot_cmd.Dto
{
    /// <summary>
    /// One scan's record: footscan's scan.json and each record's info.json. Every part starts
    /// non-null with empty strings, so a scan.json with only status, time and measurement still
    /// makes a report and an editable record.
    /// </summary>
    public class FootAllDto
    {
        public UserDto user { get; set; } = new UserDto();
        public DeviceDto device { get; set; } = new DeviceDto();
        public string time { get; set; } = "";
        public int age { get; set; }
        public MeasurementDto measurement { get; set; } = new MeasurementDto();
        public MesInfoDto MesInfo { get; set; } = new MesInfoDto();
        public string path { get; set; } = "";
        /// <summary>
        /// KeysteoClassification code
        /// </summary>
        public int status { get; set; }
    }

    public class UserDto
    {
        public string name { get; set; } = "";
        /// <summary>
        /// 1 男, 2 女
        /// </summary>
        public int sex { get; set; }
        public string phone { get; set; } = "";
        public string email { get; set; } = "";
        public string stature { get; set; } = "";
        public string weight { get; set; } = "";
        public string shoeSize { get; set; } = "";
        /// <summary>
        /// 生日, Unix 秒
        /// </summary>
        public long dateOfBirth { get; set; }
    }

    public class DeviceDto
    {
        public string store { get; set; } = "";
    }

    public class MesInfoDto
    {
        public long id { get; set; }
        public string fitShoes { get; set; } = "";
        public string footTypeIntroduce { get; set; } = "";
        public string thumbTesting { get; set; } = "";
        public string heelTesting { get; set; } = "";
        public string archTesting { get; set; } = "";
        public string footTypeAnalysis { get; set; } = "";
    }
}
