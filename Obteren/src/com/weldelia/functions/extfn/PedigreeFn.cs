/*
 * Returns a map describing the pedigree of a PedigreeValue argument, or the empty sequence for any
 * other argument. The map has "container", "index" and "key" entries, each present only when the
 * pedigree holds that value, so a pedigree with none of them yields an empty map.
 */
using com.weldelia.config;
using com.weldelia.xsltextn.pedigree;
using ikvm.@internal;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
	public class PedigreeFn : SystemFunction
	{

		[LineNumberTable(31)]
		public PedigreeFn()
		{
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;[Lnet/sf/saxon/om/Sequence;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/ma/map/MapItem;>;")]
		[LineNumberTable(new byte[]
	{
		159, 176, 105, 107, 102, 108, 104, 150, 105, 153,
		104, 145, 137
	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ZeroOrOne call(XPathContext context, Sequence[] arguments)
		{
			Item item = arguments[0].head();
			// An absent item, or one that is not a PedigreeValue, gives the empty sequence.
			if (item is PedigreeValue)
			{
				DictionaryMap dictionaryMap = new DictionaryMap();
				Pedigree pedigree = ((PedigreeValue)item).getPedigree();
				if (pedigree.getContainer() != null)
				{
					dictionaryMap.initialPut("container", (Item)pedigree.getContainer());
				}
				// -1 marks a missing index. The stored index is zero-based and is exposed
				// one-based, so 0 becomes 1.
				if (pedigree.getIndex() != -1)
				{
					dictionaryMap.initialPut("index", Int64Value.makeIntegerValue((long)(pedigree.getIndex() + 1)));
				}
				if (pedigree.getKey() != null)
				{
					dictionaryMap.initialPut("key", pedigree.getKey());
				}
				return new ZeroOrOne(dictionaryMap);
			}
			return ZeroOrOne.empty();
		}
	}
}
