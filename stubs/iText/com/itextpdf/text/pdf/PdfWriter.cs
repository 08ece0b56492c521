// Replacement for iText 5 (com.itextpdf.text.pdf.PdfWriter) over iTextSharp.LGPLv2.Core: writes a document as PDF
// to a stream: encryption (passwords and permissions), compression, PDF version, tagging (a structure tree, marked
// content), viewer preferences, the language, output intents and the XMP metadata packet (with the PDF/A
// identification of a PdfAWriter and the PDF/UA identification of a tagged document that shows its title).

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfWriter : java.lang.Object
	{
		public const int RUN_DIRECTION_DEFAULT = 0;
		public const int RUN_DIRECTION_NO_BIDI = 1;
		public const int RUN_DIRECTION_LTR = 2;
		public const int RUN_DIRECTION_RTL = 3;
		/// <summary>A space-to-character ratio that puts all justification into the spaces.</summary>
		public const float NO_SPACE_CHAR_RATIO = 10000000f;
		public const int DisplayDocTitle = 1 << 17;

		internal readonly I.PdfWriter writer;

		/// <summary>The document the writer writes.</summary>
		protected internal PdfDocument pdf;

		private PdfContentByte directContent;
		private PdfContentByte directContentUnder;
		private bool xmpMetadata;
		private bool pdfA;
		private string language;
		private int viewerPreferences;
		internal global::System.DateTime creationDate = global::System.DateTime.Now;

		/// <summary>Class initialization hook the converted subclasses call.</summary>
		public static void __clinit()
		{
		}

		/// <summary>A writer of <paramref name="document"/>, whose PdfDocument listens to it (Document.addDocListener).</summary>
		public PdfWriter(PdfDocument document, java.io.OutputStream os)
		{
			pdf = document;
			writer = I.PdfWriter.GetInstance(document.document.doc, JavaStreams.of(os));
			if (!Document.compress)
				writer.CompressionLevel = I.PdfStream.NO_COMPRESSION;
		}

		internal PdfDocument getPdfDocument()
		{
			return pdf;
		}

		internal void setPdfA()
		{
			pdfA = true;
		}

		/// <summary>Encrypts the document: the passwords, the permission bits and the method (0 RC4 40 bits,
		/// 1 RC4 128 bits, 2 AES 128 bits).</summary>
		public virtual void setEncryption(byte[] userPassword, byte[] ownerPassword, int permissions, int encryptionType)
		{
			try
			{
				writer.SetEncryption(userPassword, ownerPassword, permissions, encryptionType);
			}
			catch (iTextSharp.text.DocumentException e)
			{
				throw new DocumentException(e.Message);
			}
		}

		/// <summary>The compression of the streams, 0 (none) to 9 (best).</summary>
		public virtual void setCompressionLevel(int level)
		{
			writer.CompressionLevel = level;
		}

		/// <summary>Compresses the cross-reference table and objects too (PDF 1.5 object streams).</summary>
		public virtual void setFullCompression()
		{
			writer.SetFullCompression();
		}

		public virtual void setPdfVersion(char version)
		{
			writer.PdfVersion = version;
		}

		/// <summary>Blends transparency in the RGB colour space on every page.</summary>
		public virtual void setRgbTransparencyBlending(bool blending)
		{
			writer.RgbTransparencyBlending = blending;
		}

		/// <summary>Whether closing the document closes the output stream.</summary>
		public virtual void setCloseStream(bool closeStream)
		{
			writer.CloseStream = closeStream;
		}

		public virtual void setViewerPreferences(int preferences)
		{
			viewerPreferences = preferences;
			writer.ViewerPreferences = preferences;
		}

		/// <summary>Makes the document tagged: a structure tree, with the content marked.</summary>
		public virtual void setTagged()
		{
			writer.SetTagged();
		}

		public virtual bool isTagged()
		{
			return writer.IsTagged();
		}

		/// <summary>Asks for the XMP metadata packet, written from the document's metadata when it closes.</summary>
		public virtual void createXmpMetadata()
		{
			xmpMetadata = true;
		}

		/// <summary>The output intent of the document: the colour profile of its output condition (for PDF/A, the
		/// profile its colours refer to).</summary>
		public virtual void setOutputIntents(string outputConditionIdentifier, string outputCondition, string registryName, string info, ICC_Profile colorProfile)
		{
			I.PdfIccBased icc = new I.PdfIccBased(colorProfile.profile, writer.CompressionLevel);
			I.PdfIndirectReference iccRef = writer.AddToBody(icc).IndirectReference;
			I.PdfDictionary intent = new I.PdfDictionary(new I.PdfName("OutputIntent"));
			intent.Put(new I.PdfName("S"), new I.PdfName(pdfA ? "GTS_PDFA1" : "GTS_PDFX"));
			intent.Put(new I.PdfName("OutputConditionIdentifier"), new I.PdfString(outputConditionIdentifier, I.PdfObject.TEXT_UNICODE));
			if (!string.IsNullOrEmpty(outputCondition))
				intent.Put(new I.PdfName("OutputCondition"), new I.PdfString(outputCondition, I.PdfObject.TEXT_UNICODE));
			if (!string.IsNullOrEmpty(registryName))
				intent.Put(new I.PdfName("RegistryName"), new I.PdfString(registryName, I.PdfObject.TEXT_UNICODE));
			if (!string.IsNullOrEmpty(info))
				intent.Put(new I.PdfName("Info"), new I.PdfString(info, I.PdfObject.TEXT_UNICODE));
			intent.Put(new I.PdfName("DestOutputProfile"), iccRef);
			writer.ExtraCatalog.Put(new I.PdfName("OutputIntents"), new I.PdfArray(intent));
		}

		public virtual void addAnnotation(PdfAnnotation annotation)
		{
			writer.AddAnnotation(annotation.annotation);
			pdf?.addAnnotation(annotation);
		}

		/// <summary>Embeds a file in the document (its attachments).</summary>
		public virtual void addFileAttachment(string description, byte[] fileStore, string file, string fileDisplay)
		{
			writer.AddFileAttachment(description, fileStore, file, fileDisplay);
		}

		/// <summary>The content over the page's text and graphics.</summary>
		public virtual PdfContentByte getDirectContent()
		{
			if (directContent == null)
				directContent = new PdfContentByte(writer.DirectContent, this);
			return directContent;
		}

		/// <summary>The content under the page's text and graphics.</summary>
		public virtual PdfContentByte getDirectContentUnder()
		{
			if (directContentUnder == null)
				directContentUnder = new PdfContentByte(writer.DirectContentUnder, this);
			return directContentUnder;
		}

		/// <summary>Page <paramref name="pageNumber"/> of another PDF, to be drawn as a template.</summary>
		public virtual PdfImportedPage getImportedPage(PdfReader reader, int pageNumber)
		{
			try
			{
				return new PdfImportedPage(writer.GetImportedPage(reader.reader, pageNumber), this);
			}
			catch (global::System.ArgumentException e)
			{
				throw new java.lang.IllegalArgumentException(e.Message);
			}
		}

		internal void setLanguage(string language)
		{
			this.language = language;
		}

		internal virtual void beforeOpen(Document document)
		{
			// The creation date the information dictionary and the XMP packet share.
			creationDate = global::System.DateTime.Now;
			document.doc.AddCreationDate(creationDate);
		}

		internal virtual void beforeClose(Document document)
		{
			if (language != null)
				writer.ExtraCatalog.Put(PdfName.LANG.name, new I.PdfString(language, I.PdfObject.TEXT_UNICODE));
			if (xmpMetadata)
				writer.XmpMetadata = XmpPacket.write(document, this);
		}

		/// <summary>Whether the document claims PDF/UA: tagged, and showing its title.</summary>
		internal bool isPdfUA()
		{
			return isTagged() && (viewerPreferences & DisplayDocTitle) != 0;
		}

		/// <summary>The PDF/A part and conformance level, for the XMP packet; null when not PDF/A.</summary>
		internal virtual PdfAConformanceLevel getConformanceLevel()
		{
			return null;
		}
	}
}
