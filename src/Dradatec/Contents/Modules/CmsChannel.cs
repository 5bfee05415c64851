/*
 * Holds one site channel as a mapped row and adds tree and lookup helpers on top of BaseMapper.
 * Exists checks for a name clash among siblings. GetMaxSort reads a cached record under a parent
 * to seed sort order. GetEntitysAll pulls every channel from one cached query, can drop channels
 * whose UpdateFlag contains a 0, and can hang children under a single root node. Depth and
 * ChildList are not mapped fields; they hold the tree shape built in memory. Exists and GetMaxSort
 * both key on ParentID, so siblings share one name space and one sort sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Util.Mapping;
using Util.Database;
using Util.Common;

namespace Dradatec.Contents.Modules
{
    /// <summary>
	/// 栏目类
	/// </summary>
	public class CmsChannel : BaseMapper<CmsChannel> 
	{
        /// <summary>
        /// 读取的数据库配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; }
        }

        /// <summary>
        /// 写入的数据库配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; }
        }

        /// <summary>
        /// 表名，存储的数据库名称，每次操作数据库必须设置此属性
        /// </summary>
        public override string TableName
        {
            get { return TabHelper.CmsChannel; }
        }

        private int _id;
        /// <summary>
        /// 栏目编码
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        /// <summary>
        /// 栏目名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _title;
        /// <summary>
        /// SEO标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _keywords;
        /// <summary>
        /// SEO关键词
        /// </summary>
        public string Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        private string _description;
        /// <summary>
        /// SEO描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _content;
        /// <summary>
        /// 栏目页静态模板
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        private int _parentID;
        /// <summary>
        /// 父栏目编号
        /// </summary>
        public int ParentID
        {
            get { return _parentID; }
            set { _parentID = value; }
        }

        /// <summary>
        /// Holds the chain of ancestor IDs; GetEntitysAll recognises the root channel by ParentID 0
        /// together with this exact value, |0|.
        /// </summary>
        private string _parentIDBranchPath;
        /// <summary>
        /// 父栏目编号的分支路径
        /// </summary>
        public string ParentIDBranchPath
        {
            get { return _parentIDBranchPath; }
            set { _parentIDBranchPath = value; }
        }

        /// <summary>
        /// Sets the order among siblings under one parent; GetMaxSort reads this value from a
        /// record under a given parent and yields 0 when none is found.
        /// </summary>
        private int _sort;
        /// <summary>
        /// 排序
        /// </summary>
        public int Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }

        private DateTime _datCreate;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime DatCreate
        {
            get { return _datCreate; }
            set { _datCreate = value; }
        }

        private string _oper;
        /// <summary>
        /// 操作人
        /// </summary>
        public string Oper
        {
            get { return _oper; }
            set { _oper = value; }
        }

        /// <summary>
        /// GetEntitysAll with isSelectEnabled counts a channel as enabled only when no character of
        /// this flag is 0. For example, 11 passes, while 10 or 01 is filtered out.
        /// </summary>
        private string _updateFlag;
        /// <summary>
        /// 更新标识，如:00或10，为二位数，
        /// 每位为0时表示不进行操作，为1时进行相应的生成操作。
        /// 从左到右：第一位:栏目；第二位:详细页；
        /// 新闻或下载的重生成首页同时生成栏目页（前题需要生成栏目页）
        /// 重生成栏目同时生成栏目下所有的子栏目
        /// 删除新闻或下载同时删除静态页
        /// </summary>
        public string UpdateFlag
        {
            get { return _updateFlag; }
            set { _updateFlag = value; }
        }

        private string _targetUrl;
        /// <summary>
        /// 栏目跳转访问地址
        /// </summary>
        public string TargetUrl
        {
            get { return _targetUrl; }
            set { _targetUrl = value; }
        }

        /// <summary>
        /// 获取所有字段
        /// </summary>
        public override string AllFields
        {
            get { return "ID,Name,Title,Keywords,Description,Content,ParentID,ParentIDBranchPath,Sort,DatCreate,Oper,UpdateFlag,TargetUrl,ModuleId,ChannelType,Color,UrlType,IsStatus,IsContribute"; }
        }

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override CmsChannel ConvertEntity( IDataReader reader )
        {
            return new CmsChannel { ID = ConvertHelper.GetInteger( reader["ID"] ), Name = reader["Name"].ToString(), Title = reader["Title"].ToString(),
                Keywords = reader["Keywords"].ToString(), Description = reader["Description"].ToString(), Content = reader["Content"].ToString(),
                ParentID = ConvertHelper.GetInteger( reader["ParentID"] ), ParentIDBranchPath = reader["ParentIDBranchPath"].ToString(),
                Sort = ConvertHelper.GetInteger( reader["Sort"] ), DatCreate = ConvertHelper.GetDateTime( reader["DatCreate"] ), Oper = reader["Oper"].ToString(),
                UpdateFlag = reader["UpdateFlag"].ToString(), TargetUrl = reader["TargetUrl"].ToString(), ModuleId = ConvertHelper.GetInteger( reader["ModuleId"] ),
                ChannelType = (ChannelType)ConvertHelper.GetInteger( reader["ChannelType"] ), Color = reader["Color"].ToString(), UrlType = (ChannelUrlType)ConvertHelper.GetInteger( reader["UrlType"] ),
                IsStatus = ConvertHelper.GetBoolean( reader["IsStatus"] ), IsContribute = ConvertHelper.GetBoolean( reader["IsContribute"] ) };
        }

        /// <summary>
        /// 映射字段
        /// </summary>
        /// <param name="model">实体</param>
        protected override List<DbFieldInfo> ConvertFields( CmsChannel model )
        {
            return new DbFieldBuilder().Add( "Name", model.Name ).Add( "Title", model.Title ).Add( "Keywords", model.Keywords ).Add( "Description", model.Description )
                .Add( "Content", model.Content ).Add( "ParentID", model.ParentID ).Add( "ParentIDBranchPath", model.ParentIDBranchPath ).Add( "Sort", model.Sort )
                .Add( "DatCreate", model.DatCreate ).Add( "Oper", model.Oper ).Add( "UpdateFlag", model.UpdateFlag ).Add( "TargetUrl", model.TargetUrl )
                .Add( "ModuleId", model.ModuleId ).Add( "ChannelType", (int)model.ChannelType ).Add( "Color", model.Color ).Add( "UrlType", (int)model.UrlType )
                .Add( "IsStatus", model.IsStatus ).Add( "IsContribute", model.IsContribute ).Fields;
        }

        /// <summary>
        /// 模块编号
        /// </summary>
        public int ModuleId { get; set; }

        /// <summary>
        /// 栏目类型
        /// </summary>
        public ChannelType ChannelType { get; set; }

        /// <summary>
        /// 颜色
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// 地址类型
        /// </summary>
        public ChannelUrlType UrlType { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsStatus { get; set; }

        /// <summary>
        /// 是否允许投稿
        /// </summary>
        public bool IsContribute { get; set; }

        /// <summary>
        /// 父栏目名称(不存库)
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// 深度
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// 子列表
        /// </summary>
        public List<CmsChannel> ChildList { get; set; }

        /// <summary>
        /// 检测栏目名称是否存在
        /// </summary>
        public bool Exists( CmsChannel channel )
        {
            // A null channel reports as existing, so callers that save only when Exists is false
            // will refuse it.
            if ( channel == null )
                return true;

            // Matches on both name and parent, so the same name may appear under different parents
            // without counting as a clash.
            CmsChannel m = Find( new { name = channel.Name, parentID = channel.ParentID } );
            // Finding the channel itself (same ID) is not a clash, so an edit that keeps the name
            // passes. For example, channel 7 saved with its own name gives false, while a new
            // channel with ID 0 clashes with any sibling of that name.
            if ( m == null || m.ID == channel.ID )
                return false;

            return true;
        }

        /// <summary>
        /// 获取最大排序值
        /// </summary>
        public int GetMaxSort( int id ) 
        {
            // The cache key is scoped by table name, and the per-call key, MaxSort plus the parent
            // ID, keeps each parent's value apart (MaxSort5 for parent 5).
            string key = string.Format( "{0}_GetMaxSortByParentID", TableName );

            CmsChannel model = Find( "MaxSort" + id.ToString(), new Predicate<CmsChannel>( m =>
            {
                return m.ParentID == id;
            } ), key, 600 );

            // No match or an empty Sort gives 0, so the first child under a parent starts from 0.
            return ( model == null || model.Sort.IsNullOrEmpty() ) ? 0 : model.Sort;
        }

        /// <summary>
        /// 获取栏目列表，如果没有任何栏目，则返回新对象
        /// </summary>
        /// <param name="isLoadChilds">是否把子类加载到ChildList中</param>
        /// <param name="isSelectEnabled">是否仅查询启用的</param>
        /// <param name="parentID">获取指定parentID的子类下的所有栏目，为0时表示获取全部</param>
        /// <returns></returns>
        public List<CmsChannel> GetEntitysAll( bool isLoadChilds = false, bool isSelectEnabled = true, int parentID = 0 )
        {
            // 缓存
            string key = string.Format( "{0}_GetEntitysAll", TableName );
            // The predicate accepts every row, so one cached list of all channels serves every
            // combination of arguments; all filtering happens afterwards in memory.
            var result = Get( "all", new Predicate<CmsChannel>( m =>
            {
                return true;
            } ), key, 86400 );

            // A missing or empty result gives a fresh empty list rather than null, so callers can
            // iterate without a check.
            if ( result == null || result.Count == 0 )
                return new List<CmsChannel>();

            List<CmsChannel> list = null;

            // 是否仅查询启用的节点
            if ( isSelectEnabled )
            {
                list = new List<CmsChannel>();
                for ( int i = 0; i < result.Count; i++ )
                {
                    if ( !result[i].UpdateFlag.Contains( "0" ) )
                        list.Add( result[i] );
                }
            }
            else
            {
                // The list from Get is returned as is, with no copy made here.
                list = result;
            }

            // Without isLoadChilds the result is flat and parentID is ignored. With it, the list
            // must contain a channel with ParentID 0 and path |0|, since First throws when nothing
            // matches.
            if ( !isLoadChilds )
                return list;

            // 加载子类
            var root = list.First( m => m.ParentID == 0 && m.ParentIDBranchPath == "|0|" );

            // 读取所有子列表
            LoadChildren( root, list );

            // 返回子节点
            if ( parentID > 0 )
            {
                // Only the root's direct children are searched, so a parentID that names a deeper
                // channel gives an empty list.
                root = root.ChildList.Find( m =>
                {
                    return m.ID == parentID;
                } );

                // A parentID with no matching direct child returns an empty list rather than null.
                if ( root == null )
                    return new List<CmsChannel>();
            }

            // 返回根节点
            List<CmsChannel> l = new List<CmsChannel>();
            // The tree comes back as a one-element list holding either the root or the chosen
            // child, with descendants reachable through ChildList.
            l.Add( root );

            return l;
        }

        /// <summary>
        /// 全部栏目(不经缓存),按树序排列,Depth 为层级
        /// </summary>
        public List<CmsChannel> GetTree()
        {
            var list = GetEntitys( "", null, new OrderByField( "Sort" ) );
            var tree = new List<CmsChannel>();
            foreach ( var root in list.FindAll( m => m.ParentID == 0 ) )
            {
                LoadChildren( root, list );
                Flatten( root, tree );
            }
            return tree;
        }

        private static void Flatten( CmsChannel node, List<CmsChannel> tree )
        {
            tree.Add( node );
            node.ChildList.ForEach( m => Flatten( m, tree ) );
        }

        // 加载子节点，递归方式
        private void LoadChildren( CmsChannel parent, List<CmsChannel> list )
        {
            parent.ChildList = list.FindAll( m => m.ParentID == parent.ID );
            foreach ( var m in parent.ChildList )
            {
                m.Depth = parent.Depth + 1;
                LoadChildren( m, list );
            }
        }

        /// <summary>
        /// 删除指定编号的栏目同时删除本栏目下所有关联的数据，如果没有任何栏目，则提示没有操作任何数据。
        /// </summary>
        public bool DeleteAll( int id )
        {
            var list = GetEntitys( "", null );
            var ids = new List<int> { id };
            for ( int i = 0; i < ids.Count; i++ )
                ids.AddRange( list.FindAll( m => m.ParentID == ids[i] ).Select( m => m.ID ) );
            int count = Execute( @"
delete from tb_Comment where ContentID in (select ID from tb_Content where ChannelID in @ids);
delete from tb_Content where ChannelID in @ids;
delete from CmsChannels where ID in @ids", new { ids } );
            HttpRuntime.Cache.Remove( TableName + "_GetEntitysAll_all" );
            return count > 0;
        }

        /// <summary>
        /// 更新栏目内容,操作完成会自动刷新缓存。
        /// 本操作用事务保持数据一致性。
        /// 注：本方法适用于ID修改。
        /// </summary>
        /// <param name="isParentIDTheSame">子类的父类编号与原父类编号是否相同</param>
        public bool UpdateAll( bool isParentIDTheSame = false )
        {
            var fields = ConvertFields( this );
            var pms = new DbParamCollection { { "ID", ID } };
            fields.ForEach( f => pms.Add( f.Name, f.Value ) );
            var parameters = new List<DbParamInfo> { new DbParamInfo( "UPDATE CmsChannels SET " + string.Join( ",", fields.Select( f => "[" + f.Name + "]=@" + f.Name ) ) + " WHERE ID=@ID", pms ) };
            if ( !isParentIDTheSame )
                UpdateChildren( this, GetEntitys( "", null ), parameters );
            BatchExecute( parameters );
            HttpRuntime.Cache.Remove( TableName + "_GetEntitysAll_all" );
            return true;
        }

        // 更新子节点，递归方式
        private void UpdateChildren( CmsChannel parent, List<CmsChannel> list, List<DbParamInfo> parameters )
        {
            foreach ( var m in list.FindAll( n => n.ParentID == parent.ID ) )
            {
                m.ParentIDBranchPath = parent.ParentIDBranchPath + parent.ID + "|";
                parameters.Add( new DbParamInfo( "UPDATE CmsChannels SET ParentIDBranchPath=@Path WHERE ID=@ID", new DbParamCollection { { "Path", m.ParentIDBranchPath }, { "ID", m.ID } } ) );
                UpdateChildren( m, list, parameters );
            }
        }
    }
}
