namespace Dradatec.WebFrame.Common
{
    /// <summary>
    /// 开通服务设置
    /// </summary>
    public class OpenConfig
    {
        public static readonly decimal MixAuthPrice = 200;

        public static readonly decimal Development = 10000;

        public static readonly decimal AuthOasPrice = 800;

        public static readonly decimal AuthDmsPrice = 600;

        public static readonly decimal AuthWxsPrice = 200;
    }
}
