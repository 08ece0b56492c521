/*
 * Provides static functions over Saxon values, each taking its arguments wrapped as One, ZeroOrOne
 * or ZeroOrMore and, where needed, the XPathContext, and returning wrapped results. They fall into
 * groups: facts about nodes (system id, line and column, path, type, defaulted attributes), access
 * to the running controller (tracing, tunnel parameters, current mode, document pool, stack
 * trace), conversions between strings, octet lists and binary values, and date/time parsing and
 * time-zone adjustment. The binary-to-string paths share checkBytes to reject decoded characters,
 * and the octet paths share toByteArray to range-check integers. No state is kept between calls;
 * anything shared lives in the controller or configuration reached through the context.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.weldelia.functions.extfn;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.@lang;
using java.io;
using java.net;
using java.time;
using java.time.format;
using java.time.temporal;
using java.util;
using java.util.function;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.number;
using net.sf.saxon.lib;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.serialize.charcode;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.tree.util;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using net.sf.saxon.expr.instruct;
using StringBuilder = java.lang.StringBuilder;
using Err = net.sf.saxon.trans.Err;
using Base64BinaryValue = net.sf.saxon.value.Base64BinaryValue;
using BooleanValue = net.sf.saxon.value.BooleanValue;
using CalendarValue = net.sf.saxon.value.CalendarValue;
using DateTimeValue = net.sf.saxon.value.DateTimeValue;
using DateValue = net.sf.saxon.value.DateValue;
using ExternalObject = net.sf.saxon.value.ExternalObject;
using GDayValue = net.sf.saxon.value.GDayValue;
using GMonthDayValue = net.sf.saxon.value.GMonthDayValue;
using GMonthValue = net.sf.saxon.value.GMonthValue;
using GYearMonthValue = net.sf.saxon.value.GYearMonthValue;
using GYearValue = net.sf.saxon.value.GYearValue;
using HexBinaryValue = net.sf.saxon.value.HexBinaryValue;
using Int64Value = net.sf.saxon.value.Int64Value;
using QNameValue = net.sf.saxon.value.QNameValue;
using StringValue = net.sf.saxon.value.StringValue;
using TimeValue = net.sf.saxon.value.TimeValue;
using UTF16CharacterSet = net.sf.saxon.serialize.charcode.UTF16CharacterSet;
using UTF8CharacterSet = net.sf.saxon.serialize.charcode.UTF8CharacterSet;

namespace com.weldelia.functions.extfn
{
	/// <summary>
	/// Has no fields, so every method works only from its arguments and from objects reached
	/// through the XPathContext. An empty sequence shows up as a ZeroOrOne whose head() is null,
	/// which most methods test first and turn into an empty result.
	/// </summary>
	public class Extensions : java.lang.Object
	{
		#region Methods

		/// <summary>
		/// Converts a sequence of integers to raw bytes, one byte per item in order, and rejects
		/// anything outside 0 to 255 with code SXJX0001. For example (72, 105) gives the two bytes
		/// 72 and 105, while (256) or (-1) throws. Each item is cast to IntegerValue, so the caller
		/// must supply integers only.
		/// </summary>
		[IKVM.Attributes.Signature("(Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/IntegerValue;>;)[B")]
		[LineNumberTable(new byte[] {
			161, 85, 108, 103, 114, 110, 149, 230, 59, 230, 
			71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		private static byte[] toByteArray(ZeroOrMore values)
		{
			byte[] result = new byte[values.getLength()];
			for (int i = 0; i < result.Length; i++)
			{
				long num = ((net.sf.saxon.value.IntegerValue) values.itemAt(i)).longValue();
				// The range test must come before the cast, because (byte) on its own keeps only
				// the low eight bits and would silently turn 256 into 0.
				if (num < 0 || num > 255)
				{
					throw new XPathException("Integers in input sequence must be in range 0-255", "SXJX0001");
				}
				result[i] = (byte) num;
			}
			return result;
		}

		/// <summary>
		/// Checks the decoded characters from start up to end against the supplied predicate.
		/// CharSlice views the array in place. firstInvalidChar yields -1 when every character
		/// passes and otherwise the offending value, which is reported in hex with code XTDE1180. A
		/// rejected character 0x1 therefore produces "hex 1". Both callers pass start 0, so the
		/// slice covers the first end characters.
		/// </summary>
		[LineNumberTable(new byte[] {
			162, 12, 127, 4, 100, 112, 125, 108,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		private static void checkBytes(char[] chars, int start, int end, IntPredicate checker)
		{
			CharSequence charSequence = CharSequence.Cast(new CharSlice(chars, start, end - start));
			int num = UTF16CharacterSet.firstInvalidChar(charSequence, checker);
			if (num != -1)
			{
				XPathException e = new XPathException(new StringBuilder().append("The byte sequence contains a character not allowed by XML (hex ").append(Integer.toHexString(num)).append(')').toString());
				e.setErrorCode("XTDE1180");
				throw e;
			}
		}

		/// <summary>
		/// Private, so outside code can reach the class only through its static methods.
		/// </summary>
		[LineNumberTable(new byte[] { 3, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Extensions()
		{
		}

		/// <summary>
		/// Sets the controller's tracing-paused flag. resumeTracing clears the same flag, so the
		/// two calls bracket the stretch of evaluation whose trace output is held back.
		/// </summary>
		[LineNumberTable(new byte[] { 13, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void pauseTracing(XPathContext context)
		{
			((Controller)context.getController()).pauseTracing(true);
		}

		[LineNumberTable(new byte[] { 24, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void resumeTracing(XPathContext context)
		{
			((Controller)context.getController()).pauseTracing(false);
		}

		/// <summary>
		/// Returns the system identifier of the context node. An absent context item raises an
		/// error that carries the context. A context item that is not a node, such as an atomic
		/// value, gives the empty string instead.
		/// </summary>
		[LineNumberTable(new byte[] {
			35, 103, 99, 107, 103, 135, 104, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;")]
		public static One systemId(XPathContext context)
		{
			Item contextItem = context.getContextItem();
			if (contextItem == null)
			{
				XPathException e = new XPathException("The context item for saxon:systemId() is absent");
				e.setXPathContext(context);
				throw e;
			}
			if (contextItem is NodeInfo)
			{
				return One.@string(((NodeInfo) contextItem).getSystemId());
			}
			return One.@string("");
		}

		/// <summary>
		/// Reports the context node's line number. -1 is returned for any context item that is not
		/// a node, and also when there is no context item, because null fails the NodeInfo test.
		/// </summary>
		[LineNumberTable(new byte[] { 55, 103, 104, 148 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/IntegerValue;>;")]
		public static One lineNumber(XPathContext context)
		{
			Item contextItem = context.getContextItem();
			if (contextItem is NodeInfo)
			{
				return One.integer(((NodeInfo) contextItem).getLineNumber());
			}
			return One.integer(-1);
		}

		/// <summary>
		/// Explicit-argument form of lineNumber. An empty sequence gives -1, and otherwise the
		/// node's own line number is returned.
		/// </summary>
		[LineNumberTable(new byte[] { 70, 108, 99, 138 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/IntegerValue;>;")]
		public static One lineNumber(ZeroOrOne node)
		{
			NodeInfo nodeInfo = (NodeInfo) node.head();
			if (nodeInfo == null)
			{
				return One.integer(-1);
			}
			return One.integer(((NodeInfo) nodeInfo).getLineNumber());
		}

		/// <summary>
		/// Takes the item at the current iterator's position rather than getContextItem as the
		/// lineNumber form does. A null or non-node current item gives -1.
		/// </summary>
		[LineNumberTable(new byte[] { 85, 108, 104, 148 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/IntegerValue;>;")]
		public static One columnNumber(XPathContext context)
		{
			Item item = context.getCurrentIterator().current();
			if (item is NodeInfo)
			{
				return One.integer(((NodeInfo) item).getColumnNumber());
			}
			return One.integer(-1);
		}

		/// <summary>
		/// Explicit-argument form: an empty sequence gives -1, otherwise the node's column number.
		/// </summary>
		[LineNumberTable(new byte[] { 100, 108, 99, 138 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/IntegerValue;>;")]
		public static One columnNumber(ZeroOrOne node)
		{
			NodeInfo nodeInfo = (NodeInfo) node.head();
			if (nodeInfo == null)
			{
				return One.integer(-1);
			}
			return One.integer(((NodeInfo) nodeInfo).getColumnNumber());
		}

		/// <summary>
		/// Builds a map from each tunnel parameter in scope to its value, keyed by QName values
		/// typed as xs:QName. materializeValues runs on the whole set before names are read, and
		/// each value is materialized again as it is stored. initialPut fills the fresh map in
		/// place before it is returned. With no tunnel parameters the loop does nothing and an
		/// empty map results.
		/// </summary>
		[LineNumberTable(new byte[] { 113, 103, 102, 103, 102, 107, 63, 1, 166 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/ma/map/MapItem;>;")]
		public static One tunnelParams(XPathContext context)
		{
			ParameterSet tunnelParameters = context.getTunnelParameters();
			tunnelParameters.materializeValues();
			StructuredQName[] parameterNames = tunnelParameters.getParameterNames();
			HashTrieMap hashTrieMap = new HashTrieMap();
			int i;
			for (i = 0; i < tunnelParameters.size(); i++)
			{
				// Names and values are paired by the shared index i, so the names array must stay
				// in the same order as the values held by the set.
				hashTrieMap.initialPut(new QNameValue(((StructuredQName[]) parameterNames)[i], (net.sf.saxon.type.AtomicType) BuiltInAtomicType.QNAME), tunnelParameters.getValue(i).materialize());
			}
			return new One(hashTrieMap);
		}

		/// <summary>
		/// Drops a document's tree from the controller's document pool and returns the same node,
		/// so a caller can chain on the result. An empty argument returns empty and touches
		/// nothing. When the pool has a URI for the tree and the controller is an XsltController,
		/// that URI is also removed from the controller's unavailable output destinations.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 72, 108, 99, 137, 103, 109, 107, 145, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/om/NodeInfo;>;")]
		public static ZeroOrOne discardDocument(XPathContext context, ZeroOrOne document)
		{
			NodeInfo nodeInfo = (NodeInfo) document.head();
			if (nodeInfo == null)
			{
				return new ZeroOrOne((Item) null);
			}
			Controller controller = context.getController();
			// Looked up first, while the tree is still registered in the pool that discard
			// modifies below.
			string documentURI = controller.getDocumentPool().getDocumentURI(nodeInfo);
			if (documentURI != null && controller is XsltController)
			{
				((XsltController) controller).removeUnavailableOutputDestination(new DocumentURI(documentURI));
			}
			controller.getDocumentPool().discard(nodeInfo.getTreeInfo());
			return new ZeroOrOne((Item) nodeInfo);
		}

		/// <summary>
		/// Compares two node sequences position by position with NodeInfo.equals, so both order and
		/// length matter. (a, b) against (b, a) is false at the first pair. (a, b) against (a) is
		/// false because the second step pairs b with null. A null iterator is treated as an empty
		/// sequence, so two empty inputs give true.
		/// </summary>
		[LineNumberTable(new byte[] {
			160, 94, 103, 135, 104, 166, 104, 198, 127, 0,
			127, 0, 102, 140, 105, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/om/NodeInfo;>;Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/BooleanValue;>;")]
		public static One hasSameNodes(ZeroOrMore p1, ZeroOrMore p2)
		{
			SequenceIterator iterator = (SequenceIterator) p1.iterate();
			SequenceIterator val = (SequenceIterator) p2.iterate();
			if (iterator == null)
			{
				iterator = EmptyIterator.getInstance();
			}
			if (val == null)
			{
				val = EmptyIterator.getInstance();
			}
			while (true)
			{
				NodeInfo nodeInfo = (NodeInfo) iterator.next();
				NodeInfo nodeInfo2 = (NodeInfo) val.next();
				if (nodeInfo == null || nodeInfo2 == null)
				{
					// Reached once at least one side is exhausted. Reference equality holds only
					// when both items are null, meaning both sequences ended at the same position.
					return One.@bool((object) nodeInfo == (object) nodeInfo2);
				}
				if (!nodeInfo.equals(nodeInfo2))
				{
					return One.@bool(false);
				}
			}
		}

		/// <summary>
		/// Returns Navigator's path string for the given node, built with the supplied context.
		/// </summary>
		[LineNumberTable((ushort) 239)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/One<Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;")]
		public static One path(XPathContext context, One node)
		{
			return One.@string(Navigator.getPath((NodeInfo) node.head(), context));
		}

		/// <summary>
		/// Context-item form of path. An absent context item raises an error, and a non-node
		/// context item gives the empty string, the same rules systemId follows.
		/// </summary>
		[LineNumberTable(new byte[] {
			160, 137, 103, 99, 107, 103, 135, 104, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;")]
		public static One path(XPathContext context)
		{
			Item contextItem = context.getContextItem();
			if (contextItem == null)
			{
				XPathException e = new XPathException("The context item for saxon:path() is not set");
				e.setXPathContext(context);
				throw e;
			}
			if (contextItem is NodeInfo)
			{
				return One.@string(Navigator.getPath((NodeInfo) contextItem, context));
			}
			return One.@string("");
		}

		/// <summary>
		/// Names the type of an item as a QName: the schema type for a node, the item type for an
		/// atomic value, and, for an ExternalObject, a QName derived from the class name of the
		/// wrapped object. The prefix "xs" is used only when the target namespace equals the XML
		/// Schema namespace string, and every other namespace gets an empty prefix. Empty input, a
		/// node without a schema type, and any other kind of item all give empty.
		/// </summary>
		[LineNumberTable(new byte[] {
			160, 160, 103, 99, 104, 107, 103, 103, 99, 136,
			103, 123, 123, 104, 109, 105, 123, 124, 104, 107,
			47, 183
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/om/Item;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/QNameValue;>;")]
		public static ZeroOrOne typeAnnotation(XPathContext context, ZeroOrOne value)
		{
			Item item = value.head();
			if (item == null)
			{
				return ZeroOrOne.empty();
			}
			if (item is NodeInfo)
			{
				NodeInfo nodeInfo = (NodeInfo) item;
				SchemaType schemaType = nodeInfo.getSchemaType();
				if (schemaType == null)
				{
					return ZeroOrOne.empty();
				}
				string targetNamespace = ((net.sf.saxon.type.SchemaType) schemaType).getTargetNamespace();
				string text = !java.lang.String.instancehelper_equals(targetNamespace, "http://www.w3.org/2001/XMLSchema") ? "" : "xs";
				return new ZeroOrOne(new QNameValue(text, targetNamespace, ((SchemaType) schemaType).getName()));
			}
			if (item is AtomicValue)
			{
				AtomicType itemType = ((AtomicValue) item).getItemType();
				string targetNamespace2 = itemType.getTargetNamespace();
				string text2 = !java.lang.String.instancehelper_equals(targetNamespace2, "http://www.w3.org/2001/XMLSchema") ? "" : "xs";
				return new ZeroOrOne(new QNameValue(text2, targetNamespace2, itemType.getName()));
			}
			if (item is ExternalObject)
			{
				return new ZeroOrOne(new QNameValue(JavaExternalObjectType.classNameToQName(java.lang.Object.instancehelper_getClass(((ExternalObject) item).getObject()).getName()), (net.sf.saxon.type.AtomicType) BuiltInAtomicType.QNAME));
			}
			return ZeroOrOne.empty();
		}

		/// <summary>
		/// Uses the same dispatch as typeAnnotation but returns the schema component itself as a
		/// function item. Only nodes with a schema type and atomic values produce a result, and
		/// every other item, including an ExternalObject, gives empty.
		/// </summary>
		[Signature("(Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/om/Item;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/om/Function;>;")]
		[LineNumberTable(new byte[] {
			160, 197, 103, 99, 104, 104, 103, 103, 99, 136,
			115, 104, 108, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ZeroOrOne type(ZeroOrOne value)
		{
			Item item = value.head();
			if (item == null)
			{
				return ZeroOrOne.empty();
			}
			if (item is NodeInfo)
			{
				NodeInfo nodeInfo = (NodeInfo) item;
				SchemaType schemaType = nodeInfo.getSchemaType();
				if (schemaType == null)
				{
					return ZeroOrOne.empty();
				}
				return new ZeroOrOne(((net.sf.saxon.type.SchemaType) schemaType).getComponentAsFunction());
			}
			if (item is AtomicValue)
			{
				AtomicType itemType = ((AtomicValue) item).getItemType();
				return new ZeroOrOne(itemType.getComponentAsFunction());
			}
			return ZeroOrOne.empty();
		}

		/// <summary>
		/// Hands the caller's dynamic context back as a result value. getController and
		/// getConfiguration below do the same for objects reached through it.
		/// </summary>
		public static XPathContext getContext(XPathContext context)
		{
			return context;
		}

		[LineNumberTable((ushort) 350)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Controller getController(XPathContext context)
		{
			return context.getController();
		}

		[LineNumberTable((ushort) 361)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Configuration getConfiguration(XPathContext context)
		{
			return context.getConfiguration();
		}

		/// <summary>
		/// Captures a stack trace of the current evaluation as a string. StandardDiagnostics writes
		/// through a StandardLogger whose print stream targets an in-memory buffer; 1000 is only
		/// its starting capacity. Carriage returns are then stripped so each line ends with a bare
		/// newline, turning "a\r\nb" into "a\nb".
		/// </summary>
		[LineNumberTable(new byte[] { 161, 2, 107, 102, 108, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;")]
		public static One printStack(XPathContext context)
		{
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream(1000);
			StandardLogger standardLogger = new StandardLogger();
			standardLogger.setPrintStream(new PrintStream((OutputStream) byteArrayOutputStream));
			new StandardDiagnostics().printStackTrace(context, standardLogger, 2);
			return One.@string(byteArrayOutputStream.toString().Replace("\r", ""));
		}

		[Signature("(Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/om/Item;>;)Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/om/Item;>;")]
		public static ZeroOrMore eager(ZeroOrMore value)
		{
			return value;
		}

		/// <summary>
		/// Reads a pseudo-attribute from the context item's string value, as found in
		/// processing-instruction content. With content href="a.css" type="text/css" and name
		/// "type", the result is "text/css". An absent context item raises an error.
		/// </summary>
		[LineNumberTable(new byte[] {
			161, 36, 103, 99, 107, 103, 167, 124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/StringValue;>;")]
		public static ZeroOrOne getPseudoAttribute(XPathContext context, One name)
		{
			Item contextItem = context.getContextItem();
			if (contextItem == null)
			{
				XPathException e = new XPathException("The context item for saxon:getPseudoAttribute() is not set");
				e.setXPathContext(context);
				throw e;
			}
			// The string value of any item is parsed, not only that of a processing instruction. A
			// name that is not found gives null, and wrapping null in ZeroOrOne yields an empty
			// result.
			string pseudoAttribute = ProcInstParser.getPseudoAttribute(contextItem.getStringValue(), ((StringValue) name.head()).getStringValue());
			StringValue stringValue = (pseudoAttribute == null) ? null : new StringValue(CharSequence.Cast(pseudoAttribute));
			return new ZeroOrOne(stringValue);
		}

		/// <summary>
		/// Encodes a string as UTF-8 and returns the octets as integer items. Each UTF-16 char is
		/// passed together with the following char, or 0 after the last one, so getUTF8Encoding can
		/// see a surrogate pair. It writes into the four-byte output buffer and returns how many
		/// bytes it wrote.
		/// </summary>
		[Signature("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/IntegerValue;>;")]
		[LineNumberTable(new byte[] {
			161, 56, 113, 115, 103, 110, 98, 61, 135, 105,
			60, 232, 61, 233, 71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ZeroOrMore stringToUtf8(One @in)
		{
			string stringValue = ((StringValue)@in.head()).getStringValue();
			// Twice the char count is only the list's starting capacity; the list grows as needed.
			ArrayList arrayList = new ArrayList(stringValue.Length * 2);
			byte[] output = new byte[4];
			int i;
			for (i = 0; i < stringValue.Length; i++)
			{
				char c = stringValue[i];
				char c2 = (char)((i + 1 >= stringValue.Length) ? 0 : stringValue[i + 1]);
				int uTF8Encoding = UTF8CharacterSet.getUTF8Encoding(c, c2, output);
				// Each written byte becomes one integer item, so "é" yields the two items 195 and
				// 169.
				for (int j = 0; j < uTF8Encoding; j++)
				{
					((List)arrayList).add(new Int64Value(255 & output[j]));
				}
			}
			return new ZeroOrMore((List)arrayList);
		}

		/// <summary>
		/// A null argument gives empty. An empty sequence still gives a zero-length base64Binary,
		/// because toByteArray then returns an empty array. Integers outside 0 to 255 raise
		/// SXJX0001 from toByteArray.
		/// </summary>
		[LineNumberTable(new byte[] { 161, 78, 99, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/IntegerValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/Base64BinaryValue;>;")]
		public static ZeroOrOne octetsToBase64Binary(ZeroOrMore @in)
		{
			if (@in == null)
			{
				return ZeroOrOne.empty();
			}
			return new ZeroOrOne(new Base64BinaryValue(toByteArray(@in)));
		}

		/// <summary>
		/// Same rules as octetsToBase64Binary, but the bytes are wrapped as hexBinary.
		/// </summary>
		[LineNumberTable(new byte[] { 161, 105, 99, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/IntegerValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/HexBinaryValue;>;")]
		public static ZeroOrOne octetsToHexBinary(ZeroOrMore @in)
		{
			if (@in == null)
			{
				return ZeroOrOne.empty();
			}
			return new ZeroOrOne(new HexBinaryValue(toByteArray(@in)));
		}

		/// <summary>
		/// One carries exactly one item, so head() is cast without a null test, and the raw bytes
		/// of the base64Binary value are returned.
		/// </summary>
		[LineNumberTable((ushort) 489)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;)[B")]
		public static byte[] base64BinaryToOctets(One @in)
		{
			return ((Base64BinaryValue)@in.head()).getBinaryValue();
		}

		/// <summary>
		/// Same as base64BinaryToOctets for a hexBinary value.
		/// </summary>
		[LineNumberTable((ushort) 500)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/HexBinaryValue;>;)[B")]
		public static byte[] hexBinaryToOctets(One @in)
		{
			return ((HexBinaryValue)@in.head()).getBinaryValue();
		}

		/// <summary>
		/// Decodes base64Binary bytes in the named character set and returns the text. An empty
		/// argument gives empty. Every decoded character is then checked with the configuration's
		/// valid-character predicate, so text the configuration rejects raises XTDE1180 instead of
		/// being returned. I/O failures are wrapped in XPathException.
		/// </summary>
		[LineNumberTable(new byte[] {
			161, 148, 104, 139, 113, 103, 119, 105, 110, 117,
			127, 43, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/Base64BinaryValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/StringValue;>;")]
		public static ZeroOrOne base64BinaryToString(XPathContext context, ZeroOrOne @in, One encoding)
		{
			try
			{
				if (@in.head() == null)
				{
					return ZeroOrOne.empty();
				}
				byte[] binaryValue = ((Base64BinaryValue)@in.head()).getBinaryValue();
				ByteArrayInputStream inputStream = new ByteArrayInputStream(binaryValue);
				// An unknown encoding name throws UnsupportedEncodingException, an IOException,
				// which the handler below turns into an XPathException.
				InputStreamReader inputStreamReader = new InputStreamReader((InputStream) inputStream, ((StringValue) encoding.head()).getStringValue());
				// The char buffer is sized to the byte count and filled by a single read. num is
				// the count of chars actually decoded, and only that prefix is checked and
				// returned.
				char[] array = new char[binaryValue.Length];
				int num = inputStreamReader.read(array, 0, array.Length);
				checkBytes(array, 0, num, context.getConfiguration().getValidCharacterChecker());
				return new ZeroOrOne(new StringValue(CharSequence.Cast(new string(array, 0, num))));
			}
			catch (java.io.IOException ex)
			{
				throw new XPathException(ex);
			}
		}

		/// <summary>
		/// Encodes the string in the named character set and wraps the bytes as base64Binary; empty
		/// input gives empty. Unlike stringToHexBinary, I/O failures such as an unknown encoding
		/// name leave this method as IOException, not wrapped in XPathException.
		/// </summary>
		[Signature("(Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/StringValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/Base64BinaryValue;>;")]
		[LineNumberTable(new byte[] {
			161, 174, 104, 136, 118, 119, 118, 102, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"java.io.IOException"
		})]
		public static ZeroOrOne stringToBase64Binary(ZeroOrOne @in, One encoding)
		{
			if (@in.head() == null)
			{
				return ZeroOrOne.empty();
			}
			// The string length is only the buffer's starting capacity; multi-byte encodings grow
			// it.
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream(((StringValue) @in.head()).getStringLength());
			OutputStreamWriter outputStreamWriter = new OutputStreamWriter((OutputStream) byteArrayOutputStream, ((StringValue) encoding.head()).getStringValue());
			((Writer) outputStreamWriter).write(((StringValue) @in.head()).getStringValue());
			((Writer) outputStreamWriter).close();
			// The bytes are taken only after close, which flushes the writer's encoder. Reading
			// the buffer before close could miss bytes still held inside the writer.
			byte[] array = byteArrayOutputStream.toByteArray();
			return new ZeroOrOne(new Base64BinaryValue(array));
		}

		/// <summary>
		/// Same decoding, character check and error wrapping as base64BinaryToString, starting from
		/// hexBinary bytes.
		/// </summary>
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/HexBinaryValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/StringValue;>;")]
		[LineNumberTable(new byte[] {
			161, 198, 104, 139, 113, 103, 119, 105, 110, 117,
			127, 43, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		public static ZeroOrOne hexBinaryToString(XPathContext context, ZeroOrOne @in, One encoding)
		{
			try
			{
				if (@in.head() == null)
				{
					return ZeroOrOne.empty();
				}
				byte[] binaryValue = ((HexBinaryValue)@in.head()).getBinaryValue();
				ByteArrayInputStream inputStream = new ByteArrayInputStream(binaryValue);
				InputStreamReader inputStreamReader = new InputStreamReader((InputStream) inputStream, ((StringValue) encoding.head()).getStringValue());
				char[] array = new char[binaryValue.Length];
				int num = inputStreamReader.read(array, 0, array.Length);
				checkBytes(array, 0, num, context.getConfiguration().getValidCharacterChecker());
				return new ZeroOrOne(new StringValue(CharSequence.Cast(new string(array, 0, num))));
			}
			catch (java.io.IOException ex)
			{
				throw new XPathException(ex);
			}
		}

		/// <summary>
		/// Reads all bytes from a URL and returns them as base64Binary. The stream is read in
		/// chunks that are collected in a list and then copied into one array of the exact total
		/// size. Both error paths use code SXJE0053.
		/// </summary>
		[Signature("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/Base64BinaryValue;>;")]
		[LineNumberTable(new byte[] {
			161, 222, 113, 167, 207, 252, 61, 129, 159, 28,
			103, 131, 108, 106, 101, 130, 105, 139, 106, 103,
			98, 105, 99, 127, 1, 111, 104, 98, 127, 13,
			98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		public static One readBinaryResource(One uri)
		{
			try
			{
				string stringValue = ((StringValue)uri.head()).getStringValue();
				// A malformed URL string throws MalformedURLException, an IOException, so the
				// outer handler reports it as an I/O error rather than as the invalid-URL error
				// below.
				URL uRL = new URL(stringValue);
				InputStream inputStream;
				try
				{
					inputStream = uRL.openStream();
				}
				catch (IllegalArgumentException)
				{
					// Only an IllegalArgumentException from openStream produces this invalid-URL
					// message.
					throw new XPathException(new StringBuilder().append("saxon:read-binary-resource - invalid URL ").append(stringValue).toString(), "SXJE0053");
				}
				List list = new ArrayList();
				int num = 0;
				while (true)
				{
					// A fresh 4096-byte buffer is allocated per read because each one is kept in
					// the list. Any read shorter than the buffer, not only the last one, is
					// trimmed to its length with copyOf.
					byte[] buffer = new byte[4096];
					int num2 = inputStream.read(buffer);
					if (num2 < 0)
					{
						break;
					}
					if (num2 < buffer.Length)
					{
						buffer = Arrays.copyOf(buffer, num2);
					}
					list.add(buffer);
					num += num2;
				}
				// num is the sum of all read counts. Reads of 4096, 4096 and 1808 bytes give a
				// 10000-byte array, and each chunk is copied at offset num3, which advances by
				// that chunk's length.
				byte[] array = new byte[num];
				int num3 = 0;
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					byte[] src = (byte[])iterator.next();
					Array.Copy(src, 0, array, num3, src.Length);
					num3 += src.Length;
				}
				return new One(new Base64BinaryValue(array));
			}
			catch (java.io.IOException ex)
			{
				throw new XPathException(new StringBuilder().append("saxon:read-binary-resource: I/O error: ").append(ex.getMessage()).toString(), "SXJE0053");
			}
		}

		[LineNumberTable(new byte[] {
			162, 34, 104, 139, 118, 119, 118, 102, 103, 127,
			11, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/StringValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/HexBinaryValue;>;")]
		public static ZeroOrOne stringToHexBinary(ZeroOrOne @in, One encoding)
		{
			try
			{
				if (@in.head() == null)
				{
					return ZeroOrOne.empty();
				}
				ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream(((StringValue) @in.head()).getStringLength());
				OutputStreamWriter outputStreamWriter = new OutputStreamWriter((OutputStream) byteArrayOutputStream, ((StringValue) encoding.head()).getStringValue());
				((Writer) outputStreamWriter).write(((StringValue) @in.head()).getStringValue());
				((Writer) outputStreamWriter).close();
				byte[] array = byteArrayOutputStream.toByteArray();
				return new ZeroOrOne(new HexBinaryValue(array));
			}
			catch (java.io.IOException ex)
			{
				throw new XPathException(ex);
			}
		}

		/// <summary>
		/// Tests a single character value with the same configuration predicate that checkBytes
		/// uses for decoded text.
		/// </summary>
		[LineNumberTable((ushort) 683)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool validCharacter(XPathContext context, int @in)
		{
			return ((Configuration) context.getConfiguration()).getValidCharacterChecker().test(@in);
		}

		/// <summary>
		/// Creates a parentless namespace node through Orphan. The prefix becomes the node name, in
		/// no namespace, and the URI becomes its string value. An empty prefix is accepted, and any
		/// other prefix must be an NCName, so "xs" passes while "1a" or "a:b" fails. An empty URI
		/// is refused.
		/// </summary>
		[LineNumberTable(new byte[] {
			162, 72, 113, 113, 127, 1, 159, 37, 104, 144,
			109, 105, 109, 120
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/One<Lnet/sf/saxon/om/NodeInfo;>;")]
		public static One namespaceNode(XPathContext context, One prefix, One uri)
		{
			string stringValue = ((StringValue) prefix.head()).getStringValue();
			string stringValue2 = ((StringValue) uri.head()).getStringValue();
			if (!java.lang.String.instancehelper_isEmpty(stringValue) && !NameChecker.isValidNCName(CharSequence.Cast(stringValue)))
			{
				net.sf.saxon.trans.XPathException e = new net.sf.saxon.trans.XPathException(new StringBuilder().append("Namespace prefix ").append(Err.wrap(CharSequence.Cast(stringValue))).append(" is not a valid NCName").toString());
				throw e;
			}
			if (java.lang.String.instancehelper_isEmpty(stringValue2))
			{
				net.sf.saxon.trans.XPathException e2 = new net.sf.saxon.trans.XPathException("URI of namespace node must not be empty");
				throw e2;
			}
			// The Orphan is built from the context's configuration, and its kind, name and string
			// value are all set before it is returned.
			Orphan orphan = new Orphan(context.getConfiguration());
			((Orphan) orphan).setNodeKind(13);
			((Orphan) orphan).setNodeName((NodeName) new NoNamespaceName((string) stringValue));
			((Orphan) orphan).setStringValue(CharSequence.Cast(stringValue2));
			return new One((Item) orphan);
		}

		/// <summary>
		/// Lists the unparsed entity names recorded for the tree that holds the given node, as
		/// strings in the iterator's order. The lookup goes through the node's tree info, so any
		/// node of a document yields the same list.
		/// </summary>
		[LineNumberTable(new byte[] {
			162, 95, 118, 102, 104, 159, 17
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/om/One<Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/value/StringValue;>;")]
		public static ZeroOrMore unparsedEntities(One doc)
		{
			Iterator iterator = ((NodeInfo)doc.head()).getTreeInfo().getUnparsedEntityNames();
			ArrayList arrayList = new ArrayList();
			while (((Iterator)iterator).hasNext())
			{
				((List)arrayList).add(new StringValue(CharSequence.Cast(((Iterator)iterator).next())));
			}
			return new ZeroOrMore((List)arrayList);
		}

		/// <summary>
		/// Reports whether a dateTime falls in summer time for the named region. The One argument
		/// is cast without a null check.
		/// </summary>
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/DateTimeValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/BooleanValue;>;")]
		[LineNumberTable(new byte[] {
			162, 122, 108, 104, 141, 119, 99, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ZeroOrOne inSummerTime(XPathContext context, One date, One region)
		{
			DateTimeValue dateTimeValue = (DateTimeValue) date.head();
			// A dateTime without a timezone is first given the context's implicit timezone, so the
			// region test always sees an absolute instant.
			if (!dateTimeValue.hasTimezone())
			{
				dateTimeValue = dateTimeValue.adjustTimezone(context.getImplicitTimezone());
			}
			java.lang.Boolean obj = NamedTimeZone.inSummerTime(dateTimeValue, ((StringValue) region.head()).getStringValue());
			// NamedTimeZone answers null when it cannot decide, and that becomes an empty result
			// rather than false.
			if (obj == null)
			{
				return ZeroOrOne.empty();
			}
			return new ZeroOrOne(BooleanValue.@get(obj.booleanValue()));
		}

		/// <summary>
		/// Parses a string with a date/time pattern and picks the most specific calendar type whose
		/// fields were found. Parsing is case-insensitive and uses the SMART resolver style. A bad
		/// pattern raises an error even when the input is empty, because the pattern is compiled
		/// first. An unparsable input raises an error naming both the value and the pattern.
		/// </summary>
		[LineNumberTable(new byte[] {
			162, 145, 101, 102, 106, 106, 184, 2, 97, 159,
			32, 108, 99, 198, 223, 30, 226, 61, 98, 191,
			54, 110, 110, 110, 110, 110, 110, 110, 110, 124,
			117, 118, 118, 118, 118, 118, 117, 99, 108, 104,
			156, 149, 104, 123, 104, 115, 100, 110, 104, 111,
			100, 109, 100, 171
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		[Signature("(Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/StringValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/CalendarValue;>;")]
		public static ZeroOrOne parseDateTime(ZeroOrOne input, One format)
		{
			DateTimeFormatter dateTimeFormatter;
			try
			{
				dateTimeFormatter = new DateTimeFormatterBuilder().parseCaseInsensitive().appendPattern(format.getStringValue()).toFormatter().withResolverStyle(ResolverStyle.SMART);
			}
			catch (java.lang.IllegalArgumentException ex)
			{
				net.sf.saxon.trans.XPathException e2 = new net.sf.saxon.trans.XPathException(new StringBuilder().append("Invalid date/time pattern ").append(format.getStringValue()).append(": ").append(ex.getMessage()).toString());
				throw e2;
			}
			StringValue stringValue = (StringValue) input.head();
			if (stringValue == null)
			{
				return ZeroOrOne.empty();
			}
			TemporalAccessor temporal;
			try
			{
				temporal = dateTimeFormatter.parse(stringValue.getStringValueCS());
			}
			catch (java.time.format.DateTimeParseException ex2)
			{
				throw new net.sf.saxon.trans.XPathException(new StringBuilder().append("Supplied date/time value ").append(stringValue.getStringValue()).append(" cannot be parsed using pattern ").append(format.getStringValue()).append(": ")
					.append(ex2.getMessage())
					.toString());
			}
			// Presence tests for each field drive both the defaults below and the choice of result
			// type.
			bool isSupported = temporal.isSupported((TemporalField)ChronoField.YEAR);
			bool isSupported2 = temporal.isSupported((TemporalField)ChronoField.MONTH_OF_YEAR);
			bool isSupported3 = temporal.isSupported((TemporalField)ChronoField.DAY_OF_MONTH);
			bool isSupported4 = temporal.isSupported((TemporalField)ChronoField.HOUR_OF_DAY);
			bool isSupported5 = temporal.isSupported((TemporalField)ChronoField.MINUTE_OF_HOUR);
			bool isSupported6 = temporal.isSupported((TemporalField)ChronoField.SECOND_OF_MINUTE);
			bool isSupported7 = temporal.isSupported((TemporalField)ChronoField.NANO_OF_SECOND);
			bool isSupported8 = temporal.isSupported((TemporalField)ChronoField.OFFSET_SECONDS);
			// Offset seconds become minutes, so +05:30 gives 19800 / 60 = 330. int.MinValue is
			// passed when no offset was parsed, as the marker for a value without a timezone.
			int tZ = ((!isSupported8) ? int.MinValue : (temporal.@get((TemporalField)ChronoField.OFFSET_SECONDS) / 60));
			int year = ((!isSupported) ? 0 : temporal.@get((TemporalField)ChronoField.YEAR));
			// Missing fields default to 0. The sbyte casts are enough because month, day, hour,
			// minute and second all fit below 128.
			int mo = ((!isSupported2) ? ((sbyte)0) : ((sbyte)temporal.@get((TemporalField)ChronoField.MONTH_OF_YEAR)));
			int da = ((!isSupported3) ? ((sbyte)0) : ((sbyte)temporal.@get((TemporalField)ChronoField.DAY_OF_MONTH)));
			int ho = ((!isSupported4) ? ((sbyte)0) : ((sbyte)temporal.@get((TemporalField)ChronoField.HOUR_OF_DAY)));
			int mi = ((!isSupported5) ? ((sbyte)0) : ((sbyte)temporal.@get((TemporalField)ChronoField.MINUTE_OF_HOUR)));
			int se = ((!isSupported6) ? ((sbyte)0) : ((sbyte)temporal.@get((TemporalField)ChronoField.SECOND_OF_MINUTE)));
			int ns = ((!isSupported7) ? 0 : temporal.@get((TemporalField)ChronoField.NANO_OF_SECOND));
			CalendarValue calendarValue = null;
			// Year, month and day together give a date, which becomes a dateTime only when hour
			// and minute are also present. A date pattern with an hour but no minute therefore
			// yields a plain date. Failing that, hour and minute give a time, and the remaining
			// branches build gYearMonth, gYear, gMonthDay, gMonth or gDay from whatever is left.
			if (isSupported && isSupported2 && isSupported3)
			{
				if (isSupported4 && isSupported5)
				{
					calendarValue = new DateTimeValue(year, (byte)mo, (byte)da, (byte)ho, (byte)mi, (byte)se, ns, tZ);
				}
				else
				{
					calendarValue = (CalendarValue)new DateValue(year, (byte)mo, (byte)da, tZ, false);
				}
			}
			else if (isSupported4 && isSupported5)
			{
				calendarValue = new TimeValue((byte)ho, (byte)mi, (byte)se, ns, tZ, "");
			}
			else if (isSupported && isSupported2)
			{
				calendarValue = (CalendarValue)new GYearMonthValue(year, (byte)mo, tZ, false);
			}
			else if (isSupported)
			{
				calendarValue = (CalendarValue)new GYearValue(year, tZ, false);
			}
			else if (isSupported2 && isSupported3)
			{
				calendarValue = (CalendarValue)new GMonthDayValue((byte)mo, (byte)da, tZ);
			}
			else if (isSupported2)
			{
				calendarValue = (CalendarValue)new GMonthValue((byte)mo, tZ);
			}
			else if (isSupported3)
			{
				calendarValue = (CalendarValue)new GDayValue((byte)da, tZ);
			}
			// When no branch matches, for example a pattern holding only an hour, calendarValue
			// stays null and the result is empty.
			return new ZeroOrOne(calendarValue);
		}

		/// <summary>
		/// Moves a dateTime to the civil time of a named region. An empty argument gives empty, and
		/// a value without a timezone first takes the context's implicit one.
		/// </summary>
		[LineNumberTable(new byte[] {
			162, 226, 108, 99, 136, 104, 141, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/DateTimeValue;>;Lnet/sf/saxon/om/One<Lnet/sf/saxon/value/StringValue;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/DateTimeValue;>;")]
		public static ZeroOrOne adjustToCivilTime(XPathContext context, ZeroOrOne date, One region)
		{
			DateTimeValue dateTimeValue = (DateTimeValue) date.head();
			if (dateTimeValue == null)
			{
				return ZeroOrOne.empty();
			}
			if (!dateTimeValue.hasTimezone())
			{
				dateTimeValue = dateTimeValue.adjustTimezone(context.getImplicitTimezone());
			}
			// The offset from civilTimeOffset is divided by 60000 before adjustTimezone, so a
			// value of 3600000 becomes an adjustment to +60.
			int num = NamedTimeZone.civilTimeOffset(dateTimeValue, ((StringValue) region.head()).getStringValue());
			return new ZeroOrOne(dateTimeValue.adjustTimezone(num / 60000));
		}

		/// <summary>
		/// Returns the name of the current mode as a QName. No current mode, a mode with no name,
		/// and the unnamed mode all give empty.
		/// </summary>
		[LineNumberTable(new byte[] {
			162, 248, 103, 99, 136, 108, 112, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/expr/XPathContext;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/QNameValue;>;")]
		public static ZeroOrOne currentModeName(XPathContext context)
		{
			Component.M currentMode = context.getCurrentMode();
			if (currentMode == null)
			{
				return ZeroOrOne.empty();
			}
			StructuredQName modeName = currentMode.getActor().getModeName();
			// The unnamed mode has a reserved name of its own, so it is compared explicitly as
			// well as testing for null.
			if (modeName == null || modeName.equals((object)Mode.UNNAMED_MODE_NAME))
			{
				return ZeroOrOne.empty();
			}
			return new ZeroOrOne(new QNameValue(modeName, (net.sf.saxon.type.AtomicType) BuiltInAtomicType.QNAME));
		}

		/// <summary>
		/// Returns whether an attribute was added by default rather than written in the source.
		/// Empty input gives empty. Only a TinyAttributeImpl can answer true, and every other node,
		/// including an attribute from another tree model, gives false.
		/// </summary>
		[LineNumberTable(new byte[] {
			163, 19, 108, 99, 136, 122
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/BooleanValue;>;")]
		public static ZeroOrOne isDefaulted(ZeroOrOne arg)
		{
			NodeInfo nodeInfo = (NodeInfo) arg.head();
			if (nodeInfo == null)
			{
				return ZeroOrOne.empty();
			}
			bool defaulted = nodeInfo is TinyAttributeImpl && ((TinyAttributeImpl) nodeInfo).isDefaultedAttribute();
			return new One(BooleanValue.@get(defaulted));
		}

		#endregion
	}
}
