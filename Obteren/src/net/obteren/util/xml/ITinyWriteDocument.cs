namespace net.obteren.util.xml
{
	using TinyException = net.obteren.env.xml.TinyException;

	/// <summary>
	/// Implement this interface to create a document that can be created with ITinyWriteElements
	/// and someone can then call complete to initialize the operation of writing the document.
	/// </summary>
	public interface ITinyWriteDocument : ITinyWriteElement
	{
		/// <summary>
		/// Signals this document is completely defined and to write it out. </summary>
		/// <exception cref="java.io.IOException"> </exception>
		/// <exception cref="TinyException"> </exception>
		void complete();

		/// <summary>
		/// Add a processing instruction to the document.
		/// </summary>
		/// <exception cref="TinyException"> </exception>
		ITinyWriteDocument addProcessingInstruction(string strTarget, string strData);
	}

}
