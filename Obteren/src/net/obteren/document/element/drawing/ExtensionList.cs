#pragma warning disable 1522, 109, 1591, 1684
using System;

namespace net.obteren.document.element.drawing
{

	/**
	 * Represents extension metadata in the source file.<br/>
	 * For a DOCX stored in a DCM file, where the DCM and DOCX can be moved to other users while still with all save revisions information,
	 * the only places to store that information are xref and shapes. To allow double storage with xref we wanted shapes also.
	 */
	public class ExtensionList : java.lang.Object
	{
		/**
		 * Holds XML. Other formats than XML may be added in the future and then this will be modified.
		 */
		private string xml;

		/**
		 * Create a copy of a source property.
		 *
		 * @param src Source Property
		 */
		internal ExtensionList(ExtensionList src)
		    : base()
		{
			// The string reference is shared, so the copy keeps the same XML text, including null.
			this.xml = src.xml;
		}

		/**
		 * Create a default ExtensionList.
		 */
		public ExtensionList()
		{
		}

		/**
		 * Get the XML.
		 *
		 * @return XML.
		 */
		public virtual  string getXml()
		{
			// Returns null until setXml has been called with a value.
			return this.xml;
		}

		/**
		 * Set the XML.
		 *
		 * @param xml XML.
		 */
		public virtual  void setXml(string xml)
		{
			// Null is accepted and clears the stored XML.
			this.xml = xml;
		}
	}
}
