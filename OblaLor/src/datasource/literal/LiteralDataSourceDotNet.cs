/*
 * Turns any .NET object into a literal data source. The constructor flattens the input into a Java
 * list and builds the root node from it. The nested node class answers metadata requests by
 * passing itself to AbstractDataSourceMetaDataHelper. For forEach tags it builds a .NET iterator
 * over the rows. One static query helper is shared by every instance and returned from
 * getQueryHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ixberia.net.obteren.utils;
using net.obteren.datasource;
using ObterenInterfaces.net.obteren.datasource;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace OblaLor.net.obteren.datasource.literal
{
	public class LiteralDataSourceDotNet : global::net.obteren.datasource.literal.LiteralDataSource, IDataSourceProviderMetaData
	{
		/// <summary>
		/// Static, so every literal data source returns this same helper object from
		/// getQueryHelper.
		/// </summary>
		static LiteralQueryHelperDotNet helper = new LiteralQueryHelperDotNet();

		public LiteralDataSourceDotNet(Object data, global::net.obteren.datasource.abstract_datasource.AbstractDataSourceNode parentDataSourceNode = null)
		{
			java.util.ArrayList data2 = new java.util.ArrayList();

			// Any ICollection, arrays included, is copied element by element in enumeration order,
			// and each element becomes one row. For example, a three-item list gives three rows.
			var coll = data as ICollection;
			// force collections into a List (java.util.ArrayList) so it looks reasonable in the EC 
			if (coll != null)
			{
				Trap.trap();

				foreach (var ob in coll)
					data2.add(ob);
			}
			else if (data.GetType().IsArray)
			{
				Trap.trap();

				foreach (var ob in (Array)data)
					data2.add(ob);
			}
			else
				data2.add(data);
			// The root node is built only after the list is complete. parentDataSourceNode stays
			// null for a top-level source.
			rootNode = new LiteralDataSourceNodeDotNet(this, data2, parentDataSourceNode);
		}

		public IDataSourceMetaData RootNode
		{
			get { return (IDataSourceMetaData)getRootNode(); }
		}

		public Dictionary<string, string> Properties
		{
			get
			{
				Trap.trap();

				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// A node over the literal rows. It implements the engine's node interface and the .NET
		/// metadata interface by delegating to shared helpers.
		/// </summary>
		public class LiteralDataSourceNodeDotNet : global::net.obteren.datasource.literal.LiteralDataSourceNode, global::net.obteren.datasource.DataSourceNode, OblaLor.net.obteren.datasource.abstract_datasource.IAbstractDataSourceMetaData
		{
			/// <summary>
			/// Set by the two constructors that receive the data source directly. The constructor
			/// that copies an existing node leaves it null, and it is the value passed as the
			/// iterator's parent.
			/// </summary>
			global::net.obteren.datasource.literal.LiteralDataSource parent;

			/// <summary>
			/// Rebuilds a node from an existing engine node using its provider and current cursor.
			/// Either cast throws InvalidCastException if the node holds other types.
			/// </summary>
			public LiteralDataSourceNodeDotNet(global::net.obteren.datasource.literal.LiteralDataSourceNode jNode)
				: base((global::net.obteren.datasource.literal.LiteralDataSource)jNode.getDataSourceProvider(), (global::net.obteren.datasource.abstract_datasource.IDataSourceResultRow)jNode.getCursor())
			{
			}

			public LiteralDataSourceNodeDotNet(global::net.obteren.datasource.literal.LiteralDataSource literalDataSource,
				java.util.ArrayList data, global::net.obteren.datasource.abstract_datasource.AbstractDataSourceNode parentDataSourceNode) : base(literalDataSource, data, parentDataSourceNode)
			{
				parent = literalDataSource;
			}

			public LiteralDataSourceNodeDotNet(global::net.obteren.datasource.literal.LiteralDataSource literalDataSource,
				global::net.obteren.datasource.abstract_datasource.IDataSourceResultRow s)
				: base(literalDataSource, s)
			{
				Trap.trap();

				parent = literalDataSource;
			}

			protected override DataSourceIterator makeDataSourceIterator(global::net.obteren.tags.ForEachTag tag, DataSourceNode[] stack, global::net.obteren.datasource.abstract_datasource.IDataSourceResultSet data)
			{
				Trap.trap();

				// The rows are the literal's own (the engine's LiteralResultSet); the provider must be a
				// LiteralDataSourceDotNet, or the cast throws.
				return new LiteralDataSourceIteratorDotNet(parent, tag, stack, data, (LiteralDataSourceDotNet)abstractDataSource);
			}

			#region IAbstractDataSourceMetaData
			/// <summary>
			/// Passes this node so the helper works against the literal's own rows and the given
			/// tag stack.
			/// </summary>
			public System.Collections.Generic.IList<MetaDataElement> GetMetaData(global::net.obteren.tags.BaseTag tag, int index, System.Collections.Generic.IList<global::net.obteren.datasource.DataSourceNode> stack)
			{
				return AbstractDataSourceMetaDataHelper.GetMetaData(this, tag, index, stack);
			}

			public object GetForEach(global::net.obteren.tags.ForEachTag tag, System.Collections.Generic.IList<global::net.obteren.datasource.DataSourceNode> stack)
			{
				Trap.trap();

				return AbstractDataSourceMetaDataHelper.GetForEach(this, tag, stack);
			}

			public object GetQuery(global::net.obteren.tags.BaseTag tag, System.Collections.Generic.IList<global::net.obteren.datasource.DataSourceNode> stack)
			{
				Trap.trap();

				return AbstractDataSourceMetaDataHelper.GetQuery(this, tag, stack);
			}

			public string GetSet(global::net.obteren.tags.SetTag tag, System.Collections.Generic.IList<global::net.obteren.datasource.DataSourceNode> stack, java.util.Locale locale)
			{
				Trap.trap();

				return AbstractDataSourceMetaDataHelper.GetSet(this, tag, stack, locale);
			}

			public string AdjustSelect(string select, System.Collections.Generic.IList<global::net.obteren.datasource.DataSourceNode> stack)
			{
				Trap.trap();

				return AbstractDataSourceMetaDataHelper.AdjustSelect(this, select, stack);
			}


			public string TopNSelect(string query, int num)
			{
				// literal data source does not support TopN
				return query;
			}

			public IList<MetaDataElement> GetMetaDataHelper(string select, string varName, IEnumerable<DataSourceNode> stack, string tagType, int tagXmlType)
			{
				Trap.trap();

				throw new NotImplementedException();
			}
			#endregion

			#region ITextTagNode
			public void SetDseProps(global::net.obteren.env.DataSourceException dse, global::net.obteren.tags.BaseTag tag, global::net.obteren.datasource.DataSourceNode[] stack)
			{
				Trap.trap();

				// Forwards to the owning data source, which fills in the exception's properties
				// from the tag and stack.
				abstractDataSource.SetDseProps(dse, tag, stack);
			}
			#endregion

			/// <summary>
			/// The iterator subclass the engine receives for forEach loops over literal rows. The
			/// parent, tag, stack and result set go to the base iterator.
			/// </summary>
			protected class LiteralDataSourceIteratorDotNet : global::net.obteren.datasource.literal.LiteralDataSourceIterator
			{
				public LiteralDataSourceIteratorDotNet(global::net.obteren.datasource.literal.LiteralDataSource parent,
					global::net.obteren.tags.ForEachTag t, DataSourceNode[] stack, global::net.obteren.datasource.abstract_datasource.IDataSourceResultSet resultSet, LiteralDataSourceDotNet dsp) : base(parent, t, stack, resultSet)
				{
					Trap.trap();

				}
			}
		}

		/// <summary>
		/// Returns the shared static helper rather than a new one per call.
		/// </summary>
		public override global::net.obteren.datasource.abstract_datasource.IDataSourceQueryHelper getQueryHelper()
		{
			return helper;
		}
	}
}
