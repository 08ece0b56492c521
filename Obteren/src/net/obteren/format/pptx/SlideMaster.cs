/*
 * Represents a slide master part and looks up its p:txStyles text styles. getFormattingElement and
 * getFormattingAttribute build the same relative XPath. A title or ctrTitle placeholder type
 * selects p:titleStyle, and any other type, null included, selects p:bodyStyle. An optional level
 * element follows, then the requested tag, joined by descendant steps. The element lookup returns
 * null when there is no content, no txStyles or no match. The attribute lookup instead returns a
 * TinyAttribute whose value is null in those cases. The master also keeps the theme file name set
 * while parsing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using IKVM.Internal;
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{
	[Serializable]
	public class SlideMaster : SlideWithPH
	{
		/// <summary>
		/// Sanitized target of the master's theme relationship, assigned by SlideMasterControl.
		/// </summary>
		internal String themeFileName;

		[LineNumberTable(124)]
		public override String ToString()
		{
			return getSlideContent().asXML();
		}

		[LineNumberTable(120)]
		public override TinyDocument generatePresentationML()
		{
			return base.generatePresentationML();
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 99, 107, 122, 142, 140, 99, 108, 136, 
			108, 104, 103, 101, 119, 99, 130
		})]
		public virtual TinyElement getFormattingElement(String tagName, String phType, String levelName, bool useLevel)
		{
			// Example: tagName "a:defRPr", phType "title", levelName "a:lvl1pPr", useLevel true
			// give ".//p:titleStyle//a:lvl1pPr//a:defRPr", evaluated from the txStyles element.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(".");
			if (java.lang.String.instancehelper_equals("title", phType) || java.lang.String.instancehelper_equals("ctrTitle", phType))
			{
				stringBuilder.append("//p:titleStyle");
			}
			else
			{
				stringBuilder.append("//p:bodyStyle");
			}
			if (useLevel)
			{
				stringBuilder.append("//");
				stringBuilder.append(levelName);
			}
			stringBuilder.append("//");
			stringBuilder.append(tagName);
			TinyElement textStyles = getTextStyles();
			// getTextStyles yields null when no content is set, so this returns null instead of
			// failing.
			if (textStyles == null)
			{
				return null;
			}
			TinyElement tinyElement = (TinyElement)textStyles.selectSingleNode(PptxControl.pptxNamespaces, stringBuilder.toString());
			if (tinyElement == null)
			{
				return null;
			}
			return tinyElement;
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 67, 107, 122, 142, 140, 99, 108, 137, 
			108, 104, 103, 109, 119, 108, 138, 105
		})]
		public virtual TinyAttribute getFormattingAttribute(String tagName, String attrName, String phType, String levelName, bool useLevel)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(".");
			if (java.lang.String.instancehelper_equals("title", phType) || java.lang.String.instancehelper_equals("ctrTitle", phType))
			{
				stringBuilder.append("//p:titleStyle");
			}
			else
			{
				stringBuilder.append("//p:bodyStyle");
			}
			if (useLevel)
			{
				stringBuilder.append("//");
				stringBuilder.append(levelName);
			}
			stringBuilder.append("//");
			stringBuilder.append(tagName);
			TinyElement textStyles = getTextStyles();
			if (textStyles == null)
			{
				return new TinyAttribute(attrName, null);
			}
			TinyElement tinyElement = (TinyElement)textStyles.selectSingleNode(PptxControl.pptxNamespaces, stringBuilder.toString());
			// A missing element and an element lacking the attribute are treated alike: the caller
			// gets a TinyAttribute named attrName with a null value, never null itself.
			if (tinyElement == null || !tinyElement.containsAttribute(attrName))
			{
				return new TinyAttribute(attrName, null);
			}
			String attribute = tinyElement.getAttribute(attrName);
			return new TinyAttribute(attrName, attribute);
		}

		[LineNumberTable(new byte[]
		{
			159, 170, 104
		})]
		public SlideMaster()
		{
		}

		[LineNumberTable(38)]
		public virtual TinyElement getSldLayoutIdLst()
		{
			// Unlike getTextStyles, this dereferences the content without a null check.
			return (TinyElement)getSlideContent().getRootElement().selectSingleNode(PptxControl.pptxNamespaces, "./p:sldLayoutIdLst");
		}

		[LineNumberTable(new byte[]
		{
			159, 174, 103, 101
		})]
		public virtual TinyElement getTextStyles()
		{
			TinyDocument slideContent = getSlideContent();
			if (slideContent == null)
			{
				return null;
			}
			// Selects from the document itself rather than from its root element as the other
			// select methods do.
			return (TinyElement)slideContent.selectSingleNode(PptxControl.pptxNamespaces, "./p:txStyles");
		}

		public virtual String getThemeFileName()
		{
			return themeFileName;
		}

		public virtual void setThemeFileName(String themeFileName)
		{
			this.themeFileName = themeFileName;
		}

		[HideFromJava]
		protected SlideMaster(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
