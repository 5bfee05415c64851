namespace Util.Mapping
{
    /// <summary>
    /// 排序类型(与 PagingDto.SortType 的取值相同:0--降序,1--升序)
    /// </summary>
    public static class EnumSortType
    {
        public const int Desc = 0;
        public const int Asc = 1;
    }
}
