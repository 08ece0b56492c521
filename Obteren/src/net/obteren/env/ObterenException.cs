using System;
using IKVM.Attributes;
namespace net.obteren.env
{
	
	/// <summary>This class, thrown if there's an error loading or filling in the docuemnt which
	/// indicate the application doesn't work (all other exceptions indicate user
	/// errors or bad input data (ie. templates and data).
	/// </summary>
	/// <since> V1.0
	/// </since>
	[Serializable]
	public class ObterenException:java.lang.Exception
	{
		/// <summary>
		/// This stays null until setFullTag is called; no constructor sets it.
		/// </summary>
		private System.String fullTag;
		/// <summary>
		/// This stays null unless setDocPos is called or it is copied from a source exception.
		/// </summary>
		private net.obteren.format.DocumentPosition docPos;
		
		/// <summary> Creates a new ObterenException indicating a problem creating or
		/// executing a template.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ObterenException():base()
		{
		}
		
		/// <summary> Creates a new ObterenException indicating a problem creating or
		/// executing a template.
		/// </summary>
		/// <param name="message">The message to display describing the error.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ObterenException(System.String message):base(message)
		{
		}
		
		/// <summary> Creates a new ObterenException indicating a problem creating or
		/// executing a template.
		/// </summary>
		/// <param name="message">The message to display describing the error.
		/// </param>
		/// <param name="cause">The source of the error.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ObterenException(System.String message, System.Exception cause):base(message, cause)
		{
		}
		
		/// <summary>Creates a copy of the given object.
		/// </summary>
		/// <param name="src">The source object to copy.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ObterenException(ObterenException src):base(java.lang.Throwable.instancehelper_getMessage(src), java.lang.Throwable.instancehelper_getCause(src))
		{
			// Copying an exception is treated as worth stopping at while debug mode is on; it has
			// no effect otherwise.
			net.obteren.env.TRAP.trap();
			// The stack trace of src is reused so the copy points to where the original was
			// thrown, not to this constructor.
			java.lang.Throwable.instancehelper_setStackTrace(this, java.lang.Throwable.instancehelper_getStackTrace(src));
			// docPos is deep-copied so changes to the copy's position do not affect src; fullTag
			// is not copied and stays null.
			if (src.docPos != null)
				this.docPos = new net.obteren.format.DocumentPosition(src.docPos);
		}
		
		/// <summary> Gets the full template tag/field/algorithm (whichever was being resolved) that caused this error.</summary>
		/// <returns> the full template tag.
		/// </returns>
		public virtual System.String getFullTag()
		{
			// This may be null if no tag was set.
			return fullTag;
		}
		
		/// <summary> Sets the full template tag/field/algorithm (whichever was being resolved) that caused this error.</summary>
		/// <param name="tag">The full tag being processed at the time.
		/// </param>
		public virtual void setFullTag(System.String tag)
		{
			fullTag = tag;
		}
		
		/// <summary> Gets the location in the original template where the problem can be found.
		/// </summary>
		/// <returns> the docPos in the template where the error occurred.
		/// </returns>
		public virtual net.obteren.format.DocumentPosition getDocPos()
		{
			// This may be null when no position is known.
			return docPos;
		}
		
		/// <summary> Sets the location in the original template where the problem can be found.
		/// </summary>
		/// <param name="docPos">The location in the template where the error occurred.
		/// </param>
		public virtual void setDocPos(net.obteren.format.DocumentPosition docPos)
		{
			// The reference is stored as given, not copied, so later changes to the caller's
			// object show here.
			this.docPos = docPos;
		}
		
		[HideFromJavaAttribute]
		protected ObterenException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
	}
}
