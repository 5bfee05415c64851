/*
 * Declares a property-level attribute that tags configuration properties with metadata (database
 * record, read-only, description, group, dialog size), read back through reflection by
 * GetAttribute. It also holds a small rights record: a super-manager flag and the set of right
 * names a person holds.
 */
using System;
using System.Collections.Generic;

namespace Dradatec.Distributed.Common
{
    #region SysConfigTagAttribute
    /// <summary>
    /// Restricted to properties; GetAttribute below reads the tag back from a PropertyInfo.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SysConfigTagAttribute : Attribute
    {
        public bool IsDbRecord { get => _IsDbRecord; set => _IsDbRecord = value; }
        /// <summary>
        /// Defaults to true, so a tagged property that does not set IsDbRecord is reported as a
        /// database record.
        /// </summary>
        private bool _IsDbRecord = true;
        public bool IsReadonly { get => _IsReadonly; set => _IsReadonly = value; }
        /// <summary>
        /// Also true by default; a tag must set IsReadonly = false explicitly to report otherwise.
        /// </summary>
        private bool _IsReadonly = true;

        public string Description { get => _Description; set => _Description = value; }
        private string _Description;
        public string GroupName { get => _GroupName; set => _GroupName = value; }
        private string _GroupName;

        #region 配置窗口大小

        /// <summary>
        /// 如果是长文本输入框或者换行文本输入框需要配一个大小,width,height大小 
        /// 如果需要将此项在当前文件内修改比当前窗口小或大那就可以使用此项配置
        /// </summary>
        public string ConfigDialogSize { get => _ConfigDialogSize; set => _ConfigDialogSize = value; }
        /// <summary>
        /// Kept as raw text; nothing here parses or validates it.
        /// </summary>
        private string _ConfigDialogSize;
        #endregion


        #region 静态方法取得
        public static SysConfigTagAttribute GetAttribute(System.Reflection.PropertyInfo pInfo)
        {
            object[] objs = pInfo.GetCustomAttributes(typeof(SysConfigTagAttribute), false);

            // Returns null rather than throwing when the property has no tag. AllowMultiple is
            // left false in AttributeUsage, so at most one tag can be present and objs[0] is it.
            if (objs.Length > 0)
            {
                return (SysConfigTagAttribute)objs[0];
            }
            return null;
        }
        #endregion
    }
    #endregion
    #region BaseConfig(含有对应序列化的配置信息类基类)
    public class BaseConfig
    {

        #region TryGetObjectByJsonString
        public static T TryGetObjectByJsonString<T>(string json) where T : class
        {
            return null;
        }
        #endregion
    }
    #endregion
    #region RightsInfo
    public class RightsInfo
    {
        #region IsSuperManager
        private bool _isSuperManager;
        /// <summary>
        /// 是否是超级管理员
        /// </summary>
        public bool IsSuperManager { get => _isSuperManager; set => _isSuperManager = value; }
        #endregion
        #region Rights
        /// <summary>
        /// Nothing here initializes the set, so it stays null until a caller assigns one.
        /// </summary>
        private HashSet<string> _rights;
        /// <summary>
        /// 此人的所有权限
        /// </summary>
        public HashSet<string> Rights { get => _rights; set => _rights = value; }
        #endregion
    }
    #endregion
}
