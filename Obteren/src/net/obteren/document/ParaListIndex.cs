/*
 * Describes one use of a paragraph list, holding its own sublists plus an id, an index, a count, a
 * used flag and per-level start-number overrides. When a level's start number is resolved, an
 * explicit override wins. Otherwise the value comes from a sublist merged from this index and the
 * given ParaList, and it is 0 when neither has one. Instances sort by listIndex.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;

namespace net.obteren.document
{
	[Serializable]
	[Implements(new string[]
	{
		"java.io.Serializable",
		"java.lang.Comparable"
	})]
	public class ParaListIndex : ParaSubCollection, Serializable.__Interface, Comparable
	{
		public virtual int getIndex()
		{
			return this.listIndex;
		}

		public virtual void setIndex(int index)
		{
			this.listIndex = index;
		}

		public virtual int getId()
		{
			return this.id;
		}

		public ParaListIndex(ParaListIndex src) : base(src)
		{
			this.id = src.id;
			this.count = src.count;
			this.listIndex = src.listIndex;
			this.used = src.used;
			// Copies the override list into a new ArrayList, so later changes to this copy don't
			// alter the source.
			this.startOverride = new java.util.ArrayList(src.startOverride);
		}

		public virtual void setId(int listId)
		{
			this.id = listId;
		}

		public virtual int getStartAtForLevel(ParaList list, int ind)
		{
			int result;
			// Precedence is the override, then the merged sublist's start, then 0. Even when this
			// index's own sublist wins the merge, the list's sublist is used if only the list's
			// sublist has a startAt set.
			if (this.hasStartOverride(ind))
			{
				result = this.getStartOverride(ind);
			}
			else
			{
				if (ind < this.getMergedNumSublist(list) && this.getMergedSublist(ind, list) != null)
				{
					ParaSubList paraSubList = this.getMergedSublist(ind, list);
					if (!paraSubList.getStartAt().isSet() && ind < list.getNumSublist() && list.getSublist(ind) != null && list.getSublist(ind).getStartAt().isSet())
					{
						result = list.getSublist(ind).getStartAt().getValue();
					}
					else
					{
						result = paraSubList.getStartAt().getValue();
					}
				}
				else
				{
					result = 0;
				}
			}
			return result;
		}

		public virtual bool hasStartOverride(int level)
		{
			// Levels beyond the end of the list, and null padding entries, count as having no
			// override.
			bool result = this.startOverride.size() <= level;
			return !result && this.startOverride.get(level) != null;
		}

		public virtual int getStartOverride(int level)
		{
			// Callers must check hasStartOverride first, because a missing level fails on get and
			// a null entry fails on intValue.
			return ((Integer)this.startOverride.get(level)).intValue();
		}

		public virtual int getMergedNumSublist(ParaList list)
		{
			// For example, this index has 2 sublists and the list has 5, so levels 0 to 4 can be
			// looked up.
			return java.lang.Math.max(this.getNumSublist(), list.getNumSublist());
		}

		public virtual ParaSubList getMergedSublist(int ind, ParaList list)
		{
			ParaSubList result;
			// A non-null sublist of this index takes priority over the list's sublist at the same
			// level.
			if (ind < this.getNumSublist() && this.getSublist(ind) != null)
			{
				result = this.getSublist(ind);
			}
			else
			{
				result = list.getSublist(ind);
			}
			return result;
		}

		// Starts with id and listIndex of -1, a count of 1 and no overrides.
		public ParaListIndex()
		{
			this.id = -1;
			this.count = 1;
			this.listIndex = -1;
			this.used = false;
			this.startOverride = new java.util.ArrayList();
		}

		public virtual void setCount(int num)
		{
			this.count = num;
		}

		public virtual int getCount()
		{
			return this.count;
		}

		public virtual void setUsed(bool inUse)
		{
			this.used = inUse;
		}

		public virtual bool isUsed()
		{
			return this.used;
		}

		public virtual void setStartOverride(int level, int number)
		{
			// Pads skipped levels with null so the value lands at its level. From empty,
			// setStartOverride(2, 5) gives [null, null, 5].
			while (this.startOverride.size() < level)
			{
				this.startOverride.add(null);
			}
			if (this.startOverride.size() == level)
			{
				this.startOverride.add(Integer.valueOf(number));
			}
			else
			{
				this.startOverride.set(level, Integer.valueOf(number));
			}
		}

		public override string toString()
		{
			return new StringBuilder().append("listIndex{").append(this.id).append(",").append(this.listIndex).append("}").toString();
		}

		public virtual int compareTo(object obj2)
		{
			// Assumes obj2 is a ParaListIndex, so any other type fails on the cast.
			return this.listIndex - ((ParaListIndex)obj2).listIndex;
		}

		private int count;

		private int listIndex;

		private bool used;

		private int id;

		private List startOverride;

		int System.IComparable.CompareTo(object A_0)
		{
			return this.compareTo(A_0);
		}

		[HideFromJava]
		protected ParaListIndex(SerializationInfo A_1, StreamingContext A_2) : base(A_1, A_2)
		{
		}
	}
}
