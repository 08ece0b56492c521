using System;
using net.obteren.document.element.drawing;
using net.obteren.env.xml;
using net.obteren.util;

namespace net.obteren.format.drawingml
{
	/// 
	/// Outputs DrawingML content such that Office can apply serialization/de-serialization
	/// behaviour.
	/// 
	public class DrawingMLOutput : java.lang.Object
	{
		public DrawingMLOutput()
		{
		}

		/// <summary>
		/// Renumbers a copied diagram so its id, name and part filenames stay unique within the
		/// output document. mapObjectId and idName gather the ids and name numbers already in use
		/// across calls. rIdList is read by position and must hold one relationship id per drawing
		/// file, in the same order.
		/// </summary>
		public static void update(net.obteren.document.element.drawing.ElementDrawing element, java.util.Map mapObjectId, java.util.List idName, java.util.List rIdList, string prefix, string @namespace, string xpath)
		{
			java.util.Iterator drawingFiles = element.getDrawingFiles().iterator();
			try
			{
				TinyDocument tinyDocument = TinyDocument.load(new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(element.getXmlDrawing())));
				TinyElement tinyElement = (TinyElement)tinyDocument.selectSingleNode(prefix, @namespace, xpath);
				if (tinyElement != null)
				{
					string text = tinyElement.getAttribute("id");
					// With no id attribute, numbering starts at 1.
					int num = 1;
					if (!StringUtils.isNullOrEmpty(text))
					{
						num = java.lang.Integer.parseInt(text);
					}

					// The new id is one above the highest id already in use, or the element's own
					// id when that is higher.
					for (java.util.Iterator enumerator = mapObjectId.keySet().iterator(); enumerator.hasNext(); )
					{
						java.lang.Integer num2 = (java.lang.Integer)enumerator.next();
						num = Math.Max(num, num2.intValue() + 1);
					}

					// Maps the new id to the original one; an absent or empty original id makes
					// Integer.valueOf throw.
					mapObjectId.put(java.lang.Integer.valueOf(num), java.lang.Integer.valueOf(text));
					string text2 = java.lang.Integer.toString(num);
					tinyElement.addAttribute("id", text2);
					int num3 = 1;
					string prefix2 = "Diagram ";
					string attribute = tinyElement.getAttribute("name");
					if (!StringUtils.isNullOrEmpty(attribute))
					{
						// A name such as "Diagram 3" is split into its prefix "Diagram " and the
						// number 3; a name whose last word is not a number keeps the defaults.
						int num4 = attribute.LastIndexOf(' ');
						if (num4 != -1)
						{
							try
							{
								num3 = java.lang.Integer.parseInt(attribute.Substring(num4 + 1));
								prefix2 = attribute.Substring(0, num4).Trim() + " ";
							}
							catch (java.lang.NumberFormatException)
							{
								net.obteren.env.TRAP.trap();
							}
						}
					}

					for (java.util.Iterator enumerator2 = idName.iterator(); enumerator2.hasNext(); )
					{
						java.lang.Integer num5 = (java.lang.Integer)enumerator2.next();
						num3 = Math.Max(num3, num5.intValue() + 1);
					}

					idName.add(java.lang.Integer.valueOf(num3));
					tinyElement.addAttribute("name", prefix2 + num3);
					// When the id changed, the shape references that end with the old id are
					// rewritten to the new one, and the creation id gets a fresh GUID.
					if (!text.Equals(text2))
					{
						tinyElement = (TinyElement)tinyDocument.selectSingleNode("a14", "http://schemas.microsoft.com/office/drawing/2010/main", "//a14:compatExt");
						if (tinyElement != null)
						{
							string attribute2 = tinyElement.getAttribute("spid");
							if (attribute2 != null && attribute2.EndsWith(text))
							{
								tinyElement.addAttribute("spid", attribute2.Substring(0, attribute2.Length - text.Length) + text2);
							}
						}
						tinyElement = (TinyElement)tinyDocument.selectSingleNode("a16", "http://schemas.microsoft.com/office/drawing/2014/main", "//a16:creationId");
						if (tinyElement != null)
						{
							string attribute3 = tinyElement.getAttribute("id");
							if (!StringUtils.isNullOrEmpty(attribute3))
							{
								tinyElement.addAttribute("id", "{" + Guid.NewGuid().ToString() + "}");
							}
						}
					}
					// dgm:relIds must exist once drawing files are present, because the attribute
					// writes below assume a non-null element.
					tinyElement = (TinyElement)tinyDocument.selectSingleNode("dgm", "http://schemas.openxmlformats.org/drawingml/2006/diagram", "//dgm:relIds");
					int num6 = -1;
					while (drawingFiles.hasNext())
					{
						num6++;
						net.obteren.env.TRAP.trap(num6 > 0);
						ElementDrawing.DrawingFile drawingFile = (ElementDrawing.DrawingFile)drawingFiles.next();
						string filename = drawingFile.getFilename();
						string text3 = (string)rIdList.get(num6);
						int num7 = filename.LastIndexOf('.');
						int num8 = filename.LastIndexOf('/');
						string st = "";
						// Each part type records its relationship id on the matching relIds
						// attribute; the drawing part has no attribute there.
						if (drawingFile.getType().EndsWith("diagramData"))
						{
							st = "data";
							tinyElement.addAttribute("r:dm", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", text3);
						}
						else if (drawingFile.getType().EndsWith("diagramLayout"))
						{
							st = "layout";
							tinyElement.addAttribute("r:lo", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", text3);
						}
						else if (drawingFile.getType().EndsWith("diagramQuickStyle"))
						{
							st = "quickStyle";
							tinyElement.addAttribute("r:qs", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", text3);
						}
						else if (drawingFile.getType().EndsWith("diagramColors"))
						{
							st = "colors";
							tinyElement.addAttribute("r:cs", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", text3);
						}
						else if (drawingFile.getType().EndsWith("diagramDrawing"))
						{
							st = "drawing";
						}
						// The file is renamed to the part kind plus the name number, keeping its
						// folder and extension: "diagrams/data1.xml" with number 4 becomes
						// "diagrams/data4.xml". The filename needs an extension, otherwise the
						// substring call throws.
						filename = filename.Substring(0, num8 + 1) + st + num3 + filename.Substring(num7);
						drawingFile.setFilename(filename);
						drawingFile.setId(text3);
					}
					element.setXmlDrawing(tinyDocument.buildString(false));
				}
			}
			catch (TinyException ex3)
			{
				net.obteren.env.TRAP.trap();
				throw new java.lang.RuntimeException(ex3.getMessage());
			}
			catch (java.io.UnsupportedEncodingException ex4)
			{
				net.obteren.env.TRAP.trap();
				throw new java.lang.RuntimeException(ex4.getMessage());
			}
		}
	}
}
