/*
 * Exercises the site's sign-in flow over HTTP. It covers the captcha image and a wrong code,
 * refusal of empty accounts and bad passwords, redirects for signed-out page requests, and the
 * JSON refusal sent to Ajax callers. A final test locks the account with repeated failures and
 * unlocks it through a reset link whose key is built locally.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace SiteTests
{
    /// <summary>
    /// xUnit never runs classes of one collection in parallel, so tests that toggle the captcha or
    /// lock the shared admin account do not overlap.
    /// </summary>
    [Collection("SignIn")]
    public class AccountTests
    {
        /// <summary>
        /// A page that requires sign-in, used to check who is let through.
        /// </summary>
        const string Log = "/initial/Manage/Views/MisLog/Index";

        [Fact]
        public void Captcha_IsAJpegAndAWrongCodeIsRefused()
        {
            using (var client = Site.Client())
            {
                Assert.Contains("name=\"UserName\"", client.GetStringAsync(SignIn.Home + "Login").Result);
                var image = client.GetAsync(SignIn.Home + "GetValidateCode").Result;
                Assert.Equal("image/jpeg", image.Content.Headers.ContentType.MediaType.ToLower());
                var bytes = image.Content.ReadAsByteArrayAsync().Result;
                // JPEG data always starts with the bytes FF D8, and the length check rules out an
                // empty or truncated body.
                Assert.True(bytes.Length > 100 && bytes[0] == 0xFF && bytes[1] == 0xD8);
                // The captcha is switched on only for this post. The finally block switches it off
                // again so other tests can sign in without one.
                SignIn.UseCaptcha(true);
                try
                {
                    Assert.Contains("验证码错误", SignIn.Post(client, SignIn.Home + "Login", "UserName", "admin", "Password", "admin123", "VerifyCode", "WRONG1"));
                }
                finally { SignIn.UseCaptcha(false); }
            }
        }

        [Fact]
        public void SignIn_RefusesEmptyAccountAndWrongPassword_ThenSignsInAndOut()
        {
            // Redirects are not followed, so the 302 status and its Location header can be checked
            // directly.
            using (var client = Site.Client(followRedirects: false))
            {
                Assert.Contains("请输入用户名", SignIn.As(client, ""));
                Assert.Contains("用户名或密码错误", SignIn.As(client, "admin", "nosuch"));
                var page = client.GetAsync(Log).Result;
                Assert.Equal(HttpStatusCode.Redirect, page.StatusCode);
                Assert.Contains("Home/Login", page.Headers.Location.ToString());

                Assert.Contains("\"success\":true", SignIn.As(client));
                Assert.Equal(HttpStatusCode.OK, client.GetAsync(Log).Result.StatusCode);

                // Logging off answers with a redirect. After that, the protected page redirects
                // again, showing the session has ended.
                Assert.Equal(HttpStatusCode.Redirect, client.GetAsync(SignIn.Home + "LogOff").Result.StatusCode);
                Assert.Equal(HttpStatusCode.Redirect, client.GetAsync(Log).Result.StatusCode);
            }
        }

        [Fact]
        public void AjaxRequestWithoutSignIn_GetsTheJsonRefusal()
        {
            using (var client = Site.Client(followRedirects: false))
            {
                // This header marks the request as Ajax, and the server then answers with JSON
                // telling the page to go to login instead of redirecting.
                client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                var reply = client.GetStringAsync(Log).Result;
                Assert.Contains("\"IsRedirectToLogin\":true", reply);
            }
        }

        [Fact]
        public void RepeatedWrongPasswords_LockTheAccount_UntilResetPassword()
        {
            using (var client = Site.Client())
            {
                // Five wrong passwords in a row. After that, even the correct password is refused
                // with the lock message.
                for (int i = 0; i < 5; i++) SignIn.As(client, "admin", "wrong");
                Assert.Contains("锁定", SignIn.As(client));

                // A key stamped three hours earlier is refused as expired, while one stamped now
                // is accepted. The successful reset also lifts the lock, because the next sign-in
                // succeeds.
                Assert.Contains("链接已经失效", client.GetStringAsync(SignIn.Home + "ResetPassword?key=" + ResetKey(DateTime.Now.AddHours(-3))).Result);
                Assert.Contains("密码已经重置", client.GetStringAsync(SignIn.Home + "ResetPassword?key=" + ResetKey(DateTime.Now)).Result);
                Assert.Contains("\"success\":true", SignIn.As(client));
            }
        }

        /// <summary>The reset link's key: Base64 of "account;email;time" followed by MD5(text + password salt).</summary>
        static string ResetKey(DateTime sent)
        {
            // Account and email must be those of the seeded admin, and the time is written to the
            // second.
            var text = "admin;admin@example.com;" + sent.ToString("yyyy-MM-dd HH:mm:ss");
            using (var md5 = MD5.Create())
            {
                // The hash is written as 32 lowercase hex digits with the dashes removed.
                var hash = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text + "Mis#Salt@2019"))).Replace("-", "").ToLower();
                // ResetPassword decodes the already decoded key once more.
                return Uri.EscapeDataString(Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) + hash));
            }
        }
    }
}
