/*
 * Validates an event stream as a filter in a receiver pipeline: events pass on to the next
 * receiver, and validation state lives in a shared ValidationContext. setValidationContext must
 * come before any accessor that delegates to that context, because those accessors dereference it
 * without a null check. reportValidationError adds a location, error code, path and context path
 * to a failure, sends it to an invalidity handler once, and counts it. It can stop validation by
 * throwing once the error limit is reached. At the end, reportIfInvalid turns the accumulated
 * errors into one exception unless the pipeline recovers from validation errors.
 */
using System;

namespace com.weldelia.ee.validate
{
	using net.sf.saxon;
	using net.sf.saxon.@event;
	using net.sf.saxon.expr;
	using net.sf.saxon.expr.parser;
	using net.sf.saxon.expr.number;
	using net.sf.saxon.lib;
	using net.sf.saxon.om;
	using net.sf.saxon.s9api;
	using net.sf.saxon.trans;
	using net.sf.saxon.tree;
	using net.sf.saxon.tree.util;
	using net.sf.saxon.type;
	using net.sf.saxon.value;

	public class ValidatingFilter : ProxyReceiver
	{
		private ValidationContext validationContext;
		internal bool locallyInvalid = false;

		public virtual void setValidationContext(ValidationContext validationContext)
		{
			this.validationContext = validationContext;
		}

		internal ValidatingFilter(Receiver next) : base(next)
		{
			locallyInvalid = false;
		}



		public virtual ValidationContext getValidationContext()
		{
			return validationContext;
		}


		public virtual void setConstraintChecker(ConstraintChecker checker)
		{
			validationContext.setConstraintChecker(checker);
		}


		protected internal virtual ConstraintChecker getConstraintChecker()
		{
			return validationContext.getConstraintChecker();
		}




		public virtual void setStartTagBuffer(AttributeInheritor startTag)
		{
			validationContext.setAttributeInheritor(startTag);
		}



		public virtual AttributeInheritor getAttributeInheritor()
		{
			return validationContext.getAttributeInheritor();
		}

		public override bool usesTypeAnnotations()
		{
			return false;
		}



		/// <summary>
		/// Breaks the item into separate events so that each element and attribute passes through
		/// this filter's own event methods.
		/// </summary>
		public override void append(Item item, Location locationId, int copyNamespaces)
		{
			decompose(item, locationId, copyNamespaces);
		}



		protected internal virtual void reportValidationError(ValidationFailure err, bool issueComment, Location locationId)
		{
			// The flag set after reporting ensures that each failure reaches the handler at most
			// once, even if several filters see it.
			if (err.hasBeenReported())
			{
				return;
			}
			PipelineConfiguration config = getPipelineConfiguration();
			// If the event has no known location, the failure points at the location where
			// validation started.
			if (Loc.isUnknown(locationId))
			{
				err.setSourceLocator(validationContext.getInitiatingLocation());
			}
			else
			{
				err.setSourceLocator(locationId);
			}
			if (err.getErrorCodeQName() == null)
			{
				err.setErrorCode(validationContext.getErrorCode());
			}
			// With a path maintainer, the failure gets a structured absolute path, extended with
			// the attribute name for attribute errors. Without one, attribute errors only get a
			// message prefix: for attribute id on element item, the message becomes "At item/@id:
			// …".
			PathMaintainer pathMaintainer = (PathMaintainer)config.getComponent(ikvm.@internal.ClassLiteral<PathMaintainer>.Value.getName());
			if (pathMaintainer != null)
			{
				AbsolutePath path = pathMaintainer.getAbsolutePath();
				if (locationId is AttributeLocation)
				{
					FingerprintedQName attributeName = new FingerprintedQName(((AttributeLocation)locationId).getAttributeName(), getNamePool());
					path.appendAttributeName(attributeName);
				}
				err.setPath(path);
			}
			else if (locationId is AttributeLocation)
			{
				string attributePath = "@" + ((AttributeLocation)locationId).getAttributeName().getDisplayName();
				StructuredQName elementName = ((AttributeLocation)locationId).getElementName();
				if (elementName != null)
				{
					attributePath = elementName.getDisplayName() + "/" + attributePath;
				}
				string message = "At " + attributePath + ": " + err.getMessage();
				err.setMessage(message);
			}
			// Walks outward through the calling contexts and records the path of the first context
			// item that is a node. Non-node context items are skipped.
			XPathContext context = config.getXPathContext();
			while (context != null)
			{
				Item contextItem = context.getContextItem();
				if (contextItem is NodeInfo)
				{
					err.setContextPath(Navigator.getAbsolutePath((NodeInfo)contextItem));
					break;
				}
				context = context.getCaller();
			}
			InvalidityHandler handler = validationContext.getInvalidityHandler();
			// A missing handler, including one dropped after startReporting failed, falls back to
			// the pipeline's error reporter.
			if (handler == null)
			{
				handler = new InvalidityHandlerWrappingErrorReporter(config.getErrorReporter());
			}
			handler.reportInvalidity(err);
			err.setHasBeenReported(true);
			AssertionTreeBuilder assertionBuilder = validationContext.getAssertionTreeBuilder();
			if (assertionBuilder != null)
			{
				assertionBuilder.markAncestorNodesUntyped();
			}
			// Counting happens after reporting, so the failure that reaches the limit is still
			// delivered to the handler. The exception prevents the optional comment for that
			// failure.
			if (validationContext.incrementErrorCount(err))
			{
				throw new XPathException("Validation terminated - too many errors");
			}
			if (issueComment && config.getParseOptions().isAddCommentsAfterValidationErrors())
			{
				string commentText = "\nVALIDATION ERROR: " + err.getMessage() + '\n';
				// The comment goes through this filter's comment method and then downstream, so it
				// appears in the output next to the invalid content.
				comment(java.lang.CharSequence.Cast(commentText), locationId, 0);
			}
		}



		protected internal virtual void reportIfInvalid()
		{
			// A null context or zero errors makes this a no-op. The same applies when the pipeline
			// is set to recover from validation errors.
			if (validationContext != null && validationContext.getErrorCount() > 0 && !getPipelineConfiguration().isRecoverFromValidationErrors())
			{
				string message;
				if (validationContext.getErrorCount() == 1)
				{
					message = "One validation error was reported: ";
				}
				else
				{
					// Spells out the count in words, followed by the first failure's message.
					message = (new Numberer_en()).toWords((long)validationContext.getErrorCount()) + " validation errors were reported. First error: ";
				}
				message = message + validationContext.getFirstFailure().getMessage();
				ValidationFailure failure = new ValidationFailure(message);
				string code = validationContext.getFirstFailure().getErrorCode();
				// A first-failure code starting with FO is not reused. The context's code is used
				// instead, or else a default chosen by whether the pipeline runs XSLT or XQuery.
				if (code != null && !code.StartsWith("FO", StringComparison.Ordinal))
				{
					failure.setErrorCode(code);
				}
				else if (validationContext.getErrorCode() != null)
				{
					failure.setErrorCode(validationContext.getErrorCode());
				}
				else
				{
					failure.setErrorCode(!getPipelineConfiguration().isXSLT() ? "XQDY0027" : "XTTE1510");
				}
				ValidationException exception = failure.makeException();
				// Attaches the handler's end-of-reporting result; calling getValidationErrorObject
				// also ends that reporting.
				exception.setErrorObject(validationContext.getValidationErrorObject());
				throw exception;
			}
		}
	}
}
