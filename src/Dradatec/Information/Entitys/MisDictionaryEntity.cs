namespace Dradatec.Information.Entitys
{
    /// <summary>
    /// 选中的数据表的文本字典(视图模型的 MisDictionary;页面未读其成员)
    /// </summary>
    public class MisDictionaryEntity
    {
    }
}
