/*
 * Maps MIS_USER_ROLE_CUSTOM rows, which pair an ID with a USER_ID, and lists them for one user.
 * GetRightsByUserID in MisRightsDataAccess treats the Id of each returned row as a role id. It
 * then merges that role's rights with those of the user's assigned roles. The remaining members
 * are the standard overrides used by the base mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Util.Database;
using Util.EntityMapping;
using Util.Environment;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 系统个人授权的角色数据访问
    /// （必须继承BaseMapper类，否则无法解析该类）
    /// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public class MisRoleExtendDataAccess : BaseMapper<MisRoleExtendEntity>
    {
        #region 获取用户自定义角色列表
        /// <summary>
        /// 获取用户自定义角色列表
        /// </summary>
        /// <returns>自定义角色集合</returns>
        public List<MisRoleExtendEntity> FindRoleExtendsByUserID( int userID )
        {
            // Builds the select from AllFields and TableName with one ? placeholder bound to
            // userID, so only that user's rows come back.
            string filter = string.Format( @"select {0} from {1} where USER_ID = ?", AllFields, TableName );
            return Find( filter, userID );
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
            get { return "MIS_USER_ROLE_CUSTOM"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // There are only two columns, and ConvertEntity and ConvertFields handle exactly
                // these.
                return @"ID, USER_ID ";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisRoleExtendEntity ConvertEntity(IDataReader reader)
        {
            MisRoleExtendEntity entity = new MisRoleExtendEntity
            {
                Id = GetValue<System.Int32>( reader, "ID" ),
                UserId = GetValue<System.Int32>( reader, "USER_ID" )
            };
            return entity;
        }
        /// <summary>
        /// 转换为字段列表
        /// </summary>
        /// <param name="model">数据实体</param>
        /// <returns>字段列表</returns>
        protected override List<DbFieldInfo> ConvertFields(MisRoleExtendEntity model)
        {
            List<DbFieldInfo> list = new List<DbFieldInfo>()
            {
                new DbFieldInfo("ID", model.Id ),
                new DbFieldInfo("USER_ID", model.UserId )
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
        public new MisRoleExtendDataAccess SetEntity( MisRoleExtendEntity entity )
        {
            // Hides the base method to return this type, so calls can be chained.
            base.SetEntity( entity );
            return this;
        }
        #endregion
    }
}
