/*
 * Carries data for the user admin page: user name, status, level and an exclusion flag, one
 * current MisUserEntity, and lookup data made of organize and role lists keyed by int, projects, a
 * dictionary entry, and role and organize select items. Every property is a plain field-backed
 * getter and setter with no validation or cross-field logic, so any combination may be set.
 */
using System.Collections.Generic;
using Dradatec.Application;
using Dradatec.Application.Entitys;
using Dradatec.Information.Entitys;
using Dradatec.Information.WebUI.Admin.Models;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// 用户视图模型
    /// </summary>
    public class MisUserViewModel : BaseViewModel<MisUserEntity> {
        private string userName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName {
            get { return userName;}
            set { userName = value;}
        }
        
        /// <summary>
        /// Nullable, so an unset status stays null and can be told apart from a status of 0.
        /// </summary>
        private byte? status;
        /// <summary>
        /// 账户状态
        /// </summary>
        public byte? Status {
            get { return status;}
            set { status = value;}
        }
        
        /// <summary>
        /// Nullable like Status; null means no level has been given.
        /// </summary>
        private UserLevel? userLevel;
        /// <summary>
        /// 账户级别
        /// </summary>
        public UserLevel? UserLevel {
            get { return userLevel;}
            set { userLevel = value;}
        }
        
        /// <summary>
        /// Has three states: null when not given, otherwise true or false; nothing in this class
        /// ties it to UserLevel.
        /// </summary>
        private bool? isNotIncludeOrdinary;
        /// <summary>
        /// 是否不包含普通级别
        /// </summary>
        public bool? IsNotIncludeOrdinary {
            get { return isNotIncludeOrdinary;}
            set { isNotIncludeOrdinary = value;}
        }
        /// <summary>
        /// Defaults to true, so a new instance shows relations unless a caller sets false.
        /// </summary>
        private bool isShowRelevance = true;
        /// <summary>
        /// 是否显示关系
        /// </summary>
        public bool IsShowRelevance {
            get { return isShowRelevance;}
            set { isShowRelevance = value;}
        }
        private MisUserEntity currentInfo;
        /// <summary>
        /// 当前记录
        /// </summary>
        public MisUserEntity CurrentInfo {
            get { return currentInfo;}
            set { currentInfo = value;}
        }
        /// <summary>
        /// Each int key maps to a list of MisUserOrganizeEntity; the getter hands out the same
        /// dictionary instance, so a caller that changes it changes the model's data. Null until
        /// assigned.
        /// </summary>
        private Dictionary<int, List<MisUserOrganizeEntity>> userOrganizeDictionary;
        /// <summary>
        /// 用户组织
        /// </summary>
        public Dictionary<int, List<MisUserOrganizeEntity>> UserOrganizeDictionary {
            get { return userOrganizeDictionary;}
            set { userOrganizeDictionary = value;}
        }
        /// <summary>
        /// Same shape as UserOrganizeDictionary but holds MisUserRoleEntity lists; also null until
        /// assigned.
        /// </summary>
        private Dictionary<int, List<MisUserRoleEntity>> userRoleDictionary;
        /// <summary>
        /// 用户角色
        /// </summary>
        public Dictionary<int, List<MisUserRoleEntity>> UserRoleDictionary {
            get { return userRoleDictionary;}
            set { userRoleDictionary = value;}
        }
        
        private List<MisProjectEntity> misProjectList;
        /// <summary>
        /// 项目列表
        /// </summary>
        public List<MisProjectEntity> MisProjectList {
            get { return misProjectList;}
            set { misProjectList = value;}
        }
        
        private MisDictionaryEntity misDictionary;
        /// <summary>
        /// 字典
        /// </summary>
        public MisDictionaryEntity MisDictionary {
            get { return misDictionary;}
            set { misDictionary = value;}
        }
        /// <summary>
        /// Separate from UserRoleDictionary; nothing here keeps the two in step.
        /// </summary>
        private List<SelectItem> userRoles;
        /// <summary>
        /// 角色选择项
        /// </summary>
        public List<SelectItem> UserRoles {
            get { return userRoles;}
            set { userRoles = value;}
        }

        private List<SelectItem> userOrganizes;
        /// <summary>
        /// 组织选择项
        /// </summary>
        public List<SelectItem> UserOrganizes {
            get { return userOrganizes;}
            set { userOrganizes = value;}
        }
    }
}
