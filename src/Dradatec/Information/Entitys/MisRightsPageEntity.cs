/*
 * Data holder pairing a long RightsID, the same type as MisRightsEntity.ID, with one area,
 * controller, action and HTTP method in a project.
 */
namespace Dradatec.Information.Entitys;
public class MisRightsPageEntity
{
    public long ID { get; set; }
    public int ProjectID { get; set; }
    public long RightsID { get; set; }
    public string AreaName { get; set; }
    public string ControllerName { get; set; }
    public string ActionName { get; set; }
    public string HttpMethod { get; set; }
    public MisRightsPageEntity()
    {
    }
}
