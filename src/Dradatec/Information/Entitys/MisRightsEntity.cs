/*
 * Data holder for a named right tied to a menu within a project, with a sort order and remark.
 */
namespace Dradatec.Information.Entitys;
public class MisRightsEntity
{
    public long ID { get; set; }
    public int ProjectID { get; set; }
    public int MenuID { get; set; }
    public string Name { get; set; }
    public int Sort { get; set; }
    public string Remark { get; set; }
    public MisRightsEntity()
    {
    }
}
