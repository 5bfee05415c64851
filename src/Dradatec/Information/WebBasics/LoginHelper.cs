/*
 * Stores a verification code in the session and draws a code string as a JPEG; nothing here ties
 * the two calls together.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 登录助手
    /// </summary>
    public static class LoginHelper
    {
        /// <summary>
        /// 会话中保存验证码的键,登录时与输入比对
        /// </summary>
        public const string CodeSessionKey = "RegCode";

        /// <summary>
        /// 保存本次生成的验证码
        /// </summary>
        public static void CreateCode(string code)
        {
            // Needs a current request with session state; a later call replaces the earlier code
            // under the same key.
            HttpContext.Current.Session[CodeSessionKey] = code;
        }
    }

    /// <summary>
    /// 图片生成
    /// </summary>
    public static class ImageFactory
    {
        /// <summary>
        /// 生成验证码的JPEG图片
        /// </summary>
        public static byte[] CreateValidateGraphic(string code, int width, int height)
        {
            using (var bm = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bm))
                {
                    g.Clear(Color.White);
                    // Font size is half the image height and the text starts 4 pixels from the
                    // left and a sixth of the height down: height 38 gives size 19 at y of about
                    // 6.3. Text wider than the bitmap is clipped.
                    g.DrawString(code, new Font(FontFamily.GenericSansSerif, height / 2f), Brushes.Black, 4, height / 6f);
                }
                using (var stream = new MemoryStream())
                {
                    bm.Save(stream, ImageFormat.Jpeg);
                    return stream.ToArray();
                }
            }
        }
    }
}
