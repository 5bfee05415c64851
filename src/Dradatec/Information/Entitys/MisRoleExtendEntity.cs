/*
 * Data holder for one string key/value pair attached to a role ID, plus operator and creation
 * time.
 */
using System;
namespace Dradatec.Information.Entitys;
public class MisRoleExtendEntity
{
    public int RoleID { get; set; }
    public string RoleKey { get; set; }
    public string RoleValue { get; set; }
    public string Oper { get; set; }
    public DateTime DatCreate { get; set; }
    public MisRoleExtendEntity()
    {
    }
}
