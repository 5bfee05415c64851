/*
 * Keeps one process-wide set of online-user entries, keyed by string and saved as JSON under
 * "OnlineUsers". The static constructor loads that JSON, drops entries idle longer than the
 * forms-authentication timeout, and saves again only if it removed any. Every removal path ends in
 * the list overload, which removes keys and rewrites the file. ClearOnlines also rewrites the
 * file, while ForEach and GetOnlineCount only read the live dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Security;
using Newtonsoft.Json;
using Util.Common;
using Dradatec.Application;
using Dradatec.Distributed.CoreBizs;
using Dradatec.Distributed.Entitys;

namespace Dradatec.Distributed.WebBasics.Logic
{
    public class UserOnlineManage
    {
        private static readonly List<string> SuperManagers = new List<string>();
        private static ConcurrentDictionary<string, MisUserOnlineEntity> onlineUsers;

        /// <summary>
        /// Forms-authentication timeout in seconds; a 20-minute timeout gives 1200.
        /// </summary>
        public static readonly int TimeOutSeconds;
        public static readonly string DebugMode;

        static UserOnlineManage()
        {
            SuperManagers = new List<string> {  };
            var name = ConfigurationManager.AppSettings["SuperManagers"];
            if (!string.IsNullOrWhiteSpace(name))
            {
                // Entries are split on commas and not trimmed, so "a, b" yields "a" and " b".
                SuperManagers.AddRange(name.Split(','));
            }

            TimeOutSeconds = (int)FormsAuthentication.Timeout.TotalSeconds;
            // A missing setting becomes an empty string, and the value is lowercased.
            DebugMode = (ConfigurationManager.AppSettings["DebugMode"] ?? string.Empty).ToLower();

            var json = ClientBaseDataCore.ReadJsonFile("OnlineUsers");
            if (!string.IsNullOrWhiteSpace(json))
            {
                onlineUsers =
                    JsonConvert.DeserializeObject<ConcurrentDictionary<string, MisUserOnlineEntity>>(json);
            }
            // Covers both an absent or blank file and JSON that deserializes to null.
            if (onlineUsers == null) onlineUsers = new ConcurrentDictionary<string, MisUserOnlineEntity>();

            // 清理超时会话
            if (onlineUsers.Count > 0)
            {
                // Cutoff is now minus the timeout; with 1200 seconds, an entry last seen 25
                // minutes ago falls before it and is dropped.
                var time = DateTime.Now.AddSeconds(0 - TimeOutSeconds);
                var keys = new List<string>();
                foreach (var onlineUser in onlineUsers)
                {
                    // Every loaded entry is flagged, including those about to be removed.
                    onlineUser.Value.IsInitializeLoaded = true;
                    if (onlineUser.Value.DatLastTime < time)
                    {
                        keys.Add(onlineUser.Key);
                    }
                }
                // The file is rewritten only when at least one expired key was found.
                if (keys.Count > 0)
                {
                    foreach (var key in keys)
                    {
                        MisUserOnlineEntity old;
                        onlineUsers.TryRemove(key, out old);
                    }
                    ClientBaseDataCore.WriteJsonFile("OnlineUsers", JsonConvert.SerializeObject(onlineUsers));
                }
            }
        }

        /// <summary>
        /// 获取在线用户数
        /// </summary>
        /// <returns></returns>
        public static int GetOnlineCount()
        {
            return onlineUsers.Count;
        }

        /// <summary>
        /// 指定删除在线用户
        /// </summary>
        /// <param name="keys"></param>
        public static void RemoveOnlines(List<string> keys)
        {
            foreach (var key in keys)
            {
                MisUserOnlineEntity old;
                onlineUsers.TryRemove(key, out old);
            }
            // The file is rewritten even when none of the keys existed.
            ClientBaseDataCore.WriteJsonFile("OnlineUsers", JsonConvert.SerializeObject(onlineUsers));
        }

        /// <summary>
        /// 指定删除在线用户
        /// </summary>
        /// <param name="userID"></param>
        public static void RemoveOnlines(int userID)
        {
            // One user ID may own several keys, and all of them are removed; if none match, the
            // file is not rewritten.
            var keys = onlineUsers.Where(m => m.Value.UserID == userID).Select(m => m.Key).ToList();
            if (keys.Count == 0) return;
            RemoveOnlines(keys);
        }

        /// <summary>
        /// 指定删除在线用户
        /// </summary>
        /// <param name="guidCode"></param>
        public static void RemoveOnlines(string guidCode)
        {
            if (string.IsNullOrWhiteSpace(guidCode)) return;
            // Takes a comma-separated key list; an empty piece from "a,,b" matches nothing.
            RemoveOnlines(guidCode.Split(',').ToList());
        }

        /// <summary>
        /// 清空在线用户
        /// </summary>
        public static void ClearOnlines()
        {
            onlineUsers.Clear();
            ClientBaseDataCore.WriteJsonFile("OnlineUsers", JsonConvert.SerializeObject(onlineUsers));
        }

        /// <summary>
        /// 遍历在线用户信息
        /// </summary>
        /// <param name="action"></param>
        public static void ForEach(Action<MisUserOnlineEntity> action)
        {
            // Values is a copy taken at call time, so entries added or removed while the actions
            // run are not seen.
            foreach (var onlineUser in onlineUsers.Values)
            {
                action(onlineUser);
            }
        }
    }
}
