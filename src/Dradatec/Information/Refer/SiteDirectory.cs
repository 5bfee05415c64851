/*
 * Reads the SiteDirectory configuration section into a list of area entries. ConfigurationManager
 * calls Create with the section's XML when GetSection("SiteDirectory") asks for it. Each add
 * element becomes one SiteDirectoryItem, built from its id, text and index attributes.
 * GetConfigInfo returns the parsed object, or null when the section is not declared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using System.Configuration;
using System.Xml.Linq;

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 站点目录
    /// </summary>
    public sealed class SiteDirectory : IConfigurationSectionHandler
    {
        /// <summary>
        /// 子模块对应信息
        /// </summary>
        public List<SiteDirectoryItem> AreaInfos { get; set; }
        public object Create(object parent, object configContext, XmlNode section)
        {
            XmlNodeReader reader = new XmlNodeReader(section);
            XDocument xdoc = XDocument.Load(reader);
            // The section root must be named SiteDirectory; otherwise Element returns null and the
            // next line throws.
            XElement xArea = xdoc.Element("SiteDirectory");
            List<XElement> xList = xArea.Elements("add").ToList();
            List<SiteDirectoryItem> infos = new List<SiteDirectoryItem>();
            foreach (XElement item in xList)
            {
                SiteDirectoryItem m = new SiteDirectoryItem();
                // An add element without an id, text or index attribute makes Attribute return
                // null; reading Value then throws and the whole section fails to load.
                m.Area = item.Attribute("id").Value;
                m.Name = item.Attribute("text").Value;
                m.Index = item.Attribute("index").Value;
                m.IsCurrent = item.Attribute("current") != null;
                infos.Add(m);
            }
            return new SiteDirectory() { AreaInfos = infos };
        }
        public static SiteDirectory GetConfigInfo()
        {
            object objSteDirectory = ConfigurationManager.GetSection("SiteDirectory");
            // A section handled by another type also gives null, through the as cast.
            return objSteDirectory == null ? null : objSteDirectory as SiteDirectory;
        }
    }
}
