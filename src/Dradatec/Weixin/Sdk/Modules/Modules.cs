/*
 * Data shapes for public accounts, their API credentials, custom menus with nested buttons, and
 * user and user-role rows. Newtonsoft serializes the lowercase menu and button property names
 * exactly as written.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dradatec.Weixin.Sdk.Modules
{
    /// <summary>
    /// 公众平台(公众号)记录,表 wxsobject
    /// </summary>
    public class WxsObject
    {
        public int Id { get; set; }
        /// <summary>公众号名称</summary>
        public string Name { get; set; }
        /// <summary>供应商名称</summary>
        public string Ts { get; set; }
        /// <summary>供应商用户编码</summary>
        public string TsUserCode { get; set; }
        /// <summary>开发者ID</summary>
        public string AppId { get; set; }
        /// <summary>开发者密码</summary>
        public string AppSecret { get; set; }
        /// <summary>删除时间(逻辑删除)</summary>
        public DateTime? TimeDeleted { get; set; }

        /// <summary>
        /// 公众号接口凭据
        /// </summary>
        public Gzh Gzh { get { return new Gzh { AppId = AppId, AppSecret = AppSecret }; } }
    }

    /// <summary>
    /// 公众号接口凭据
    /// </summary>
    public class Gzh
    {
        /// <summary>
        /// Holds only the credentials used to request an access token; WxsObject.Gzh builds a new
        /// one on each read.
        /// </summary>
        public string AppId { get; set; }
        public string AppSecret { get; set; }
    }

    /// <summary>
    /// 自定义菜单:本地菜单表 menu 的记录(Id、ObjectId 为所属公众号、data 为按钮 JSON),也是提交公众平台的菜单 {button:[...]}
    /// </summary>
    public class Menu
    {
        /// <summary>
        /// JsonIgnore keeps Id, ObjectId and data out of serialized output, so a serialized Menu
        /// holds only its button list.
        /// </summary>
        [JsonIgnore]
        public int Id { get; set; }
        [JsonIgnore]
        public int ObjectId { get; set; }
        [JsonIgnore]
        public string data { get; set; }
        public List<Btn> button { get; set; }
    }

    /// <summary>
    /// 菜单按钮
    /// </summary>
    public class Btn
    {
        /// <summary>
        /// With default Newtonsoft settings, each unset property, including a null sub_button, is
        /// written as null rather than left out.
        /// </summary>
        public string type { get; set; }
        public string name { get; set; }
        public string key { get; set; }
        public string url { get; set; }
        /// <summary>
        /// Each sub_button entry is another Btn, so the type itself puts no limit on nesting depth.
        /// </summary>
        public List<Btn> sub_button { get; set; }
    }

    /// <summary>
    /// 用户(供应商用户),表 p_user
    /// </summary>
    public class P_User
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string UserType { get; set; }
    }

    /// <summary>
    /// 用户角色,表 p_userrole
    /// </summary>
    public class P_UserRole
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int RoleId { get; set; }
    }
}
