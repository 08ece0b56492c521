using java.lang;

namespace net.obteren.document.atweb
{
	/// <summary>
	/// The break type is a boxed Integer, and two flags record which paragraph the break sits in.
	/// </summary>
	public class ElementBreakFields : ElementFields
	{
		public Integer breakType;
		public Boolean inPrevPara;
		public Boolean inNextPara;
	}
}
