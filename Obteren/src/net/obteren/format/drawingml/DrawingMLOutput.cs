/*
 * Gives a copied drawing a non-visual id and name that do not collide with ones already used, then
 * renames its diagram parts to match. It parses the element's drawing XML and selects the node
 * named by the caller's prefix, namespace and xpath. It picks the next free id above the keys of
 * mapObjectId and the next free name number above idName, records both, and updates the spid,
 * creationId and dgm:relIds attributes. Entries of rIdList are read by position, in step with the
 * element's drawing files. The XML is written back to the element, and XML errors are rethrown as
 * RuntimeException.
 */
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

		public static void update(net.obteren.document.element.drawing.ElementDrawing element, java.util.Map mapObjectId, java.util.List idName, java.util.List rIdList, string prefix, string @namespace, string xpath)
		{
			java.util.Iterator drawingFiles = element.getDrawingFiles().iterator();
			try
			{
				TinyDocument tinyDocument = TinyDocument.load(new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(element.getXmlDrawing())));
				TinyElement tinyElement = (TinyElement)tinyDocument.selectSingleNode(prefix, @namespace, xpath);
				if (tinyElement != null)
				{
					string oldId = tinyElement.getAttribute("id");
					// The id starts at the existing one, or 1 when absent, and is raised past
					// every used id: with oldId "3" and used ids {1, 5} it becomes 6.
					int idNumber = 1;
					if (!StringUtils.isNullOrEmpty(oldId))
					{
						idNumber = java.lang.Integer.parseInt(oldId);
					}

					for (java.util.Iterator enumerator = mapObjectId.keySet().iterator(); enumerator.hasNext(); )
					{
						java.lang.Integer usedId = (java.lang.Integer)enumerator.next();
						idNumber = Math.Max(idNumber, usedId.intValue() + 1);
					}

					// The new id is mapped to the old one so later references can be translated.
					mapObjectId.put(java.lang.Integer.valueOf(idNumber), java.lang.Integer.valueOf(oldId));
					string newId = java.lang.Integer.toString(idNumber);
					tinyElement.addAttribute("id", newId);
					int nameNumber = 1;
					string namePrefix = "Diagram ";
					string attribute = tinyElement.getAttribute("name");
					if (!StringUtils.isNullOrEmpty(attribute))
					{
						// A name such as "Diagram 4" splits into prefix "Diagram " and number 4;
						// if the text after the last space is not a number, the defaults "Diagram
						// " and 1 remain.
						int lastSpace = attribute.LastIndexOf(' ');
						if (lastSpace != -1)
						{
							try
							{
								nameNumber = java.lang.Integer.parseInt(attribute.Substring(lastSpace + 1));
								namePrefix = attribute.Substring(0, lastSpace).Trim() + " ";
							}
							catch (java.lang.NumberFormatException)
							{
								net.obteren.env.TRAP.trap();
							}
						}
					}

					// With a start of 4 and used numbers {4, 7}, nameNumber becomes 8.
					for (java.util.Iterator usedIterator = idName.iterator(); usedIterator.hasNext(); )
					{
						java.lang.Integer usedNumber = (java.lang.Integer)usedIterator.next();
						nameNumber = Math.Max(nameNumber, usedNumber.intValue() + 1);
					}

					idName.add(java.lang.Integer.valueOf(nameNumber));
					tinyElement.addAttribute("name", namePrefix + nameNumber);
					// Dependent attributes are rewritten only when the id actually changed.
					if (!oldId.Equals(newId))
					{
						tinyElement = (TinyElement)tinyDocument.selectSingleNode("a14", "http://schemas.microsoft.com/office/drawing/2010/main", "//a14:compatExt");
						if (tinyElement != null)
						{
							string spid = tinyElement.getAttribute("spid");
							// Only the trailing old id is swapped: spid "s12" with old id "12" and
							// new id "15" becomes "s15".
							if (spid != null && spid.EndsWith(oldId))
							{
								tinyElement.addAttribute("spid", spid.Substring(0, spid.Length - oldId.Length) + newId);
							}
						}
						tinyElement = (TinyElement)tinyDocument.selectSingleNode("a16", "http://schemas.microsoft.com/office/drawing/2014/main", "//a16:creationId");
						if (tinyElement != null)
						{
							string creationId = tinyElement.getAttribute("id");
							if (!StringUtils.isNullOrEmpty(creationId))
							{
								// Any non-empty creationId is replaced by a fresh braced GUID, so
								// the copy does not share the source's identity.
								tinyElement.addAttribute("id", "{" + Guid.NewGuid().ToString() + "}");
							}
						}
					}
					tinyElement = (TinyElement)tinyDocument.selectSingleNode("dgm", "http://schemas.openxmlformats.org/drawingml/2006/diagram", "//dgm:relIds");
					int fileIndex = -1;
					while (drawingFiles.hasNext())
					{
						fileIndex++;
						// Traps when the element has more than one drawing file.
						net.obteren.env.TRAP.trap(fileIndex > 0);
						ElementDrawing.DrawingFile drawingFile = (ElementDrawing.DrawingFile)drawingFiles.next();
						string filename = drawingFile.getFilename();
						// The relationship id is taken from the same position as the file in the
						// element's list.
						string relId = (string)rIdList.get(fileIndex);
						int extStart = filename.LastIndexOf('.');
						int lastSlash = filename.LastIndexOf('/');
						string st = "";
						if (drawingFile.getType().EndsWith("diagramData"))
						{
							st = "data";
							tinyElement.addAttribute("r:dm", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", relId);
						}
						else if (drawingFile.getType().EndsWith("diagramLayout"))
						{
							st = "layout";
							tinyElement.addAttribute("r:lo", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", relId);
						}
						else if (drawingFile.getType().EndsWith("diagramQuickStyle"))
						{
							st = "quickStyle";
							tinyElement.addAttribute("r:qs", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", relId);
						}
						else if (drawingFile.getType().EndsWith("diagramColors"))
						{
							st = "colors";
							tinyElement.addAttribute("r:cs", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", relId);
						}
						else if (drawingFile.getType().EndsWith("diagramDrawing"))
						{
							st = "drawing";
						}
						// The file is renamed by its part kind and the name number:
						// "diagrams/data1.xml" of type diagramData with nameNumber 3 becomes
						// "diagrams/data3.xml"; an unmatched type leaves st empty, giving
						// "diagrams/3.xml".
						filename = filename.Substring(0, lastSlash + 1) + st + nameNumber + filename.Substring(extStart);
						drawingFile.setFilename(filename);
						drawingFile.setId(relId);
					}
					// Written back only when the xpath node was found; otherwise the element is
					// left unchanged.
					element.setXmlDrawing(tinyDocument.buildString(false));
				}
			}
			catch (TinyException ex)
			{
				net.obteren.env.TRAP.trap();
				throw new java.lang.RuntimeException(ex.getMessage());
			}
			catch (java.io.UnsupportedEncodingException ex)
			{
				net.obteren.env.TRAP.trap();
				throw new java.lang.RuntimeException(ex.getMessage());
			}
		}
	}
}
