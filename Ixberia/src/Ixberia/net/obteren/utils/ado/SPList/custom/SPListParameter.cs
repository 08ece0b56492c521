using System;
using System.Data;
using System.Data.Common;

namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
	/// <summary>
	///   In place of the Microsoft.Jet.OLEDB.4.0 .NET object named
	///   OleDbParameter.  
	/// </summary>
	public class SPListParameter:DbParameter,IDataParameter
	{

		private bool isNullable;
		private string parameterName;
		private int    size;
		private string sourceColumn;
		private bool   sourceColumnNullMapping;
		/// <summary>
		/// These defaults are the values that DbParameter callers expect: Current row version,
		/// Object type and Input direction.
		/// </summary>
		private System.Data.DataRowVersion    sourceVersion	= System.Data.DataRowVersion.Current;
		private System.Data.DbType			  dbType		= System.Data.DbType.Object;
		private System.Data.ParameterDirection direction		= System.Data.ParameterDirection.Input;
		private object value;

		/// <summary>
		///   Initialize a new parameter, setting nulls, default values, 
		///   and so on.
		/// </summary>
		public SPListParameter() {
		}

		#region Public Properties


		/// <summary>
		/// Gets or sets the System.Data.DbType of the parameter.
		/// </summary>
		/// <value>One of the System.Data.DbType values. The default is Object.</value>
		public override System.Data.DbType DbType
		{
			get { return this.dbType; }
			set { this.dbType = value;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the parameter is input-only, output-only, bidirectional, or a stored procedure return value parameter.
		/// </summary>
		/// <value>One of the System.Data.ParameterDirection values. The default is Input.</value>
		public override System.Data.ParameterDirection Direction
		{
			get { return this.direction; }
			set { this.direction = value;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the parameter accepts null values.
		/// </summary>
		/// <value>true if null values are accepted; otherwise, false. The default is false.</value>
		public override bool IsNullable
		{
			get { return this.isNullable; }
			set { this.isNullable = value;}
		}

		/// <summary>
		/// Gets or sets the name of the SPLISTParameter.
		/// </summary>
		/// <value>The name of the SPLISTParameter. The default is null.</value>
		public override string ParameterName
		{
			get { return this.parameterName; }
			set { this.parameterName = value;}
		}

		/// <summary>
		/// Gets or sets the maximum size, in bytes, of the data within the column.
		/// </summary>
		/// <value>The maximum size, in bytes, of the data within the column. The default value is 0.</value>
		public override int Size
		{
			get { return this.size; }
			set { this.size = value;}
		}

		/// <summary>
		/// Gets or sets the name of the source column mapped to the DataSet and used for loading or returning the Value.
		/// </summary>
		/// <value>The name of the source column mapped to the DataSet. The default is null.</value>
		public override string SourceColumn
		{
			get { return this.sourceColumn; }
			set { this.sourceColumn = value;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the source column is nullable.
		/// </summary>
		/// <value>true if the source column is nullable; false if it is not.</value>
		public override bool SourceColumnNullMapping
		{
			get { return this. sourceColumnNullMapping; }
			set { this. sourceColumnNullMapping = value;}
		}

		/// <summary>
		/// Gets or sets the System.Data.DataRowVersion to use when loading Value.
		/// </summary>
		/// <value>One of the System.Data.DataRowVersion values. The default is Current.</value>
		public override System.Data.DataRowVersion SourceVersion
		{
			get { return this. sourceVersion; }
			set { this.sourceVersion = value;}
		}

		/// <summary>
		/// Gets or sets the value of the parameter.
		/// </summary>
		/// <value>An System.Object that is the value of the parameter. The default value is null.</value>
		public override object Value 
		{	
			get {	
				return this.value;	
			}	

			set {	
				// Setting Value also overwrites DbType. Set DbType after Value if you need a type
				// other than the inferred one.
				this.value = value;
				// A null or DBNull value carries no type, so DbType is left as it is.
				if (value != null && !(value is DBNull))
					this.dbType = SPListParameter.InferType (value);
			}
		}

		#endregion

		/// <summary>
		///   Used to infer the database type based on the .NET Framework type.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static DbType InferType(object value)
		{
			// Char becomes String. For example, 'A' is typed as DbType.String with a length of 1.
			switch (System.Type.GetTypeCode(value.GetType())) {
				case TypeCode.Empty:
					throw new System.SystemException("Invalid data type, Empty.");
				// Any non-primitive reference type, such as a Guid or a byte array, maps to
				// DbType.Object.
				case TypeCode.Object:
					return DbType.Object;
				case TypeCode.Char:
				case TypeCode.String:
					return DbType.String;
				case TypeCode.SByte:
					return DbType.SByte;
				case TypeCode.UInt16:
					return DbType.UInt16;
				case TypeCode.UInt32:
					return DbType.UInt32;
				case TypeCode.UInt64:
					return DbType.UInt64;
				case TypeCode.Boolean:
					return DbType.Boolean;
				case TypeCode.Byte:
					return DbType.Byte;
				case TypeCode.Int16:
					return DbType.Int16;
				case TypeCode.Int32:
					return DbType.Int32;
				case TypeCode.Int64:
					return DbType.Int64;
				case TypeCode.Single:
					return DbType.Single;
				case TypeCode.Double:
					return DbType.Double;
				case TypeCode.Decimal:
					return DbType.Decimal;
				case TypeCode.DateTime:
					return DbType.DateTime;
				default:
					throw new System.SystemException("Value is of unknown data type");
			}
		}

		/// <summary>
		/// Reset this instance.
		/// </summary>
		public override void ResetDbType() {
			// This restores only the type. Value, and any type already inferred from it, stay as
			// they are until Value is set again.
			this.dbType = System.Data.DbType.Object;
		}
	}
}
