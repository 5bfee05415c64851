/*
 * Mutable data holder for a menu shortcut within a project: display name, symbol, icon, target
 * URL, enabled and external flags, and a string update flag.
 */
namespace Dradatec.Information.Entitys;
public class MisMenuShortcutEntity
{
    public int ID { get; set; }
    public int ProjectID { get; set; }
    public string Name { get; set; }
    public string NavSymbol { get; set; }
    public string IconUrl { get; set; }
    public string MenuUrl { get; set; }
    public bool IsEnabled { get; set; }
    public bool IsExternal { get; set; }
    public string UpdateFlag { get; set; }
    public MisMenuShortcutEntity()
    {
    }
}
