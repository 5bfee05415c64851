/*
 * Carries the editable fields of one user: key, login name, password, display name, email, enabled
 * flag and user type.
 */
namespace Dradatec.Information.Services.Dtos.MisUserService
{
    /// <summary>
    /// 修改用户的输入:密码为空时不改密码
    /// </summary>
    public class UserInput
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string NickName { get; set; }
        public string Email { get; set; }
        public bool IsEnabled { get; set; }
        public byte UserType { get; set; }
    }
}
