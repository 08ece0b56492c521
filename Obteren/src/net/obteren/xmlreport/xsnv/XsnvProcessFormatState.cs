/*
 * Supplies the macro state, node stack and report properties to the inherited ProcessFormatState
 * logic from an XmlSubNodeVisitor handed in through setXsnv. Those overrides dereference the
 * visitor, so setXsnv must run before any of them is used. evaluateMacro hands the macro state
 * back to the visitor once the base evaluation is done.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.report.data;
using net.obteren.tags;

namespace net.obteren.xmlreport.xsnv
{
	public class XsnvProcessFormatState : ProcessFormatState
	{
		private XmlSubNodeVisitor xmlSubNodeVisitor;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(22)]
		public XsnvProcessFormatState()
		{
		}
		
		public virtual void setXsnv(XmlSubNodeVisitor xsnv)
		{
			xmlSubNodeVisitor = xsnv;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			5,115
		})]
		public virtual void fontAdded(string font)
		{
			// destHdr is inherited from ProcessFormatState; each reported font name is wrapped in
			// new FontAttributes and added to it.
			destHdr.addFont(new FontAttributes(font));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(34)]
		protected internal override ObterenMacroState getMacroState()
		{
			return xmlSubNodeVisitor.getMacroState();
		}
		
		/// <summary>
		/// Passes the character and cell to the base constructor; the visitor stays unset until
		/// setXsnv is called.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,167,106
		})]
		public XsnvProcessFormatState(ElementChar charOn, ElementCell cellOn)
			: base(charOn, cellOn)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(39)]
		protected internal override NodeStack getNodeStack()
		{
			// Reads the visitor's nodeStack field directly, so this returns whatever stack the
			// visitor holds at the moment of the call.
			return xmlSubNodeVisitor.nodeStack;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(44)]
		protected internal override ReportProperties getProperties()
		{
			return xmlSubNodeVisitor.getProperties();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.DataSourceException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,191,105,113
		})]
		public override string evaluateMacro(string macro, net.obteren.tags.BaseTag tag)
		{
			string value = base.evaluateMacro(macro, tag);
			// getMacroState asks the visitor again for its current state and passes that to
			// releaseMacroState after the result has been computed.
			xmlSubNodeVisitor.releaseMacroState(getMacroState());
			return value;
		}
	}
}
