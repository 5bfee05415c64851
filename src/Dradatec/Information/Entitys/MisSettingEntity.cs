/*
 * Data holder for one named setting value in a project, with class name, remarks, sort order, a
 * parent ID link, and the last operation's time and operator ID.
 */
namespace Dradatec.Information.Entitys;
public class MisSettingEntity
{
    public int ProjectID { get; set; }
    public string Name { get; set; }
    public string ClsName { get; set; }
    public string Value { get; set; }
    public string Remarks { get; set; }
    public int Sort { get; set; }
    public int ID { get; set; }
    /// <summary>0 为全局设置</summary>
    public int ParentID { get; set; }
    public System.DateTime OperationTime { get; set; }
    public int OperatorID { get; set; }
    public MisSettingEntity()
    {
    }
}
