/*
 * Maps the local name of an extension element to the StyleElement subclass that compiles it.
 * Twelve names are recognised by exact, case-sensitive comparison. Any other name, including one
 * that differs only in case such as Do, returns null.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;

#pragma warning disable 109

namespace com.weldelia.xsltextn.style
{
	public class SaxonElementFactory : java.lang.Object, net.sf.saxon.style.ExtensionElementFactory
	{
		/// <summary>
		/// The argument is a local name only, and no namespace or prefix is checked here.
		/// </summary>
		[Signature("(Ljava/lang/String;)Ljava/lang/Class<+Lnet/sf/saxon/style/StyleElement;>;")]
		[LineNumberTable(new byte[]
		{
			159, 164, 109, 134, 109, 134, 109, 134, 109, 134,
			109, 134, 109, 134, 109, 134, 109, 134, 109, 134,
			109, 134, 109, 134, 109, 134
		})]
		public virtual global::java.lang.Class getExtensionClass(string localname)
		{
			// The tests are independent exact matches, so their order does not change the result.
			// A null localname would throw at this first Equals call rather than reach the final
			// return.
			if (localname.Equals("array"))
			{
				return ClassLiteral<SaxonArray>.Value;
			}
			if (localname.Equals("array-member"))
			{
				return ClassLiteral<SaxonArrayMemberInst>.Value;
			}
			if (localname.Equals("assign"))
			{
				return ClassLiteral<SaxonAssign>.Value;
			}
			if (localname.Equals("deep-update"))
			{
				return ClassLiteral<SaxonDeepUpdate>.Value;
			}
			if (localname.Equals("do"))
			{
				return ClassLiteral<SaxonDo>.Value;
			}
			if (localname.Equals("doctype"))
			{
				return ClassLiteral<SaxonDoctype>.Value;
			}
			if (localname.Equals("entity-ref"))
			{
				return ClassLiteral<SaxonEntityRef>.Value;
			}
			if (localname.Equals("for-each-member"))
			{
				return ClassLiteral<SaxonForEachMember>.Value;
			}
			if (localname.Equals("import-query"))
			{
				return ClassLiteral<SaxonImportQuery>.Value;
			}
			if (localname.Equals("item-type"))
			{
				return ClassLiteral<SaxonItemType>.Value;
			}
			if (localname.Equals("tabulate-maps"))
			{
				return ClassLiteral<SaxonTabulateMaps>.Value;
			}
			if (localname.Equals("while"))
			{
				return ClassLiteral<SaxonWhile>.Value;
			}
			return null;
		}

		[LineNumberTable(10)]
		public SaxonElementFactory()
		{
		}
	}
}
