/*
 * Lets an administrator view and edit the platform settings row. Index reads the first MisConfig
 * row matching the request's query predicate, lists SysConfig's properties for the form and tags
 * the three JSON setting columns with the settings types they hold. Modify writes the posted
 * values back and then refreshes the base configuration. GetConfig and SetConfig are virtual hooks
 * for subclasses.
 */
using System.Linq;
using System.Web.Mvc;
using Dradatec.Information.Common;
using Dradatec.Information.Config;
using Dradatec.Information.Modules;
using MisConfig = Dradatec.Information.Modules.MisConfig;
using Dradatec.Information.Repository;

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 平台配置Controller
    /// </summary>
    public class ConfigController : BaseController
    {
        /// <summary>
        /// 是否包含基本类配置（可根据实际情况修改）
        /// </summary>
        public bool IsBaseConfig = true;
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <returns></returns>
        public virtual SysConfig GetConfig()
        {
            // ConfigPath is set on the shared ConfigHelperEx before GetConfig reads, so the read
            // always uses this file; IsBaseConfig is passed through as the flag.
            provider.ConfigHelperEx.ConfigPath = WebHelper.GetMapPath("~/jsdf9f9udjf09ejf09ejdsff.config");             
            return provider.ConfigHelperEx.GetConfig(IsBaseConfig);
        }
        /// <summary>
        /// 配置View
        /// </summary>
        public virtual void SetConfig()
        { 
        }
        /// <summary>
        /// 平台配置
        /// </summary>
        /// <returns></returns>
        public virtual ActionResult Index(ConfigDto cfgInfo)
        {
            // The posted cfgInfo is ignored and rebuilt here; the first matching row, or null when
            // none matches, becomes Config.
            FilterParam param = this.GetQueryPredicate();
            IQueryable<MisConfig> query = provider.Repository<MisConfig>().Get(param);
            cfgInfo = new ConfigDto()
            {
                Config = query.ToList().FirstOrDefault(),
                DataFormats = typeof(DataFormatType).ToList("值", "名称"),
                YesNo = typeof(BoolType).ToInt().ToList("值", "名称"),
                AssemblyProperties = this.GetAssemblyProperties(typeof(SysConfig), "MisUser", "BoolType", "DataFormatType","DbSetting","OAuthSetting","SmtpSetting","SmsSetting","HtmlCacheSetting","AdminSetting")
            };
            // The three JSON columns get Border values 1, 2 and 3 and their settings types; a
            // column not found in the list is skipped.
            ConfigPropertyInfo item = cfgInfo.AssemblyProperties.FirstOrDefault(m => m.Colname == "DbSettingJson");
            if (item != null)
            {
                item.Border = 1;
                item.ConfigModelType = typeof(DbSetting);
            }
            item = cfgInfo.AssemblyProperties.FirstOrDefault(m => m.Colname == "OAuthSettingJson");
            if (item != null)
            {
                item.Border = 2;
                item.ConfigModelType = typeof(OAuthSetting);
            }
            item = cfgInfo.AssemblyProperties.FirstOrDefault(m => m.Colname == "SmtpSettingJson");
            if (item != null)
            {
                item.Border = 3;
                item.ConfigModelType = typeof(SmtpSetting);
            }
            // Runs after the model is built and before the view renders.
            SetConfig();
            return View(cfgInfo);
        }

        /// <summary>
        /// 配置修改
        /// </summary>
        /// <param name="cfg"></param>
        [HttpPost]
        public virtual JsonResult Modify(MisConfig cfg)
        {
            try
            {
                // The row ID comes from the filter value in the request body, not from cfg.
                FilterInfo filter = this.GetFilterFromRequest(FilterOption.FromBody);
                int cfgID = filter.Predicate.Value.ToInt();
                // Only the columns named in this selector are passed to Modify along with cfg.
                provider.Repository<MisConfig>().Modify(cfgID, cfg, m => new
                {
                    m.BackupDir,
                    m.UploadDir,
                    m.TempDir,
                    m.ImportDir,
                    m.ExportDir,
                    m.CustomSetting,
                    m.DateFormat,
                    m.UploadTypes,
                    m.DefaultSortField,
                    m.DefaultSortDirection,
                    m.DefaultPageSize,
                    m.UploadMaxSpace,
                    m.AdminPassword,
                    m.AdminPasswordEnable,
                    m.IsHtmlCache,
                    m.IsOAuth,
                    m.LimitAccounts,
                    m.LimitLoginMinutes,
                    m.LimitLoginTimes,
                    m.DbSettingJson,
                    m.OAuthSettingJson,
                    m.SmtpSettingJson
                });
                // SaveChange runs after ModifyBaseConfig, so if that throws an ExceptionEx, the
                // row change is not saved and the error goes back as JSON.
                provider.ConfigHelperEx.ModifyBaseConfig(cfg);
                provider.Repository<MisConfig>().SaveChange();
                return this.GetSuccessResult("修改成功！");
            }
            catch (Dradatec.Information.ExceptionEx ex)
            {
                // Only ExceptionEx becomes a JSON error here; other exceptions go on to
                // BaseController.OnException.
                return (JsonResult)GetErrorResult(ex.Message);
            }
        }
    }
}
