using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.util.xml;

namespace net.obteren.document.element.excel
{
	/// <summary>
	/// The column definitions of a worksheet (its cols element): each Column covers the columns
	/// min to max (counted from 1) with one width, style and flags. Indexes taken and given here
	/// count from 0.
	/// </summary>
	[System.Serializable]
	public class TableGrid : Object, java.io.Serializable.__Interface, ISerializable
	{
		private List columns;

		public TableGrid()
		{
			columns = new ArrayList();
		}

		public TableGrid(TableGrid src)
		{
			columns = new ArrayList(src.columns);
		}

		/// <summary>Adds a column definition, as read from the template.</summary>
		public virtual void addColumn(Column column)
		{
			columns.add(column);
		}

		/// <summary>The definition that covers the column index (from 0), or null.</summary>
		public virtual Column getColumn(int index)
		{
			Iterator it = columns.iterator();
			while (it.hasNext())
			{
				Column column = (Column)it.next();
				if (column.getMin() <= index + 1 && index + 1 <= column.getMax())
				{
					return column;
				}
			}
			return null;
		}

		/// <summary>The highest column index (from 0) a definition covers, or -1.</summary>
		public virtual int getMaxColumn()
		{
			int max = 0;
			Iterator it = columns.iterator();
			while (it.hasNext())
			{
				max = Math.max(max, ((Column)it.next()).getMax());
			}
			return max - 1;
		}

		/// <summary>
		/// Sets the width (in twips) of the column index (from 0), keeping the style and flags of
		/// the definition that covered it (with a custom width).
		/// </summary>
		public virtual void setColumnWithSplit(int index, int widthTwips)
		{
			Column old = getColumn(index);
			Column.Builder builder = new Column.Builder().setMin(index + 1).setMax(index + 1).setWidthTwips(widthTwips, Column.DEFAULT_MAX_DIGIT_WIDTH_TWIPS);
			if (old != null && old.hasStyle())
			{
				builder.setStyle(String.valueOf(old.getStyle()));
			}
			builder.setFlags((old == null ? 0 : old.getFlags()) | 2);
			setColumn(index, builder.build());
		}

		/// <summary>
		/// Puts column as the definition of the column index (from 0); a definition over several
		/// columns that covered it is split so that the others keep theirs.
		/// </summary>
		public virtual void setColumn(int index, Column column)
		{
			Column old = getColumn(index);
			if (old == null)
			{
				columns.add(column);
				return;
			}
			int pos = columns.indexOf(old);
			columns.remove(pos);
			if (old.getMax() > index + 1)
			{
				columns.add(pos, copy(old, index + 2, old.getMax()));
			}
			columns.add(pos, column);
			if (old.getMin() < index + 1)
			{
				columns.add(pos, copy(old, old.getMin(), index));
			}
		}

		// The definition old over the columns min to max (from 1).
		private static Column copy(Column old, int min, int max)
		{
			Column.Builder builder = new Column.Builder().setMin(min).setMax(max).setWidth(old.getWidth()).setFlags(old.getFlags());
			if (old.hasStyle())
			{
				builder.setStyle(String.valueOf(old.getStyle()));
			}
			return builder.build();
		}

		/// <summary>The number of the rightmost column a definition covers (counted from 1), 0 with none.</summary>
		public virtual int getRightmostColumn()
		{
			return getMaxColumn() + 1;
		}

		/// <summary>
		/// Deletes the column index (from 0): the definition that covers it shrinks by one column
		/// (or goes), and the definitions right of it move one column left.
		/// </summary>
		public virtual void deleteColumn(int index)
		{
			int col = index + 1;
			List result = new ArrayList();
			Iterator it = columns.iterator();
			while (it.hasNext())
			{
				Column column = (Column)it.next();
				int min = column.getMin();
				int max = column.getMax();
				if (max < col)
				{
					result.add(column);
				}
				else if (min > col)
				{
					result.add(copy(column, min - 1, max - 1));
				}
				else if (min < max)
				{
					result.add(copy(column, min, max - 1));
				}
			}
			columns = result;
		}

		/// <summary>Writes the cols element, when there are column definitions.</summary>
		public virtual void writeTo(ITinyWriteElement worksheet)
		{
			if (columns.isEmpty())
			{
				return;
			}
			ITinyWriteElement cols = worksheet.addElement("cols");
			Iterator it = columns.iterator();
			while (it.hasNext())
			{
				((Column)it.next()).writeTo(cols);
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected TableGrid(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
