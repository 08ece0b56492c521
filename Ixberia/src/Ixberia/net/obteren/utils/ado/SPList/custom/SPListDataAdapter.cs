/*
 * Fills a DataSet by running the select command and adding the table it builds. Every other
 * IDataAdapter member throws NotSupportedException, so only Fill can be used.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
	/// <summary>
	///   Data adapter that fills a DataSet from a SharePoint list command.
	/// </summary>
	public class SPListDataAdapter : IDataAdapter
	{
		private SPListCommand selectCommand;

		public SPListCommand SelectCommand
		{
			get { return this.selectCommand; }
			set { this.selectCommand = value; }
		}

		public int Fill(DataSet dataSet)
		{
			// SelectCommand must be set before Fill, or this line throws on a null reference.
			DataTable dataTable=this.SelectCommand.executeAndCreateDataTable();
			// The table is added as a new table, not merged, so repeated calls never combine rows
			// into an existing table.
			dataSet.Tables.Add(dataTable);
			// Returns the row count of this one table, for example 0 when the list returns no
			// items.
			return dataTable.Rows.Count;
		}

		public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			throw new NotSupportedException();
		}

		public IDataParameter[] GetFillParameters()
		{
			throw new NotSupportedException();
		}

		public MissingMappingAction MissingMappingAction
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public MissingSchemaAction MissingSchemaAction
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public ITableMappingCollection TableMappings
		{
			get { throw new NotSupportedException(); }
		}
		public int Update(DataSet dataSet)
		{
			throw new NotSupportedException();
		}

	}
}
