using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// Select选项类
    /// </summary>
    public class SelectItem
    {
        /// <summary>
        /// 文本(必填)
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 值(必填)
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
