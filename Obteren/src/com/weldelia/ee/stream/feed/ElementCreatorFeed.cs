/*
 * Streams the construction of an element in two halves around its content. processLeft writes the
 * start tag to the next outputter: name, type annotation, base URI and namespace nodes.
 * processRight closes the element with endElement once the content has passed. When types are not
 * preserved, next is first wrapped in a validator, so content and end tag written through next are
 * validated as well. Errors while starting are given the creator's location and context and
 * rethrown, while errors while ending are passed to dynamicError.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.type;
using net.sf.saxon.om;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream.feed;

public class ElementCreatorFeed : ComplexNodeEventFeed
{
	[LineNumberTable(new byte[]
	{
		159, 171, 107
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ElementCreatorFeed(Expression exp, ItemFeed parentExpressionFeed, XPathContext context)
		: base(exp, parentExpressionFeed, context)
	{
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[]
	{
		159, 183, 140, 105, 150, 168, 108, 108, 110, 37,
		135, 173, 109, 147, 110, 238, 71, 223, 17, 255,
		3, 70, 226, 60, 98, 109, 104, 136
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal override void processLeft(XPathContext context)
	{
		ElementCreator creator = (ElementCreator)getExpression();
		try
		{
			NodeName elemName = creator.getElementName(context, null);
			// A validation action of 3 annotates the start tag as xs:anyType; every other action
			// annotates it as untyped.
			SchemaType type = ((creator.getValidationAction() == 3) ? ((SchemaType)AnyType.getInstance()) : Untyped.getInstance());
			if (!creator.isPreservingTypes())
			{
				// Copies the creator's validation options and names the element as the top-level
				// element, so the validator checks it against that name.
				ParseOptions options = new ParseOptions(creator.getValidationOptions());
				options.setTopLevelElement(elemName.getStructuredQName());
				Receiver validator = context.getConfiguration().getElementValidator(next, options, creator.getLocation());
				// Replaces next itself, so every later event this feed writes through next goes
				// through the validator.
				next = new ComplexContentOutputter(validator);
			}
			// The base URI is set only when the outputter has none yet.
			if (next.getSystemId() == null)
			{
				next.setSystemId(creator.getNewBaseURI(context, null));
			}
			// Properties is 128 when the creator does not bequeath its namespaces to children and
			// 0 otherwise.
			int properties = (creator.isBequeathNamespacesToChildren() ? 0 : 128);
			next.startElement(elemName, type, creator.getLocation(), properties);
			// Namespace nodes go out right after the start tag, before any attribute or child
			// content.
			creator.outputNamespaceNodes(next, elemName, null);
		}
		catch (XPathException e)
		{
			e.maybeSetLocation(creator.getLocation());
			e.maybeSetContext(context);
			throw;
		}
	}

	[LineNumberTable(new byte[]
	{
		40, 184, 2, 97, 135
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	protected internal override void processRight(XPathContext context)
	{
		try
		{
			endElement();
		}
		catch (XPathException e)
		{
			// End-time errors are reported through dynamicError instead of leaving this method as
			// the exception.
			dynamicError(e);
		}
	}

	[LineNumberTable((ushort)97)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string toString()
	{
		return getExpression().toShortString();
	}
}
