using System.Collections.Generic;
using Newtonsoft.Json;

namespace Foot_cmd.Dto
{
    /// <summary>
    /// 文件管理索引 img/fileManage.json
    /// </summary>
    public class ManageFile
    {
        public List<ManageFileItem> data { get; set; } = new List<ManageFileItem>();
    }

    /// <summary>
    /// One record. The property order is the grid's column order: column 0 is the id (0 means
    /// none) and column 8 the folder.
    /// </summary>
    public class ManageFileItem
    {
        public long scanningCode { get; set; }
        public string measuringTime { get; set; }
        /// <summary>
        /// Serialised as "Name": the grid looks its column up as "Name", and Mono's column lookup
        /// is case-sensitive (reading the index is not).
        /// </summary>
        [JsonProperty("Name")]
        public string name { get; set; }
        public string sex { get; set; }
        public string dateOfBirth { get; set; }
        public string shoeSize { get; set; }
        /// <summary>
        /// "0" 待上传, "1" 上传中, "2" 上传完成
        /// </summary>
        public string pdfInfo { get; set; }
        public string modeInfo { get; set; }
        public string pathInfo { get; set; }
    }
}
