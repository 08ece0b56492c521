/*
 * Holds the state shared by the validating filters of one validation. This includes settings such
 * as parameters, controller, error code, error limit, starting location and xsi type, plus
 * helpers: the invalidity handler, constraint checker, attribute inheritor and assertion tree
 * builder. It also keeps a running error tally. startValidation opens reporting on the handler,
 * incrementErrorCount records each failure, and getValidationErrorObject closes reporting, so they
 * are meant to be called in that order.
 */
namespace com.weldelia.ee.validate
{
	using net.sf.saxon;
	using net.sf.saxon.lib;
	using net.sf.saxon.om;
	using net.sf.saxon.s9api;
	using net.sf.saxon.trans;
	using net.sf.saxon.type;
	using net.sf.saxon.value;

	public class ValidationContext : ConversionRules
	{
		private ValidationParams validationParams;
		private Controller controller;
		private InvalidityHandler invalidityHandler;
		private SchemaType xsiType;
		private AttributeInheritor attributeInheritor;
		private ConstraintChecker constraintChecker;
		private string errorCode;
		private int errorCount = 0;
		/// <summary>
		/// With the default, incrementErrorCount never signals the limit in practice. With a limit
		/// of 1, the first failure brings the count to 1 and signals it at once.
		/// </summary>
		private int errorLimit = int.MaxValue;
		private Location initiatingLocation;
		private ValidationFailure firstFailure = null;
		private AssertionTreeBuilder assertionTreeBuilder = null;

		public ValidationContext(ConversionRules rules)
		{
			errorCount = 0;
			errorLimit = int.MaxValue;
			firstFailure = null;
			assertionTreeBuilder = null;
			// Copies the supplied conversion rules into this object, which is itself a
			// ConversionRules.
			rules.copyTo(this);
		}

		public virtual void setInitiatingLocation(Location initiatingLocation)
		{
			this.initiatingLocation = initiatingLocation;
		}

		public virtual void setErrorLimit(int limit)
		{
			errorLimit = limit;
		}

		public virtual void setController(Controller controller)
		{
			this.controller = controller;
		}

		public virtual void setValidationParams(ValidationParams validationParams)
		{
			this.validationParams = validationParams;
		}

		public virtual void setConstraintChecker(ConstraintChecker checker)
		{
			constraintChecker = checker;
		}

		public virtual void setErrorCode(string errorCode)
		{
			this.errorCode = errorCode;
		}

		public virtual void setAttributeInheritor(AttributeInheritor inheritor)
		{
			attributeInheritor = inheritor;
		}



		public virtual void startValidation(string systemId)
		{
			if (invalidityHandler != null)
			{
				try
				{
					invalidityHandler.startReporting(systemId);
				}
				catch (XPathException)
				{
					// If the handler cannot start, it is dropped. Later errors are then reported
					// through the filter's fallback to the pipeline's error reporter.
					invalidityHandler = null;
				}
			}
		}

		public virtual Controller getController()
		{
			return controller;
		}

		public virtual void setInvalidityHandler(InvalidityHandler invalidityHandler)
		{
			this.invalidityHandler = invalidityHandler;
		}

		public virtual void setAssertionTreeBuilder(AssertionTreeBuilder assertionTreeBuilder)
		{
			this.assertionTreeBuilder = assertionTreeBuilder;
		}

		public virtual ValidationParams getValidationParams()
		{
			return validationParams;
		}

		public virtual bool hasValidationParams()
		{
			// True only when parameters exist and are not empty.
			return validationParams != null && !validationParams.isEmpty() ? true : false;
		}

		protected internal virtual ConstraintChecker getConstraintChecker()
		{
			return constraintChecker;
		}

		public virtual AttributeInheritor getAttributeInheritor()
		{
			return attributeInheritor;
		}

		public virtual Location getInitiatingLocation()
		{
			return initiatingLocation;
		}

		protected internal virtual string getErrorCode()
		{
			return errorCode;
		}

		public virtual InvalidityHandler getInvalidityHandler()
		{
			return invalidityHandler;
		}

		public virtual AssertionTreeBuilder getAssertionTreeBuilder()
		{
			return assertionTreeBuilder;
		}

		public virtual bool incrementErrorCount(ValidationFailure failure)
		{
			// Only the first failure is kept; reportIfInvalid uses its message and code for the
			// summary exception.
			if (firstFailure == null)
			{
				firstFailure = failure;
			}
			errorCount++;
			// Returns true once the count reaches the limit. The caller uses that to abort
			// validation.
			return errorCount >= errorLimit;
		}

		public virtual int getErrorCount()
		{
			return errorCount;
		}

		public virtual ValidationFailure getFirstFailure()
		{
			return firstFailure;
		}

		public virtual Sequence getValidationErrorObject()
		{
			// Returns null when there is no handler, and an empty sequence when endReporting
			// fails, so callers can tell the two cases apart.
			if (invalidityHandler != null)
			{
				try
				{
					return invalidityHandler.endReporting();
				}
				catch (XPathException)
				{
					return EmptySequence.getInstance();
				}
			}
			return null;
		}

		public virtual SchemaType getXSIType()
		{
			return xsiType;
		}

		public virtual void setXSIType(SchemaType xsiType)
		{
			this.xsiType = xsiType;
		}
	}
}
