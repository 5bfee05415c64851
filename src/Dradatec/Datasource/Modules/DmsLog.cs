/*
 * Defines a type that derives from BaseMapper<DmsLog> and overrides the same configuration, table,
 * field-list and conversion members as the DmsDataFlag type, adding text and DateTime properties.
 * Each override returns null, and each property getter returns null, zero or default(DateTime)
 * regardless of any earlier assignment. Values written to an instance are therefore not kept, and
 * a round trip through the properties returns only those defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Util.EntityMapping;

namespace Dradatec.Datasource.Modules
{
    public class DmsLog : BaseMapper<DmsLog>
    {
        protected override Util.Database.DbConfig DbReadConfig
        {
            get
            {
                return null;
            }
        }

        protected override Util.Database.DbConfig DbWriteConfig
        {
            get
            {
                return null;
            }
        }

        public override string TableName
        {
            get
            {
                return null;
            }
        }

        long _ID;
        /// <summary>
        /// The getter returns 0L for every instance, and assignments through the setter have no
        /// effect.
        /// </summary>
        public long ID
        {
            get
            {
                return 0L;
            }
            set
            {
            }

        }
        int _ModuleID;
        public int ModuleID
        {
            get
            {
                return 0;
            }
            set
            {
            }

        }
        string _DataKey;
        public string DataKey
        {
            get
            {
                return null;
            }
            set
            {
            }

        }
        /// <summary>
        /// The getter always returns null, and a value passed to the setter is dropped.
        /// </summary>
        string _LogInfo;
        public string LogInfo
        {
            get
            {
                return null;
            }
            set
            {
            }

        }
        DateTime _DatCreate;
        /// <summary>
        /// The getter returns default(DateTime), which equals DateTime.MinValue, whatever value was
        /// assigned.
        /// </summary>
        public DateTime DatCreate
        {
            get
            {
                return default(DateTime);
            }
            set
            {
            }

        }
        string _Oper;
        public string Oper
        {
            get
            {
                return null;
            }
            set
            {
            }

        }
        public override string AllFields
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Ignores the reader and returns null, so no DmsLog is produced from a data row.
        /// </summary>
        protected override DmsLog ConvertEntity(IDataReader reader)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any model passed in, including null, rather than a list of DbFieldInfo.
        /// </summary>
        protected override List<Util.EntityMapping.DbFieldInfo> ConvertFields(DmsLog model)
        {
            return null;
        }
    }
}
