// Replacement for the Java runtime (IKVM + JDK): java.lang.Throwable, a System.Exception with the Java members.

using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class Throwable : global::System.Exception
	{
		private readonly string detailMessage;

		// The cause; "this" until a constructor or initCause sets it, as in Java.
		[global::System.NonSerialized]
		private global::System.Exception cause;

		[global::System.NonSerialized]
		private StackTraceElement[] stackTrace;

		public Throwable()
			: base(null)
		{
			this.cause = this;
		}

		public Throwable(string message)
			: base(message)
		{
			this.detailMessage = message;
			this.cause = this;
		}

		public Throwable(string message, global::System.Exception cause)
			: base(message, cause)
		{
			this.detailMessage = message;
			this.cause = cause;
		}

		public Throwable(global::System.Exception cause)
			: base(cause == null ? null : instancehelper_toString(cause), cause)
		{
			this.detailMessage = cause == null ? null : instancehelper_toString(cause);
			this.cause = cause;
		}

		protected Throwable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.detailMessage = base.Message;
			this.cause = InnerException;
		}

		public override string Message
		{
			get { return getMessage() ?? base.Message; }
		}

		public virtual string getMessage()
		{
			return detailMessage;
		}

		public virtual string getLocalizedMessage()
		{
			return getMessage();
		}

		public virtual global::System.Exception getCause()
		{
			return ReferenceEquals(cause, this) ? null : cause;
		}

		public virtual global::System.Exception initCause(global::System.Exception cause)
		{
			if (!ReferenceEquals(this.cause, this))
			{
				throw new IllegalStateException("Can't overwrite cause with " + (cause == null ? "a null" : instancehelper_toString(cause)), this);
			}
			if (ReferenceEquals(cause, this))
			{
				throw new IllegalArgumentException("Self-causation not permitted", this);
			}
			this.cause = cause;
			return this;
		}

		public virtual string toString()
		{
			string name = Class.of(GetType()).getName();
			string message = getLocalizedMessage();
			return message != null ? name + ": " + message : name;
		}

		public override string ToString()
		{
			return toString();
		}

		public virtual void printStackTrace()
		{
			instancehelper_printStackTrace(this);
		}

		public virtual StackTraceElement[] getStackTrace()
		{
			if (stackTrace == null)
			{
				stackTrace = StackTraceElement.of(this);
			}
			return (StackTraceElement[])stackTrace.Clone();
		}

		public virtual void setStackTrace(StackTraceElement[] stackTrace)
		{
			// Null elements are kept here, where Java throws NullPointerException if any element
			// is null.
			this.stackTrace = (StackTraceElement[])stackTrace.Clone();
		}

		// Marks where converted code suppresses the stack trace capture of the next throw; nothing to do here.
		public static void __n350b49d78442d68bfb57f494()
		{
		}

		// The Java members on any exception, converted Java or .NET.
		public static string instancehelper_getMessage(global::System.Exception e)
		{
			return e is Throwable t ? t.getMessage() : e.Message;
		}

		public static string instancehelper_getLocalizedMessage(global::System.Exception e)
		{
			return e is Throwable t ? t.getLocalizedMessage() : e.Message;
		}

		public static global::System.Exception instancehelper_getCause(global::System.Exception e)
		{
			return e is Throwable t ? t.getCause() : e.InnerException;
		}

		public static string instancehelper_toString(global::System.Exception e)
		{
			if (e is Throwable t)
			{
				return t.toString();
			}
			string name = Class.of(e.GetType()).getName();
			return e.Message != null ? name + ": " + e.Message : name;
		}

		public static StackTraceElement[] instancehelper_getStackTrace(global::System.Exception e)
		{
			return e is Throwable t ? t.getStackTrace() : StackTraceElement.of(e);
		}

		public static void instancehelper_setStackTrace(global::System.Exception e, StackTraceElement[] stackTrace)
		{
			if (e is Throwable t)
			{
				t.setStackTrace(stackTrace);
			}
		}

		public static void instancehelper_printStackTrace(global::System.Exception e)
		{
			global::System.IO.TextWriter err = global::System.Console.Error;
			err.WriteLine(instancehelper_toString(e));
			foreach (StackTraceElement element in instancehelper_getStackTrace(e))
			{
				err.WriteLine("\tat " + element.toString());
			}
			global::System.Exception c = instancehelper_getCause(e);
			// Causes are followed at most 100 deep, and each of their frames is printed in full;
			// Java instead writes frames shared with the enclosing trace as "... n more", lists
			// suppressed exceptions and stops at a circular reference.
			for (int depth = 0; c != null && depth < 100; depth++)
			{
				err.WriteLine("Caused by: " + instancehelper_toString(c));
				foreach (StackTraceElement element in instancehelper_getStackTrace(c))
				{
					err.WriteLine("\tat " + element.toString());
				}
				c = instancehelper_getCause(c);
			}
		}
	}
}
