using System;
using IKVM.Attributes;

namespace net.obteren.xmlreport.xsnv
{
	/// <summary>
	/// The state a data processor keeps while it walks a template: a stack of runs (the body, a
	/// header, an imported document each get their own run, StackRun) and in each run the stack of
	/// the tags that are open (TagState).
	/// </summary>
	public class DocumentStack : java.lang.Object
	{
		[Signature("Ljava/util/ArrayList<Lnet/obteren/xmlreport/xsnv/StackRun;>;")]
		private readonly java.util.ArrayList runs;

		public DocumentStack()
		{
			runs = new java.util.ArrayList();
		}

		/// <summary>
		/// Starts a new run.
		/// </summary>
		/// <param name="inheritTags">true when the new run goes on inside the tags open in the current
		/// run (an imported document): it starts with those tags open; false to start with none.</param>
		public virtual void pushStackRun(bool inheritTags)
		{
			StackRun run = new StackRun();
			if (inheritTags && !runs.isEmpty())
			{
				java.util.ArrayList open = getTopRunStack().getTagStack();
				for (int i = 0; i < open.size(); i++)
					run.pushTagState((TagState)open.get(i));
			}
			runs.add(run);
		}

		public virtual void popStackRun()
		{
			runs.remove(runs.size() - 1);
		}

		public virtual StackRun getTopRunStack()
		{
			return (StackRun)runs.get(runs.size() - 1);
		}

		/// <summary>Opens a tag in the current run.</summary>
		/// <param name="noData">the tag has no data (its content is kept when its select is null)</param>
		public virtual void pushTagStack(net.obteren.tags.BaseTag tag, bool noData)
		{
			getTopRunStack().pushTagState(new TagState(tag, noData));
		}

		/// <param name="resetLists">list numbering restarts in each pass of the tag</param>
		public virtual void pushTagStack(net.obteren.tags.BaseTag tag, bool noData, bool resetLists)
		{
			TagState state = new TagState(tag, noData);
			state.setResetLists(resetLists);
			getTopRunStack().pushTagState(state);
		}

		/// <summary>Closes the innermost open tag of the current run.</summary>
		public virtual void popTagStack()
		{
			getTopRunStack().popTagState();
		}

		/// <summary>The innermost open tag of the current run, null if none is open.</summary>
		public virtual TagState getTopTagState()
		{
			if (runs.isEmpty() || !getTopRunStack().hasTagState())
				return null;
			return getTopRunStack().getTopTagState();
		}

		/// <summary>The innermost open tag of an xml type (BaseTag.getXmlType) in the current run, null if none.</summary>
		public virtual TagState getTagStateOfType(int xmlType)
		{
			return getTagStateOfType(xmlType, -1);
		}

		/// <summary>
		/// The innermost open tag of an xml type at a nesting level (BaseTag.getLevel; -1 for any)
		/// in the current run, null if none.
		/// </summary>
		public virtual TagState getTagStateOfType(int xmlType, int level)
		{
			if (runs.isEmpty())
				return null;
			java.util.ArrayList open = getTopRunStack().getTagStack();
			for (int i = open.size() - 1; i >= 0; i--)
			{
				TagState state = (TagState)open.get(i);
				if (state.getTag().getXmlType() == xmlType && (level == -1 || state.getTag().getLevel() == level))
					return state;
			}
			return null;
		}
	}
}
