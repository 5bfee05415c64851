/*
 * Manages user accounts through counting and existence checks, single and list lookups, and a
 * paged user list joined with departments and optionally with roles. It also builds a paged list
 * of published, non-test projects visible to a user, a role checklist for a user, and handles
 * insert, update, delete and password changes. Each method opens a repository from the shared
 * MisDataAccessStorage inside a using block. Insert, Update and ChangePassword pass passwords
 * through ToMd5 before storing or comparing them, while UpdatePassword writes the value it is
 * given unchanged, so its callers must supply the final stored form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Util;
using Util.Common;
using Util.EntityMapping;
using Util.Enums;
using Util.Excels;
using Dradatec.Application;
using Dradatec.Information.DataAccess;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services.Dtos.MisUserService;


namespace Dradatec.Information.Services
{
    /// <summary>
    /// 用户存储服务
    /// </summary>
    public partial class MisUserService : ApplicationService
    {
        /// <summary>
        /// Factory for per-call repositories, shared by all methods of this instance.
        /// </summary>
        private MisDataAccessStorage dbContext;

        /// <summary>
        /// 初始化用户存储服务
        /// </summary>
        public MisUserService()
        {
            dbContext = new MisDataAccessStorage();
        }
        /// <summary>
        /// 获取对象总数
        /// </summary>
        public int TotalCount()
        {
            using (var db = dbContext.CreateMisUser())
            {
                return db.Count();
            }
        }

        /// <summary>
        /// 判断用户是否已存在
        /// </summary>
        /// <param name="id">标识</param>
        public bool Exists(int id)
        {
            using (var db = dbContext.CreateMisUser())
            {
                return db.Exists(p => p.Id == id);
            }
        }
        /// <summary>
        /// 判断用户帐号名称是否已存在
        /// </summary>
        /// <param name="userName">用户帐号名称</param>
        public bool Exists(string userName)
        {
            using (var db = dbContext.CreateMisUser())
            {
                return db.Exists(p => p.UserName == userName);
            }
        }

        /// <summary>
        /// 获取指定标识的对象实体
        /// </summary>
        /// <param name="id">用户标识</param>
        public MisUserEntity FindEntity(int id)
        {
            using (var db = dbContext.CreateMisUser())
            {
                var user = db.Find(id);
                if (user == null)
                    return null;
                // The returned object has empty Password and GuidCode values; the user-name
                // overload below leaves both as stored.
                user.Password = string.Empty;
                user.GuidCode = string.Empty;
                return user;
            }
        }
        /// <summary>
        /// 获取指定标识的对象实体
        /// </summary>
        /// <param name="userName">用户帐号名称</param>
        public MisUserEntity FindEntity(string userName)
        {
            using (var db = dbContext.CreateMisUser())
            {
                // Unlike FindEntity(int), Password and GuidCode are left exactly as stored.
                return db.Find(p => p.UserName == userName);
            }
        }

        
        /// <summary>
        /// 获取分页对象列表
        /// </summary>
        /// <param name="input">查询用户存储列表输入信息</param>
        public FindPageListOutput FindPageList(FindPageListInput input)
        {
            var expression = GetWhere(input);
            List<MisUserModel> list;
            List<MisUserRoleModel> userRoleList=null;
            int total;
            using (var db = dbContext.CreateMisUser())
            {
                // input.Designated() is passed alongside the filter expression, and the results
                // are ordered by Code before paging.
                list = db.Join<MisDepartmentEntity>(GetDepartmentJoin()).Where(expression, input.Designated())
                        .OrderBy(p => p.Code)
                        .Paging(input)
                        .ToList<MisUserModel>();
                // The same join and filter are run without paging, so the total covers all
                // matches, not just the current page.
                total = db.Join<MisDepartmentEntity>(GetDepartmentJoin()).Where(expression, input.Designated())
                        .Count();
                if (input.IsIncludeRoleName)
                {
                    // Role names are loaded only for users on the current page, so a page size of
                    // 20 means at most 20 IDs. When IsIncludeRoleName is false, UserRoleList stays
                    // null in the output.
                    var userIdList = list.Select(p => p.Id).ToList();
                     userRoleList = db.Join<MisUserRoleEntity>(GetRoleMapping())
                        .Join<MisRoleEntity>(GetRoleJoin())
                        .Where(p => userIdList.Contains(p.UserID))
                        .ToList<MisUserRoleModel>();
                }

                
               
            }
            var dicList = Dictionarys.GetDictionaryValues(GetDictFields(), list);
            return new FindPageListOutput {
                TotalCount = total,
                DataList = list,
                DictionaryList = dicList,
                UserRoleList = userRoleList
            };
        }

        /// <summary>
        ///查询用户和项目的关联分页对象
        /// </summary>
        /// <param name="input">查询项目分页输入对象</param>
        public FindRelationPageListOutput FindRelationPageList(FindRelationPageListInput input)
        {
            List<MisProjectEntity> list;
            int total;
            using (var db = dbContext.CreateMisProject())
            {
                // Published, non-test projects with CompetenceFlag "1" are included for every user
                // name.
                var list1 = db.Where(p => p.CompetenceFlag == "1" && p.IsPublished == 1 && p.IsTest == 0).ToList();
                // Published, non-test projects with CompetenceFlag "2" are included only when
                // CreateUser contains the user name or the name occurs as a substring in
                // CompetenceUserList.
                var list2 = db.Where(p => p.CompetenceFlag == "2" &&
                                                            p.IsPublished == 1 && p.IsTest == 0 &&
                                            (p.CreateUser.Contains(input.UserName) ||

                                                p.CompetenceUserList.IndexOf(input.UserName) >= 0))
                                                .ToList();
                
                
                // Both queries are already materialised, so the union, count, ordering and paging
                // all run in memory. Union drops entries that compare equal under the entity's
                // equality.
                list = list2.Union(list1).ToList();
                // The total is taken before paging. For example, 45 visible projects with a page
                // size of 10 give a total of 45 and 10 items.
                total = list.Count();
                list = list.ToList().OrderBy(p => p.OrderNo).Paging(input).ToList();
            }            
            return new FindRelationPageListOutput {
                TotalCount = total,
                DataList = list                      
            };
        }


        /// <summary>
        /// 获取对象列表
        /// </summary>
        /// <param name="idList">唯一编号列表</param>       
        public List<MisUserEntity> FindList(List<int> idList=null)
        {
            using (var db = dbContext.CreateMisUser())
            {
                // A null or empty list returns every user rather than none.
                if (idList == null || !idList.Any())
                    return db.ToList();
                return db.FindList(p => idList.Contains(p.Id));
            }
        }

        /// <summary>
        /// 获取用户的角色列表
        /// </summary>
        /// <param name="id">用户Id</param>
        public List<Tuple<string,string,bool>> FindUserRoles(int id)
        {
            // A header tuple that is inserted first in the result, with true as its flag.
            var model = new Tuple<string, string, bool>("roleid", "rolename", true);
            var roleExpression =ExtLinq.True<MisRoleEntity>();
            var userRoleExpression = ExtLinq.True<MisUserRoleEntity>();
           
            using (var db = dbContext.CreateMisRole())
            {
                // Roles are joined with user-role rows; both filter expressions start from
                // ExtLinq.True and nothing is added to them.
                var list = db.Join<MisUserRoleEntity>(GetJoin()).Where(roleExpression).ToList<MisRoleEntity, MisUserRoleEntity>(userRoleExpression);
                List<int> userRoleIdList;
                using (var userRoleDb = dbContext.CreateMisUserRole())
                    userRoleIdList = userRoleDb.FindList(p => p.UserID == id).Select(p => p.RoleID).ToList();
                // Each tuple holds the role ID as text, the role name and whether the user has
                // that role. For example, a role with Id 3 gives ("3", name, true) when 3 is among
                // the user's role IDs.
                var result=list.Select(p => new Tuple<string, string, bool>(p.Id.ToString(), p.RoleName, userRoleIdList.Contains(p.Id))).ToList();
                result.Insert(0,model);
                return result;
            }
        }
        /// <summary>
        /// 新增 
        /// </summary>
        /// <param name="user">用户对战对象</param>
        public InfoResult<string> Insert(MisUserEntity user)
        {
            var result = new InfoResult<string>();
            using (var db = dbContext.CreateMisUser())
            {
                // A duplicate user name is rejected with Existing before anything is written.
                if (db.Exists(d => d.UserName == user.UserName))
                {
                    result.Return(InfoResultType.Existing);
                    return result;
                }
                user.Create();
                // Status is set to 1 and the password is replaced by its ToMd5 form before the row
                // is created.
                user.Status = 1;
                user.Password = user.Password.ToMd5();                
                // Only a DataStatus.Error result from Create is treated as failure; any other
                // status is reported as Successfully.
                if (db.Create(user) == Util.Enums.DataStatus.Error)
                {
                    result.Return(InfoResultType.Error);
                    return result;
                }
                result.Return(Successfully);
            }
            return result;
        }

        /// <summary>
        /// 修改 
        /// </summary>
        /// <param name="user">用户对战对象</param>
        public InfoResult<string> Update(MisUserEntity user)
        {
            var result = new InfoResult<string>();
            using (var db = dbContext.CreateMisUser())
            {
                user.ModifyAccess();
                // The name conflict check excludes the user's own row, so keeping the same name is
                // allowed.
                MisUserEntity entity = db.Find(p =>p.UserName == user.UserName && p.Id!=user.Id);
                if(entity!=null)
                {
                    result.Return(InfoResultType.Existing);
                    return result;
                }
                string password = user.Password;
                // A blank password means keep the current one: the incoming password is set to
                // empty before merging, and the stored old value is put back afterwards.
                bool check = String.IsNullOrWhiteSpace(password);
                user.Password = check ? string.Empty : password.ToMd5();
           
                entity = db.Find(user.Id);
                // The old password is saved before the incoming user's values are merged into the
                // stored entity.
                var oldPassword = entity.Password;
                entity.CopyNotEmpty(user);
                entity.Password = check? oldPassword:entity.Password;
                string flag = db.Update(entity, p=>p!=user) ? Successfully : Error; 
                result.Return(flag);
            }
            return result;
        }

        /// <summary>
        /// 删除 
        /// </summary>
        /// <param name="idList">用户标识列表</param>
        public InfoResult<string> Delete(string idList)
        {
            var result = new InfoResult<string>();
            using (var db = dbContext.CreateMisUser())
            {
                // GetIntList parses the string into integer IDs, and all matching users are
                // removed in a single Delete.
                List<int> list = idList.GetIntList();
                string flag = db.Delete(p => list.Contains(p.Id)) ? Successfully : Error;
                result.Return(flag);
            }
            return result;
        }

        /// <summary>
        /// 更改用户密码
        /// </summary>
        /// <param name="id">用户标识</param>
        /// <param name="password">原密码</param> 
        /// <param name="newPassword">新密码</param> 
        /// <param name="reNewPassword">确认新密码</param> 
        public InfoResult ChangePassword(int id, string password, string newPassword, string reNewPassword)
        {
            var result=new InfoResult();
            // Validation happens before any repository is opened. Each failure returns a message
            // with Success left unset.
            if (String.IsNullOrWhiteSpace(password))
            {
                result.Message="当前密码不能为空";
                return result;
            }
            if (String.IsNullOrWhiteSpace(newPassword))
            {
                result.Message="新密码不能为空";
                return result;
            }
            if (newPassword != reNewPassword)
            {
                result.Message="两次密码输入不一致，请重新输入";
                return result;
            }
            using (var db = dbContext.CreateMisUser())
            {
                // The current password is checked by comparing its ToMd5 form with the stored
                // value for this ID. A wrong password and an unknown ID give the same message.
                var user = db.Find(p=>p.Id==id && p.Password==password.ToMd5());
                if(user==null)
                {
                    result.Message="当前密码错误，请重新输入";
                    return result;
                }
                user.Password = newPassword.ToMd5();
                // Only the Password column is written.
                if (db.Update(user, p => p.Password) == false)
                {
                    result.Message="原密码修改失败!";
                    return result;
                }
            }
            result.Message = "密码修改成功!";
            result.Success = true;
            return result;
        }

        /// <summary>
        /// 更新密码
        /// </summary>
        /// <param name="id">用户标识</param> 
        /// <param name="password">新密码</param> 
        public bool UpdatePassword(int id, string password)
        {
            using (var db = dbContext.CreateMisUser())
            {
                var user = db.Find(id);
                if (user == null)
                    return false;
                user.Password = password;
                // Only Password is updated, with the value exactly as passed. True is returned
                // once the user exists, without checking Update's result.
                db.Update(user, p => p.Password);
                return true;
            }
        }
    }
}
