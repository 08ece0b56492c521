/*
 * Wraps the body expression of a streamed component together with its inversion. invert turns the
 * body into an Inversion, and getWatch, getInversion and explain all read that result. invert must
 * therefore succeed first, or those methods find a null inversion. The stack frame is only stored
 * and returned.
 */
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.trace;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream
{
	/// <summary>
	/// Holds information relating to a named component (template, function, or variable)
	/// allowing the component to be inverted and/or to determine conditions for deployment.
	/// </summary>
	public class ComponentInversion : java.lang.Object
	{
		private Expression body;

		private Inversion inversion;

		/// <summary>
		/// Set only through setStackFrame and null until then.
		/// </summary>
		private SlotManager stackFrame = null;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComponentInversion(Expression body)
		{
			this.body = body;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Watch getWatch(WatchManager wm, ItemFeed result, XPathContext context)
		{
			return inversion.getWatch(wm, result, context);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void invert(bool isW3CStreamable)
		{
			try
			{
				inversion = Inversion.invertExpression(body, false);
			}
			catch (XPathException ex)
			{

				// The message states whether the component meets the W3C streamability rules; for
				// example, isW3CStreamable true gives "although it is guaranteed streamable".
				string more = isW3CStreamable ? "although it is" : "and is not";
				XPathException err = new XPathException("Component cannot be streamed, " + more + " guaranteed streamable according to W3C rules. " + ex.getMessage(), "SXST0062");
				// The SXST0062 code passed to the constructor is replaced by the original error's
				// code, while the message and location come from this component.
				err.setErrorCode(ex.getErrorCodeLocalPart());
				err.setLocator(body.getLocation());
				err.setXPathContext(ex.getXPathContext());
				throw err;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStackFrame(SlotManager frame)
		{
			this.stackFrame = frame;
		}

		public virtual SlotManager getStackFrame()
		{
			return stackFrame;
		}

		public virtual Inversion getInversion()
		{
			return inversion;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void explain(ExpressionPresenter presenter)
		{
			Expression expr = body;
			// Appending an empty string turns the line number into a string.
			presenter.emitAttribute("line", expr.getLocation().getLineNumber() + "");
			presenter.emitAttribute("module", expr.getLocation().getSystemId());
			presenter.emitAttribute("streaming", "true");
			// Inversion details are emitted before the body export, so explain also needs invert
			// to have run.
			inversion.explain(presenter);
			expr.export(presenter);
		}
	}

}
