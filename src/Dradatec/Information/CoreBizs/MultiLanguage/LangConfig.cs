/*
 * Keeps one dictionary of localized strings for the whole process and turns enum values into text
 * through it. Keys have the form "EnumType.EnumName". GetMessage asks GetCurrentLangRes for the
 * dictionary, and GetCurrentLangRes fills it lazily through UseLanguage from the
 * SysTenResDataAccess rows of the current language. UseLanguage can also be called directly to
 * switch mLang and load that language. LoadConfig<T> is a separate seeding path: it reads
 * language.xml and per-table XML files and saves resource rows to the database, which UseLanguage
 * later reads back. Reads and writes of the dictionary lock on the shared locking object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Threading;
using Util.Application;
using Util.Common;
using Util.Database;
using Util.EntityMapping.Attributes;
using Dradatec.Application;
using Dradatec.Information.CoreBizs.MultiLanguage.Entitys;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.CoreBizs.MultiLanguage
{
    /// <summary>
    /// 语言支持配置。
    /// </summary>
    public class LangConfig
    {
        #region 语言支持属性、方法、构造函数

        /// <summary>
        /// 默认支持的语系。
        /// </summary>
        static LangType mLang = LangType.zh_cn;
        /// <summary>
        /// 默认支持的语系。
        /// </summary>
        public static LangType DefaultLanguage
        {
            get
            {
                return mLang;
            }
        }

        /// <summary>
        /// 默认保存的语言资源。
        /// </summary>
        static Dictionary<string, string> langReses = new Dictionary<string, string>();
        /// <summary>
        /// Guards langReses, which is a plain Dictionary: UseLanguage locks on it while writing and
        /// GetMessage locks on it while reading.
        /// </summary>
        static object locking = new object();
        /// <summary>
        /// 获取当前所使用的语言资源。
        /// </summary>
        private static Dictionary<string, string> GetCurrentLangRes()
        {
            // info字典的统计数，可能包括非枚举的Message
            if (langReses != null && langReses.Count >= 4) return langReses;

            // The dictionary counts as loaded only once it holds at least 4 entries; with 3 or
            // fewer, every call reloads through UseLanguage. The second check inside the lock
            // keeps threads that were waiting here from loading again. UseLanguage locks the same
            // object, which works because Monitor locks are reentrant.
            lock (locking)
            {
                if (langReses != null && langReses.Count >= 4) return langReses;

                // 强制初始化并启用语言资源的值
                UseLanguage(mLang);

                return langReses;
            }
        }

        /// <summary>
        /// 语言支持配置构造函数。
        /// </summary>
        static LangConfig()
        {
        }
        /// <summary>
        /// 使用该语言支持。如使用--chs简体中文--cht繁体中文--enu美国英语--enc简体英文 
        /// </summary>
        /// <param name="type">语系类型。LangType.Chs.ToString()</param>
        public static void UseLanguage(LangType type)
        {
            // mLang changes before the query runs, and LoadConfig<T> stamps new rows with mLang,
            // so it always uses the language chosen last.
            mLang = type;

            // 获取语言资源
            IEnumerable<SysTenResEntity> resList = new SysTenResDataAccess().Query(m => m.Language == mLang);

            lock (locking)
            {
                // Entries are added or overwritten, never removed, so keys that the new language
                // lacks keep their earlier values. The query runs outside the lock; only the
                // dictionary writes are serialized.
                foreach (SysTenResEntity item in resList)
                {
                    // 值得的注意的字典的值（语言资源表的Names数据）需要有默认的值，保证不为null
                    langReses[item.EnumType + "." + item.EnumName] = item.Names ?? item.ShortName;
                }
            }
        }
        /// <summary>
        /// 带有枚举和类型类数据表字典枚举。
        /// </summary>
        public static void LoadConfig<T>()
        {
            // Seeds resource rows from XML. T is expected to be an enum whose members carry a
            // DescriptionAttribute holding a LangFrom number. Each such member names a section of
            // language.xml that gives an assembly, a class and a folder path.
            XmlHelper hep = new XmlHelper();
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "language.xml";

            hep.LoadXml(filePath);

            if (!hep.Load(""))
            {
                throw new Exception("语言配置项加载有错误!");
            }
            // 0 序号默认为1
            int sortCode = 1;
            Type enumType = typeof(T);
            // For an enum, the public static fields are exactly its members.
            FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);

            // T类型的枚举的静态公开成员为空
            if (fields == null || fields.Length == 0)
            {
                throw new Exception("语言配置项错误!");
            }

            foreach (FieldInfo field in fields)
            {
                object[] objects = field.GetCustomAttributes(typeof(DescriptionAttribute), false);

                // T类型的枚举含有说明
                if (objects != null && objects.Length > 0)
                {
                    // 根据语言设置加载配置中的信息
                    LangFrom lf = (LangFrom)int.Parse(((DescriptionAttribute)objects[0]).Description);
                    // The LangFrom member name becomes the prefix for the lookups "/@assmbly",
                    // "/@class" and "/@paths". int.Parse above throws if the description isn't
                    // numeric.
                    string lfType = System.Enum.GetName(lf.GetType(), lf);

                    // 判断优先级
                    object oAttrs = Assembly.Load(hep.Get(lfType + "/@assmbly")).GetType(hep.Get(lfType + "/@class")).GetCustomAttribute(typeof(DataTableMetaDataAttribute));

                    if (oAttrs == null) continue;

                    DataTableMetaDataAttribute dcattr = (DataTableMetaDataAttribute)oAttrs;
                    string tableName = dcattr.Name;
                    string tableAlias = dcattr.Alias;

                    // The data file path is the section's paths value joined to the table Name and
                    // ".xml", with no separator added in between.
                    DataTable dt = new XmlHelper(hep.Get(lfType + "/@paths") + tableName + ".xml").Get();

                    // 如果没有格式化的XML就不改字典先枚举的描述，这在前面已经做了，这样防止出现后定义的方法重叠先定义的方法名称
                    if (dt == null || dt.Rows.Count == 0) continue;

                    // 循环xml的数据
                    foreach (DataRow row in dt.Rows)
                    {
                        SysTenResEntity entity = new SysTenResEntity();

                        // Cs sources read the Description, Comment and Remark columns; other
                        // sources fill both Names and ShortName from Name.
                        if (lf == LangFrom.Cs)
                        {
                            entity.Names = row["Description"].ToString().Trim();
                            entity.ShortName = row["Comment"].ToString().Trim();
                            entity.RemindMessage = row["Remark"].ToString().Trim();
                        }
                        else
                        {
                            entity.Names = row["Name"].ToString().Trim();
                            entity.ShortName = row["Name"].ToString().Trim();
                            entity.RemindMessage = row["说明"].ToString().Trim();
                        }

                        // sortCode keeps counting across all members and tables, so rows are
                        // numbered 1, 2, 3 and on in load order.
                        entity.SortCode = sortCode++;
                        entity.ResGuid = Guid.NewGuid().ToString().GetGuid();
                        entity.Language = mLang;
                        // EnumType takes the table Alias, while GetMessage builds keys from the
                        // enum's type Name, so a row is found only when the Alias equals that
                        // name.
                        entity.EnumType = tableAlias;
                        entity.EnumValue = int.Parse(row["Index"].ToString().Trim());
                        entity.EnumName = row["Item"].ToString().Trim();
                        System.Threading.Thread.Sleep(5);

                        entity.IsLocked = 1;
                        entity.IsInvalid = 0;
                        entity.IsLocked = 0;
                        entity.CreateTime = System.DateTime.Now;
                        ((Util.EntityMapping.BaseMapper<SysTenResEntity>)new SysTenResDataAccess()).Save(entity);
                    }
                }
            }

            return;
        }


        #endregion
        #region 实际应用接口

        /// <summary>
        /// 获取资源字符串值。
        /// </summary>
        /// <param name="code">资源枚举值。</param>
        /// <returns>返回多语支持信息字符串。</returns>
        public static string GetMessage(System.Enum code)
        {
            if (code == null) return "";

            Type type = code.GetType();
            // A value Red of an enum named Color gives "Color.Red". For an undefined value
            // GetEnumName returns null, so the key becomes "Color." and the lookup returns an
            // empty string.
            var path = type.Name + "." + type.GetEnumName(code);

            Dictionary<string, string> res = GetCurrentLangRes();

            string message;
            // Locked because UseLanguage may write to the same Dictionary at the same time; a
            // missing key or a null value gives an empty string, never null.
            lock (locking)
            {
                return res.TryGetValue(path, out message) ? message ?? string.Empty : string.Empty;
            }
        }
        #endregion
    }
}
