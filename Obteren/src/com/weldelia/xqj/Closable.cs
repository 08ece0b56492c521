using System;
using javax.xml.xquery;
using java.io;
using java.lang;
using Console = System.Console;
using Exception = System.Exception;
using Type = System.Type;

namespace com.weldelia.xqj{
	/// <summary>
	/// Base class for XQJ objects that can be closed, either directly or by
	/// closing the container they belong to.
	/// </summary>
	public abstract class Closable : java.lang.Object {

		/// <summary>
		/// No container specified (yet). This means that the closable is still
		/// usable, until it is explicitly closed.
		/// </summary>
		private Closable container;

		/// <summary>
		/// This flag indicates whether the XQJ object whose behaviour is controlled by
		/// this Closable has been closed or not. Note that the object functions as closed if either
		/// this flag is set, or the container (if any) is closed
		/// </summary>
		private bool closed = false;


		/// <seealso cref="com.weldelia.xqj.Closable#isClosed()"/>
		public bool isClosed() {
			// Closing is propagated lazily. Closing a container does not notify its dependents; a
			// dependent notices and marks itself closed the next time it is asked. Once set, the
			// closed flag stays set even if the container is later replaced.
			if (container != null && container.isClosed()) {
                close();
			}
			return closed;
		}

		/// <seealso cref="com.weldelia.xqj.Closable#close()"/>
		public void close() {
			// Closing is idempotent. Closing does not close any objects that use this one as their
			// container; they observe it through isClosed.
			closed = true;
		}

		/// <summary>
		/// Sets the container of this dependent object
		/// </summary>
		/// <param name="container">the container: if this is closed, so is the dependent object</param>
		public void setClosableContainer(Closable container) {
			this.container = container;
		}

		/// <summary>
		/// Internal check if the object is open, and throw exception if not
		/// </summary>
		/// <exception cref="XQException">if the object is closed</exception>
		internal void checkNotClosed() //throws XQException
		{
			// Every call goes through isClosed, so a closed container makes this object fail here
			// as well.
			if (isClosed()) {
				string msg = "The XQJ object has been closed";
				throw new XQException(msg);
			}
		}
	}
} // End of com.weldelia.xqj.Closable
