/*
 * A runtime exception for the XML layer that keeps the cause it was given in its own field and
 * returns it from getCause. The overloads that take a Java exception cast it and forward, and the
 * message-only constructor leaves the cause null.
 */
using java.lang;
using System;
using System.Runtime.Serialization;
using Exception = java.lang.Exception;

namespace net.obteren.env.xml
{
	[Serializable]
	public class TinyException : ObterenRuntimeException
	{
		private System.Exception cause;

		public TinyException(string str, System.Exception t) : base(str, t)
		{
			cause = t;
		}

		public TinyException(string str, Exception e) : this(str, (System.Exception)e)
		{
		}

		public TinyException(System.Exception t) : base(Throwable.instancehelper_getMessage(t), t)
		{
			cause = t;
		}

		public TinyException(string str) : base(str)
		{
		}

		public TinyException(Exception e) : this((System.Exception)e)
		{
		}

		public override System.Exception getCause()
		{
			return cause;
		}

		protected TinyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
