/*
 * Rewrites character data on its way to the next receiver by inserting an asterisk after every
 * tenth character of each chunk. Other events are left to the proxy base class.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.weldelia.config
{
	public class EvaluationNuisance : net.sf.saxon.@event.ProxyReceiver
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 158, 105
		})]
		public EvaluationNuisance(net.sf.saxon.@event.Receiver next) : base(next)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 137, 74, 120, 120, 127, 0, 114,
			234, 61, 235, 70, 127, 5
		})]
		public override void characters(global::java.lang.CharSequence chars, global::net.sf.saxon.s9api.Location locationId, int properties)
		{
			// The count restarts at zero on each call, so the marks fall every ten characters
			// within a chunk, not across the whole text. For example, "abcdefghijkl" becomes
			// "abcdefghij*kl" because at index 9 the test 9 % 10 == 9 holds. A chunk of exactly
			// ten characters ends with an asterisk.
			net.sf.saxon.tree.util.FastStringBuffer fastStringBuffer = new net.sf.saxon.tree.util.FastStringBuffer(chars.length());
			for (int index = 0; index < chars.length(); index++)
			{
				fastStringBuffer.cat(chars.charAt(index));
				if (index % 10 == 9)
				{
					fastStringBuffer.cat('*');
				}
			}
			base.characters(global::java.lang.CharSequence.Cast(fastStringBuffer), locationId, properties);
		}
	}
}
