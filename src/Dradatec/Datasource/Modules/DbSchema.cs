namespace Dradatec.Datasource.Modules
{
    /// <summary>
    /// 表名及字段名
    /// </summary>
    public class DbSchema
    {
        /// <summary>
        /// dms_DataFlag
        /// </summary>
        public const string DmsDataFlag = "dms_DataFlag";
        /// <summary>
        /// ID， 主键
        /// </summary>
        public const string DmsDataFlag_ID = "ID";
        /// <summary>
        /// ModuleID
        /// </summary>
        public const string DmsDataFlag_ModuleID = "ModuleID";
        /// <summary>
        /// 更新数据的关键字
        /// </summary>
        public const string DmsDataFlag_DataKey = "DataKey";
        /// <summary>
        /// 标记
        /// </summary>
        public const string DmsDataFlag_UpdateFlag = "UpdateFlag";
        /// <summary>
        /// dms_Log
        /// </summary>
        public const string DmsLog = "dms_Log";
        /// <summary>
        /// ID， 主键
        /// </summary>
        public const string DmsLog_ID = "ID";
        /// <summary>
        /// 模块编号
        /// </summary>
        public const string DmsLog_ModuleID = "ModuleID";
        /// <summary>
        /// 操作的关键字
        /// </summary>
        public const string DmsLog_DataKey = "DataKey";
        /// <summary>
        /// 记录信息
        /// </summary>
        public const string DmsLog_LogInfo = "LogInfo";
        /// <summary>
        /// 操作时间
        /// </summary>
        public const string DmsLog_DatCreate = "DatCreate";
        /// <summary>
        /// 操作类型
        /// </summary>
        public const string DmsLog_Oper = "Oper";
        /// <summary>
        /// dms_Module
        /// </summary>
        public const string DmsModule = "dms_Module";
        /// <summary>
        /// ID， 主键
        /// </summary>
        public const string DmsModule_ID = "ID";
        /// <summary>
        /// 表名
        /// </summary>
        public const string DmsModule_TabName = "TabName";
        /// <summary>
        /// 标题
        /// </summary>
        public const string DmsModule_Title = "Title";
        /// <summary>
        /// 描述
        /// </summary>
        public const string DmsModule_Description = "Description";
        /// <summary>
        /// 状态
        /// </summary>
        public const string DmsModule_Status = "Status";
        /// <summary>
        /// 创建时间
        /// </summary>
        public const string DmsModule_DatCreate = "DatCreate";
        /// <summary>
        /// 是否支持导入
        /// </summary>
        public const string DmsModule_IsCanImport = "IsCanImport";
        /// <summary>
        /// 是否支持导出
        /// </summary>
        public const string DmsModule_IsCanExport = "IsCanExport";
        /// <summary>
        /// 是否支持分页
        /// </summary>
        public const string DmsModule_IsCanPaging = "IsCanPaging";
        /// <summary>
        /// 主键字段
        /// </summary>
        public const string DmsModule_PrimaryKey = "PrimaryKey";
        /// <summary>
        /// 列表字段
        /// </summary>
        public const string DmsModule_ListFields = "ListFields";
        /// <summary>
        /// 查询字段
        /// </summary>
        public const string DmsModule_SearchFields = "SearchFields";
        /// <summary>
        /// 新增字段
        /// </summary>
        public const string DmsModule_InsertFields = "InsertFields";
        /// <summary>
        /// 修改字段
        /// </summary>
        public const string DmsModule_UpdateFields = "UpdateFields";
        /// <summary>
        /// 搜索HTML
        /// </summary>
        public const string DmsModule_SearchHtml = "SearchHtml";
        /// <summary>
        /// 插入HTML
        /// </summary>
        public const string DmsModule_InsertHtml = "InsertHtml";
        /// <summary>
        /// 修改HTML
        /// </summary>
        public const string DmsModule_UpdateHtml = "UpdateHtml";
        /// <summary>
        /// 排序号
        /// </summary>
        public const string DmsModule_Sort = "Sort";
        /// <summary>
        /// 是否可删除
        /// </summary>
        public const string DmsModule_IsCanDelete = "IsCanDelete";
        /// <summary>
        /// 是否可更新
        /// </summary>
        public const string DmsModule_IsCanUpdate = "IsCanUpdate";
        /// <summary>
        /// 是否可新增
        /// </summary>
        public const string DmsModule_IsCanInsert = "IsCanInsert";
        /// <summary>
        /// 关联插入选项
        /// </summary>
        public const string DmsModule_InsertRelations = "InsertRelations";
        /// <summary>
        /// 关联修改选项
        /// </summary>
        public const string DmsModule_UpdateRelations = "UpdateRelations";
        /// <summary>
        /// 关联删除选项
        /// </summary>
        public const string DmsModule_DeleteRelations = "DeleteRelations";
        /// <summary>
        /// 编辑窗口尺寸
        /// </summary>
        public const string DmsModule_EditFrameSize = "EditFrameSize";
        /// <summary>
        /// 列表字段排序
        /// </summary>
        public const string DmsModule_OrderBy = "OrderBy";
        /// <summary>
        /// dms_Relation
        /// </summary>
        public const string DmsRelation = "dms_Relation";
        /// <summary>
        /// ID， 主键
        /// </summary>
        public const string DmsRelation_ID = "ID";
        /// <summary>
        /// ModuleID
        /// </summary>
        public const string DmsRelation_ModuleID = "ModuleID";
        /// <summary>
        /// 表名
        /// </summary>
        public const string DmsRelation_TabName = "TabName";
        /// <summary>
        /// 标题
        /// </summary>
        public const string DmsRelation_Title = "Title";
        /// <summary>
        /// 描述
        /// </summary>
        public const string DmsRelation_Description = "Description";
        /// <summary>
        /// 创建时间
        /// </summary>
        public const string DmsRelation_DatCreate = "DatCreate";
        /// <summary>
        /// 连接类型
        /// </summary>
        public const string DmsRelation_JoinType = "JoinType";
        /// <summary>
        /// 列表字段
        /// </summary>
        public const string DmsRelation_ListFields = "ListFields";
        /// <summary>
        /// 查询字段
        /// </summary>
        public const string DmsRelation_SearchFields = "SearchFields";
        /// <summary>
        /// 关联更新
        /// </summary>
        public const string DmsRelation_RelationUpdate = "RelationUpdate";
        /// <summary>
        /// 查询关联条件，格式： 父表字段:="子表字段"
        /// </summary>
        public const string DmsRelation_RelationConditions = "RelationConditions";
        /// <summary>
        /// dms_UserRights
        /// </summary>
        public const string DmsUserRights = "dms_UserRights";
        /// <summary>
        /// ID
        /// </summary>
        public const string DmsUserRights_ID = "ID";
        /// <summary>
        /// 用户编号
        /// </summary>
        public const string DmsUserRights_UserID = "UserID";
        /// <summary>
        /// 模块编号
        /// </summary>
        public const string DmsUserRights_ModuleID = "ModuleID";
        /// <summary>
        /// 插入权限
        /// </summary>
        public const string DmsUserRights_IsInsertRights = "IsInsertRights";
        /// <summary>
        /// 更新权限
        /// </summary>
        public const string DmsUserRights_IsUpdateRights = "IsUpdateRights";
        /// <summary>
        /// 删除权限
        /// </summary>
        public const string DmsUserRights_IsDeleteRights = "IsDeleteRights";
        /// <summary>
        /// 查看权限
        /// </summary>
        public const string DmsUserRights_IsSelectRights = "IsSelectRights";
        /// <summary>
        /// 导入权限
        /// </summary>
        public const string DmsUserRights_IsImportRights = "IsImportRights";
        /// <summary>
        /// 导出权限
        /// </summary>
        public const string DmsUserRights_IsExportRights = "IsExportRights";
    }
}
