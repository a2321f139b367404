/*
 * Stores string values in a flat XML file, SaveXml.xml in an xmldata folder under the application
 * base directory, with one child element per TypeXml name beneath a Message root. Both public
 * methods first seed a missing file with an empty element for every TypeXml value, then load it;
 * BackDataWay returns the text of the element named after the requested value, ChengDataWay sets
 * that text and saves. The shared Instance holds no state beyond the fixed file name, so each call
 * reopens the file.
 */
using System;
using System.Xml;
using System.IO;

namespace Foot_cmd.Common
{
    public class XmlHelper
    {
        public static XmlHelper Instance
        {
            get { return _instance; }
        }
        string xmlPath = "SaveXml.xml";
        /// <summary>
        /// 将data的数据转入到string中
        /// </summary>
        /// <param name="ddd"></param>
        /// <returns></returns>
        [Obsolete]
        public string BackDataWay(TypeXml ddd)
        {
            string URL =ThisPathWay(xmlPath);
            if (!File.Exists(URL)) 
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement element = xmlDoc.CreateElement("Message");
                xmlDoc.AppendChild(element);
                foreach (TypeXml num in Enum.GetValues(typeof(TypeXml)))
                {
                    string str = num.ToString();
                    XmlElement item = xmlDoc.CreateElement(str);
                    item.InnerText = "";
                    element.AppendChild(item);
                }
                xmlDoc.Save(ThisPathWay(xmlPath));
            }
            //创建XML的数据对象
            XmlDataDocument xmldata = new XmlDataDocument();
            xmldata.Load(URL);//加载XML
            // Only direct children of Message are checked; the first whose name matches wins, and
            // no match yields an empty string.
            foreach (XmlElement item in xmldata.SelectSingleNode("Message").ChildNodes)
            {
                if (item.Name == ddd.ToString())
                {
                    return item.InnerText;
                }
            }
            return "";
        }


        public string ChengDataWay(TypeXml ddd,string num)
        {
            string URL = ThisPathWay(xmlPath);
            if (!File.Exists(URL))
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement element = xmlDoc.CreateElement("Message");
                xmlDoc.AppendChild(element);
                foreach (TypeXml typeXml in Enum.GetValues(typeof(TypeXml)))
                {
                    string str = typeXml.ToString();
                    XmlElement item = xmlDoc.CreateElement(str);
                    item.InnerText = "";
                    element.AppendChild(item);
                }
                xmlDoc.Save(ThisPathWay(xmlPath));
            }
            
            XmlDataDocument xmldata=new XmlDataDocument();
            xmldata.Load(URL);//加载XML

            XmlNode message=xmldata.SelectSingleNode("Message");
            XmlNodeList nodelist = xmldata.SelectSingleNode("Message").ChildNodes;//选择Messages元素下的所有节点
            // Stays true only when no child carries this name, so the value is appended as a new
            // element instead; if several children match, all of them get the new text.
            bool isadd = true;//检测是否存在

            foreach (XmlElement item in nodelist)
            {
                if (item.Name == ddd.ToString())
                {
                    item.InnerText = num;
                    isadd = false;
                }
            }

            if (isadd)
            {
                string namedd = ddd.ToString();
                XmlElement node = xmldata.CreateElement(namedd);
                node.InnerText = num;
                message.AppendChild(node);
            }

            xmldata.Save(URL);//保存
            // The return value is always empty and reports nothing about success.
            return "";
        }
        private static string  ThisPathWay( string path)
        {
            // Creates the folder on first use; for example, a base of C:\app\ gives
            // C:\app\xmldata/SaveXml.xml.
            string xmlPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "xmldata";// 获取程序执行路径，并设置相关目录
            if (!Directory.Exists(xmlPath))
                Directory.CreateDirectory(xmlPath);
            return xmlPath + "/" + path;
        }
        /// <summary>
        /// Created once when the type initializes and returned by Instance.
        /// </summary>
        private static XmlHelper _instance = new XmlHelper();
    }
}
