namespace Dradatec.Information.Entitys
{
    /// <summary> 
    /// 角色档
    /// </summary> 
    public class MisRoleEntity 
    { 
		/// <summary> 
		/// ID
		/// </summary> 
		public int ID { get; set; }
		/// <summary> 
		/// ProjectID
		/// </summary> 
		public int ProjectID { get; set; }
		/// <summary> 
		/// Name
		/// </summary> 
		public string Name { get; set; }
		/// <summary> 
		/// IsEnabled
		/// </summary> 
		public bool IsEnabled { get; set; }
		/// <summary> 
		/// Remark
		/// </summary> 
		public string Remark { get; set; }
		/// <summary> 
		/// UpdateFlag
		/// </summary> 
		public string UpdateFlag { get; set; }
    }
}
