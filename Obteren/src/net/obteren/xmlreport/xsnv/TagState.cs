/*
 * Records the state of one tag on the StackRun stack: the tag itself, flags for keeping null
 * output, starting a loop and resetting lists, and a map from source list indexes to duplicated
 * indexes in a destination header. The map exists only after setResetLists(true), and setStartLoop
 * clears it, so each loop pass gets fresh duplicates.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport.xsnv
{
	public class TagState : java.lang.Object
	{
        internal net.obteren.tags.BaseTag elem;
        internal bool keepNull = false;
        internal bool startLoop = false;
        internal bool resetLists = false;
        [Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
        internal java.util.Map listMap;

		public virtual bool isKeepNull()
																									{
			return keepNull;
		}

		public virtual net.obteren.tags.BaseTag getTag()
																									{
			return elem;
		}

		public virtual bool isStartLoop()
																									{
			return startLoop;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStartLoop(bool startLoop)
																									{
            this.startLoop = startLoop;
            // Clearing the mappings makes getNewListIndex duplicate each list again on the next
            // pass.
            if (listMap != null)
                listMap.clear();
		}

		public virtual bool isResetLists()
																									{
			return resetLists;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNewListIndex(net.obteren.document.DocHeader destHdr, int listIndex)
																									{
            // Precondition: setResetLists(true) has been called, otherwise listMap is null and
            // this line throws.
            java.lang.Integer val = (java.lang.Integer)listMap.get(java.lang.Integer.valueOf(listIndex));
            if (val != null)
                return val.intValue();

            // Example: the first call with index 3 asks destHdr to duplicate list 3; if that
            // returns 7, then 3→7 is stored and later calls with 3 return 7 until the map is
            // cleared.
            int newListIndex = destHdr.dupListIndex(listIndex);
            listMap.put(java.lang.Integer.valueOf(listIndex), java.lang.Integer.valueOf(newListIndex));
			return newListIndex;
		}

		public virtual void setKeepNull(bool keepNull)
		{
			this.keepNull = keepNull;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TagState(net.obteren.tags.BaseTag elem, bool noData) : base()
																									{
			this.elem = elem;
			this.keepNull = noData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setResetLists(bool resetLists)
																									{
			this.resetLists = resetLists;
            // The map is created lazily and only once, and passing false does not remove an
            // existing map.
            if (resetLists && listMap == null)
                listMap = new java.util.HashMap();
		}
	}
}
