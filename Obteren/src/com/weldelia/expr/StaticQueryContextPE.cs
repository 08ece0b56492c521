/*
 * Static query context whose extension function library is whatever the setter last supplied;
 * until the setter is called, the getter returns null.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.sf.saxon;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.ext;
using net.sf.saxon.functions;
using net.sf.saxon.query;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using Sharpen;

namespace com.weldelia.expr
{
	public class StaticQueryContextPE : StaticQueryContext
	{
		private FunctionLibrary extensionFunctionLibrary;

		[LineNumberTable(new byte[]
		{
			159, 167, 105
		})]
		public StaticQueryContextPE(Configuration config) : base(config)
		{
		}

		public virtual void setExtensionFunctionLibrary(FunctionLibrary library)
		{
			extensionFunctionLibrary = library;
		}

		public override FunctionLibrary getExtensionFunctionLibrary()
		{
			return extensionFunctionLibrary;
		}
	}
}
