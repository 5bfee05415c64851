/*
 * Maps MIS_RIGHTS_PAGE rows, each a user, system and RIGHTS_ID triple, and turns them into a set
 * of string keys for membership checks. FindRightsPageSet loads a user's rows for one system and
 * passes each through BuildHashSetKey. A caller tests a page right by building the key the same
 * way and looking it up in the set. FindRightsName looks up the text of a right through
 * MisRightsDataAccess.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Util.Database;
using Util.EntityMapping;
using Util.Environment;
using Util.Exceptions;

using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 系统页面权限数据访问
    /// （必须继承BaseMapper类，否则无法解析该类）
    /// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public class MisRightsPageDataAccess : BaseMapper<MisRightsPageEntity>
    {
        #region 生成HashSet索引字符串
        /// <summary>
        /// 生成HashSet索引字符串
        /// </summary>
        public string BuildHashSetKey(MisRightsPageEntity page)
        {
            // The key joins user, system and rights id with underscores; for example, user 7,
            // system 2 and right 12000001 give "7_2_12000001". Any lookup must use this exact
            // format.
            return string.Format( "{0}_{1}_{2}", page.UserId, page.ProjectId, page.RightsInfoId );
        }
        #endregion

        #region 查找页面权限HashSet对象
        /// <summary>
        /// 查找页面权限HashSet对象
        /// </summary>
        public HashSet<string> FindRightsPageSet( int userID, int projectID )
        {
            // Loads only the rows for this user and system, so every key in the set shares those
            // two values.
            var list = Find( o => o.UserId == userID && o.ProjectId == projectID );
            HashSet<string> hashSet = new HashSet<string>();
            // HashSet.Add ignores repeated keys, so duplicate rows collapse into one entry.
            list.ForEach( p => hashSet.Add( BuildHashSetKey(p ) ) );
            return hashSet;
        }
        #endregion

        #region 查找权限文本描述
        /// <summary>
        /// 查找权限文本描述
        /// </summary>
        public string FindRightsName(MisRightsPageEntity page)
        {
            // Sets a probe entity holding only ProjectId and RightsInfoId, then asks the rights
            // mapper for the matching right.
            var entity = new MisRightsDataAccess().SetEntity( new MisRightsEntity { ProjectId = page.ProjectId, RightsInfoId = page.RightsInfoId } ).FindByIdRights();
            // When no matching right is found, the method returns null rather than throwing.
            if ( entity == null ) return null;
            return entity.RightsText;
        }
        #endregion

        #region 属性重写
        /// <summary>
        /// 读库配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes use the same connection configuration.
            get { return Dradatec.Common.Global.LinkInformation; }
        }
        /// <summary>
        /// 写库配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Dradatec.Common.Global.LinkInformation; }
        }
        /// <summary>
        /// 数据库表名
        /// </summary>
        public override string TableName
        {
            get { return "MIS_RIGHTS_PAGE"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                return @"USER_ID, SYS_ID, RIGHTS_ID ";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisRightsPageEntity ConvertEntity(IDataReader reader)
        {
            // AllFields names only these three columns; there is no separate ID.
            MisRightsPageEntity entity = new MisRightsPageEntity
            {
                UserId = GetValue<System.Int32>( reader, "USER_ID" ),
                ProjectId = GetValue<System.Int32>( reader, "SYS_ID" ),
                RightsInfoId = GetValue<System.Int64>( reader, "RIGHTS_ID" )
            };
            return entity;
        }
        /// <summary>
        /// 转换为字段列表
        /// </summary>
        /// <param name="model">数据实体</param>
        /// <returns>字段列表</returns>
        protected override List<DbFieldInfo> ConvertFields(MisRightsPageEntity model)
        {
            List<DbFieldInfo> list = new List<DbFieldInfo>()
            {
                new DbFieldInfo("USER_ID", model.UserId ),
                new DbFieldInfo("SYS_ID", model.ProjectId ),
                new DbFieldInfo("RIGHTS_ID", model.RightsInfoId )
            };
            return list;
        }
        #endregion

        #region 设置实体
        /// <summary>
        /// 设置数据实体
        /// </summary>
        /// <param name="entity">数据实体</param>
        /// <returns>当前数据访问对象</returns>
        public new MisRightsPageDataAccess SetEntity( MisRightsPageEntity entity )
        {
            // Hides the base method to return this type, so calls can be chained.
            base.SetEntity( entity );
            return this;
        }
        #endregion
    }
}
