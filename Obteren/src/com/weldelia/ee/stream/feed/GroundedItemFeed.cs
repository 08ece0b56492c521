/*
 * Turns push events into items: start events open a tree held in a TinyBuilder behind a
 * ComplexContentOutputter, every event until the matching end is forwarded there, and the finished
 * root goes to append before the builder fields are cleared. Events that arrive while no tree is
 * open are turned straight into orphan nodes and appended, except unparsed entities and
 * startContent, which are dropped. The fields builder, buildingOutputter and level are shared by
 * all handlers, so a start event must come before its content for that content to land in the same
 * tree.
 */
using System.ComponentModel.Design;
using System.Configuration.Assemblies;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon;
using net.sf.saxon.dom;
using net.sf.saxon.dotnet;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.tree.util;
namespace com.weldelia.ee.stream.feed{
	/// <summary>
	/// Collects streamed events into a tree and appends the finished root as one item; a parentless
	/// attribute, text, comment, PI or namespace event is appended at once as a standalone node.
	/// </summary>
	public abstract class GroundedItemFeed : ItemFeed {
		/// <summary>
		/// Depth of open documents and elements in the tree being built, e.g. startDocument 1,
		/// startElement 2, endElement 1, endDocument 0, at which point the tree is appended.
		/// </summary>
		private int level;

		/// <summary>
		/// Set and cleared together with buildingOutputter, so a null check on either one means no
		/// tree is in progress.
		/// </summary>
		private global::net.sf.saxon.@event.Builder builder;

		/// <summary>
		/// Receives every event while a tree is in progress; it writes into builder.
		/// </summary>
		private global::net.sf.saxon.@event.Outputter buildingOutputter;

		[LineNumberTable(new byte[]
			{
				159, 183, 118, 113, 109
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void makeBuilder()
		{
			// A fresh builder per top-level tree, so each appended root is independent.
			builder = new global::net.sf.saxon.tree.tiny.TinyBuilder(getPipelineConfiguration());
			// The outputter sits in front of the builder, so element, attribute, namespace and
			// content events reach the tree through one receiver.
			buildingOutputter = new global::net.sf.saxon.@event.ComplexContentOutputter(builder);
			// Opened here because the callers forward their start event as soon as this method
			// returns.
			buildingOutputter.open();
		}

		[LineNumberTable(new byte[] { 159, 174, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GroundedItemFeed(global::com.weldelia.ee.stream.feed.ItemFeed result, global::net.sf.saxon.expr.XPathContext context)
            : base(result, context)
		{
		}

		[LineNumberTable(new byte[] { 159, 178, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GroundedItemFeed(global::net.sf.saxon.expr.Expression exp, global::com.weldelia.ee.stream.feed.ItemFeed result, global::net.sf.saxon.expr.XPathContext context)
            : base(exp, result, context)
		{
		}

		[LineNumberTable(new byte[]
			{
				159, 190, 104, 103, 136, 142, 110
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void startDocument(int properties)
		{
			// A document start with no tree in progress begins a new tree at level 1; a nested one
			// just deepens the level.
			if (buildingOutputter == null)
			{
				// The document node counts as one level, so its own endDocument brings level back
				// to 0.
				level = 1;
				makeBuilder();
			}
			else
			{
				// A nested document start adds a level, so its endDocument does not complete the
				// outer tree.
				level++;
			}
			// Properties are not passed on; the document is always started with 0.
			buildingOutputter.startDocument(0);
		}

		[LineNumberTable(new byte[]
			{
				9, 110, 107, 104, 107, 108, 103, 103, 
				135
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void endDocument()
		{
			// The tree is finished only when the outermost document or element closes, i.e. when
			// level returns to 0.
			level--;
			// Forwarded before the level test, so the builder sees the end event before it is
			// closed.
			buildingOutputter.endDocument();
			if (level == 0)
			{
				buildingOutputter.close();
				// The root is a document node or an element, depending on which start event opened
				// the tree.
				global::net.sf.saxon.om.NodeInfo currentRoot = builder.getCurrentRoot();
				// Appended only after close, so the item handed on is a finished tree.
				append((global::net.sf.saxon.om.Item)currentRoot);
				// Clearing both fields makes the next event start a new tree or produce a
				// standalone node.
				builder = null;
				buildingOutputter = null;
			}
		}

		[LineNumberTable(new byte[] { 22, 104, 144 })]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setUnparsedEntity(string name, string systemID, string publicID)
		{
			// With no tree in progress there is no document to attach the entity to, so the event
			// is dropped.
			if (buildingOutputter != null)
			{
				buildingOutputter.setUnparsedEntity(name, systemID, publicID);
			}
		}

		[LineNumberTable(new byte[]
			{
				29, 104, 103, 134, 110, 118
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void startElement(global::net.sf.saxon.om.NodeName elemName, global::net.sf.saxon.type.SchemaType type, global::net.sf.saxon.om.AttributeMap attributes, global::net.sf.saxon.om.NamespaceMap namespaces, global::net.sf.saxon.s9api.Location location, int properties)
		{
			// An element start with no tree in progress becomes the root of a new tree; level
			// counts open elements and documents.
			if (builder == null)
			{
				// Starts at 0 because the increment below counts this element, giving 1.
				level = 0;
				makeBuilder();
			}
			// Inside an open tree this only deepens the level; the element becomes a child, not a
			// new root.
			level++;
			buildingOutputter.startElement(elemName, type, attributes, namespaces, location, properties);
		}

		[LineNumberTable(new byte[]
			{
				39, 104, 103, 134, 110, 114
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void startElement(global::net.sf.saxon.om.NodeName elemName, global::net.sf.saxon.type.SchemaType typeCode, global::net.sf.saxon.s9api.Location location, int properties)
		{
			// Same opening rule as the other startElement overload, for callers that pass no
			// attribute or namespace maps.
			if (builder == null)
			{
				level = 0;
				makeBuilder();
			}
			level++;
			buildingOutputter.startElement(elemName, typeCode, location, properties);
		}

		[LineNumberTable(new byte[]
			{
				49, 104, 108, 104, 108, 119, 103, 98, 
				144
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void @namespace(string prefix, string namespaceUri, int properties)
		{
			// Outside a tree the event becomes a standalone node with the prefix as name and the
			// URI as string value.
			if (buildingOutputter == null)
			{
				// A namespace event outside a tree has no element to belong to, so it becomes its
				// own node.
				global::net.sf.saxon.tree.util.Orphan orphan = new global::net.sf.saxon.tree.util.Orphan(getConfiguration());
				orphan.setNodeKind(13);
				orphan.setNodeName(new global::net.sf.saxon.om.NoNamespaceName(prefix));
				orphan.setStringValue(global::java.lang.CharSequence.Cast(namespaceUri));
				append((global::net.sf.saxon.om.Item)orphan);
			}
			else
			{
				buildingOutputter.@namespace(prefix, namespaceUri, properties);
			}
		}

		[LineNumberTable(new byte[]
			{
				159, 114, 74, 104, 108, 103, 103, 103, 
				119, 103, 98, 159, 13
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void attribute(global::net.sf.saxon.om.NodeName attName, global::net.sf.saxon.type.SimpleType typeCode, global::java.lang.CharSequence value, global::net.sf.saxon.s9api.Location location, int properties)
		{
			if (buildingOutputter == null)
			{
				// The standalone attribute keeps the given type annotation as well as its name and
				// value.
				global::net.sf.saxon.tree.util.Orphan orphan = new global::net.sf.saxon.tree.util.Orphan(getConfiguration());
				orphan.setNodeKind(2);
				orphan.setTypeAnnotation(typeCode);
				orphan.setNodeName(attName);
				orphan.setStringValue(value);
				append((global::net.sf.saxon.om.Item)orphan);
			}
			else
			{
				buildingOutputter.attribute(attName, typeCode, value, location, properties);
			}
		}

		[LineNumberTable(new byte[] { 76, 104, 141 })]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void startContent()
		{
			// Outside a tree any attribute or namespace events have already been appended as
			// standalone nodes, so there is no content boundary to mark.
			if (buildingOutputter != null)
			{
				buildingOutputter.startContent();
			}
		}

		[LineNumberTable(new byte[]
			{
				83, 110, 104, 107, 104, 107, 108, 103, 
				103, 199
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void endElement()
		{
			// Decremented even when no tree is in progress, so level is only meaningful while
			// building.
			level--;
			if (buildingOutputter != null)
			{
				buildingOutputter.endElement();
				// In a document-rooted tree level stays at 1 or more until endDocument, so only
				// the outermost element of an element-rooted tree ends the tree here.
				if (level == 0)
				{
					// Same completion steps as endDocument: close, take the root, append it, then
					// clear both fields.
					buildingOutputter.close();
					global::net.sf.saxon.om.NodeInfo currentRoot = builder.getCurrentRoot();
					append((global::net.sf.saxon.om.Item)currentRoot);
					builder = null;
					buildingOutputter = null;
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				159, 105, 106, 104, 108, 103, 119, 103, 
				98, 159, 9
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void characters(global::java.lang.CharSequence chars, global::net.sf.saxon.s9api.Location location, int properties)
		{
			// Each characters call outside a tree makes its own text node; adjacent calls are not
			// merged.
			if (buildingOutputter == null)
			{
				global::net.sf.saxon.tree.util.Orphan orphan = new global::net.sf.saxon.tree.util.Orphan(getConfiguration());
				orphan.setNodeKind(3);
				orphan.setStringValue(chars);
				append((global::net.sf.saxon.om.Item)orphan);
			}
			else
			{
				buildingOutputter.characters(chars, location, properties);
			}
		}

		[LineNumberTable(new byte[]
			{
				159, 102, 106, 104, 108, 103, 108, 119, 
				103, 98, 159, 11
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void processingInstruction(string name, global::java.lang.CharSequence data, global::net.sf.saxon.s9api.Location location, int properties)
		{
			if (buildingOutputter == null)
			{
				// The target name becomes the node name with no namespace, and the data its string
				// value.
				global::net.sf.saxon.tree.util.Orphan orphan = new global::net.sf.saxon.tree.util.Orphan(getConfiguration());
				orphan.setNodeKind(7);
				orphan.setNodeName(new global::net.sf.saxon.om.NoNamespaceName(name));
				orphan.setStringValue(data);
				append((global::net.sf.saxon.om.Item)orphan);
			}
			else
			{
				buildingOutputter.processingInstruction(name, data, location, properties);
			}
		}

		[LineNumberTable(new byte[]
			{
				159, 99, 138, 104, 108, 103, 119, 103, 
				98, 159, 9
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void comment(global::java.lang.CharSequence content, global::net.sf.saxon.s9api.Location location, int properties)
		{
			if (buildingOutputter == null)
			{
				// A standalone comment carries only its content as string value; location and
				// properties are not kept.
				global::net.sf.saxon.tree.util.Orphan orphan = new global::net.sf.saxon.tree.util.Orphan(getConfiguration());
				orphan.setNodeKind(8);
				orphan.setStringValue(content);
				append((global::net.sf.saxon.om.Item)orphan);
			}
			else
			{
				buildingOutputter.comment(content, location, properties);
			}
		}
	}
}
