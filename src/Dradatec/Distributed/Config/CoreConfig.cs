/*
 * Loads the application's core settings from the appSettings section once, in the static
 * constructor, and exposes them through read-only static properties. Every value is therefore
 * fixed from the first touch of the type onward. Missing keys become empty strings, an unparsable
 * project id becomes 0, and each flag turns true only for the text true in any letter case.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Util.Configs;
using Util.Extensions;
using Dradatec.Distributed.Common;
using Dradatec.Distributed.Entitys;
using Dradatec.Distributed.Infos;


namespace Dradatec.Distributed.Config
{
    /// <summary>
    /// 核心类库配置
    /// </summary>
    public class CoreConfig
    {
        #region 初始化
        /// <summary>
        /// 版本号
        /// </summary>
        public const string Version = "1.0.0.0";
        /// <summary>
        /// 产品出品年份
        /// </summary>
        public const string Veryear = "2019";

        /// <summary>
        /// The null initializer runs before the static constructor body, which always replaces it,
        /// so UserLoginModel is never null when read; an absent key gives an empty string.
        /// </summary>
        private static String _userLoginModel = null;
        /// <summary>
        /// 用户登录模式
        /// </summary>
        public static String UserLoginModel { get { return _userLoginModel; } }

        private static String _exampleEncryptType = "";
        /// <summary>
        /// 实现加密方式
        /// </summary>
        public static String ExampleEncryptType { get { return _exampleEncryptType; } }

        private static String _exampleEncryptKey = "";
        /// <summary>
        /// 实现密钥
        /// </summary>
        public static String ExampleEncryptKey { get { return _exampleEncryptKey; } }

        private static long _projectExampleId;
        /// <summary>
        /// 实现项目ID(没有定义或者为0代表采用了远程平台)
        /// </summary>
        public static long ProjectExampleID { get { return _projectExampleId; } }

        /// <summary>
        /// Both flags stay false unless their key is present and reads as true, as parsed in the
        /// constructor.
        /// </summary>
        private static bool _isUsedSSL;
        /// <summary>
        /// 是否采用SSL
        /// </summary>
        public static bool IsUsedSSL { get { return _isUsedSSL; } }

        private static bool _isUseLoginCaptcha;
        /// <summary>
        /// 是否使用登录验证码
        /// </summary>
        public static bool IsUseLoginCaptcha { get { return _isUseLoginCaptcha; } }

        private static String _mainProjectUrl = null;
        /// <summary>
        /// 当前项目中主界面地址.如果使用外部系统去引入当前项目.项目加载地址将变动成Url
        /// </summary>
        public static String MainProjectUrl { get { return _mainProjectUrl; } }


        #region 默认设置
        /// <summary>
        /// Runs once per AppDomain, before the first access to any static member.
        /// ConfigurationManager.AppSettings returns null for a missing key, and each read turns
        /// that into String.Empty so that later calls such as ToLower cannot fail on null.
        /// </summary>
        static CoreConfig()
        {
            _userLoginModel = ConfigurationManager.AppSettings["UserLoginModel"] ?? String.Empty;
            _exampleEncryptType = ConfigurationManager.AppSettings["ExampleEncryptType"] ?? String.Empty;
            _exampleEncryptKey = ConfigurationManager.AppSettings["ExampleEncryptKey"] ?? String.Empty;
            String sTemp = ConfigurationManager.AppSettings["ProjectExampleID"] ?? String.Empty;
            // The parse result is ignored: on success the id is stored, e.g. "42" gives 42, while
            // an empty, non-numeric or out-of-range value such as "12x" leaves 0 in the field.
            long.TryParse(sTemp, out _projectExampleId);
            _mainProjectUrl = ConfigurationManager.AppSettings["MainProjectUrl"] ?? String.Empty;
            string tBool = ConfigurationManager.AppSettings["IsUsedSSL"] ?? String.Empty;
            // Matches case-insensitively, so "True" or "TRUE" give true, while "1", "yes" or an
            // absent key give false.
            _isUsedSSL = (tBool.ToLower() == "true" || tBool == "True");
            string tBoolLogin = ConfigurationManager.AppSettings["IsUseLoginCaptcha"] ?? String.Empty;
            _isUseLoginCaptcha = (tBoolLogin.ToLower() == "true" || tBoolLogin == "True");
        }
        /// <summary>
        /// 用于配置变化后再次设置
        /// </summary>
        public static Action SetConfigInfos { get; set; }
        /// <summary>
        /// 根据存储数据来取得配置信息
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static T GetConfigInfo<T>(List<MisSettingEntity> list) where T : new()
        {

            return default(T);
        }
        #endregion
        #endregion
    }


}
