/*
 * Abstract base for one entry in a content-type table, holding a key string and the MIME type
 * mapped to it. Subclasses decide what the key means. getTypeName and getEntryName give the
 * element name and the key attribute name, so a writer can emit any entry without checking its
 * concrete type. The constants are MIME strings for Office Open XML part types, for use as the
 * contentType argument.
 */
using System;


namespace net.obteren.format
{
	public abstract class ContentType : java.lang.Object
	{
		/// <summary>
		/// Element name for this kind of entry: "Default" or "Override" in the subclasses shown.
		/// </summary>
		public abstract string getTypeName();

		/// <summary>
		/// Name of the attribute that carries getEntryValue(): "Extension" or "PartName" in the
		/// subclasses shown.
		/// </summary>
		public abstract string getEntryName();

		public virtual string getContentType()
		{
			return contentType;
		}

		/// <summary>
		/// The first argument becomes the entry value, which is a file extension or a part name
		/// depending on the subclass.
		/// </summary>
		protected internal ContentType(string entryValue, string contentType) : base()
		{
			this.entryValue = entryValue;
			this.contentType = contentType;
		}

		/// <summary>
		/// Copy constructor. It copies both string references, and since strings are immutable the
		/// two entries stay independent.
		/// </summary>
		public ContentType(ContentType src) : base()
		{
			entryValue = src.entryValue;
			contentType = src.contentType;
		}

		public virtual string getEntryValue()
		{
			return entryValue;
		}

		public const string CT_THEME = "application/vnd.openxmlformats-officedocument.theme+xml";
		public const string CT_PRESENTATION = "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml";
		public const string CT_SLIDESHOW = "application/vnd.openxmlformats-officedocument.presentationml.slideshow.main+xml";
		public const string CT_TEMPLATE = "application/vnd.openxmlformats-officedocument.presentationml.template.main+xml";
		public const string CT_PRESMACRO = "application/vnd.ms-powerpoint.presentation.macroEnabled.main+xml";
		public const string CT_SLIDE = "application/vnd.openxmlformats-officedocument.presentationml.slide+xml";
		public const string CT_LAYOUT = "application/vnd.openxmlformats-officedocument.presentationml.slideLayout+xml";
		public const string CT_SLIDEMASTER = "application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml";
		public const string CT_TBLSTYLES = "application/vnd.openxmlformats-officedocument.presentationml.tableStyles+xml";
		public const string CT_VIEWPROPS = "application/vnd.openxmlformats-officedocument.presentationml.viewProps+xml";
		public const string CT_PRESPROPS = "application/vnd.openxmlformats-officedocument.presentationml.presProps+xml";
		public const string CT_CHART = "application/vnd.openxmlformats-officedocument.drawingml.chart+xml";
		public const string CT_CONNECTIONS = "application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml";
		public const string CT_COREPROPS = "application/vnd.openxmlformats-package.core-properties+xml";
		public const string CT_PPT_MODERN_COMMENTS = "application/vnd.ms-powerpoint.comments+xml";
		public const string DRAWING_XML = "application/vnd.openxmlformats-officedocument.drawing+xml";
		public const string VML_DRAWING = "application/vnd.openxmlformats-officedocument.vmlDrawing";
		public const string PRESENTATIONML_TAGS_XML = "application/vnd.openxmlformats-officedocument.presentationml.tags+xml";
		public const string OLEOBJECT = "application/vnd.openxmlformats-officedocument.oleObject";

		private string entryValue;

		private string contentType;
	}
	
}
