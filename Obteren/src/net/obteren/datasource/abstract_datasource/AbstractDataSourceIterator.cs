using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using net.obteren.env;
using net.obteren.tags;

namespace net.obteren.datasource.abstract_datasource
{
	/// <summary>
	/// Iterator of a forEach loop over a result set. Each next() takes the loop's step of rows
	/// (the step attribute, 1 by default) into getNodes() and returns the first of them; index is
	/// the position of that row (0 first), count the number of steps taken. Subclasses make the
	/// nodes: for each slot they read a row from fullResultsIterator (null past the last row) and
	/// set the slot to null when getItNodes().hasNext() says the row read was past the end.
	/// </summary>
	[Serializable]
	public abstract class AbstractDataSourceIterator : java.lang.Object, DataSourceIterator
	{
		protected internal AbstractDataSource abstractDataSource;

		/// <summary>The rows of the result set; next() gives null past the last row.</summary>
		protected internal java.util.Iterator fullResultsIterator;

		[NonSerialized]
		private IDataSourceResultSet resultSet;

		private ForEachTag tag;

		private DataSourceNode[] nodes;

		private RowCursor cursor;

		private int step;

		private int index;

		private int count;

		/// <exception cref="DataSourceException">the step attribute is not a number</exception>
		protected AbstractDataSourceIterator(AbstractDataSource abstractDataSource, ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet resultSet)
		{
			this.abstractDataSource = abstractDataSource;
			this.tag = tag;
			this.resultSet = resultSet;
			step = 1;
			string stepText = tag == null ? "" : tag.getAttribute(BaseTag.PROP_STEP);
			if (stepText.Length > 0)
			{
				try
				{
					step = Math.Max(1, java.lang.Integer.parseInt(stepText));
				}
				catch (java.lang.NumberFormatException)
				{
					throw new DataSourceException("step must be a number: " + stepText, 1);
				}
			}
			nodes = new DataSourceNode[step];
			cursor = new RowCursor(resultSet == null || resultSet.isEmpty() ? null : resultSet.getRowIterator());
			fullResultsIterator = cursor;
			index = -step;
			count = 0;
		}

		public abstract object next();

		public virtual bool hasNext()
		{
			return cursor.hasNext();
		}

		/// <summary>Hands each remaining element to the action.</summary>
		public virtual void forEachRemaining(java.util.function.Consumer action)
		{
			while (hasNext())
				action.accept(next());
		}

		public virtual ForEachTag getTag()
		{
			return tag;
		}

		public virtual int getStep()
		{
			return step;
		}

		/// <summary>The nodes of the current step.</summary>
		public virtual DataSourceNode[] getNodes()
		{
			return nodes;
		}

		/// <summary>Whether the row last read from fullResultsIterator was a row of the set.</summary>
		public virtual java.util.Iterator getItNodes()
		{
			return new RowFound(cursor);
		}

		/// <exception cref="java.util.NoSuchElementException">the index is outside the step</exception>
		public virtual DataSourceNode getNode(int i)
		{
			if (i < 0 || i >= nodes.Length)
				throw new java.util.NoSuchElementException("node " + i + " of a step of " + nodes.Length);
			return nodes[i];
		}

		public virtual int getIndex()
		{
			return index;
		}

		public virtual void setIndex(int index)
		{
			this.index = index;
		}

		public virtual int getCount()
		{
			return count;
		}

		public virtual void setCount(int count)
		{
			this.count = count;
		}

		public virtual bool isFirst()
		{
			return count == 1;
		}

		public virtual bool isLast()
		{
			return !hasNext();
		}

		public virtual object getResultSet()
		{
			return resultSet;
		}

		public virtual void close()
		{
			if (resultSet != null)
				resultSet.close();
		}

		public virtual void remove()
		{
			throw new java.lang.UnsupportedOperationException("DataSourceIterator does not support remove");
		}

		/// <summary>A copy at the same position (the nodes of the step are copied).</summary>
		public virtual DataSourceIterator clone()
		{
			AbstractDataSourceIterator copy = (AbstractDataSourceIterator)MemberwiseClone();
			copy.nodes = (DataSourceNode[])nodes.Clone();
			return copy;
		}

		[HideFromJava]
		protected AbstractDataSourceIterator(SerializationInfo info, StreamingContext context)
		{
		}

		/// <summary>The rows of a result set; next() gives null once they are used up.</summary>
		[Serializable]
		private class RowCursor : java.lang.Object, java.util.Iterator
		{
			[NonSerialized]
			private readonly java.util.Iterator rows;

			internal bool lastWasRow;

			internal RowCursor(java.util.Iterator rows)
			{
				this.rows = rows;
			}

			public virtual bool hasNext()
			{
				return rows != null && rows.hasNext();
			}

			public virtual object next()
			{
				lastWasRow = hasNext();
				return lastWasRow ? rows.next() : null;
			}

			public virtual void remove()
			{
				throw new java.lang.UnsupportedOperationException("remove");
			}

			/// <summary>Hands each remaining element to the action.</summary>
			public virtual void forEachRemaining(java.util.function.Consumer action)
			{
				while (hasNext())
						action.accept(next());
			}
		}

		/// <summary>hasNext(): the row the cursor read last was a row of the set.</summary>
		private class RowFound : java.lang.Object, java.util.Iterator
		{
			private readonly RowCursor cursor;

			internal RowFound(RowCursor cursor)
			{
				this.cursor = cursor;
			}

			public virtual bool hasNext()
			{
				return cursor.lastWasRow;
			}

			public virtual object next()
			{
				throw new java.util.NoSuchElementException();
			}

			public virtual void remove()
			{
				throw new java.lang.UnsupportedOperationException("remove");
			}

			/// <summary>Hands each remaining element to the action.</summary>
			public virtual void forEachRemaining(java.util.function.Consumer action)
			{
				while (hasNext())
						action.accept(next());
			}
		}
	}
}
