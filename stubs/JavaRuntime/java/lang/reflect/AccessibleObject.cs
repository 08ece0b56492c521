// Replacement for the Java runtime (IKVM + JDK): java.lang.reflect.AccessibleObject; .NET reflection reaches every member, so access is always granted.

namespace java.lang.reflect
{
	public class AccessibleObject : Object
	{
		private bool accessible;

		protected AccessibleObject()
		{
		}

		public virtual void setAccessible(bool flag)
		{
			accessible = flag;
		}

		public virtual bool isAccessible()
		{
			return accessible;
		}
	}
}
