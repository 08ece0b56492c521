/*
 * Gathers the parts of an Office drawing from a zip package into an ElementDrawing. The
 * constructor stores the package's theme part on the drawing. addFile resolves a relationship id
 * to a part, through part relationships for DOCX or drawing relationships for XLSX. It stores the
 * part's bytes, its content type and whether a .rels file sits beside it. Each a:blip or
 * asvg:svgBlip image it embeds becomes a DocHeader picture plus a media entry on the drawing. With
 * recursion on, addFile follows one dsp:dataModelExt relId. getDrawing returns the collected
 * result.
 */
using System;
using System.Text.RegularExpressions;
using IKVM.Attributes;
using net.obteren.document.element.drawing;
using net.obteren.env.xml;

namespace net.obteren.format.drawingml
{
	public class DrawingMLParser : java.lang.Object
	{
		public virtual ElementDrawing getDrawing()
		{
			return drawing;
		}

		private Relationship getReletionship(string rId)
		{
			int fileType = zipParser.getFileType();
			// Only DOCX and XLSX packages resolve relationships; any other file type gives null.
			if (fileType != net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_DOCX)
			{
				if (fileType != net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSX)
				{
					return null;
				}

				return zipParser.getDrawRelationships(rId);
			}

			return zipParser.getPartRelationship(rId);
		}

		private DrawingMLParser.DrawingFile addDrawingFile(string rId, Relationship rel)
		{
			DrawingMLParser.DrawingFile drawingFile = new DrawingMLParser.DrawingFile();
			drawingFile.Filename = net.obteren.util.FileUtils.combine(this.getRoot(), rel.getTarget());
			drawingFile.Contents = zipParser.getFile(drawingFile.Filename);
			// Part full names in the content-type table carry a leading slash, unlike the zip
			// filenames.
			drawingFile.ContentType = zipParser.getContentTypeFromPartFullName("/" + drawingFile.Filename);
			drawing.addDrawingFile(rId, rel.getType(), drawingFile.ContentType, rel.getTarget(), drawingFile.Contents, drawingFileContainsAssociatedRelFile(drawingFile.Filename));
			return drawingFile;
		}

		private void addEmbeddedResources(TinyDocument document, DrawingMLParser.DrawingFile drawingFile, net.obteren.document.DocHeader docHeader)
		{
			this.processEmbeddedResources(document, drawingFile, docHeader, "a", "http://schemas.openxmlformats.org/drawingml/2006/main", "//a:blip");
			this.processEmbeddedResources(document, drawingFile, docHeader, "asvg", "http://schemas.microsoft.com/office/drawing/2016/SVG/main", "//asvg:svgBlip");
		}

		[ThrowsAttribute(new string[] { "net.obteren.env.xml.TinyException" })]
		public virtual void addFile(string rId, net.obteren.document.DocHeader docHeader, bool recurseForRId)
		{
			Relationship reletionship = this.getReletionship(rId);
			DrawingMLParser.DrawingFile drawingFile = this.addDrawingFile(rId, reletionship);
			TinyDocument document = TinyDocument.load(new java.io.ByteArrayInputStream(drawingFile.Contents));
			this.addEmbeddedResources(document, drawingFile, docHeader);
			if (recurseForRId)
			{
				TinyElement tinyElement = (TinyElement)document.selectSingleNode("dsp", "http://schemas.microsoft.com/office/drawing/2008/diagram", "//dsp:dataModelExt");
				if (tinyElement != null && tinyElement.containsAttribute("relId"))
				{
					// Recursion is passed as false, so at most one extra level is followed.
					this.addFile(tinyElement.getAttribute("relId"), docHeader, false);
				}
			}
		}

		/// <summary>
		/// Part paths are relative to "word/" for DOCX and "xl/diagrams/" for XLSX; other types
		/// give null.
		/// </summary>
		private string getRoot()
		{
			int fileType = zipParser.getFileType();
			if (fileType != net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_DOCX)
			{
				if (fileType != net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSX)
				{
					return null;
				}

				return "xl/diagrams/";
			}

			return "word/";
		}

		private bool drawingFileContainsAssociatedRelFile(string filename)
		{
			for (java.util.Iterator enumerator = zipParser.getAllFilenames().iterator(); enumerator.hasNext(); )
			{
				string text = (string)enumerator.next();
				string relsFilename = getRelsFilename(filename);
				// Forward slashes become backslashes before comparing, so only zip listings that
				// use backslashes can match.
				relsFilename = Regex.Replace(relsFilename, "/", "\\");
				if (text.Equals(relsFilename))
				{
					return true;
				}
			}

			return false;
		}

		private string getRelsFilename(string filename)
		{
			int lastSlash = filename.LastIndexOf('/');
			// For example, "word/diagrams/data1.xml" maps to "word/diagrams/_rels/data1.xml.rels".
			return filename.Substring(0, lastSlash) + "/_rels/" + filename.Substring(lastSlash + 1) + ".rels";
		}

		private void processEmbeddedResources(TinyDocument document, DrawingMLParser.DrawingFile drawingFile, net.obteren.document.DocHeader docHeader, string prefix, string @namespace, string xpath)
		{
			TinyList tinyList = document.selectNodes(prefix, @namespace, xpath);
			for (java.util.Iterator enumerator = tinyList.iterator(); enumerator.hasNext(); )
			{
				TinyElement tinyElement = (TinyElement)enumerator.next();
				if (tinyElement != null && (tinyElement.containsAttribute("embed") || tinyElement.containsAttribute("r:embed")))
				{
					// The unprefixed embed attribute is preferred, with r:embed as the fallback.
					string text = tinyElement.getAttribute("embed");
					if (text == null)
					{
						text = tinyElement.getAttribute("r:embed");
					}
					string relsFilename = getRelsFilename(drawingFile.Filename);
					RelationshipsPart allRelationships = zipParser.getAllRelationships(relsFilename);
					Relationship relationship = allRelationships.getRelationship(text);
					string imageFilename = getImageFilename(relationship.getTarget());
					byte[] file = zipParser.getFile(imageFilename);
					imageFilename = net.obteren.env.image.ImageHandler.ensureCorrectExtension(imageFilename, file);
					// The returned picture index ties the drawing's media entry, keyed by the
					// embed id, to the picture stored in the header.
					int pictureIndex = docHeader.addPicture(imageFilename, net.obteren.format.htm.HtmlImage.stringToTypeNoError(imageFilename), file, false);
					drawing.addMedia(new ElementDrawing.DrawingImage(text, pictureIndex));
				}
			}
		}

		private string getImageFilename(string target)
		{
			// Everything up to the first slash is dropped and the root prepended: for DOCX,
			// "../media/image1.png" becomes "word/media/image1.png".
			int firstSlash = target.IndexOf('/');
			return this.getRoot() + target.Substring(firstSlash + 1);
		}

		public DrawingMLParser(OfficeZipParser zipParser)
		{
			this.zipParser = zipParser;
			this.drawing = new ElementDrawing();
			String partName = zipParser.getPartNameFromContentType("application/vnd.openxmlformats-officedocument.theme+xml");
			// The content-type table gives "/word/theme/theme1.xml"-style names, while getFile
			// takes names without the leading slash.
			if (partName.StartsWith("/"))
			{
				partName = partName.Substring(1);
			}
			byte[] file = zipParser.getFile(partName);
			this.drawing.setThemeXml(java.lang.String.newhelper(file));
		}

		private net.obteren.document.element.drawing.ElementDrawing drawing;

		private OfficeZipParser zipParser;

		/// <summary>
		/// Holds a part's resolved zip path, its raw bytes and its content type while addFile works
		/// on it.
		/// </summary>
		internal class DrawingFile : java.lang.Object
		{
			public string Filename;

			public byte[] Contents;

			public string ContentType;
		}
	}
}
