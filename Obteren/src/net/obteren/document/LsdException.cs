/*
 * Holds one settings record: a name, two Boolean flags and three text values, each exposed by a
 * plain getter and setter with no validation.
 */
namespace net.obteren.document
{
	public class LsdException : global::java.lang.Object
	{
		private string name;

		/// <summary>
		/// Boxed Boolean rather than bool, so the field may hold null and its getter returns null
		/// until the setter is called.
		/// </summary>
		private global::java.lang.Boolean locked;

		private global::java.lang.Boolean semiHidden;

		private string uiPriority;

		private string unhideWhenUsed;

		private string qFormat;

		public LsdException(global::net.obteren.document.LsdException src)
		{
			// Copies field references only; the strings and Boolean objects are immutable, so
			// later setter calls on the copy or on src do not affect the other.
			name = src.name;
			locked = src.locked;
			semiHidden = src.semiHidden;
			uiPriority = src.uiPriority;
			unhideWhenUsed = src.unhideWhenUsed;
			qFormat = src.qFormat;
		}

		public LsdException()
		{
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		public virtual global::java.lang.Boolean getLocked()
		{
			return locked;
		}

		public virtual void setLocked(global::java.lang.Boolean locked)
		{
			this.locked = locked;
		}

		public virtual global::java.lang.Boolean getSemiHidden()
		{
			return semiHidden;
		}

		public virtual void setSemiHidden(global::java.lang.Boolean semiHidden)
		{
			this.semiHidden = semiHidden;
		}

		public virtual string getUiPriority()
		{
			return uiPriority;
		}

		public virtual void setUiPriority(string uiPriority)
		{
			this.uiPriority = uiPriority;
		}

		public virtual string getUnhideWhenUsed()
		{
			return unhideWhenUsed;
		}

		public virtual void setUnhideWhenUsed(string unhideWhenUsed)
		{
			this.unhideWhenUsed = unhideWhenUsed;
		}

		public virtual string getqFormat()
		{
			return qFormat;
		}

		public virtual void setqFormat(string qFormat)
		{
			this.qFormat = qFormat;
		}
	}
}
