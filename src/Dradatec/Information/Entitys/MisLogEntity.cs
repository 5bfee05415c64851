/*
 * Plain data holder for one log record: menu URL, log type, text, creation time and operator, all
 * freely settable.
 */
using System;
namespace Dradatec.Information.Entitys;
public class MisLogEntity
{
    public long ID { get; set; }
    public string MenuUrl { get; set; }
    public string LogType { get; set; }
    public string LogInfo { get; set; }
    public DateTime DatCreate { get; set; }
    public string Oper { get; set; }
    public MisLogEntity()
    {
    }
}
