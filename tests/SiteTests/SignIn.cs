using System;
using System.Collections.Generic;
using System.Net.Http;
using MySqlConnector;
using Xunit;

namespace SiteTests
{
    /// <summary>The Manage area's sign-in: the tests that sign in or change the captcha setting run one after another.</summary>
    [CollectionDefinition("SignIn")]
    public class SignInCollection : ICollectionFixture<SignInCollection>, IDisposable
    {
        /// <summary>Leaves the captcha on, as seeded.</summary>
        public void Dispose() { SignIn.UseCaptcha(true); }
    }

    public static class SignIn
    {
        public const string Home = "/initial/Manage/Views/Home/";

        /// <summary>Turns the captcha setting (the mis_config row IsUseLoginCaptcha) on or off.</summary>
        public static void UseCaptcha(bool on)
        {
            var port = Environment.GetEnvironmentVariable("DB_PORT") ?? "3307";
            using (var db = new MySqlConnection("Server=127.0.0.1;Port=" + port + ";Database=dradatec;User ID=root;SslMode=None"))
            {
                db.Open();
                var cmd = new MySqlCommand("UPDATE mis_config SET Value = @v WHERE ProjectID = 1 AND Name = 'IsUseLoginCaptcha'", db);
                cmd.Parameters.AddWithValue("@v", on ? "true" : "false");
                cmd.ExecuteNonQuery();
            }
        }

        public static string Post(HttpClient client, string url, params string[] nameValues)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < nameValues.Length; i += 2) form.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            return client.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Signs in with the captcha off; returns the reply.</summary>
        public static string As(HttpClient client, string user = "admin", string password = "admin123")
        {
            UseCaptcha(false);
            return Post(client, Home + "Login", "UserName", user, "Password", password);
        }
    }
}
