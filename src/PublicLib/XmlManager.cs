/*
 * XmlDocument subclass that loads quoConfig.xml from 文件夹位置配置.配置文件夹 and returns one named section.
 */
using System.IO;
using System.Xml;

namespace PublicLib
{
    /// <summary>
    /// 配置文件夹里 quoConfig.xml 的读写
    /// </summary>
    public class XmlManager : XmlDocument
    {
        /// <summary>
        /// quoConfig.xml 中的一节，没有文件或没有这一节时为 null
        /// </summary>
        public object ReadConfig(string section)
        {
            string file = System.IO.Path.Combine(文件夹位置配置.配置文件夹, "quoConfig.xml");
            if (!File.Exists(file))
                return null;
            // Each call reloads the file, replacing whatever the document held before.
            Load(file);
            // If the root itself has the section name, the root is returned; otherwise the first
            // match of section as an XPath relative to the root, or null.
            return DocumentElement == null ? null : DocumentElement.Name == section ? DocumentElement : DocumentElement.SelectSingleNode(section);
        }
    }

    public static class 文件夹位置配置
    {
        public static string 配置文件夹 = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "config");
    }
}
