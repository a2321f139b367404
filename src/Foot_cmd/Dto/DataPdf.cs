using System.Collections.Generic;

namespace Foot_cmd.Dto
{
    /// <summary>
    /// 上传 PDF: 用户信息 + 文件
    /// </summary>
    public class DataPdf
    {
        public UserDto data { get; set; }
        public List<file> file { get; set; }
    }

    /// <summary>
    /// 上传图像和模型: 测量信息 + 文件
    /// </summary>
    public class DataFile
    {
        public MesInfoDto data { get; set; }
        public List<file> file { get; set; }
    }

    /// <summary>
    /// One multipart file part: field name, file name, content type and local path.
    /// </summary>
    public class file
    {
        public string name { get; set; }
        public string filename { get; set; }
        public string contentType { get; set; }
        public string path { get; set; }

        public file(string name, string filename, string contentType, string path)
        {
            this.name = name;
            this.filename = filename;
            this.contentType = contentType;
            this.path = path;
        }
    }
}
