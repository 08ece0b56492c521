/*
 * Holds the state for formatting one value into a report document: target character and cell,
 * locale, tag, raw value, destination header and formatted text. The fields are mostly public and
 * set directly by callers. evaluateMacro passes the macro state, the node stack's top node for the
 * tag's data source, the stack array, locale and properties to MacroEvaluator; nodeStack must be
 * set first, since it is dereferenced there.
 */
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.macro;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.report.data
{
	public partial class ProcessFormatState : Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			181,
			232,
			58,
			235,
			70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessFormatState()
		{
			// Formatted text starts empty rather than null.
			this.formattedText = "";
		}

		/// <summary>
		/// Targets the given character and cell; all other fields stay unset until callers assign
		/// them.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			183,
			232,
			56,
			235,
			73,
			103,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessFormatState(ElementChar charOn, ElementCell cellOn)
		{
			this.formattedText = "";
			this.charOn = charOn;
			this.cellOn = cellOn;
		}

		[LineNumberTable(new byte[]
		{
			10,
			103,
			127,
			23
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.DataSourceException"
		})]
		public virtual string evaluateMacro(string macro, BaseTag tag)
		{
			// The top node is looked up by the tag's data source, so tag must not be null; no
			// variable evaluator is passed.
			object evaluated = MacroEvaluator.evaluate(this.getMacroState(), macro, null, this.getNodeStack().getTopNode(tag.getDatasource()), this.getNodeStack().getArray(), this.locale, this.getProperties());
			// Converts the macro result through Java toString.
			return java.lang.Object.instancehelper_toString(evaluated);
		}

		/// <summary>
		/// These accessors are virtual, so a subclass can override them to change what
		/// evaluateMacro reads instead of the fields.
		/// </summary>
		protected internal virtual ObterenMacroState getMacroState()
		{
			return this.macroState;
		}

		protected internal virtual NodeStack getNodeStack()
		{
			return this.nodeStack;
		}

		protected internal virtual ReportProperties getProperties()
		{
			return this.properties;
		}

		public virtual ElementChar getCharOn()
		{
			return this.charOn;
		}

		public ElementChar charOn;

		public ElementCell cellOn;

		public Locale locale;

		public BaseTag tag;

		public object rawValue;

		public DocHeader destHdr;

		public string formattedText;

		public ObterenMacroState macroState;

		public NodeStack nodeStack;

		/// <summary>
		/// Unlike the public fields, properties is internal, so outside the assembly it is supplied
		/// only by overriding getProperties.
		/// </summary>
		internal ReportProperties properties;
	}
}
