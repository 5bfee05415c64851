/*
 * Serves whole tables of menu, shortcut, rights, rights-page, role, role-extend, role-rights and
 * user-role rows, plus a map from user account to ID, out of CacheTool, and loads them from
 * GlobalContext.DbBiz on a miss. Each getter takes the same path: it builds a key from the running
 * method with GetDbKey and reads the cache. Only when that read returns null does it take the
 * shared lock, read again, query every row and store the result. Each remover builds its key the
 * same way from its own method and passes it to CacheTool.Remove.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Dradatec.Application.Common.Data;
using Dradatec.Application.Common.Extend;
using Dradatec.Application.Common.Exceptions;
using Dradatec.Distributed.Entitys;
using Dradatec.Distributed.CoreTools;
namespace Dradatec.Distributed.CoreBizs
{
	/// <summary>
	/// 缓存管理核心业务
	/// </summary>
	public sealed class CacheManageCore
	{
		/// <summary>
		/// This single monitor is shared by every getter in the class. While one thread loads a
		/// missed table from the database it holds the lock, so a thread missing a different table
		/// waits as well.
		/// </summary>
		private static readonly object lObj = new object();
		/// <summary>
		/// 获取菜单所有数据
		/// </summary>
		public static List<MisMenuEntity> GetMenuList()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			// The first read happens without the lock, so a cache hit never blocks. The same
			// MethodBase and key are passed to Get and, later, to Set.
			var data = CacheTool.Get<List<MisMenuEntity>>(MethodBase.GetCurrentMethod(), key);
			// Null is the only miss signal, so a cached empty list is not null and counts as a
			// hit.
			if (data == null)
			{
				// Several threads can reach this point on the same miss, and the lock lets only
				// one of them query at a time.
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					// The second read inside the lock lets a thread that was waiting find the list
					// stored by the thread before it, so it skips the query.
					data = CacheTool.Get<List<MisMenuEntity>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						// The predicate t => true selects every row, so the whole table is loaded.
						// An empty table gives an empty list, not null.
						data = GlobalContext.DbBiz.Query<MisMenuEntity>(t => true).ToList();
						// The list is stored while the lock is still held, so threads waiting on
						// the lock find it on their second read.
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除菜单所有缓存
		/// </summary>
		public static void RemoveMenus()
		{
				// The key and the MethodBase both come from this remover itself, built with the
				// same GetDbKey call the getters use.
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取菜单快捷按钮所有数据
		/// </summary>
		public static List<MisMenuShortcutEntity> GetMenuShortcutList()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			var data = CacheTool.Get<List<MisMenuShortcutEntity>>(MethodBase.GetCurrentMethod(), key);
			if (data == null)
			{
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					data = CacheTool.Get<List<MisMenuShortcutEntity>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						// This is the same double-checked full-table load as the menu list,
						// applied to shortcut rows.
						data = GlobalContext.DbBiz.Query<MisMenuShortcutEntity>(t => true).ToList();
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除菜单快捷按钮所有缓存
		/// </summary>
		public static void RemoveMenuShortcuts()
		{
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取权限所有数据
		/// </summary>
		public static List<MisRightsEntity> GetRightsList()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			var data = CacheTool.Get<List<MisRightsEntity>>(MethodBase.GetCurrentMethod(), key);
			if (data == null)
			{
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					data = CacheTool.Get<List<MisRightsEntity>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						// All rights rows are loaded with no filter on ProjectID or MenuID.
						data = GlobalContext.DbBiz.Query<MisRightsEntity>(t => true).ToList();
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除权限所有缓存
		/// </summary>
		public static void RemoveRights()
		{
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取权限页面关系所有数据
		/// </summary>
		public static List<MisRightsPageEntity> GetRightsPageList()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			var data = CacheTool.Get<List<MisRightsPageEntity>>(MethodBase.GetCurrentMethod(), key);
			if (data == null)
			{
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					data = CacheTool.Get<List<MisRightsPageEntity>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						// All rights-page rows are loaded with no filter on RightsID or ProjectID.
						data = GlobalContext.DbBiz.Query<MisRightsPageEntity>(t => true).ToList();
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除权限页面关系所有缓存
		/// </summary>
		public static void RemoveRightsPages()
		{
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取用户字典所有数据
		/// </summary>
		public static Dictionary<string, int> GetUserDictionary()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			// The cached value is the account-to-ID map, not the user rows, so only Account and ID
			// reach the cache.
			var data = CacheTool.Get<Dictionary<string, int>>(MethodBase.GetCurrentMethod(), key);
			if (data == null)
			{
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					data = CacheTool.Get<Dictionary<string, int>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						// The user rows are projected to Account → ID. For example, rows (Account
						// "a", ID 1) and ("b", 2) give {"a": 1, "b": 2}. Two users with the same
						// Account, or a null Account, make ToDictionary throw, and then nothing is
						// stored.
						data = GlobalContext.DbBiz.Query<MisUserEntity>(t => true).ToDictionary(x => x.Account, x => x.ID);
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除用户字典所有缓存
		/// </summary>
		public static void RemoveUsers()
		{
				// Like the other removers, this one removes by a key built from its own method.
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取角色所有数据
		/// </summary>
		public static List<MisRoleEntity> GetRoleList()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			var data = CacheTool.Get<List<MisRoleEntity>>(MethodBase.GetCurrentMethod(), key);
			if (data == null)
			{
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					data = CacheTool.Get<List<MisRoleEntity>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						// All role rows are loaded, including those with IsEnabled false, because
						// the predicate keeps every row.
						data = GlobalContext.DbBiz.Query<MisRoleEntity>(t => true).ToList();
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除角色所有缓存
		/// </summary>
		public static void RemoveRoles()
		{
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取角色扩展信息所有数据
		/// </summary>
		public static List<MisRoleExtendEntity> GetRoleExtendList()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			var data = CacheTool.Get<List<MisRoleExtendEntity>>(MethodBase.GetCurrentMethod(), key);
			if (data == null)
			{
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					data = CacheTool.Get<List<MisRoleExtendEntity>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						data = GlobalContext.DbBiz.Query<MisRoleExtendEntity>(t => true).ToList();
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除角色扩展信息所有缓存
		/// </summary>
		public static void RemoveRoleExtends()
		{
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取角色权限关系所有数据
		/// </summary>
		public static List<MisRoleRightsEntity> GetRoleRightsList()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			var data = CacheTool.Get<List<MisRoleRightsEntity>>(MethodBase.GetCurrentMethod(), key);
			if (data == null)
			{
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					data = CacheTool.Get<List<MisRoleRightsEntity>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						// All role-rights pairs are loaded, with RoleID and RightsID left
						// unfiltered.
						data = GlobalContext.DbBiz.Query<MisRoleRightsEntity>(t => true).ToList();
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除角色权限关系所有缓存
		/// </summary>
		public static void RemoveRoleRights()
		{
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取用户角色关系所有数据
		/// </summary>
		public static List<MisUserRoleEntity> GetUserRoleList()
		{
			//从缓存中获取
			var key = MethodBase.GetCurrentMethod().GetDbKey();
			var data = CacheTool.Get<List<MisUserRoleEntity>>(MethodBase.GetCurrentMethod(), key);
			if (data == null)
			{
				lock (lObj)
				{
					key = MethodBase.GetCurrentMethod().GetDbKey();
					data = CacheTool.Get<List<MisUserRoleEntity>>(MethodBase.GetCurrentMethod(), key);
					if (data == null)
					{
						// All user-role rows are loaded in one query.
						data = GlobalContext.DbBiz.Query<MisUserRoleEntity>(t => true).ToList();
						CacheTool.Set(MethodBase.GetCurrentMethod(), key, data);
					}
				}
			}
			//返回
			return data;
		}

		/// <summary>
		/// 移除用户角色关系所有缓存
		/// </summary>
		public static void RemoveUserRoles()
		{
				var key = MethodBase.GetCurrentMethod().GetDbKey();
				CacheTool.Remove(MethodBase.GetCurrentMethod(), key);
		}
		/// <summary>
		/// 获取已经缓存的计数
		/// </summary>
		public static long GetCount()
		{
			// The count comes straight from CacheTool, and no filtering to this class's entries
			// happens here.
			return CacheTool.GetCount();
		}
	}
}
