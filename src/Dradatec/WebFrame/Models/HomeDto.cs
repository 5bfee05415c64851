namespace Dradatec.WebFrame.Models
{
    /// <summary>
    /// 首页Dto
    /// </summary>
    public class HomeDto
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// ContentID
        /// </summary>
        public int ContentID { get; set; }
    }
}
