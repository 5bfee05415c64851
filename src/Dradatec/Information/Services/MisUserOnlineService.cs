/*
 * Reads and removes users' online-session records. FindEntity fetches one session by user ID and
 * session GUID. FindPageList joins sessions with users, then filters, orders and pages them,
 * counts the same filtered join for the total, and attaches dictionary values for the listed rows.
 * DeleteByUserGuid removes sessions by a list of GUIDs, and read results pass through
 * SetUserClientIP before they are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Util;
using Util.Common;
using Util.EntityMapping;
using Util.Excels;
using Dradatec.Application;
using Dradatec.Information.DataAccess;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services.Dtos.MisUserOnlineService;

namespace Dradatec.Information.Services
{
    /// <summary>
    /// 用户在线信息存储服务
    /// </summary>
    public partial class MisUserOnlineService : ApplicationService
    {
        /// <summary>
        /// Factory for per-call repositories, shared by all methods of this instance.
        /// </summary>
        private MisDataAccessStorage dbContext;

        /// <summary>
        /// 初始化用户在线信息存储服务
        /// </summary> 
        public MisUserOnlineService()
        {
            dbContext = new MisDataAccessStorage();
        }
        /// <summary>
        /// 获取指定标识的对象实体
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="guidCode">用户在线身份标识</param>
        public MisUserOnlineEntity FindEntity(int userID, string guidCode)
        {
            using (var db = dbContext.CreateMisUserOnline())
            {
                // Both the user ID and the GUID must match, and SetUserClientIP receives the
                // result even when no row was found.
                var entity = db.Find(p => p.UserID == userID && p.GuidCode == guidCode);
                SetUserClientIP(entity);
                return entity;
            }
        }
        /// <summary>
        /// 获取分页对象列表
        /// </summary>             
        /// <param name="input">获取用户在线对象列表输入对象</param>
        public FindPageListOutput FindPageList(FindPageListInput input)
        {
            var expression = GetWhere(input);
            List<MisUserOnlineModel> list;
            var orderby = GetOrderBy(input);
            int total;
            using (var db = dbContext.CreateMisUserOnline())
            {
                list = db.Join<MisUserEntity>(GetUserJoin())
                        .Where(expression)
                        .OrderBy(orderby)
                        .Paging(input)
                        .ToList<MisUserOnlineModel>();
                // The total uses the same join and filter but no ordering or paging, so it counts
                // every match. For example, if 57 rows match and the page size is 20, the total is
                // 57 while the page holds 20.
                total = db.Join<MisUserEntity>(GetUserJoin())
                        .Where(expression)
                        .Count();
                list=SetUserClientIP(list);
            }
            // The dictionary lookup runs after the repository is disposed and works only on the
            // in-memory page.
            var dicList = Dictionarys.GetDictionaryValues(GetDictFields(), list);                    
            return new FindPageListOutput {
                TotalCount = total,
                DataList = list,
                DictionaryList = dicList                      
            };
        }
        /// <summary>
        /// 删除指定用户的在线身份信息
        /// </summary>
        /// <param name="guidList">用户在线身份标识列表</param>
        public bool DeleteByUserGuid(string guidList)
        {
            using (var db = dbContext.CreateMisUserOnline())
            {
                // GetGuidList turns the string into the GUID list, and every session whose
                // GuidCode is in it is deleted. True is returned without checking Delete's result.
                var list = guidList.GetGuidList();
                db.Delete(p => list.Contains(p.GuidCode));
            }
            return true;
        }
    }
}
