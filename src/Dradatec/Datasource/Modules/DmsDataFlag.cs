/*
 * Defines a type that derives from BaseMapper<DmsDataFlag> and overrides its read and write
 * DbConfig, TableName, AllFields and two conversion hooks. As written, each of those overrides
 * returns null, so the mapper gets no table name, field list or entity from this class, and each
 * property getter returns a fixed default whatever was assigned.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Util.EntityMapping;

namespace Dradatec.Datasource.Modules
{
    public class DmsDataFlag : BaseMapper<DmsDataFlag>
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
        /// The getter always yields 0L and the setter discards its value, so an ID set on an
        /// instance cannot be read back.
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
        string _UpdateFlag;
        public string UpdateFlag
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
        /// Returns null without reading any column from the reader, so no DmsDataFlag is built from
        /// a row.
        /// </summary>
        protected override DmsDataFlag ConvertEntity(IDataReader reader)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any model, so no DbFieldInfo entries are produced.
        /// </summary>
        protected override List<Util.EntityMapping.DbFieldInfo> ConvertFields(DmsDataFlag model)
        {
            return null;
        }
    }
}
