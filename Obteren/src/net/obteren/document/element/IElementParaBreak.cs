/*
 * Flags whether a paragraph break sits in the previous or next paragraph.
 */
namespace net.obteren.document.element
{
	public interface IElementParaBreak
	{
		void setInPrevPara(bool b);
		void setInNextPara(bool b);
		bool isInPrevPara();
		bool isInNextPara();
	}

}
