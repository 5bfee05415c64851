using System.Collections.Generic;

namespace Dradatec.WebapiRefer
{
    /// <summary>
    /// Swagger 接口注释文档配置集成
    /// </summary>
    public class SwaggerInfo 
    {
        /// <summary>
        /// 接口注释对应的XML描述文件名 如: "bin/" 或 "PathTo/bin/xxx.Web.Api.XML"
        /// </summary>
        public string XmlPath { get; set; }

        /// <summary>
        /// 接口分组描述
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 接口文档版本名
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// 多版本接口文档，每项一个版本（VersionName、Title）
        /// </summary>
        public List<SwaggerInfo> VersionSwagger { get; set; }

        /// <summary>
        /// 接口文档标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 接口开放参数
        /// <para>用于设计定义需要在接口文档上描述的参数</para>
        /// <para>不支持验证，仅限文档描述使用</para>
        /// </summary>
        public List<SwaggerOperParameter> OperParameters { get; set; }

        /// <summary>
        /// 跳过的接口方法名
        /// 需要过滤掉无须显示的的接口方法
        /// </summary>
        public HashSet<string> OperParameterIgnoreActions { get; set; }
    }

    /// <summary>
    /// 制定可能要描述的参数
    /// </summary>
    public class SwaggerOperParameter 
    {
        /// <summary>
        /// 参数名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 参数类型
        /// default-string
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 参数描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 参数是否必需
        /// default true
        /// </summary>
        public bool IsRequired { get; set; } = true;
    }
}
