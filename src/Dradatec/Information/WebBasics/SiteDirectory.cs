/*
 * A configuration section handler that turns the add elements of the AreaSiteConfig section into
 * SiteDirectoryItem entries. The configuration system calls Create with the section XML.
 * GetConfigInfo fetches the resulting object through ConfigurationManager, and BasePageHelper
 * reads its list once in its static constructor.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 站点目录
    /// </summary>
    public sealed class SiteDirectory : IConfigurationSectionHandler
    {
        /// <summary>
        /// 站点目录
        /// </summary>
        public List<SiteDirectoryItem> AreaDirectorys { get; set; }

        /// <summary>
        /// 创建配置对象
        /// </summary>
        /// <param name="parent">父配置对象</param>
        /// <param name="configContext">配置上下文对象</param>
        /// <param name="section">配置节点对象</param>
        /// <returns></returns>
        public Object Create(Object parent, Object configContext, XmlNode section)
        {
            var directory = new SiteDirectory();
            directory.AreaDirectorys = new List<SiteDirectoryItem>();
            // Only child elements named add are read; any other children are ignored.
            var xmlNodes = section.SelectNodes("add");
            if (xmlNodes == null)
                throw new System.Exception("站点目录添加失败");
            foreach (XmlNode sitemap in xmlNodes)
            {
                // Missing attributes fall back to an empty name and title, directory "/site",
                // ismaster "NO" and issite "YES". The two flags are upper-cased, so "yes" and
                // "YES" arrive the same.
                directory.AreaDirectorys.Add(new SiteDirectoryItem(
                    sitemap.Attributes["name"] != null ? sitemap.Attributes["name"].Value : "",
                    sitemap.Attributes["title"] != null ? sitemap.Attributes["title"].Value : "",
                    sitemap.Attributes["directory"] != null ? sitemap.Attributes["directory"].Value : "/site",
                    (sitemap.Attributes["ismaster"] != null ? sitemap.Attributes["ismaster"].Value : "NO").ToUpper(),
                    (sitemap.Attributes["issite"] != null ? sitemap.Attributes["issite"].Value : "YES").ToUpper()
                ));
            }
            return directory;
        }

        /// <summary>
        /// 获取配置项目信息
        /// </summary>
        public static SiteDirectory GetConfigInfo()
        {
            // Yields null when the section is not declared or its handler returns some other type.
            return System.Configuration.ConfigurationManager.GetSection("AreaSiteConfig")
                as SiteDirectory;
        }
    }
}
