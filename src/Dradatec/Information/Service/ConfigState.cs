/*
 * Builds the site settings from the current project's mis_config rows and caches them in a static
 * field. Config builds them on first read. Create rebuilds and replaces them, so it must be called
 * again after the settings rows change. A row named X fills SiteConfig's field _X, converting the
 * stored text through DbExtensions.ConvertTo. SysConfigManager exposes the same object typed as
 * SiteConfig.
 */
using System.Reflection;
using Dradatec.Information.Config;
using Dradatec.WebFrame.WebUI;

namespace Dradatec.Information.Service
{
    /// <summary>
    /// 内容管理设置(SiteConfig):值取自当前项目的 mis_config 行(按 Name 写入 SiteConfig 的 _Name 字段);
    /// FilePath 为设置文件路径,设置不存文件(同 Repository.ConfigHelperEx)
    /// </summary>
    public static class ConfigState
    {
        /// <summary>
        /// Static, so it is shared by all requests. It holds the project that was current when
        /// Create last ran.
        /// </summary>
        static SysConfig _config;

        /// <summary>设置文件路径</summary>
        public static string FilePath { get; set; }

        /// <summary>当前设置(未创建时先创建)</summary>
        public static SysConfig Config
        {
            get { if ( _config == null ) Create(); return _config; }
        }

        /// <summary>由设置行重新创建设置</summary>
        public static void Create()
        {
            var config = new SiteConfig();
            // Only rows whose ProjectID equals ProjectContext.CurrentID at the time of the call
            // are read.
            foreach ( var row in new Dradatec.Information.Modules.MisConfig().GetEntitys( "ProjectID=@ProjectID", new Util.Database.DbParamCollection { { "ProjectID", Util.Service.Entities.ProjectContext.CurrentID } } ) )
            {
                // Example: a row named "SiteName" fills the field "_SiteName". Matching is
                // case-sensitive, and rows with no such field are skipped.
                var field = typeof( SiteConfig ).GetField( "_" + row.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public );
                // A null or empty value leaves the field at SiteConfig's default.
                if ( field != null && !string.IsNullOrEmpty( row.Value ) )
                    field.SetValue( config, typeof( Util.Database.DbExtensions ).GetMethod( "ConvertTo" ).MakeGenericMethod( field.FieldType ).Invoke( null, new object[] { row.Value } ) );
            }
            // Assigned only after every row is applied, so readers never see a partly filled
            // object.
            _config = config;
        }
    }
}

namespace Dradatec.WebFrame.WebUI
{
    /// <summary>
    /// 站点设置
    /// </summary>
    public static class SysConfigManager
    {
        /// <summary>当前站点设置</summary>
        public static SiteConfig Config { get { return (SiteConfig)Dradatec.Information.Service.ConfigState.Config; } }
    }
}
