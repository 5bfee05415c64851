using System;

namespace Dradatec.Information.Entitys
{
    /// <summary> 
    /// 工程著录档
    /// </summary> 
    public class MisProjectEntity 
    { 
		/// <summary> 
		/// ID
		/// </summary> 
		public int ID { get; set; }
		/// <summary> 
		/// Name
		/// </summary> 
		public string Name { get; set; }
		/// <summary> 
		/// Remark
		/// </summary> 
		public string Remark { get; set; }
		/// <summary> 
		/// Version
		/// </summary> 
		public string Version { get; set; }
		/// <summary> 
		/// IsEnabled
		/// </summary> 
		public bool IsEnabled { get; set; }
		/// <summary> 
		/// DatCreate
		/// </summary> 
		public DateTime DatCreate { get; set; }
		/// <summary> 
		/// UpdateFlag
		/// </summary> 
		public string UpdateFlag { get; set; }
		/// <summary> 
		/// AllowUserTypes
		/// </summary> 
		public string AllowUserTypes { get; set; }
		/// <summary> 
		/// IsRemoted
		/// </summary> 
		public bool IsRemoted { get; set; }
    }
}
