/*
 * Mutable holder for default latent-style settings, with an ordered list of per-style LsdException
 * overrides. Two flags are nullable Booleans and the other defaults are strings. The copy
 * constructor builds its own list and copies each exception, so edits to a copy's list leave the
 * source alone. getLsdExceptions, by contrast, hands out the live internal list.
 */
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document
{
	public class LatentStyles : java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			173,
			104,
			108,
			108,
			108,
			108,
			140,
			107,
			127,
			1,
			114,
			98
		})]
		public LatentStyles(LatentStyles src)
		{
			// Scalar fields are copied by reference, which is harmless because strings and
			// java.lang.Boolean are immutable.
			defSemiHidden = src.defSemiHidden;
			defUnhideWhenUsed = src.defUnhideWhenUsed;
			defQFormat = src.defQFormat;
			deflockedState = src.deflockedState;
			defUIPriority = src.defUIPriority;
			// A fresh list plus per-element LsdException copies keeps the copy's exceptions
			// independent of src. Iteration preserves their order.
			lsdExceptions = new LinkedList();
			Iterator iterator = src.lsdExceptions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				LsdException lsdException = (LsdException)iterator.next();
				lsdExceptions.add(new LsdException(lsdException));
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			169,
			104,
			107
		})]
		public LatentStyles()
		{
			// The list starts empty so add and iteration need no null check. The scalar defaults
			// stay null until set.
			lsdExceptions = new LinkedList();
		}

		public virtual string getDeflockedState()
		{
			return deflockedState;
		}

		public virtual void setDeflockedState(string deflockedState)
		{
			this.deflockedState = deflockedState;
		}

		public virtual string getDefUIPriority()
		{
			return defUIPriority;
		}

		public virtual void setDefUIPriority(string defUIPriority)
		{
			this.defUIPriority = defUIPriority;
		}

		public virtual Boolean getDefSemiHidden()
		{
			return defSemiHidden;
		}

		public virtual void setDefSemiHidden(Boolean defSemiHidden)
		{
			this.defSemiHidden = defSemiHidden;
		}

		public virtual Boolean getDefUnhideWhenUsed()
		{
			return defUnhideWhenUsed;
		}

		public virtual void setDefUnhideWhenUsed(Boolean defUnhideWhenUsed)
		{
			this.defUnhideWhenUsed = defUnhideWhenUsed;
		}

		public virtual string getDefQFormat()
		{
			return defQFormat;
		}

		public virtual void setDefQFormat(string defQFormat)
		{
			this.defQFormat = defQFormat;
		}

		[Signature("()Ljava/util/List<Lnet/obteren/document/LsdException;>;")]
		public virtual List getLsdExceptions()
		{
			// Returns the internal list itself, so callers that add or remove entries change this
			// object.
			return lsdExceptions;
		}

        [LineNumberTable(new byte[]
        {
            39,
            109
        })]
        public virtual void addLsdExceptions(LsdException lsdException)
        {
            // Appends at the end with no duplicate check. The same exception added twice appears
            // twice.
            lsdExceptions.add(lsdException);
        }

		/// <summary>
		/// Nullable Boolean, so null stays distinct from false.
		/// </summary>
		private Boolean defSemiHidden;

		private Boolean defUnhideWhenUsed;

		private string defQFormat;

		private string deflockedState;

		private string defUIPriority;

		[Signature("Ljava/util/List<Lnet/obteren/document/LsdException;>;")]
		private List lsdExceptions;
	}
}
