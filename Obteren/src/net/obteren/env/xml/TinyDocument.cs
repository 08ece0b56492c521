/*
 * Wraps a System.Xml.XmlDocument as a TinyNode and converts it to and from strings and streams.
 * Instances come only from the static loaders. These parse a string or an input stream into a
 * document made by createXmlDocument, or copy the root element of another TinyDocument. The
 * private constructor passes that XmlDocument to the base class, which is why the other members
 * cast xmlNode back to XmlDocument. Output goes to a string through buildString, with or without
 * the XML declaration, or to an output stream through the writeTo overloads. Parse failures in the
 * loaders and in writeTo(OutputStream) are rethrown as TinyException.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using net.obteren.morph;

namespace net.obteren.env.xml
{
	public class TinyDocument : TinyNode
	{
		[LineNumberTable(37)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public static TinyDocument load(InputStream @is)
		{
			// Same null check and error mapping as load(InputStream, bool).
			return TinyDocument.load(@is, false);
		}

		[LineNumberTable(107)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TinyElement getRootElement()
		{
			// Each call builds a new TinyElement, so callers get distinct wrappers over the same
			// underlying root element.
			return new TinyElement(((System.Xml.XmlDocument)this.xmlNode).DocumentElement);
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 66, 99, 115, 113, 108, 100, 106, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public virtual string buildString(bool header)
		{
			int headerFlag = header ? 1 : 0;
			string result;
			int pos;
			string text;
			string trimmed;
			// Here header true means the declaration is removed from the text; false returns
			// OuterXml unchanged.
			if (headerFlag == 0)
			{
				result = ((System.Xml.XmlDocument)this.xmlNode).OuterXml;
			}
			else
			{
				result = ((System.Xml.XmlDocument)this.xmlNode).OuterXml;
				pos = java.lang.String.instancehelper_indexOf(result, "<?xml");
				// After the declaration, the text past its first '>' (char 62) is kept and
				// trimmed, so "<?xml version='1.0'?> <a/>" becomes "<a/>". If no '>' follows, pos
				// becomes -1 and substring(0) keeps the whole text, trimmed.
				if (pos != -1)
				{
					pos = java.lang.String.instancehelper_indexOf(result, 62, pos);
					text = java.lang.String.instancehelper_substring(result, pos + 1);
					trimmed = java.lang.String.instancehelper_trim(text);
					result = trimmed;
				}
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			35, 102, 103, 159, 2, 129
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public static TinyDocument loadFromUtf8String(string str)
		{
			TinyDocument result;
			try
			{
				// The document comes from createXmlDocument, so external references are not
				// resolved while parsing.
				System.Xml.XmlDocument xmlDocument = TinyDocument.createXmlDocument();
				xmlDocument.LoadXml(str);
				result = new TinyDocument(xmlDocument);
			}
			catch (System.Exception ex)
			{
				// Exceptions returned by the mapping are wrapped in TinyException; when it returns
				// null, the original exception is rethrown unchanged.
				System.Exception mapped = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mapped == null)
				{
					throw;
				}
				throw new TinyException(mapped);
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			0, 99, 241, 69, 102, 108, 159, 2, 129
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public static TinyDocument load(InputStream @is, bool namesp)
		{
			// A null stream is rejected with a TinyException before any parsing starts.
			if (@is == null)
			{
				throw new TinyException("InputStream is null", null);
			}
			TinyDocument result;
			try
			{
				System.Xml.XmlDocument xmlDocument = TinyDocument.createXmlDocument();
				DotNetInputStream input = new DotNetInputStream(@is);
				xmlDocument.Load(input);
				result = new TinyDocument(xmlDocument);
			}
			catch (System.Exception ex)
			{
				// Same mapping as in loadFromUtf8String: mapped exceptions become TinyException,
				// otherwise the original is rethrown.
				System.Exception mapped = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mapped == null)
				{
					throw;
				}
				throw new TinyException(mapped);
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			126, 102, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static System.Xml.XmlDocument createXmlDocument()
		{
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			// A null XmlResolver stops XmlDocument from fetching external resources such as DTDs
			// or external entities while loading.
			xmlDocument.XmlResolver = null;
			return xmlDocument;
		}

		/// <summary>
		/// Private, so xmlNode is always an XmlDocument, which the casts throughout this class rely
		/// on.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			47, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TinyDocument(System.Xml.XmlDocument doc) : base(doc)
		{
		}

		[LineNumberTable(new byte[]
		{
			17, 102, 114, 105, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public static TinyDocument load(TinyDocument td)
		{
			// Only the root element is deep-cloned into a fresh document. A declaration, comments
			// or processing instructions outside the root are not carried over.
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			System.Xml.XmlNode xmlNode = td.getRootElement().xmlNode.CloneNode(true);
			// ImportNode is required because XmlDocument rejects appending a node owned by another
			// document.
			System.Xml.XmlNode importedNode = xmlDocument.ImportNode(xmlNode, true);
			xmlDocument.AppendChild(importedNode);
			return new TinyDocument(xmlDocument);
		}

		[LineNumberTable(new byte[]
		{
			74, 134, 109, 255, 9, 69, 226, 61, 129, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public virtual void writeTo(OutputStream os)
		{
			try
			{
				// Default writer settings apply here. The writer is flushed, but neither it nor os
				// is closed.
				System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
				System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(new DotNetOutputStream(os), xmlWriterSettings);
				((System.Xml.XmlDocument)this.xmlNode).WriteTo(xmlWriter);
				xmlWriter.Flush();
			}
			catch (System.Exception ex)
			{
				// Same exception mapping as the loaders.
				System.Exception mapped = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (mapped == null)
				{
					throw;
				}
				throw new TinyException(mapped);
			}
		}

		[LineNumberTable(new byte[]
		{
			93, 103, 113, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public virtual void writeTo(OutputStream os, bool header)
		{
			// Unlike the one-argument overload, errors here propagate without being wrapped in
			// TinyException.
			DotNetOutputStream dotNetOutputStream = new DotNetOutputStream(os);
			// header true writes without an XML declaration, as UTF-8 with no byte-order mark;
			// false leaves the format to XmlDocument.Save.
			if (header)
			{
				System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
				xmlWriterSettings.OmitXmlDeclaration = true;
				xmlWriterSettings.Encoding = new System.Text.UTF8Encoding(false);
				System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(dotNetOutputStream, xmlWriterSettings);
				((System.Xml.XmlDocument)this.xmlNode).WriteTo(xmlWriter);
				xmlWriter.Flush();
			}
			else
			{
				((System.Xml.XmlDocument)this.xmlNode).Save(dotNetOutputStream);
			}
			// Flushing after either branch pushes buffered bytes through to os, which stays open.
			dotNetOutputStream.Flush();
		}

		[LineNumberTable(168)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Returns the full OuterXml, including the declaration when the document has one.
			return this.buildString(false);
		}
	}
}
