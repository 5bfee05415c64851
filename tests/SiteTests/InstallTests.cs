/*
 * Checks anonymous endpoints: the install wizard page with its two POST-only checks, and the IP
 * interaction. The IP interaction answers with the current year and decrypts a Base64 DES
 * ciphertext. The test encrypts a known text with an eight-byte key that also serves as the IV,
 * then expects the server to return the text when it is given a longer key.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace SiteTests
{
    /// <summary>The install wizard (G1) and the IP interaction (G2), both anonymous.</summary>
    public class InstallTests
    {
        readonly HttpClient client = Site.Client();

        [Fact]
        public void Install_ShowsTheWizard_AndItsChecksArePostOnly()
        {
            Assert.Contains("系统安装", client.GetStringAsync("/Install/Index").Result);
            Assert.Contains("\"success\":true,\"message\":\"数据库连接已配置\"", SignIn.Post(client, "/Install/IsSetConfiged"));
            Assert.Contains("\"success\":true,\"message\":\"数据库连接成功\"", SignIn.Post(client, "/Install/IsConnected"));
            // The same check sent by GET answers 404.
            Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("/Install/IsConnected").Result.StatusCode);
        }

        [Fact]
        public void IpInteraction_GivesTheYear_AndDecryptsWithTheKeysFirstEightCharacters()
        {
            const string V = "/initial/Manage/Views/IpInteraction/";
            // EytThrough answers with the current year as plain text.
            Assert.Equal(DateTime.Now.Year.ToString(), client.GetStringAsync(V + "EytThrough").Result);
            byte[] key = Encoding.ASCII.GetBytes("k3y4Test");
            string cipher;
            // Key and IV are the same eight bytes, so the round trip holds only if the server uses
            // them the same way.
            using (var des = new DESCryptoServiceProvider { Key = key, IV = key })
            using (var enc = des.CreateEncryptor())
            {
                byte[] plain = Encoding.ASCII.GetBytes("10.0.0.7;2024");
                cipher = Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
            }
            // EscapeDataString encodes the Base64 '/' and '=' characters, and the Replace puts
            // each '+' back unescaped. The key parameter adds characters after the eight that the
            // test encrypted with.
            string url = V + "DytThrough?str=" + Uri.EscapeDataString(cipher).Replace("%2B", "+") + "&key=k3y4TestAndMore";
            Assert.Equal("10.0.0.7;2024", client.GetStringAsync(url).Result);
        }
    }
}
