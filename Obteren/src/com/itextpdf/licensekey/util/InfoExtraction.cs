/*
 * Reads strings out of DOM elements of a license document, either a descendant element's text or
 * an attribute value. The public overloads only choose the licensee or product error message and
 * default required to false, while the two private helpers do the lookups. Missing optional data
 * yields an empty string. Missing required data throws LicenseKeyException with the name formatted
 * into the message.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.w3c.dom;
using LicenseKeyException = com.itextpdf.licensekey.LicenseKeyException;

namespace com.itextpdf.licensekey.util
{
	[SourceFile("InfoExtraction.java")]
	public sealed class InfoExtraction : global::java.lang.Object
	{
		/// <summary>
		/// getElementsByTagName searches all descendants, not just direct children, and exactly one
		/// match is accepted; two matching tags count as missing, giving "" when optional or an
		/// exception when required. getTextContent joins all descendant text.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			130,
			98,
			104,
			108,
			111,
			99,
			134
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getTagValue(Element element, string tagName, bool required, string exceptionMessage)
		{
			NodeList elementsByTagName = element.getElementsByTagName(tagName);
			if (elementsByTagName != null && elementsByTagName.getLength() == 1)
			{
				return elementsByTagName.item(0).getTextContent();
			}

			if (!required)
			{
				return "";
			}

			// For example, tag "id" gives "Licensee element does not contain element with tag:
			// id."
			throw new LicenseKeyException(MessageFormatUtil.format(exceptionMessage, new object[] { tagName }));
		}

		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLicenseElementTagValue(Element licenseElement, string tagName, bool required)
		{
            // The round trip through an int leaves the flag's value unchanged.
            var v = required ? 1 : 0;
			return getTagValue(licenseElement, tagName, v!=0, "Licensee element does not contain element with tag: {0}.");
		}

		[LineNumberTable(17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLicenseElementTagValue(Element licenseElement, string tagName)
		{
			// Optional lookup: a missing or duplicated tag returns "" instead of throwing.
			return getLicenseElementTagValue(licenseElement, tagName, false);
		}

		/// <summary>
		/// Looks up the attribute by exact name; an attribute that is present but empty returns "",
		/// which callers cannot tell apart from a missing optional one.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			127,
			66,
			109,
			99,
			105,
			99,
			134
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getAttribute(Element element, string attributeName, bool required, string exceptionMessage)
		{
			int v = required ? 1 : 0;
			Node namedItem = element.getAttributes().getNamedItem(attributeName);
			if (namedItem != null)
			{
				return namedItem.getNodeValue();
			}

			if (v == 0)
			{
				return "";
			}

			throw new LicenseKeyException(MessageFormatUtil.format(exceptionMessage, new object[] { attributeName }));
		}

		[LineNumberTable(29)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLicenseAttribute(Element licenseElement, string attributeName, bool required)
		{
			int v = required ? 1 : 0;
			// Same lookup as the product variant, differing only in the error text.
			return getAttribute(licenseElement, attributeName, v!=0, "Licensee element does not contain attribute with name: {0}.");
		}

		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLicenseAttribute(Element licenseElement, string attributeName)
		{
			return getLicenseAttribute(licenseElement, attributeName, false);
		}

		[LineNumberTable(37)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProductElementTagValue(Element product, string tagName, bool required)
		{
			int v = required ? 1 : 0;
			// Product-element counterpart of getLicenseElementTagValue, with the same single-match
			// rule.
			return getTagValue(product, tagName, v!=0, "Product element doesn't contain element with tag: {0}.");
		}

		[LineNumberTable(33)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProductElementTagValue(Element product, string tagName)
		{
			return getProductElementTagValue(product, tagName, false);
		}

		[LineNumberTable(45)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProductAttribute(Element productElement, string attributeName, bool required)
		{
			int v = required ? 1 : 0;
			return getAttribute(productElement, attributeName, v!=0, "Product element doesn't contain attribute with name: {0}.");
		}

		[LineNumberTable(41)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProductAttribute(Element productElement, string attributeName)
		{
			return getProductAttribute(productElement, attributeName, false);
		}

		[LineNumberTable(new byte[]
		{
			159,
			155,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private InfoExtraction()
		{
		}
	}

}
