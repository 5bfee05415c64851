using System;
using Dradatec.Information.Entitys;
using Dradatec.Information.Infos;

namespace Dradatec.Information.Common
{
    /// <summary>用户扩展</summary>
    public interface IUserExtend
    {
        /// <summary>扩展实体的类型</summary>
        Type ExtendEntityType { get; }

        /// <summary>获取插入用户扩展的Info</summary>
        UserExtendInfo GetInsertInfo(MisUserEntity model, object extendModel);

        /// <summary>获取更新用户扩展的Info</summary>
        UserExtendInfo GetUpdateInfo(MisUserEntity model, object extendModel);

        /// <summary>获取删除用户扩展的Info</summary>
        UserExtendInfo GetDeleteInfo(int id);
        
    }

}
