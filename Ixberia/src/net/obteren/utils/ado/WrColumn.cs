using System;
using System.Data;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A column of a table or view.
    /// </summary>
    public class WrColumn
    {
        public WrColumn(string name, DbType dbType)
            : this(name, "", dbType, null)
        {
        }

        public WrColumn(string name, string description, DbType dbType)
            : this(name, description, dbType, null)
        {
        }

        /// <param name="name">The column name.</param>
        /// <param name="description">The description (comment) of the column.</param>
        /// <param name="dbType">The type of the column.</param>
        /// <param name="primaryKey">If the column is a foreign key, the "table.column" it refers to; else null.</param>
        public WrColumn(string name, string description, DbType dbType, string primaryKey)
        {
            Name = name;
            Description = description;
            DbType = dbType;
            PrimaryKey = primaryKey;
        }

        public string Name { get; }

        public string Description { get; }

        public DbType DbType { get; }

        /// <summary>
        /// If the column is a foreign key, the "table.column" it refers to; else null.
        /// </summary>
        public string PrimaryKey { get; }

        /// <summary>
        /// Returns the DbType for a .NET type (DbType.Object if there is none).
        /// </summary>
        public static DbType SystemTypeToDbType(Type type)
        {
            if (type == null)
                return DbType.Object;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                type = type.GetGenericArguments()[0];
            if (type == typeof(byte[]))
                return DbType.Binary;
            if (type == typeof(Guid))
                return DbType.Guid;
            if (type == typeof(DateTimeOffset))
                return DbType.DateTimeOffset;
            if (type == typeof(TimeSpan))
                return DbType.Time;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.SByte: return DbType.SByte;
                case TypeCode.Char: return DbType.StringFixedLength;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.UInt16: return DbType.UInt16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.UInt32: return DbType.UInt32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.UInt64: return DbType.UInt64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.String: return DbType.String;
                default: return DbType.Object;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
