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
	public class ObterenRuntimeException:java.lang.RuntimeException
	{
		/// <summary> Creates a new ObterenRuntimeException indicating a problem creating or
		/// executing a template.
		/// </summary>
		/// <param name="message">The message to display describing the error.
		/// </param>
		/// <param name="cause">The source of the error.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ObterenRuntimeException(System.String message, System.Exception cause):base(message, cause)
		{
		}
		
		/// <summary> Creates a new ObterenRuntimeException indicating a problem creating or
		/// executing a template.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ObterenRuntimeException():base()
		{
		}
		
		/// <summary> Creates a new ObterenRuntimeException indicating a problem creating or
		/// executing a template.
		/// </summary>
		/// <param name="message">The message to display describing the error.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ObterenRuntimeException(System.String message):base(message)
		{
		}
		/// <summary>
		/// Serialization constructor; it is needed so the exception can be rebuilt across
		/// serialization boundaries.
		/// </summary>
		[HideFromJavaAttribute]
		protected ObterenRuntimeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
	}
}
