/*
 * Serves the portal's home page, its sign-in and sign-out actions, and two anonymous endpoints
 * that make sign-in challenges. GetValidateCode draws a six-character code into a JPEG and keeps
 * the text in session under RegCode. GetRegCode builds a URL-encoded query string carrying random
 * numbers and a symbol entry picked from a JSON file under ~/Common. Both endpoints draw their
 * randomness through NextSecureInt, which uses a cryptographic generator rather than
 * System.Random.
 */
#region 命名空间

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Newtonsoft.Json;
using Util.Common;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;
using Dradatec.Information.Services;
using Util.Security;
using UrlParameter = Util.Common.UrlParameter;
using System.Web;

#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 平台主控制器
    /// </summary>
    public class MainController : SiteController
    {
        /// <summary>
        /// 首页
        /// </summary>
        [HttpGet]
        public virtual ActionResult Index()
        {
            // Title values for the shared layout, with Refer marking this controller's area.
            ViewBag.NavTitle = "首页";
            ViewBag.SubTitle = "首页";
            ViewBag.Refer = "Main";

            return View();
        }
        /// <summary>
        /// 登录页面
        /// </summary>
        /// <param name="returnUrl">返回地址</param>
        [HttpGet]
        public virtual ActionResult Login( string returnUrl )
        {
            ViewBag.ReturnUrl = returnUrl;
            ViewBag.IsUseLoginCaptcha = MisConfig.GetConfigInfo<Config.MisConfig>().IsUseLoginCaptcha;
            return View();
        }
        /// <summary>
        /// 连续密码错误达到此次数即锁定登录
        /// </summary>
        private const int MaxLoginTimes = 5;
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="model">用户实体</param>
        [HttpPost]
        public virtual ActionResult Login( MisUser model )
        {
            if ( model == null || string.IsNullOrWhiteSpace( model.UserName ) )
                return Json( new { success = false, message = "请输入用户名" } );
            // 验证码一次有效
            if ( MisConfig.GetConfigInfo<Config.MisConfig>().IsUseLoginCaptcha )
            {
                string code = Session[ "RegCode" ] as string;
                Session.Remove( "RegCode" );
                if ( string.IsNullOrEmpty( code ) || !string.Equals( code, model.VerifyCode, StringComparison.OrdinalIgnoreCase ) )
                    return Json( new { success = false, message = "验证码错误" } );
            }
            MisUser user = UserService.Instance.GetModelByAccount( model.UserName.Trim() );
            if ( user == null )
                return Json( new { success = false, message = "用户名或密码错误" } );
            if ( user.PwdErrorCount >= MaxLoginTimes )
                return Json( new { success = false, message = "密码错误次数过多,账号已锁定" } );
            if ( user.Password != user.SaltPassword( model.Password ?? "" ) )
            {
                user.PwdErrorCount++;
                UserService.Instance.Modify( user );
                Dradatec.WebFrame.LogManager.DbLogWrite( "登录", "登录失败", Request.RawUrl, user.UserName );
                return Json( new { success = false, message = "用户名或密码错误" } );
            }
            user.PwdErrorCount = 0;
            UserService.Instance.Modify( user );
            user.LoginIp = Request.UserHostAddress;
            string error;
            if ( !UserManager.Login( user, out error ) )
                return Json( new { success = false, message = error } );
            Dradatec.WebFrame.LogManager.DbLogWrite( "登录", "登录成功", Request.RawUrl, user.UserName );
            return Json( new { success = true, message = "登录成功" } );
        }
        /// <summary>
        /// 退出登录
        /// </summary>
        [HttpGet]
        public virtual ActionResult LogOff()
        {
            string identityName = User.Identity.IsAuthenticated ? User.Identity.Name : null;
            UserCertificate cert = UserManager.GetUserCertificate( identityName );
            MisUser user = cert == null ? null : UserService.Instance.Get( cert.UserID );
            UserManager.LogOff( identityName );
            if ( user != null )
                Dradatec.WebFrame.LogManager.DbLogWrite( "退出", "安全退出成功", Request.RawUrl, user.UserName );
            return RedirectToAction( "Login" );
        }
        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="width">验证码宽度</param>
        /// <param name="height">验证码高度</param>
        [AllowAnonymous]
        public virtual FileResult GetValidateCode( int width = 110, int height = 38 )
        {
            int number;
            char code;

            // Clamps the size before the Bitmap is built, because a width or height of zero or
            // less would make the constructor throw, and large values would cost memory. For
            // example, width 0 becomes 1 and width 5000 becomes 1024.
            width = Math.Max( 1, Math.Min( width, 1024 ) );
            height = Math.Max( 1, Math.Min( height, 512 ) );

            StringBuilder sb = new StringBuilder();
            System.Drawing.Bitmap bm = new System.Drawing.Bitmap(width,height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bm);

            //生成验证码的字符串
            for ( int i = 0; i < 6; i++ )
            {
                // Each draw picks digit or letter by parity. For example, 48 is even, so 48 % 10 =
                // 8 gives '8', while 37 is odd, so 37 % 26 = 11 gives 'L'.
                number = NextSecureInt( 0, int.MaxValue );

                if ( number % 2 == 0 )
                    code = (char)('0' + (char)(number % 10));
                else
                    code = (char)('A' + (char)(number % 26));

                sb.Append( code );
            }

            //创建RegCode图片
            g.Clear( System.Drawing.Color.White );//画布背景色默认为透明
            //绘制文字
            g.DrawString( sb.ToString(), new System.Drawing.Font( "微软雅黑", 15 ), System.Drawing.Brushes.Black, 10, 8 );
            g.Dispose();

            // Overwrites any earlier code in this session, so only the most recently drawn image's
            // text is kept.
            Session["RegCode"] = sb.ToString();

            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            bm.Save( stream, System.Drawing.Imaging.ImageFormat.Jpeg );

            return File( stream.GetBuffer(), "image/JPEG" );
        }
        /// <summary>
        /// 获取注册验证码
        /// </summary>
        [AllowAnonymous]
        public virtual JsonResult GetRegCode()
        {
            int maxNumber = 999; //最大数 不可超过32767
            int minNumber = 100; //最小数
            int number = 0; //一个整数 不可超过32767

            // Keeps the query string, so a request to /Main/GetRegCode?x=1 leaves "?x=1" and one
            // without a query leaves "".
            string url = Request.Url.Query;
            Dictionary<string, string> urlParams = new UrlParameter( url ).GetParamDictionary();
            Dictionary<string, string> bodyParams = new Dictionary<string, string>();

            // The upper bound is exclusive, so regCode falls in 100..998 and regSession in 0..99.
            bodyParams[ "regCode" ] = NextSecureInt( minNumber, maxNumber ) + "";
            bodyParams[ "regSession" ] = NextSecureInt( 0, 100 ) + "";

            // HttpContext.Items lives only for this request, so the value is visible only to code
            // that runs later in the same request.
            HttpContext.Items[ "regSession" ] = bodyParams[ "regSession" ];

            // The file is read and parsed on every call. Each entry is an inner list whose first
            // two elements become symbol and symbolCount.
            var list = JsonConvert.DeserializeObject<List<List<object>>>( System.IO.File.ReadAllText( Server.MapPath( @"~/Common/HT_362/HT_362.json" ) ) );
            int i = NextSecureInt( 0, list.Count );
            bodyParams[ "symbol" ] = list[ i ][ 0 ].ToString();
            bodyParams[ "symbolCount" ] = list[ i ][ 1 ].ToString();
            bodyParams[ "a" ] = NextSecureInt( minNumber, maxNumber ) + "";
            bodyParams[ "c" ] = NextSecureInt( minNumber, maxNumber ) + "";
            bodyParams[ "d" ] = NextSecureInt( minNumber, maxNumber ) + "";

            // The JSON is appended as a param argument, and then the whole string is URL-encoded.
            // For example, "?x=1&param={...}" becomes "%3fx%3d1%26param%3d...".
            url += "&param=" + JsonConvert.SerializeObject( bodyParams );
            url = HttpUtility.UrlEncode( url );

            return new JsonResult() { Data = new { RegImageUrl = url }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        /// <summary>
        /// 获取安全随机数(包含最小值，不包含最大值)
        /// </summary>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        private static int NextSecureInt( int minValue, int maxValue )
        {
            // An empty or inverted range returns minValue, so (0, 0) gives 0.
            if ( maxValue <= minValue )
                return minValue;

            byte[] buffer = new byte[ 4 ];
            // Each call uses a new generator for four random bytes, and the using block disposes
            // it.
            using ( var rng = new System.Security.Cryptography.RNGCryptoServiceProvider() )
                rng.GetBytes( buffer );

            // The subtraction is done in long because int.MaxValue minus a negative minimum would
            // overflow int. The difference always fits in uint.
            uint range = (uint)( (long)maxValue - minValue );
            // Adding int and uint gives a long, so the sum cannot overflow, and the modulo keeps
            // the result below maxValue. For example, a raw value of 1000 with the range 100..999
            // gives 1000 % 899 = 101, and 100 + 101 = 201.
            return (int)( minValue + BitConverter.ToUInt32( buffer, 0 ) % range );
        }
    }
}
