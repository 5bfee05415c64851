/*
 * Decrypts a Base64 DES ciphertext into ASCII text, using the first eight ASCII characters of a
 * key as both the DES key and the IV. A matching Encrypt reverses this. DytThrough is the entry
 * point: it creates the provider in the shared mCSP field and stores the key, and both private
 * helpers read these two fields, so it must run before them.
 */
using System;
using System.Web.Mvc;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    public class IpInteractionController : Controller
    {
        string key = "PLACEHOLDER_KEY"; 
        SymmetricAlgorithm mCSP;

        /// <summary>
        /// Returns the server's current local year as a decimal string.
        /// </summary>
        public string EytThrough()
        {
            return DateTime.Now.Year.ToString();
        }

        public string DytThrough(string str, string key)
        {
            mCSP = new DESCryptoServiceProvider(); //实例化数据加密标准(DES)对称算法的新实例
            this.key = key;
            return Decrypt(null, str);
        }

        private string Decrypt(string key, string Value)
        {
            if (String.IsNullOrEmpty(key))
            {
                key = this.key;
            }

            // A key shorter than eight characters makes Substring throw. A longer key is cut to
            // the eight bytes DES takes.
            key = key.Substring(0, 8);
            mCSP.Key = Encoding.ASCII.GetBytes(key);   //键值
            mCSP.IV = Encoding.ASCII.GetBytes(key);  //初始化向量

            byte[] buffer = Convert.FromBase64String(Value.Replace(" ", "+")); //ASPNET服务端接收参数时将加号+当成空格了，所以加密的字符串一定要用+替换掉

            // Reading through the decryptor pulls the whole buffer, and the padding is removed at
            // the final block before the ASCII decode.
            using (CryptoStream cryptoStream = new CryptoStream(new MemoryStream(buffer), mCSP.CreateDecryptor(), CryptoStreamMode.Read))
            using (MemoryStream output = new MemoryStream())
            {
                cryptoStream.CopyTo(output);
                return Encoding.ASCII.GetString(output.ToArray());
            }
        }

        private string Encrypt(string key, string Value)
        {
            if (String.IsNullOrEmpty(key))
            {
                key = this.key;
            }
            key = key.Substring(0, 8);
            mCSP.Key = Encoding.ASCII.GetBytes(key);
            mCSP.IV = Encoding.ASCII.GetBytes(key);
            // A null Value returns null, but only after the key has been trimmed and set, so a
            // short key still throws first.
            if (Value == null) { return null; } //验空
            byte[] buffer = Encoding.ASCII.GetBytes(Value);
            //得到加密的字符，加密后的字符串可能要保存的sqlserver的话，用Convert.ToBase64String(bufferArray)  
            using (CryptoStream cryptoStream = new CryptoStream(new MemoryStream(buffer), mCSP.CreateEncryptor(), CryptoStreamMode.Read))
            using (MemoryStream output = new MemoryStream())
            {
                cryptoStream.CopyTo(output);
                return Convert.ToBase64String(output.ToArray());
            }
        }

        internal string GetEncryptedToken()
        {
            return "ENCRYPTED_TOKEN_PLACEHOLDER";
        }
    }
}
