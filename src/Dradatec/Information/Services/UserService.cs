/*
 * Looks up users by account or id and saves edits to mis_User. A new password is salted, an
 * unchanged or empty one keeps the stored value, and the user's cached data is cleared before the
 * update statement runs.
 */
using Dradatec.Information.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.Information.Services
{
    /// <summary>
    /// 用户服务(mis_User)
    /// </summary>
    public partial class UserService
    {
        public static UserService Instance { get; } = new UserService();

        /// <summary>
        /// 按账号取用户,不存在为null
        /// </summary>
        public MisUser GetModelByAccount(string account)
        {
            return new MisUser().Find(new { UserName = account });
        }
        public MisUser Get(int id)
        {
            return new MisUser().Find(id);
        }
        /// <summary>
        /// 保存用户的各列;密码为空时不改,与库中的不同时为新密码,按 SaltPassword 加盐保存;并清除该用户的缓存
        /// </summary>
        public void Modify(MisUser user)
        {
            var stored = Get(user.ID);
            // Sending back the stored, already-salted value keeps it as is, while any other
            // non-empty value is salted. If no row exists for the ID, the password is written
            // unchanged.
            if (stored != null && string.IsNullOrEmpty(user.Password))
                user.Password = stored.Password;
            else if (stored != null && user.Password != stored.Password)
                user.Password = user.SaltPassword(user.Password);
            CacheHelper.RemoveUser(user.ID);
            CacheHelper.RemoveRightsPages(user.ID);
            new MisUser().Execute("UPDATE mis_User SET UserName = @UserName, Password = @Password, NickName = @NickName, IsEnabled = @IsEnabled, UserType = @UserType, Email = @Email, PwdErrorCount = @PwdErrorCount, UpdateTime = @UpdateTime WHERE ID = @ID",
                new { user.UserName, user.Password, user.NickName, user.IsEnabled, user.UserType, user.Email, user.PwdErrorCount, user.UpdateTime, user.ID });
        }
    }
}
