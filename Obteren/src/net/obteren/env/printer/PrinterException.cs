using System;
using System.Runtime.Serialization;
namespace net.obteren.env.printer {
/// <summary>
/// This is thrown when a problem occurs while trying to print a document.</summary>
[Serializable]
public class PrinterException:ObterenRuntimeException {

	/// <summary>
	/// Constructs a new exception with the specified detail message and
	/// cause.
	/// </summary>
	/// <param name="str"> the detail message. </param>
	/// <param name="t"> the cause. </param>
	public PrinterException(string str, Exception t):base(str, t) {
	}

	/// <summary>
	/// Constructs a new exception with the specified detail message.
	/// </summary>
	/// <param name="str"> the detail message. </param>
	public PrinterException(string str):base(str) {
	}

	/// <summary>
	/// Constructs a new exception with no detail message.
	/// </summary>
	public PrinterException():base() {
	}

    /// <summary>
    /// Deserialization constructor, needed so this [Serializable] exception can be rebuilt from its
    /// serialized form, for example when it crosses an application domain.
    /// </summary>
    protected PrinterException(SerializationInfo info, StreamingContext context) : base(info, context)
    {

    }
}
}
