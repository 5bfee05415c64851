-- 信息库(mis_*)表结构及初始数据。MariaDB 10.x,utf8mb4。
-- 载入: CREATE DATABASE dradatec CHARACTER SET utf8mb4;
--       mariadb --default-character-set=utf8mb4 dradatec < schema.sql
-- 表名、视图名一律小写:代码中同一张表写法大小写不一(mis_UserRole / mis_userrole),
-- 数据层执行前把 mis_* 与 v_RoleRights* 名称转为小写(Util.Database.SqlDialect)。
-- 布尔列为 TINYINT(1);文本按字符计长(mis_log.MenuUrl 150、LogInfo 1000 与 LogManager 截断一致)。

SET NAMES utf8mb4;

-- ---------------------------------------------------------------- 项目
CREATE TABLE IF NOT EXISTS mis_project (
    ID             INT          NOT NULL AUTO_INCREMENT,
    Name           VARCHAR(50)  NOT NULL,
    Remark         VARCHAR(500) NULL,
    Version        VARCHAR(20)  NULL,
    IsEnabled      TINYINT(1)   NOT NULL DEFAULT 1,
    DatCreate      DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdateFlag     VARCHAR(50)  NULL,
    AllowUserTypes VARCHAR(50)  NULL,
    IsRemoted      TINYINT(1)   NOT NULL DEFAULT 0,
    UpdateTime     DATETIME     NULL,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS mis_projectexample (
    ID                   BIGINT       NOT NULL AUTO_INCREMENT,
    ProjectID            INT          NOT NULL,
    Name                 VARCHAR(50)  NOT NULL,
    ObjFlag              VARCHAR(50)  NULL,
    EncryptKey           VARCHAR(100) NULL,
    EncryptType          VARCHAR(20)  NULL,
    ObjVersion           VARCHAR(20)  NULL,
    IsShareUserData      TINYINT(1)   NOT NULL DEFAULT 0,
    IsEnabled            TINYINT(1)   NOT NULL DEFAULT 1,
    DatCreate            DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP,
    DatValid             DATETIME     NULL,
    PullInterval         INT          NOT NULL DEFAULT 0,
    IsSettingPulled      TINYINT(1)   NOT NULL DEFAULT 0,
    IsMenuPulled         TINYINT(1)   NOT NULL DEFAULT 0,
    IsMenuShortcutPulled TINYINT(1)   NOT NULL DEFAULT 0,
    IsRightsPulled       TINYINT(1)   NOT NULL DEFAULT 0,
    IsRightsPagePulled   TINYINT(1)   NOT NULL DEFAULT 0,
    IsRolePulled         TINYINT(1)   NOT NULL DEFAULT 0,
    IsRoleExtendPulled   TINYINT(1)   NOT NULL DEFAULT 0,
    IsRoleRightsPulled   TINYINT(1)   NOT NULL DEFAULT 0,
    IsUserPulled         TINYINT(1)   NOT NULL DEFAULT 0,
    IsUserRolePulled     TINYINT(1)   NOT NULL DEFAULT 0,
    UpdateFlag           VARCHAR(50)  NULL,
    DatLastPull          DATETIME     NULL,
    PRIMARY KEY (ID),
    KEY IX_mis_projectexample_ProjectID (ProjectID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- 设置
CREATE TABLE IF NOT EXISTS mis_config (
    ProjectID INT           NOT NULL,
    Name      VARCHAR(50)   NOT NULL,
    Value     VARCHAR(2000) NULL,
    Remarks   VARCHAR(200)  NULL,
    Sort      INT           NOT NULL DEFAULT 0,
    PRIMARY KEY (ProjectID, Name)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS mis_setting (
    ProjectID INT           NOT NULL,
    Name      VARCHAR(50)   NOT NULL,
    ClsName   VARCHAR(100)  NOT NULL,
    Value     VARCHAR(2000) NULL,
    Remarks   VARCHAR(200)  NULL,
    Sort      INT           NOT NULL DEFAULT 0,
    PRIMARY KEY (ProjectID, ClsName, Name)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- 菜单
CREATE TABLE IF NOT EXISTS mis_menu (
    ID                 INT          NOT NULL AUTO_INCREMENT,
    ProjectID          INT          NOT NULL,
    Name               VARCHAR(50)  NOT NULL,
    NavSymbol          VARCHAR(20)  NULL,
    Icon               VARCHAR(200) NULL,
    DefaultUrl         VARCHAR(200) NULL,
    IsEnabled          TINYINT(1)   NOT NULL DEFAULT 1,
    IsNavigation       TINYINT(1)   NOT NULL DEFAULT 1,
    IsExternal         TINYINT(1)   NOT NULL DEFAULT 0,
    ParentID           INT          NOT NULL DEFAULT 0,
    ParentIDBranchPath VARCHAR(500) NULL,
    Sort               INT          NOT NULL DEFAULT 0,
    Remark             VARCHAR(200) NULL,
    UpdateFlag         VARCHAR(50)  NULL,
    CreateTime         DATETIME     NULL,
    UpdateTime         DATETIME     NULL,
    SysCreateTime      DATETIME     NULL,
    SysUpdateTime      DATETIME     NULL,
    IsDelete           INT          NOT NULL DEFAULT 0,
    PRIMARY KEY (ID),
    KEY IX_mis_menu_ProjectID (ProjectID, ParentID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS mis_menushortcut (
    ID         INT          NOT NULL AUTO_INCREMENT,
    ProjectID  INT          NOT NULL,
    Name       VARCHAR(50)  NOT NULL,
    NavSymbol  VARCHAR(20)  NULL,
    IconUrl    VARCHAR(200) NULL,
    MenuUrl    VARCHAR(200) NULL,
    IsEnabled  TINYINT(1)   NOT NULL DEFAULT 1,
    IsExternal TINYINT(1)   NOT NULL DEFAULT 0,
    UpdateFlag VARCHAR(50)  NULL,
    AddTime    DATETIME     NULL,
    UpdateTime DATETIME     NULL,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS mis_menushortcutaction (
    ID     INT NOT NULL AUTO_INCREMENT,
    MenuId INT NOT NULL,
    PRIMARY KEY (ID),
    KEY IX_mis_menushortcutaction_MenuId (MenuId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- 权限
CREATE TABLE IF NOT EXISTS mis_rights (
    ID        BIGINT       NOT NULL AUTO_INCREMENT,
    ProjectID INT          NOT NULL,
    MenuID    INT          NOT NULL DEFAULT 0,
    Name      VARCHAR(50)  NOT NULL,
    Sort      INT          NOT NULL DEFAULT 0,
    Remark    VARCHAR(200) NULL,
    Flag      VARCHAR(50)  NULL,
    Type      INT          NOT NULL DEFAULT 0 COMMENT '0菜单,1页面',
    IsChild   TINYINT(1)   NOT NULL DEFAULT 0,
    PRIMARY KEY (ID),
    KEY IX_mis_rights_MenuID (MenuID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS mis_rights_page (
    ID             BIGINT       NOT NULL AUTO_INCREMENT,
    ProjectID      INT          NOT NULL,
    RightsID       BIGINT       NOT NULL,
    AreaName       VARCHAR(50)  NULL,
    ControllerName VARCHAR(100) NOT NULL,
    ActionName     VARCHAR(100) NOT NULL,
    HttpMethod     VARCHAR(10)  NOT NULL DEFAULT 'GET',
    Flag           VARCHAR(50)  NULL,
    Name           VARCHAR(50)  NULL,
    PRIMARY KEY (ID),
    KEY IX_mis_rights_page_RightsID (RightsID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- 角色
CREATE TABLE IF NOT EXISTS mis_role (
    ID         INT          NOT NULL AUTO_INCREMENT,
    ProjectID  INT          NOT NULL,
    Name       VARCHAR(50)  NOT NULL,
    IsEnabled  TINYINT(1)   NOT NULL DEFAULT 1,
    Remark     VARCHAR(200) NULL,
    UpdateFlag VARCHAR(50)  NULL,
    Flag       VARCHAR(50)  NULL,
    DataAuth   INT          NOT NULL DEFAULT 0,
    IsLocked   INT          NOT NULL DEFAULT 0,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS mis_rolerights (
    RoleID   INT    NOT NULL,
    RightsID BIGINT NOT NULL,
    PRIMARY KEY (RoleID, RightsID),
    KEY IX_mis_rolerights_RightsID (RightsID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- 角色扩展:键值项(RoleKey),或授予角色的权限 MenuID(mis_rights.ID)及其操作标志
CREATE TABLE IF NOT EXISTS mis_roleextend (
    ID         BIGINT        NOT NULL AUTO_INCREMENT,
    RoleID     INT           NOT NULL,
    RoleKey    VARCHAR(50)   NOT NULL DEFAULT '',
    RoleValue  VARCHAR(2000) NULL,
    Oper       VARCHAR(50)   NULL,
    DatCreate  DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    MenuID     BIGINT        NOT NULL DEFAULT 0,
    MenuParent INT           NOT NULL DEFAULT 0,
    Type       INT           NOT NULL DEFAULT 0,
    `Add`      TINYINT(1)    NOT NULL DEFAULT 0,
    Del        TINYINT(1)    NOT NULL DEFAULT 0,
    `Update`   TINYINT(1)    NOT NULL DEFAULT 0,
    Query      TINYINT(1)    NOT NULL DEFAULT 0,
    Menu       TINYINT(1)    NOT NULL DEFAULT 0,
    View       TINYINT(1)    NOT NULL DEFAULT 0,
    PRIMARY KEY (ID),
    UNIQUE KEY UX_mis_roleextend (RoleID, RoleKey, MenuID, Type)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- 用户
CREATE TABLE IF NOT EXISTS mis_user (
    ID         INT              NOT NULL AUTO_INCREMENT,
    UserName   VARCHAR(50)      NOT NULL,
    Password   VARCHAR(64)      NOT NULL,
    NickName   VARCHAR(50)      NULL,
    IsEnabled  TINYINT(1)       NOT NULL DEFAULT 1,
    UserType   TINYINT UNSIGNED NOT NULL DEFAULT 0 COMMENT '0未知,1超级管理员,2管理员,3普通用户',
    DatCreate  DATETIME         NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UpdateFlag VARCHAR(50)      NULL,
    Email         VARCHAR(100)  NULL,
    PwdErrorCount INT           NOT NULL DEFAULT 0,
    UpdateTime    DATETIME      NULL,
    SafeLevel     INT           NOT NULL DEFAULT 0,
    PRIMARY KEY (ID),
    UNIQUE KEY UX_mis_user_UserName (UserName)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS mis_userrole (
    ID        BIGINT NOT NULL AUTO_INCREMENT,
    ProjectID INT    NOT NULL,
    UserID    INT    NOT NULL,
    RoleID    INT    NOT NULL,
    PRIMARY KEY (ID),
    KEY IX_mis_userrole_UserID (UserID),
    KEY IX_mis_userrole_RoleID (RoleID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS mis_useronline (
    ID             INT          NOT NULL AUTO_INCREMENT,
    UserGuid       VARCHAR(50)  NOT NULL,
    UserID         INT          NOT NULL,
    MenuUrl        VARCHAR(200) NULL,
    LoginIp        VARCHAR(50)  NULL,
    DatLogin       DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP,
    DatLastTime    DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IsModifyRights TINYINT(1)   NOT NULL DEFAULT 0,
    BrowserInfo    VARCHAR(100) NULL,
    OSInfo         VARCHAR(50)  NULL,
    PRIMARY KEY (UserGuid),
    UNIQUE KEY UX_mis_useronline_ID (ID),
    KEY IX_mis_useronline_UserID (UserID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- 日志
CREATE TABLE IF NOT EXISTS mis_log (
    ID        BIGINT        NOT NULL AUTO_INCREMENT,
    MenuUrl   VARCHAR(150)  NULL,
    LogType   VARCHAR(50)   NULL,
    LogSign   VARCHAR(50)   NULL,
    LogInfo   VARCHAR(1000) NULL,
    DatCreate DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Oper      VARCHAR(50)   NULL,
    PRIMARY KEY (ID),
    KEY IX_mis_log_DatCreate (DatCreate),
    KEY IX_mis_log_Oper (Oper)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- 视图(MisRights / MisRightsPage 按角色读取)
-- 角色的权限:mis_rolerights 的关联,及角色权限页(MisRole/Rights)授予的 mis_roleextend.MenuID
CREATE OR REPLACE VIEW v_rolerightsgrant AS
    SELECT RoleID, RightsID FROM mis_rolerights
    UNION SELECT RoleID, MenuID FROM mis_roleextend WHERE MenuID > 0;

CREATE OR REPLACE VIEW v_rolerights AS
    SELECT r.ID, r.ProjectID, r.MenuID, r.Name, r.Sort, r.Remark, rr.RoleID
    FROM mis_rights r INNER JOIN v_rolerightsgrant rr ON rr.RightsID = r.ID;

CREATE OR REPLACE VIEW v_rolerightspage AS
    SELECT p.ID, p.ProjectID, p.RightsID, p.AreaName, p.ControllerName, p.ActionName, p.HttpMethod, rr.RoleID
    FROM mis_rights_page p INNER JOIN v_rolerightsgrant rr ON rr.RightsID = p.RightsID;

-- ---------------------------------------------------------------- 存储过程(权限、角色、用户角色)
DELIMITER //
CREATE OR REPLACE PROCEDURE DeleteMisRights(IN pID BIGINT)
BEGIN
    DELETE FROM mis_roleextend WHERE MenuID = pID;
    DELETE FROM mis_rolerights WHERE RightsID = pID;
    DELETE FROM mis_rights WHERE ID = pID;
END //
CREATE OR REPLACE PROCEDURE DeleteMisRightsPage(IN pID BIGINT)
BEGIN
    DELETE FROM mis_rights_page WHERE ID = pID;
END //
-- pIDList: 逗号分隔的角色ID
CREATE OR REPLACE PROCEDURE DeleteMisRole(IN pIDList VARCHAR(4000))
BEGIN
    SET pIDList = REPLACE(pIDList, ' ', '');
    DELETE FROM mis_userrole WHERE FIND_IN_SET(RoleID, pIDList) > 0;
    DELETE FROM mis_rolerights WHERE FIND_IN_SET(RoleID, pIDList) > 0;
    DELETE FROM mis_roleextend WHERE FIND_IN_SET(RoleID, pIDList) > 0;
    DELETE FROM mis_role WHERE FIND_IN_SET(ID, pIDList) > 0;
END //
-- 用户的角色设为 pIDList(逗号分隔的角色ID)
CREATE OR REPLACE PROCEDURE UpdateUserRole(IN pIDList VARCHAR(4000), IN pUserID INT)
BEGIN
    SET pIDList = REPLACE(IFNULL(pIDList, ''), ' ', '');
    DELETE FROM mis_userrole WHERE UserID = pUserID;
    INSERT INTO mis_userrole (ProjectID, UserID, RoleID)
        SELECT ProjectID, pUserID, ID FROM mis_role WHERE FIND_IN_SET(ID, pIDList) > 0;
END //
DELIMITER ;

-- ---------------------------------------------------------------- 初始数据
INSERT IGNORE INTO mis_project (ID, Name, Remark, Version, IsEnabled, DatCreate, AllowUserTypes, IsRemoted)
VALUES (1, '主系统', '系统管理', '2.7.0.0', 1, NOW(), '0', 0);

-- 管理员 admin / admin123:Password = MD5('admin123' + 盐) 的32位小写十六进制,
-- 盐为 appSettings "Encrypt.PasswordSalt" 的默认值 'Mis#Salt@2019'(改盐须重设密码)。
-- 用户类型1(超级管理员)拥有全部页面权限(RightsInfo.IsSuperManager)。
INSERT IGNORE INTO mis_user (ID, UserName, Password, NickName, IsEnabled, UserType, DatCreate, Email)
VALUES (1, 'admin', 'f8223a281737bfa3c64e2a8a5f6d487f', '系统管理员', 1, 1, NOW(), 'admin@example.com');

INSERT IGNORE INTO mis_role (ID, ProjectID, Name, IsEnabled, Remark, Flag)
VALUES (1, 1, 'SysAdmin', 1, '系统管理员', 'SysAdmin');

-- 菜单(管理端各页面)、快捷方式、权限(菜单"系统管理"及其角色页面),SysAdmin 角色持有该权限
INSERT IGNORE INTO mis_menu (ID, ProjectID, Name, DefaultUrl, ParentID, Sort) VALUES
    (1, 1, '系统管理', '', 0, 1),
    (2, 1, '用户管理', '/initial/Manage/Views/MisUser/Index', 1, 1),
    (3, 1, '角色管理', '/initial/Manage/Views/MisRole/Index', 1, 2),
    (4, 1, '权限管理', '/initial/Manage/Views/MisRights/Index', 1, 3),
    (5, 1, '菜单管理', '/initial/Manage/Views/MisMenu/Index', 1, 4),
    (6, 1, '快捷菜单', '/initial/Manage/Views/MisMenuShortcut/Index', 1, 5),
    (7, 1, '项目管理', '/initial/Manage/Views/MisProject/Index', 1, 6),
    (8, 1, '系统设置', '/initial/Manage/Views/MisConfig/Index', 1, 7),
    (9, 1, '在线用户', '/initial/Manage/Views/MisUserOnline/Index', 1, 8),
    (10, 1, '操作日志', '/initial/Manage/Views/MisLog/Index', 1, 9),
    (11, 1, '内容管理', '', 0, 2),
    (12, 1, '栏目', '/initial/Manage/Views/CmsChannel/Index', 11, 1),
    (13, 1, '文章', '/initial/Manage/Views/CmsContent/Index', 11, 2),
    (14, 1, '评论', '/initial/Manage/Views/CmsComment/Index', 11, 3),
    (15, 1, '内容字段', '/initial/Manage/Views/CmsContentField/Index', 11, 4),
    (16, 1, '文件', '/initial/Manage/Views/CmsFile/Index', 11, 5),
    (17, 1, '文件分组', '/initial/Manage/Views/CmsFileGroup/Index', 11, 6),
    (18, 1, '标签', '/initial/Manage/Views/CmsLabel/Index', 11, 7),
    (19, 1, '会员', '/initial/Manage/Views/CmsMember/Index', 11, 8),
    (20, 1, '内容设置', '/initial/Manage/Views/CmsConfig/Index', 11, 9),
    (21, 1, '数据管理', '', 0, 3),
    (22, 1, '数据模块', '/DmsModule/Index', 21, 1),
    (23, 1, '数据记录', '/DmsData/Index?ModuleID=1', 21, 2),
    (24, 1, '数据关系', '/DmsRelation/Index?primaryModuleID=1', 21, 3),
    (25, 1, '数据权限', '/DmsUserRights/Index?ModuleID=1', 21, 4),
    (26, 1, '微信管理', '', 0, 4),
    (27, 1, '公众号', '/WxsObject/Index', 26, 1);
INSERT IGNORE INTO mis_menushortcut (ID, ProjectID, Name, MenuUrl) VALUES (1, 1, '用户', '/initial/Manage/Views/MisUser/Index');
INSERT IGNORE INTO mis_rights (ID, ProjectID, MenuID, Name, Sort, Flag, Type) VALUES (1, 1, 0, '系统管理', 1, 'System', 0);
-- 操作权限(Web.config 的 ActionIdAdd、ActionIdUpdate、ActionIdPassword 为其ID),各带其所守页面
INSERT IGNORE INTO mis_rights (ID, ProjectID, MenuID, Name, Sort, Flag, Type) VALUES
    (2, 1, 0, '新增', 2, 'ActionAdd', 1), (3, 1, 0, '修改', 3, 'ActionUpdate', 1), (4, 1, 0, '修改密码', 4, 'ActionPassword', 1);
INSERT IGNORE INTO mis_rights_page (ID, ProjectID, RightsID, AreaName, ControllerName, ActionName, HttpMethod, Flag, Name) VALUES
    (1, 1, 1, 'basic', 'MisRole', 'Index', 'GET', 'RoleIndex', '角色列表'),
    (2, 1, 2, 'basic', 'MisUser', 'Add', 'GET', 'MisUserAddGet', 'MisUser/Add'),
    (3, 1, 2, 'basic', 'MisUser', 'Add', 'POST', 'MisUserAddPost', 'MisUser/Add'),
    (4, 1, 2, 'basic', 'MisMenu', 'Add', 'GET', 'MisMenuAddGet', 'MisMenu/Add'),
    (5, 1, 2, 'basic', 'MisMenu', 'Add', 'POST', 'MisMenuAddPost', 'MisMenu/Add'),
    (6, 1, 2, 'basic', 'MisMenuShortcut', 'Add', 'GET', 'MisMenuShortcutAddGet', 'MisMenuShortcut/Add'),
    (7, 1, 2, 'basic', 'MisMenuShortcut', 'Add', 'POST', 'MisMenuShortcutAddPost', 'MisMenuShortcut/Add'),
    (8, 1, 2, 'basic', 'MisProject', 'Add', 'GET', 'MisProjectAddGet', 'MisProject/Add'),
    (9, 1, 2, 'basic', 'MisProject', 'Add', 'POST', 'MisProjectAddPost', 'MisProject/Add'),
    (10, 1, 3, 'basic', 'MisUser', 'Update', 'GET', 'MisUserUpdateGet', 'MisUser/Update'),
    (11, 1, 3, 'basic', 'MisUser', 'Update', 'POST', 'MisUserUpdatePost', 'MisUser/Update'),
    (12, 1, 3, 'basic', 'MisMenu', 'Update', 'GET', 'MisMenuUpdateGet', 'MisMenu/Update'),
    (13, 1, 3, 'basic', 'MisMenu', 'Update', 'POST', 'MisMenuUpdatePost', 'MisMenu/Update'),
    (14, 1, 3, 'basic', 'MisMenuShortcut', 'Update', 'GET', 'MisMenuShortcutUpdateGet', 'MisMenuShortcut/Update'),
    (15, 1, 3, 'basic', 'MisMenuShortcut', 'Update', 'POST', 'MisMenuShortcutUpdatePost', 'MisMenuShortcut/Update'),
    (16, 1, 3, 'basic', 'MisProject', 'Update', 'GET', 'MisProjectUpdateGet', 'MisProject/Update'),
    (17, 1, 3, 'basic', 'MisProject', 'Update', 'POST', 'MisProjectUpdatePost', 'MisProject/Update'),
    (18, 1, 4, 'basic', 'MisUser', 'ChangePassword', 'POST', 'MisUserChangePasswordPost', 'MisUser/ChangePassword'),
    (19, 1, 4, 'basic', 'MisUser', 'UpdateProperty', 'GET', 'MisUserUpdatePropertyGet', 'MisUser/UpdateProperty');
INSERT IGNORE INTO mis_roleextend (ID, RoleID, MenuID, MenuParent, Type) VALUES (1, 1, 1, 0, 0);

INSERT INTO mis_userrole (ProjectID, UserID, RoleID)
SELECT 1, 1, 1 FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM mis_userrole WHERE ProjectID = 1 AND UserID = 1 AND RoleID = 1);

-- 系统设置(Config.MisConfig 的属性名)
INSERT IGNORE INTO mis_config (ProjectID, Name, Value, Remarks, Sort) VALUES
    (1, 'SysName',               '管理系统', '系统名称', 1),
    (1, 'SysLogoUrl',            '',         '系统LogoUrl', 2),
    (1, 'SysState',              'SysOpen',  '系统状态(SysClose,SysOpen)', 3),
    (1, 'SysCloseCause',         '',         '系统关闭原因', 4),
    (1, 'UserLoginModel',        'Multi',    '用户登录方式(Single,Multi)', 5),
    (1, 'PageSize',              '20',       '默认分页数目', 6),
    (1, 'IsShowNavSymbol',       'false',    '是否导航显示助记符(0或false,1或true)', 7),
    (1, 'IsSingleNavStyle',      'false',    '是否侧栏单模块导航样式(0或false,1或true)', 8),
    (1, 'IsUseSiteErrorLog',     'true',     '是否启用站点异常日志文件(0或false,1或true)', 9),
    (1, 'IsUseLoginCaptcha',     'true',     '是否登录启用验证码(0或false,1或true)', 10),
    (1, 'BackstageHomePageUrl',  '',         '后台首页路径(为空则为默认页)', 11),
    (1, 'IsDelayLoadMis_Plugin', 'false',    '是否延时加载插件(0或false,1或true)', 12),
    (1, 'IsUsedSSL',             'false',    '是否用了SSL,将启用登录和授权更改权限(0或false|1或true)', 13),
    (1, 'StyleSkinName',         '',         '样式皮肤文件名', 14);


-- ===== 内容管理(Cms* 模块,表名见 Contents.Modules.TabHelper,一律小写) =====
CREATE TABLE IF NOT EXISTS cms_channel (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL DEFAULT '', Title VARCHAR(200), Keywords VARCHAR(200),
    Description VARCHAR(500), Content TEXT, ParentID INT NOT NULL DEFAULT 0, ParentIDBranchPath VARCHAR(500), Sort INT NOT NULL DEFAULT 0,
    DatCreate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, Oper VARCHAR(50), UpdateFlag VARCHAR(10), TargetUrl VARCHAR(500), FieldIDList VARCHAR(1000)
);
CREATE TABLE IF NOT EXISTS cms_contentfield (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL DEFAULT '', Description VARCHAR(200), Type VARCHAR(50),
    DefaultValue VARCHAR(500), Sort INT NOT NULL DEFAULT 0, GroupValue VARCHAR(1000), HtmlControl VARCHAR(50), UpdateFlag VARCHAR(10),
    ChannelID INT NOT NULL DEFAULT 0, Status INT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS cms_filegroup (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ParentID INT NOT NULL DEFAULT 0, ParentIDBranchPath VARCHAR(500), Name VARCHAR(100) NOT NULL DEFAULT '',
    Sort INT NOT NULL DEFAULT 0, UpdateFlag VARCHAR(10)
);
CREATE TABLE IF NOT EXISTS cms_file (
    ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, GroupID INT NOT NULL DEFAULT 0, Title VARCHAR(200), FileName VARCHAR(200), FileFlag VARCHAR(50),
    FilePath VARCHAR(500), FileType VARCHAR(50), DatCreate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, Oper VARCHAR(50), Sort INT NOT NULL DEFAULT 0,
    IsNeedPassword TINYINT UNSIGNED NOT NULL DEFAULT 0, Scope INT NOT NULL DEFAULT 0, ContentID BIGINT NOT NULL DEFAULT 0,
    AddUserID INT NOT NULL DEFAULT 0, UpdateUserID INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS cms_label (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100) NOT NULL DEFAULT '', Remark VARCHAR(500), Code TEXT, UpdateFlag VARCHAR(10),
    Scope INT NOT NULL DEFAULT 0
);
INSERT IGNORE INTO cms_channel (ID, Name, Title, ParentID, ParentIDBranchPath, Sort, UpdateFlag, FieldIDList) VALUES (1, '新闻', '新闻', 0, '|0|', 1, '11', '1');
INSERT IGNORE INTO cms_contentfield (ID, Name, Description, Type, Sort, ChannelID, Status) VALUES (1, 'Author', '作者', 'string', 1, 1, 1);
INSERT IGNORE INTO cms_filegroup (ID, ParentID, ParentIDBranchPath, Name, Sort) VALUES (1, 0, 'x', '图片', 1), (2, 1, 'x1x', '封面', 1);
INSERT IGNORE INTO cms_file (ID, GroupID, Title, FileName, FileFlag, FilePath, FileType, Sort) VALUES (1, 1, '站点标志', 'logo.png', 'logo', '/upload/logo.png', 'png', 1);
INSERT IGNORE INTO cms_label (ID, Name, Remark, Code) VALUES (1, 'footer', '页脚', '<p>版权所有</p>');
-- ===== 公众平台(WxsObjectController):公众号、供应商用户及其角色、本地菜单 =====
CREATE TABLE IF NOT EXISTS wxsobject (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NULL,
    Ts VARCHAR(100) NULL,
    TsUserCode VARCHAR(50) NULL,
    AppId VARCHAR(64) NULL,
    AppSecret VARCHAR(128) NULL,
    TimeDeleted DATETIME NULL
);
CREATE TABLE IF NOT EXISTS p_user (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Code VARCHAR(50) NULL,
    Name VARCHAR(100) NULL,
    Password VARCHAR(100) NULL,
    UserType VARCHAR(10) NULL
);
CREATE TABLE IF NOT EXISTS p_userrole (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    UserId INT NOT NULL,
    RoleId INT NOT NULL
);
CREATE TABLE IF NOT EXISTS menu (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    ObjectId INT NOT NULL DEFAULT 0,
    data TEXT NULL
);
-- 管理员本人的用户及公众号(Id 1,不可删除);凭据为 stubs/WeixinServer 所认的公众号
INSERT IGNORE INTO p_user (Id, Code, Name, Password, UserType) VALUES (1, 'admin', '系统管理员', '', '01');
INSERT IGNORE INTO wxsobject (Id, Name, Ts, TsUserCode, AppId, AppSecret)
VALUES (1, '平台公众号', '系统管理员', 'admin', 'wx5f1e2d3c4b5a6978', 'standin-secret-0001');
-- 数据管理(Datasource / Dms 控制器):dms_* 表与示例模块
-- ============================================================
CREATE TABLE IF NOT EXISTS dms_Module (
    ID              INT           NOT NULL AUTO_INCREMENT,
    TabName         VARCHAR(100)  NOT NULL,
    Title           VARCHAR(100)  NOT NULL,
    Description     VARCHAR(500)  NULL,
    Status          INT           NOT NULL DEFAULT 1,
    DatCreate       DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IsCanImport     TINYINT(1)    NOT NULL DEFAULT 0,
    IsCanExport     TINYINT(1)    NOT NULL DEFAULT 0,
    IsCanPaging     TINYINT(1)    NOT NULL DEFAULT 0,
    PrimaryKey      VARCHAR(100)  NOT NULL DEFAULT 'ID',
    ListFields      TEXT          NULL,
    SearchFields    TEXT          NULL,
    InsertFields    TEXT          NULL,
    UpdateFields    TEXT          NULL,
    SearchHtml      TEXT          NULL,
    InsertHtml      TEXT          NULL,
    UpdateHtml      TEXT          NULL,
    Sort            INT           NOT NULL DEFAULT 0,
    IsCanDelete     TINYINT(1)    NOT NULL DEFAULT 0,
    IsCanUpdate     TINYINT(1)    NOT NULL DEFAULT 0,
    IsCanInsert     TINYINT(1)    NOT NULL DEFAULT 0,
    InsertRelations TEXT          NULL,
    UpdateRelations TEXT          NULL,
    DeleteRelations TEXT          NULL,
    EditFrameSize   VARCHAR(50)   NULL,
    OrderBy         VARCHAR(200)  NULL,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS dms_Relation (
    ID                 INT           NOT NULL AUTO_INCREMENT,
    ModuleID           INT           NOT NULL,
    TabName            VARCHAR(100)  NULL,
    Title              VARCHAR(100)  NULL,
    Description        VARCHAR(500)  NULL,
    DatCreate          DATETIME      NOT NULL DEFAULT CURRENT_TIMESTAMP,
    JoinType           VARCHAR(20)   NULL,
    ListFields         TEXT          NULL,
    SearchFields       TEXT          NULL,
    RelationUpdate     TEXT          NULL,
    RelationConditions TEXT          NULL,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS dms_UserRights (
    ID             BIGINT        NOT NULL AUTO_INCREMENT,
    UserID         INT           NOT NULL,
    ModuleID       INT           NOT NULL,
    IsInsertRights TINYINT UNSIGNED NOT NULL DEFAULT 0,
    IsUpdateRights TINYINT UNSIGNED NOT NULL DEFAULT 0,
    IsDeleteRights TINYINT UNSIGNED NOT NULL DEFAULT 0,
    IsSelectRights TINYINT UNSIGNED NOT NULL DEFAULT 0,
    IsImportRights TINYINT UNSIGNED NOT NULL DEFAULT 0,
    IsExportRights TINYINT UNSIGNED NOT NULL DEFAULT 0,
    RightsLevel    INT           NOT NULL DEFAULT 0 COMMENT '0无,1查看,2管理',
    ScopeLevel     INT           NOT NULL DEFAULT 0 COMMENT '0无,1本组织,2组织网络,3指定目录',
    CatalogIDList  VARCHAR(500)  NULL,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS dms_File (
    id      INT           NOT NULL AUTO_INCREMENT,
    status  INT           NOT NULL DEFAULT 0,
    FieldID INT           NOT NULL DEFAULT 0,
    DataID  VARCHAR(50)   NULL,
    PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- 示例模块:通讯录(dms_contact),管理员有管理权限(本组织)
CREATE TABLE IF NOT EXISTS dms_contact (
    ID     INT           NOT NULL AUTO_INCREMENT,
    Name   VARCHAR(50)   NOT NULL,
    Phone  VARCHAR(50)   NULL,
    Remark VARCHAR(500)  NULL,
    PRIMARY KEY (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

INSERT IGNORE INTO dms_Module (ID, TabName, Title, Description, Status, IsCanImport, IsCanExport, PrimaryKey, Sort, IsCanDelete, IsCanUpdate, IsCanInsert)
VALUES (1, 'dms_contact', '通讯录', '示例模块', 1, 1, 1, 'ID', 1, 1, 1, 1);
INSERT IGNORE INTO dms_contact (ID, Name, Phone) VALUES (1, '张三', '13800000000');
INSERT IGNORE INTO dms_UserRights (ID, UserID, ModuleID, IsInsertRights, IsUpdateRights, IsDeleteRights, IsSelectRights, IsImportRights, IsExportRights, RightsLevel, ScopeLevel)
VALUES (1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 1);

-- ===== 内容管理其余部分(栏目、文章、评论、会员、内容管理设置) =====
ALTER TABLE cms_channel ADD COLUMN IF NOT EXISTS ModuleId INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS ChannelType INT NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS Color VARCHAR(20), ADD COLUMN IF NOT EXISTS UrlType INT NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS IsStatus TINYINT(1) NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS IsContribute TINYINT(1) NOT NULL DEFAULT 1;
CREATE TABLE IF NOT EXISTS cms_content (
    ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, ChannelID INT NOT NULL DEFAULT 0, ChannelName VARCHAR(100) NOT NULL DEFAULT '', Title VARCHAR(200) NOT NULL DEFAULT '',
    Keywords VARCHAR(200), Description VARCHAR(500), TargetUrl VARCHAR(500), Content TEXT, Sort INT NOT NULL DEFAULT 0,
    DatCreate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, DatUpdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, Oper VARCHAR(50), Remark VARCHAR(500),
    SumView INT NOT NULL DEFAULT 0, SumComment INT NOT NULL DEFAULT 0, IsAllowComment TINYINT(1) NOT NULL DEFAULT 1, IsCommend TINYINT(1) NOT NULL DEFAULT 0,
    IsHot TINYINT(1) NOT NULL DEFAULT 0, IsDigg TINYINT(1) NOT NULL DEFAULT 0, Status TINYINT UNSIGNED NOT NULL DEFAULT 1, MemberID INT NOT NULL DEFAULT 0,
    Extend TEXT, UpdateFlag VARCHAR(10)
);
CREATE TABLE IF NOT EXISTS cms_comment (
    ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, ContentID BIGINT NOT NULL DEFAULT 0, Content TEXT, Reply TEXT, SecretData VARCHAR(200),
    DatCreate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, SumAssist INT NOT NULL DEFAULT 0, Oper VARCHAR(50), MemberID INT NOT NULL DEFAULT 0,
    Status TINYINT UNSIGNED NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS cms_member (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, UserName VARCHAR(50) NOT NULL, NickName VARCHAR(50), Password VARCHAR(100) NOT NULL, Mobile VARCHAR(20),
    Email VARCHAR(100), UrlPicture VARCHAR(200), DatCreate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, SumIntegral INT NOT NULL DEFAULT 0, Remark VARCHAR(500),
    Status TINYINT UNSIGNED NOT NULL DEFAULT 1, Grade TINYINT UNSIGNED NOT NULL DEFAULT 1, Gender TINYINT UNSIGNED NOT NULL DEFAULT 1, VerifyKey VARCHAR(100),
    UpdateFlag VARCHAR(10), UNIQUE KEY (UserName)
);
-- 栏目的字段:CmsContentField.RelevanceFieldList 写入 cms_channel.FieldIDList 的字段ID(逗号分隔)
CREATE OR REPLACE VIEW cms_contentfieldrefer AS
    SELECT f.ID AS ID, c.ID AS ChannelID, f.ID AS FieldID
    FROM cms_channel c INNER JOIN cms_contentfield f ON FIND_IN_SET(f.ID, c.FieldIDList) > 0;
INSERT IGNORE INTO cms_content (ID, ChannelID, ChannelName, Title, Content, Sort, Status) VALUES (1, 1, '新闻', '网站开通', '<p>欢迎</p>', 1, 1);
INSERT IGNORE INTO cms_comment (ID, ContentID, Content, Oper, Status) VALUES (1, 1, '祝贺开通', 'admin', 2);
INSERT IGNORE INTO cms_member (ID, UserName, NickName, Password, Email) VALUES (1, 'reader', '读者', 'e10adc3949ba59abbe56e057f20f883e', 'reader@example.com');
INSERT IGNORE INTO mis_config (ProjectID, Name, Value, Remarks, Sort) VALUES
    (1, 'CorpName', '示例公司', '公司名称', 100), (1, 'SiteUrl', 'cms', '站点地址', 101), (1, 'SiteTitle', '示例站点', '站点标题', 102);

-- ===== 内容管理设置(CmsConfigController 经 ConfigController):平台设置按 ID 按列保存于 mis_config =====
ALTER TABLE mis_config ADD COLUMN IF NOT EXISTS ID INT NOT NULL AUTO_INCREMENT UNIQUE,
    ADD COLUMN IF NOT EXISTS BackupDir VARCHAR(200), ADD COLUMN IF NOT EXISTS UploadDir VARCHAR(200), ADD COLUMN IF NOT EXISTS TempDir VARCHAR(200),
    ADD COLUMN IF NOT EXISTS ImportDir VARCHAR(200), ADD COLUMN IF NOT EXISTS ExportDir VARCHAR(200), ADD COLUMN IF NOT EXISTS CustomSetting VARCHAR(2000),
    ADD COLUMN IF NOT EXISTS DateFormat VARCHAR(50), ADD COLUMN IF NOT EXISTS UploadTypes VARCHAR(200), ADD COLUMN IF NOT EXISTS DefaultSortField VARCHAR(50),
    ADD COLUMN IF NOT EXISTS DefaultSortDirection VARCHAR(10), ADD COLUMN IF NOT EXISTS DefaultPageSize INT NOT NULL DEFAULT 20,
    ADD COLUMN IF NOT EXISTS UploadMaxSpace INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS AdminPassword VARCHAR(100),
    ADD COLUMN IF NOT EXISTS AdminPasswordEnable TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS IsHtmlCache TINYINT(1) NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS IsOAuth TINYINT(1) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS LimitAccounts INT NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS LimitLoginMinutes INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS LimitLoginTimes INT NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS DbSettingJson VARCHAR(2000), ADD COLUMN IF NOT EXISTS OAuthSettingJson VARCHAR(2000), ADD COLUMN IF NOT EXISTS SmtpSettingJson VARCHAR(2000);
-- ================================================================ Admin 区域其余部分
-- 角色的数据权限(MisRole/Rights 按租户×项目×环境写入)
CREATE TABLE IF NOT EXISTS mis_datarights (
    ID        BIGINT NOT NULL AUTO_INCREMENT,
    RoleID    INT    NOT NULL,
    TenantID  INT    NOT NULL DEFAULT 0,
    ProjectID INT    NOT NULL DEFAULT 0,
    ExampleID BIGINT NOT NULL DEFAULT 0,
    PRIMARY KEY (ID),
    KEY IX_mis_datarights_RoleID (RoleID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ===== Admin 区域:组织机构、用户的组织机构、定时任务、租户、项目环境与数据推送 =====
CREATE TABLE IF NOT EXISTS mis_organize (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ParentId INT NOT NULL DEFAULT 0, Name VARCHAR(50) NOT NULL,
    Combination INT NOT NULL DEFAULT 0, ExampleId BIGINT NOT NULL DEFAULT 0, Sort INT NOT NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS mis_userorganize (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, UserID INT NOT NULL, OrganizeID INT NOT NULL, KEY IX_mis_userorganize_UserID (UserID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS mis_tenant (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50) NOT NULL, ProjectID INT NOT NULL DEFAULT 0,
    ExampleID BIGINT NOT NULL DEFAULT 0, IsEnabled TINYINT(1) NOT NULL DEFAULT 1, Remark VARCHAR(500) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
INSERT IGNORE INTO mis_organize (ID, ParentId, Name, Combination, ExampleId, Sort) VALUES (1, 0, '总部', 0, 1, 1);
INSERT IGNORE INTO mis_tenant (ID, Name, ProjectID, ExampleID, IsEnabled) VALUES (1, '默认租户', 1, 1, 1);
CREATE TABLE IF NOT EXISTS mis_task (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50) NOT NULL, Type INT NOT NULL DEFAULT 0, Value VARCHAR(500) NULL,
    Express VARCHAR(100) NULL, Status INT NOT NULL DEFAULT 0, OrderID INT NOT NULL DEFAULT 0, Remark VARCHAR(500) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
INSERT IGNORE INTO mis_task (ID, Name, Type, Value, Express, Status, OrderID) VALUES (1, '清理日志', 1, 'ClearLogs', '0 0 3 * * ?', 0, 1);
ALTER TABLE mis_projectexample ADD COLUMN IF NOT EXISTS ExampleID BIGINT NULL, ADD COLUMN IF NOT EXISTS State INT NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS OrderID INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS APIPublic VARCHAR(100) NULL,
    ADD COLUMN IF NOT EXISTS IsPulled INT NOT NULL DEFAULT 0;
INSERT IGNORE INTO mis_projectexample (ID, ProjectID, Name, ObjFlag, ObjVersion, IsEnabled, ExampleID, State, OrderID, APIPublic)
VALUES (1, 1, '正式环境', 'prod', '1.0', 1, 1, 0, 1, 'pk-standin-0001');
