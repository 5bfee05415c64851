/*
 * Maps the CmsFileGroups table to a tree of file groups. GetEntitysAll reads every row ordered by
 * Sort, picks the roots under a given parent and, when asked, links children through
 * RelevanceChilds, which also sets Depth. UpdateAll takes a posted tree from the request and walks
 * it through UpdateChilds. UpdateChilds reads the per-node Name_, Sort_ and ParentID_ values and
 * queues one INSERT or UPDATE per node, and all queued statements then go to a single BatchExecute
 * call. Exists and GetMaxSort count rows under one parent, and DeleteAll removes a group together
 * with the rows a database function returns for its ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Util;
using Util.Database;
using Util.Mapping;
using Util.Web;

namespace Dradatec.Contents.Modules
{
    /// <summary>
    /// 文件分组表
    /// </summary>
    /// <remarks>
    /// 摘要：增删查改。
    /// 注意：如果Sql语句中引用二个以上的表,请在Sql语句中的表名前加上[]符。
    /// </remarks>
    public class CmsFileGroup : BaseMapper<CmsFileGroup>
    {
        #region 构造函数

        public CmsFileGroup() { }

        #endregion

        #region 数据库读写配置对象
        /// <summary>
        /// 数据库读取配置对象
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; }
        }

        /// <summary>
        /// 数据库写入配置对象
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; }
        }
        #endregion

        #region 表名
        /// <summary>
        /// 返回表名 
        /// </summary>
        public override string TableName
        {
            get
            {
                return @"CmsFileGroups";
            }
        }
        #endregion

        #region 列名
        /// <summary>
        /// Row identity. ConvertFields leaves it out, so it is used only when reading and in the
        /// WHERE clauses of Exists, DeleteAll and UpdateChilds.
        /// </summary>
        private int _ID;
        private int _ParentID;
        /// <summary>
        /// Parent IDs separated by 'x'. UpdateChilds writes "x" for a root node, and "x7x" for a
        /// node whose parent is 7 when no path was posted. RelevanceChilds derives Depth from this
        /// value.
        /// </summary>
        private string _ParentIDBranchPath;
        private string _Name;
        private int _Sort;
        /// <summary>
        /// The value "1" makes GetEntitysAll hide a root when selection is limited, and makes
        /// UpdateChilds issue an UPDATE for an existing node.
        /// </summary>
        private string _UpdateFlag;

        /// <summary>
        /// 编号
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// 父分组编号
        /// </summary>
        public int ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }
        /// <summary>
        /// 父分组编号路径
        /// </summary>
        public string ParentIDBranchPath
        {
            get { return _ParentIDBranchPath; }
            set { _ParentIDBranchPath = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// 顺序号
        /// </summary>
        public int Sort
        {
            get { return _Sort; }
            set { _Sort = value; }
        }
        /// <summary>
        /// 更新标识符
        /// </summary>
        public string UpdateFlag
        {
            get { return _UpdateFlag; }
            set { _UpdateFlag = value; }
        }
        #endregion

        #region 全字段
        /// <summary>
        /// 全字段。
        /// </summary>
        public override string AllFields
        {
            get
            {
                return ".ID ID,.ParentID ParentID,.ParentIDBranchPath ParentIDBranchPath,.Name Name,.Sort Sort,.UpdateFlag UpdateFlag";
            }
        }
        #endregion

        #region 转换为实体
        /// <summary>
        /// 转换为实体。
        /// </summary>
        /// <param name="reader">数据读取对象。</param>
        /// <returns>返回实体。</returns>
        protected override CmsFileGroup ConvertEntity(IDataReader reader)
        {
            // The value-type columns are cast directly, so a NULL in ID, ParentID or Sort throws
            // InvalidCastException. The string columns go through ToString and come back as an
            // empty string.
            CmsFileGroup m = new CmsFileGroup();
            m.ID = (int)reader["ID"];
            m.ParentID = (int)reader["ParentID"];
            m.ParentIDBranchPath = reader["ParentIDBranchPath"].ToString();
            m.Name = reader["Name"].ToString();
            m.Sort = (int)reader["Sort"];
            m.UpdateFlag = reader["UpdateFlag"].ToString();

            return m;
        }
        #endregion

        #region 转换为字段
        /// <summary>
        /// 转换为字段。
        /// </summary>
        /// <param name="model">实体模型。</param>
        /// <returns>返回数据表中的字段集合。</returns>
        protected override List<DbFieldInfo> ConvertFields(CmsFileGroup model)
        {
            List<DbFieldInfo> fields = new List<DbFieldInfo>();
            fields.Add(new DbFieldInfo() { Name = "ParentID", Value = model.ParentID });
            fields.Add(new DbFieldInfo() { Name = "ParentIDBranchPath", Value = model.ParentIDBranchPath });
            fields.Add(new DbFieldInfo() { Name = "Name", Value = model.Name });
            fields.Add(new DbFieldInfo() { Name = "Sort", Value = model.Sort });
            fields.Add(new DbFieldInfo() { Name = "UpdateFlag", Value = model.UpdateFlag });

            return fields;
        }
        #endregion

        #region 扩展属性

        #region 深度
        /// <summary>
        /// 深度。
        /// </summary>
        public int Depth
        {
            // Not a table column. Only RelevanceChilds sets it, so it stays 0 on entities loaded
            // without child linking.
            get;
            set;
        }
        #endregion

        #region 树
        /// <summary>
        /// 全部组,顶级组下挂子组
        /// </summary>
        public List<CmsFileGroup> FindTree()
        {
            return GetEntitysAll(true);
        }
        #endregion

        #region 子类集合
        /// <summary>
        /// 子类集合。
        /// </summary>
        public List<CmsFileGroup> ChildList { get; set; }
        #endregion

        #region 是否存在
        /// <summary>
        /// 是否存在
        /// </summary>
        /// <remarks>
        /// 摘要：判断指定名称的组是否已存在，判断的前提是不同级别节点下可以有重名，同级节点之间不可重名。
        /// </remarks>
        public bool Exists(CmsFileGroup group)
        {
            DbParamCollection pms = new DbParamCollection();
            pms.Add("ParentID", DbType.Int32, group.ParentID);
            pms.Add("Name", DbType.String, group.Name);
            string sql = "ParentID=?ParentID AND Name=?Name";
            // An existing group (ID above 0) leaves out its own row, so keeping its current name
            // is not a clash. A new group (ID 0) is compared with every row under the same parent.
            if (group.ID > 0)
            {
                sql += " AND ID<>?ID";
                pms.Add("ID", DbType.Int32, group.ID);
            }

            int count = GetCount(sql, pms);
            if (count == 0)
                return false;
            else
                return true;
        }
        #endregion

        #region 获取最大排序号
        /// <summary>
        /// 获取最大排序号。
        /// </summary>
        /// <returns>返回最大排序号。</returns>
        /// <remarks>
        /// 摘要：在默认读取数据库的连接配置中获取最大排序号。
        /// </remarks>
        public int GetMaxSort(int id)
        {
            DbParamCollection pms = new DbParamCollection();
            pms.Add("ParentID", DbType.Int32, id);

            // The result is the number of rows already under this parent plus one: a parent with 3
            // children gives 4, and a parent with none gives 1.
            int count = GetCount("ParentID=?ParentID", pms);

            return count + 1;
        }
        #endregion

        #region 获取全部组
        /// <summary>
        /// 获取全部组的实体集合。
        /// </summary>
        /// <param name="isLoadChilds">是否加载子分类，如果设为true，则加载，否则不加载。</param>
        /// <param name="isSelectEnabled">是否获取可选取的分类。为true的可以选取，为false的不能选取，一般用来限制给定条件的情况下不能选取。</param>
        /// <param name="parentID">要加载的顶级节点编号。</param>
        /// <returns>返回实体集合。</returns>
        public List<CmsFileGroup> GetEntitysAll(bool isLoadChilds = false, bool isSelectEnabled = true, int parentID = 0)
        {
            // Every row is read in one query ordered by Sort, and the tree is built in memory, so
            // each child list keeps that Sort order.
            OrderByField[] sorts = { new OrderByField("Sort") };
            List<CmsFileGroup> modTree = GetEntitys("", null, sorts);
            // Only nodes whose ParentID equals parentID become top-level entries. Deeper rows are
            // reached only through ChildList, and only when isLoadChilds is true.
            var modRoots = modTree.FindAll(m => m.ParentID == parentID);
            // Depth is set only inside this branch, so without child loading every Depth stays 0.
            if (isLoadChilds)
            {
                foreach (var m in modRoots)
                    RelevanceChilds(m, modTree);
            }
            if (isSelectEnabled == false)
            {
                // Find returns the first root with UpdateFlag "1", so at most one root is removed
                // and flagged child nodes are kept.
                var modGroup = modRoots.Find(m => m.UpdateFlag == "1");
                if (modGroup != null)
                    modRoots.Remove(modGroup);
            }

            return modRoots;
        }
        #endregion

        #region 关联子节点
        /// <summary>
        ///  关联子节点（内部专用）
        /// </summary>
        /// <param name="m">父节点。</param>
        /// <param name="o">结果集。</param>
        /// <remarks>
        /// 摘要：递归。
        /// </remarks>
        private void RelevanceChilds(CmsFileGroup m, List<CmsFileGroup> o)
        {
            // Children are found by scanning the whole flat list again at each node, so the list
            // must already hold every row of the tree.
            m.ChildList = o.FindAll(n => n.ParentID == m.ID);
            List<CmsFileGroup> cm = m.ChildList;
            if (cm.Count > 0)
            {
                // The recursion runs before this node's depth is computed, so children get their
                // Depth before their parent does.
                foreach (var n in cm)
                    RelevanceChilds(n, o);
            }
            int depth = 0;
            // The leading 'x' is dropped, then the loop counts each time an 'x' is found after the
            // first character of the remaining text, cutting the text after each hit. For "x3x7x"
            // the count reaches 1 on "3x7x", then 2 on "7x", then stops on "", giving depth 2; the
            // root path "x" gives 0.
            for (string s = m.ParentIDBranchPath.TrimStart('x'); s.IndexOf('x') > 0; s = s.Substring(s.IndexOf('x') + 1))
            {
                depth++;
            }

            m.Depth = depth;
        }
        #endregion

        #region 删除全部
        /// <summary>
        /// 删除数据 - 第三种模式（批量删除模式）。
        /// </summary>
        /// <param name="id">编号。</param>
        /// <returns>返回是否成功删除。</returns>
        /// <remarks>
        /// 摘要：注意在查询中用到二个表以上请在表名前添加两个方括号。
        /// 注意：第三种模式，批量删除。
        /// </remarks>
        public bool DeleteAll(int id)
        {
            string sql = @"DELETE FROM [" + this.TableName + "]";
            sql += " WHERE ID=?ID";

            DbParamCollection pms = new DbParamCollection();
            pms.Add("ID", DbType.Int32, id);

            // This statement removes every row whose ID is in the result of
            // fnCmsFileGroupGetTableAll for the same ID. Both statements go to Execute in one
            // call, each with its own parameter set.
            string sqlSubtree = "DELETE FROM [CmsFileGroups] where ID in(SELECT ID FROM fnCmsFileGroupGetTableAll(?ID))";
            DbParamCollection pmsSubtree = new DbParamCollection();
            pmsSubtree.Add("ID", DbType.Int32, id);
            Execute(sql, pms, sqlSubtree, pmsSubtree);

            // Returns true whatever number of rows the statements affect.
            return true;
        }
        #endregion

        #region 更新所有
        /// <summary>
        /// 保存批量数据。
        /// </summary>
        /// <param name="isParentIDTheSame">是否父节点相同，如果设为true，则重排所有的顺序号；如果设为false，则重排同一父节点下的顺序号。</param>
        /// <returns>成功返回true，否则返回false。</returns>
        public bool UpdateAll(bool isParentIDTheSame = false)
        {
            // The posted list named RecordTree supplies the nodes. Its first entry starts the
            // walk, so the list must hold at least one node or indexing it throws.
            List<CmsFileGroup> recordTree = new List<CmsFileGroup>(Request.GetList<CmsFileGroup>("RecordTree"));
            if (isParentIDTheSame)
            {
                // Renumbers existing nodes in posting order and skips new ones: IDs 5, 0, 8 get
                // Sort 1, unchanged, 2. A posted Sort_ value for a node still overrides this
                // inside UpdateChilds.
                int i = 1;
                foreach (var m in recordTree)
                {
                    if (m.ID > 0)
                        m.Sort = i++;
                }
            }

            List<DbParamInfo> pmses = new List<DbParamInfo>();

            // Only recordTree[0] is walked directly, and the other entries are reached only
            // through its ChildList. This call only queues SQL; nothing runs until BatchExecute.
            UpdateChilds(recordTree[0], recordTree, pmses);

            return BatchExecute(pmses);
        }
        #endregion

        #region 更新节点（内部方法）
        /// <summary>
        ///  更新节点（内部专用）。
        /// </summary>
        /// <param name="m">当前节点。</param>
        /// <param name="o">结果集。</param>
        /// <param name="am">参数集数组。</param>
        /// <remarks>
        /// 摘要：逐层更新节点。
        /// </remarks>
        private void UpdateChilds(CmsFileGroup m, List<CmsFileGroup> o, List<DbParamInfo> am)
        {
            // The keys are read so that Sort and ParentID are written only when the request
            // carries a value for this node.
            List<string> keys = Request.GetParamKeys();
            m.Name = Request.GetString("Name_" + m.ID);
            // A node without a posted name is skipped together with its whole subtree, because
            // this return comes before the recursion.
            if (m.Name.IsEmpty())
                return;
            if (keys.Exists(n => n == ("Sort_" + m.ID)))
                m.Sort = Request.GetInt("Sort_" + m.ID);
            // A node with a parent keeps its posted path, and gets "x7x" only when that path is
            // empty and the parent is 7. A ParentID of 0 or below becomes 0, the root parent that
            // GetEntitysAll reads by default, with path "x".
            if (m.ParentID > 0)
            {
                if (m.ParentIDBranchPath.IsEmpty())
                    m.ParentIDBranchPath = "x" + m.ParentID + "x";
            }
            else
            {
                m.ParentID = 0;
                m.ParentIDBranchPath = "x";
            }

            // One parameter set serves both the INSERT and the UPDATE. The optional Sort and
            // ParentID parameters are added under the same key checks that later choose the
            // optional SET columns.
            DbParamCollection pms = new DbParamCollection();
            pms.Add("ID", DbType.Int32, m.ID);
            pms.Add("Name", DbType.String, m.Name);//名称
            if (keys.Exists(n => n == ("Sort_" + m.ID)))
                pms.Add("Sort", DbType.Int32, m.Sort);//顺序号
            if (keys.Exists(n => n == ("ParentID_" + m.ID)))
                pms.Add("ParentID", DbType.Int32, m.ParentID);//父节点编号
            pms.Add("ParentIDBranchPath", DbType.String, m.ParentIDBranchPath);//父节点路径
            // A new node is queued as an INSERT with Sort 1 when no sort was given, and with its
            // ParentID even when no ParentID_ value was posted. Its children are not visited,
            // because of the return.
            if (m.ID == 0)//如果为新节点
            {
                if (!keys.Exists(n => n == ("ParentID_" + m.ID)))
                    pms.Add("ParentID", DbType.Int32, m.ParentID);
                if (m.Sort == 0)
                    pms.Add("Sort", DbType.Int32, 1);
                else
                    pms.Add("Sort", DbType.Int32, m.Sort);

                string sql = "INSERT INTO [CmsFileGroups](ParentID,ParentIDBranchPath,Name,Sort) ";
                sql += " VALUES(?ParentID,?ParentIDBranchPath,?Name,?Sort)";
                am.Add(new DbParamInfo(sql, pms));

                return;
            }

            //如果为已存在的节点
            if (m.UpdateFlag == "1")//并且需要修改数据库
            {
                // Example: a node 12 posted with Sort_12 but no ParentID_12 yields "SET
                // Sort=?Sort,ParentIDBranchPath=?ParentIDBranchPath,Name=?Name WHERE ID=?ID".
                string sql = "UPDATE [CmsFileGroups] SET ";
                if (keys.Exists(n => n == ("Sort_" + m.ID)))
                    sql += "Sort=?Sort,";
                if (keys.Exists(n => n == ("ParentID_" + m.ID)))
                    sql += "ParentID=?ParentID,";
                sql += "ParentIDBranchPath=?ParentIDBranchPath,";
                sql += "Name=?Name";
                sql += " WHERE ID=?ID";
                am.Add(new DbParamInfo(sql, pms));
            }

            if (m.ChildList != null && m.ChildList.Count > 0)
            {
                foreach (var n in m.ChildList)
                    UpdateChilds(n, o, am);
            }
        }
        #endregion

        #endregion
    }
}
