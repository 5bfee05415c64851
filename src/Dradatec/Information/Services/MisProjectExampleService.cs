/*
 * Provides storage operations for project example records: lookup by ID or by project, insert,
 * update, delete and changes to the IsPulled flag. Every method opens its own repository from the
 * shared MisDataAccessStorage inside a using block, so the repository is disposed before the
 * method returns. Write outcomes are reported through InfoResult<string> or a bool. Insert and
 * Update both overwrite the model's ProjectID with the projectID argument, so any value the caller
 * set on the model is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Util;
using Util.Common;
using Util.Enums;
using Util.EntityMapping;
using Dradatec.Application;
using Dradatec.Information.DataAccess;
using Dradatec.Information.Entitys;


namespace Dradatec.Information.Services
{
    /// <summary>
    /// 项目样例存储服务
    /// </summary>
    public class MisProjectExampleService : ApplicationService
    {
        /// <summary>
        /// Factory for the per-call repositories, created once in the constructor and shared by
        /// every method of this instance.
        /// </summary>
        private MisDataAccessStorage dbContext;

        /// <summary>
        /// 初始化项目样例存储服务
        /// </summary>
        public MisProjectExampleService()
        {
            dbContext = new MisDataAccessStorage();
        }

        /// <summary>
        /// 获取指定标识的对象实体
        /// </summary>
        /// <param name="id">项目样例标识</param>
        public MisProjectExampleEntity FindEntity(long id)
        {
            using (var db = dbContext.CreateMisProjectExample())
            {
                // The result of the repository's Find is returned as is, with no extra handling
                // when no row has this ID.
                return db.Find(p => p.ID == id);
            }
        }

       

        /// <summary>
        /// 获取对象列表
        /// </summary>
        /// <param name="projectID">项目标识</param>
        public List<MisProjectExampleEntity> FindList(int projectID)
        {
            using (var db = dbContext.CreateMisProjectExample())
            {
                return db.FindList(p => p.ProjectID == projectID);
            }
        }
        /// <summary>
        /// 新增 
        /// </summary>
        /// <param name="projectID">项目标识</param>
        /// <param name="model">项目样例实体对象</param>
        public InfoResult<string> Insert(int projectID,MisProjectExampleEntity model)
        {
            var result = new InfoResult<string>();
            using (var db = dbContext.CreateMisProjectExample())
            {
                model.Create();
                model.ProjectID = projectID;
                db.Create(model);
                // The ID is read after db.Create, so the returned string reflects the entity as it
                // stands once the row has been created.
                result.Return(model.ID.ToString());
            }
            return result;
        }

      
        /// <summary>
        /// 修改 
        /// </summary>
        /// <param name="projectID">项目标识</param>
        /// <param name="model">项目样例实体对象</param>
        public InfoResult<string> Update(int projectID,MisProjectExampleEntity model)
        {
            var result = new InfoResult<string>();
            using (var db = dbContext.CreateMisProjectExample())
            {
                model.ModifyAccess();
                model.ProjectID = projectID;
                // The stored row is looked up by the model's ID; if none is found the method
                // returns NotExist without writing anything.
                MisProjectExampleEntity entity = db.Find(model.ID);
                if (entity == null)
                {
                    result.Return(InfoResultType.NotExist);
                    return result;
                }
                // Update receives both the incoming model and the stored entity, and its bool
                // result selects the Successfully or Error flag string.
                string flag = db.Update(model, entity) ? Successfully : Error;
                result.Return(flag);
            }
            return result;
        }

        /// <summary>
        /// 删除 
        /// </summary>
        /// <param name="id">主键</param>
        public InfoResult<string> Delete(long id)
        {
            var result = new InfoResult<string>();
            using (var db = dbContext.CreateMisProjectExample())
            {
                // Unlike Update, there is no existence check first; the outcome comes only from
                // the bool that Delete returns.
                string flag = db.Delete(p => p.ID == id) ? Successfully : Error;
                result.Return(flag);
            }
            return result;
        }

       

        /// <summary>
        /// 重置拉取状态为相反状态    
        /// </summary>
        /// <param name="id">样例标识</param>
        /// <returns>返回信息</returns>
        public InfoResult<string> ResetPull(long id)
        {
            var result = new InfoResult<string>();
            using (var db = dbContext.CreateMisProjectExample())
            {
                // Flips the flag in one modify call: a stored 0 becomes 1, and any other value,
                // such as 1 or 2, becomes 0. Successfully is reported once Modify returns, without
                // looking at how many rows matched.
                db.Modify(p => new MisProjectExampleEntity { IsPulled = p.IsPulled == 0 ? 1 : 0 }, p => p.ID == id);
                result.Return(Successfully);
            }
            return result;
        }

        /// <summary>
        /// 更改拉取状态
        /// </summary>
        /// <param name="expression">更改条件</param>
        /// <param name="isPulled">是否已拉取</param>
        /// <param name="projectID">项目标识</param>
        /// <param name="exampleID">样例标识</param>
        /// <returns>成功标志</returns>
        public bool ChangePulled(Expression<Func<MisProjectExampleEntity, bool>> expression, bool isPulled, int? projectID = null, long? exampleID = null)
        {
            using (var db = dbContext.CreateMisProjectExample())
            {
                // This is only an existence check. A null exampleID or projectID drops that
                // condition, so with both null any row passes. For example, projectID 5 with no
                // exampleID passes when project 5 has at least one example.
                var example = db.Find(p => (exampleID == null || p.ID == exampleID) && (projectID == null || p.ProjectID == projectID));
                if (example == null)
                    return false;
                // The rows changed are chosen by expression, not by the ids used in the check
                // above, so that check only decides whether the update runs. isPulled true is
                // stored as 1 and false as 0.
                db.Modify(p => new MisProjectExampleEntity { IsPulled = isPulled ? 1 : 0 }, expression);
                return true;
            }
        }
    }
}
