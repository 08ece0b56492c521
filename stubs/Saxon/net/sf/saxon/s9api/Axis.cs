// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.Axis, the XPath axes the program walks.

namespace net.sf.saxon.s9api
{
	[global::System.Serializable]
	public sealed class Axis : java.lang.Enum
	{
		public static readonly Axis ATTRIBUTE = new Axis("ATTRIBUTE", 0);

		public static readonly Axis CHILD = new Axis("CHILD", 1);

		public static readonly Axis PARENT = new Axis("PARENT", 2);

		public static readonly Axis SELF = new Axis("SELF", 3);

		private Axis(string name, int ordinal)
			: base(name, ordinal)
		{
		}
	}
}
