/*
 * Tracks logged-in sessions in three places: a static ConcurrentDictionary keyed by session guid,
 * rows reached through MisUserOnlineDataAccess, and the UserTokenCache token store. The static
 * constructor reads settings and seeds the dictionary with rows whose DatLastTime falls within the
 * last TimeOutSeconds. Login checks the credentials, creates the guid and a 40-character identity
 * name, stores the token and clears older session state for the user. VerifyOnline then needs the
 * token, a dictionary entry and a successful database heartbeat, and moves DatLastTime forward.
 * The RemoveOnlines overloads and ClearOnlines delete session state from the database and the
 * dictionary.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Security;
using Util.Common;
using Dradatec.Application;
using Dradatec.Information.DataAccess;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.CoreBizs
{
    public class UserOnlineCore
    {

        /// <summary>
        /// Filled once from the comma-separated ExclusiveUsers setting. Parts are not trimmed, so
        /// "a, b" yields " b", which only matches a user name that starts with that space.
        /// </summary>
        private static readonly List<string> ExclusiveUserNames = new List<string>();

        // 使用线程安全的集合构建在线用户的缓存
        private static ConcurrentDictionary<string, MisUserOnlineEntity> Onlines = new ConcurrentDictionary<string, MisUserOnlineEntity>();

        public static readonly int TimeOutSeconds ;

        /// <summary>
        /// Lower-cased; empty when the DebugMode setting is missing.
        /// </summary>
        public static readonly string DebugMode;

        static UserOnlineCore()
        {
            string exclusiveUsers = ConfigurationManager.AppSettings["ExclusiveUsers"];
            if (!string.IsNullOrWhiteSpace(exclusiveUsers))
            {
                ExclusiveUserNames.AddRange(exclusiveUsers.Split(','));
            }

            // Taken from the forms-authentication timeout; a 20-minute timeout gives 1200.
            TimeOutSeconds = (int) (FormsAuthentication.Timeout.TotalSeconds);

            // 是否ASP.NET调试模式
            DebugMode = (ConfigurationManager.AppSettings["DebugMode"]??string.Empty).ToLower();

            #region 使用最近有效用户构建缓存

            var time = System.DateTime.Now.AddSeconds(-TimeOutSeconds);
            MisUserOnlineDataAccess usrDataAccess = new MisUserOnlineDataAccess();
           
            // Only rows whose DatLastTime lies within the last TimeOutSeconds are loaded. TryAdd
            // keeps the first row when two rows share a UserGuid.
            List<MisUserOnlineEntity> list = usrDataAccess.Query(m=>m.DatLastTime >= time).ToList();
            foreach(MisUserOnlineEntity m in list)
            {
                m.IsInitializeLoaded = true;

                //GuidCode唯一
                Onlines.TryAdd(m.UserGuid, m);
            }

            #endregion
        }

        
        public static string GetIdentityName(int userID, string guidCode)
        {
            // 5位 UserID， 32位Guid， 3位随机数
            string part1 = userID.ToString().PadLeft(5, '0');
            string part2 = guidCode;
            // Next(100, 1000) gives 100 to 999, always three digits. With a 32-character guid, ID
            // 42 gives "00042" + guid + "517" (for example), 40 characters. PadLeft never
            // truncates, so an ID of 100000 or more gives 41 characters or more, which
            // GetUserCertificate rejects.
            string part3 = new System.Random().Next(100, 1000).ToString();

            return part1 + part2 + part3;
        }

        /// <summary>
        /// 获取<see cref="IdentityName"/>包含的<see cref="UserID"/>和<see cref="GuidCode"/>等
        /// </summary>
        public static UserCertificate GetUserCertificate(string identityName)
        {
            if (string.IsNullOrEmpty(identityName))
            {
                return null;
            }

            int len = identityName.Length;
            // Only the exact 40-character layout from GetIdentityName is accepted, and the
            // trailing three random digits are ignored. Convert.ToInt32 throws if the first five
            // characters aren't a number.
            if (len != 40)
            {
                return null;
            }

            return new UserCertificate()
            {
                UserID = System.Convert.ToInt32(identityName.Substring(0, 5)),
                GuidCode = identityName.Substring(5, 32)
            };
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        public static InfoResult<MisUserEntity> Login(MisUserEntity usr)
        {
            var result = new InfoResult<MisUserEntity>();

            MisUserBusiness userBusiness = new MisUserBusiness();
            // When sign-in fails, the Status and Message from SignInResult reach the caller
            // unchanged.
            var baseresult = userBusiness.SignInResult(usr);

            result.Status = baseresult.Status;
            result.Message = baseresult.Message;

            if (baseresult.Status)
            {
                usr = baseresult.Data;

                #region 继续检查身份验证信息

                // Even after a successful sign-in, Diliverable false or a PasswordHash that is
                // empty or "CHANGEME" still blocks the login.
                if (usr.Diliverable == false)
                {
                    result.Status = false;
                    result.Message = "用户账号不允许登录系统";
                    return result;
                }

                if ("CHANGEME" == usr.PasswordHash ||
                    string.IsNullOrEmpty(usr.PasswordHash))
                {
                    result.Status = false;
                    result.Message = "用户密码不允许登录系统";
                    return result;
                }

                #endregion

                #region 获取并保存身份验证信息

                // The "N" format gives 32 hex digits without hyphens, which is the length
                // GetUserCertificate expects.
                string guidCode = System.Guid.NewGuid().ToString("N");
                string identityName = GetIdentityName(usr.UserID, guidCode);
                // 用户证书缓存,使用Token(GuidCode)为Key 缓存会话状态
                UserTokenCache.Set(guidCode,new UserCache(){  UserID = usr.UserID});
                //判断是否为独有账号
                bool isExclusive = ExclusiveUserNames.Any(name => { return name == usr.UserName; });

                #endregion

                #region 创建新的缓存

                if (isExclusive)
                {
                    // For exclusive users, every stored session of the same UserID is deleted
                    // whatever its time, so only the new login remains.
                    Expression<System.Func<MisUserOnlineEntity, bool>> removeExpression = (MisUserOnlineEntity m) => m.UserID == usr.UserID;

                    MisUserOnlineDataAccess oDataAccess = new MisUserOnlineDataAccess();
                    // 独有用户，仅允许出现1次在线状态
                    oDataAccess.Delete(removeExpression);

                    // 成功则再移除缓存
                    var exitState = Onlines.Where(s=>s.Value.UserID==usr.UserID).Select(m => m.Value);
                    foreach(var item in exitState)
                    {
                        MisUserOnlineEntity me;

                        // 移除缓存
                        Onlines.TryRemove(item.UserGuid, out me);
                    }
                }

                {
                    //各宿主BIN删除自己所对应的过期信息
                    System.DateTime now = System.DateTime.Now;
                    // Deletes this user's rows whose DatLastTime is at or before now, plus any row
                    // already using the new guid.
                    Expression<System.Func<MisUserOnlineEntity, bool>> removeExpression = (MisUserOnlineEntity m) => m.UserID == usr.UserID &&
                                   (m.DatLastTime <= now ||
                                   m.UserGuid == guidCode);

                    // 相同使用相同登录名的账户直接退出
                    MisUserOnlineDataAccess oDataAccess = new MisUserOnlineDataAccess();
                    oDataAccess.Delete(removeExpression);

                    // The cache removal reaches wider than the database delete: it drops every
                    // entry of this user regardless of time, and the expired entries of any user.
                    // ToList takes a snapshot of the matches before removal starts.
                    var rmList = Onlines.Where(m => m.Value.UserID == usr.UserID ||
                                    m.Value.UserGuid == guidCode ||
                                    m.Value.DatLastTime <= now).Select(p => p.Value).ToList(); // 删除当前要新启用的用户信息
                    foreach (var item in rmList)
                    {
                        MisUserOnlineEntity me;

                        // 移除缓存
                        Onlines.TryRemove(item.UserGuid, out me);
                    }

                }

                #endregion
                
                // Data is the entity returned by SignInResult, now carrying the new guid and
                // identity name.
                result.Data = usr;
                result.Data.GuidCode = guidCode;
                result.Data.IdentityName = identityName;
                result.Status = true;
                result.Message = "登录成功";
            }

            return result;
        }
        /// <summary>
        /// 是否超级管理员
        /// </summary>
        /// <param name="userName">用户账号</param>
        /// <returns></returns>
        public static bool IsSuperManager(string userName)
        {
            // Exact, case-sensitive match against the SuperManager config list.
            var manageList=AppGlobal.GetConfigList("SuperManager");
            var curManage=manageList.Where(name => { return name == userName; });
            return curManage.Any();
        }

        /// <summary>
        /// 获取Session的Count
        /// </summary>
        /// <returns></returns>
        public static int GetOnlineCount()
        {
            // Counts dictionary entries only, which can include entries whose DatLastTime has
            // passed until a removal path runs.
            return Onlines.Count;
        }

        /// <summary>
        /// 获取单个在线账号
        /// </summary>
        /// <returns></returns>
        public static MisUserOnlineEntity GetOnlineUser(string guidCode)
        {
            MisUserOnlineEntity me;

            // Returns null when the guid is absent. A null guid makes ConcurrentDictionary throw,
            // so VerifyOnline checks for it before calling here.
            Onlines.TryGetValue(guidCode, out me);

            return me;
        }


        /// <summary>
        /// 检查用户验证信息
        /// </summary>
        /// <param name="guidCode">用户id</param>
        /// <param name="url">访问的url</param>
        /// <returns></returns>
        public static InfoResult VerifyOnline(string guidCode, string url)
        {
            var result = new InfoResult();

            #region 检查登录


            // Checks run cheapest first: guid present, then token in UserTokenCache, then an entry
            // in the dictionary. Each failure returns Status false with its own message.
            if (string.IsNullOrEmpty(guidCode))
            {
                result.Status = false;
                result.Message = "未能获取会话唯一标识";
                return result;
            }

            //缓存获取用户信息
            var userCache = UserTokenCache.Get(guidCode);
            if (userCache == null)
            {
                result.Status = false;
                result.Message = "授权登陆已失效，请重新登陆";
                return result;
            }

            MisUserOnlineEntity online = GetOnlineUser(guidCode);
            if (online == null)
            {
                result.Status = false;
                result.Message = "授权登陆已失效，请重新登陆！";
                return result;
            }

            #endregion

            #region 提交心跳刷新注销时间


            MisUserOnlineDataAccess oDataAccess = new MisUserOnlineDataAccess();
            // The heartbeat result replaces the result built so far, so its Status and Message are
            // what the caller sees from here on. The new expiry is now plus TimeOutSeconds.
            result = oDataAccess.Heartbeat(guidCode, System.DateTime.Now.AddSeconds(TimeOutSeconds));

            #endregion

            #region 根据业务返回的查询结果判断


            if (result.Status == false)
            {
                return result;
            }

            var me = new MisUserOnlineEntity();
            me.DatLastTime = System.DateTime.Now.AddSeconds(TimeOutSeconds);
            me.UserGuid = guidCode;


            MisUserOnlineEntity curME;

            // The entry is looked up again because another thread may have removed it since the
            // first check. In that case Status becomes false and the reason goes into
            // OtherInfo["Detail"], while the heartbeat's Message stays.
            if (!Onlines.TryGetValue(guidCode, out curME))
            {
                result.Status = false;
                result.OtherInfo.Add("Detail","登录超时，请重新登录");
                return result;
            }

            //修改成功，更新超时时间
            curME.DatLastTime = me.DatLastTime;

            #endregion 根据业务返回的查询结果判断

            return result;
        }
        

        public static void RemoveOnlines(int userID, bool isOnlyDeleteTimeoutUsers = false)
        {
            // The cutoff is TimeOutSeconds ago; with 1200 seconds at 10:00:00 it is 09:40:00.
            System.DateTime time = System.DateTime.Now.AddSeconds(0 - TimeOutSeconds);
            Expression<System.Func<MisUserOnlineEntity, bool>> where;
            if (isOnlyDeleteTimeoutUsers)
            {
                // 移除长期没有操作，但未登出的操作员
                where = (MisUserOnlineEntity m) => m.UserID == userID && m.DatLastTime <= time;
            }
            else
            {
                // 移除用户，不查操作时间
                where = (MisUserOnlineEntity m) => m.UserID == userID;
            }

            MisUserOnlineDataAccess oDataAccess = new MisUserOnlineDataAccess();

            oDataAccess.Delete(where);

            // The in-memory removal always applies the time cutoff, whichever mode was chosen for
            // the database delete.
            var rlist = Onlines.ToList().Where(m => m.Value.UserID == userID && m.Value.DatLastTime <= time).ToList();
            
            foreach (var keyValue in rlist)
            {
                MisUserOnlineEntity me;
                Onlines.TryRemove(keyValue.Value.UserGuid, out me);
            }
        }


        /// <summary>
        /// 通过GUID移除缓存
        /// </summary>
        /// <param name="guidCodeList"></param>
        public static bool RemoveOnlines(List<string> guidCodeList)
        {
            // Each guid is removed from the token cache, the database and the dictionary in turn.
            // A null list throws, and the method returns true whenever the loop completes.
            foreach(var item in guidCodeList)
            {
                //手动登台移除Token
                UserTokenCache.Remove(item);

                MisUserOnlineDataAccess dataAccess = new MisUserOnlineDataAccess();
                dataAccess.Delete(s=>s.UserGuid == item);


                MisUserOnlineEntity me;

                Onlines.TryRemove(item, out me);
            }

            return true;
        }




        /// <summary>
        /// 清空Session
        /// </summary>
        public static void ClearOnlines()
        {
            MisUserOnlineDataAccess usrDataAccess = new MisUserOnlineDataAccess();
            //删除全部入
            usrDataAccess.Delete();
            // The dictionary is emptied after the database; UserTokenCache entries are left
            // untouched here.
            Onlines.Clear();
        }
    }
}
