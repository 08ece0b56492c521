using System;
using java.io;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.util.xml;
using IOException = java.io.IOException;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Creates an schema that can be loaded into Obteren's Userdefine tag schema and then the tags can be dropped into
	/// the template at the spot. Use:
	/// java net.obteren.xmlreport.GetSchemaVisitor template-file.xml schema-file.xml
	/// This schema can be used transparently in Studio w/ either OOXML or Word tags, but only w/ tags (not code) in reports made
	/// with the ODF template processor.
	/// </summary>
	public class GetSchemaVisitor : java.lang.Object
	{
		/// <summary>
		/// Creates a schema that can be in the Obteren UDT if you are using tags instead of code.
		/// </summary>
		/// <param name="docToken">        Document tag containing the report template. </param>
		/// <param name="xmlSchema">       Output file to write to. </param>
		/// <exception cref="IOException"> On reading/writing failure. </exception>
		/// <exception cref="TagException"> On redundent setups or tags in table fields. </exception>
		public static void process(Document docToken, OutputStream xmlSchema)
		{
			try

			{
				// Creates the XML writer on the caller's stream; the caller keeps ownership of the
				// stream.
				var xml = net.obteren.env.xml.TinyWriteDocument.createDocument(xmlSchema, false);
				xml.addComment("ObriTro UDT schema file");

				// The root element of the schema the tag palette loads; every tag, table and
				// folder goes beneath it.
				var reportSetup = xml.addElement("obteren-user-tags");
				reportSetup.addComment(
					"These tag elements become the tree nodes in the UDT window.\nYou may also place a <folder> node in the list (see end of file).");

				// Stack of open output elements. New nodes are always added to the top entry,
				// opening tags push their element, and matched end tags pop it. The root "tags"
				// element stays at the bottom.
				var list = new ArrayList();
				list.add(reportSetup.addElement("tags"));

				var tableCount = 0;
				// Counts end tags reached when no opened element was left to close. Such end tags
				// are written as plain nodes instead of popping the stack.
				int netLoops = 0;
				// The explanatory comment is written once, before the first tag that is not an end
				// tag.
				var first = true;

				var li = new DocIterator(docToken);
				while (li.hasNext())
				{
					var elem = li.next();

					if (elem is BaseTag)
					{
						BaseTag tag = (BaseTag)elem;
						switch (tag.getXmlType())
						{
							case BaseTag.XML_ENDFOREACH:
							case BaseTag.XML_ENDIF:
							case BaseTag.XML_ENDLINK:
							case BaseTag.XML_XENDSWITCH:
							case BaseTag.XML_ENDRESIZE:
							case BaseTag.XML_XEND:
							case BaseTag.XML_ENDTABLEROWS:
							{
								// A matched end tag can pop safely only while the stack holds more
								// than netLoops entries besides the root. Otherwise popping would
								// remove the root "tags" element.
								if (netLoops + 1 < list.size())
								{
									processTag(elem, list, false);
									continue;
								}
								TRAP.trap();
								if (netLoops > 0)
									netLoops--;
								// Written as an unmatched node, so the stack is left as it is.
								processTag(elem, list, true);
								continue;
							}
							default:
							{
								if (first)
								{
									first = false;
									((ITinyWriteElement)list.get(list.size() - 1)).addComment(
										"Obteren tags are placed using their name and attributes for their properties.\nforEach, if, and link nodes may have tags, text, and folder nodes between the start and end node.\nYou may also add the description attribute which will be the tooltip for this node in the UDT window.");
								}
								processTag(elem, list, false);
								continue;
							}
						}
					}

					if (elem is ElementTable)
					{
						// Only tables near the top of the document are exported. Deeper tables,
						// such as tables nested in cells, are skipped.
						if (li.getDepth() > 2)
							continue;
						if (tableCount == 0)
							((ITinyWriteElement)list.get(list.size() - 1)).addComment(
								"Each table has a name, description, 1..N rows and each row has 1..N cells.\nEach row must have the same number of cells. Merging of cells is not supported.\nThe contents of each cell can be tags, text, and/or folders.");
						ElementTable table = (ElementTable)elem;
						tableCount++;
						// Tables are named by position. For example, the third table exported is
						// named "table 3", with the description "table 3 description".
						var tableElem = ((ITinyWriteElement)list.get(list.size() - 1)).addElement("table");
						tableElem.addAttribute("name", "table " + tableCount);
						tableElem.addAttribute("description", "table " + tableCount + " description");

						// The stack size before the table, used to undo any pushes made while the
						// table was processed.
						int listCnt = list.size();
						for (var r = 0; r < table.getNumRows(); r++)
						{
							ElementRow row = table.getRow(r);
							var rowElem = tableElem.addElement("row");
							for (var c = 0; c < row.getNumCells(); c++)
							{
								ElementCell cell = row.getCell(c);

								var cellElem = rowElem.addElement("cell");
								// Each cell has its own one-entry parent stack, so cell contents
								// cannot reach the outer stack. Tags in a cell are passed as
								// unmatched, so they never push or pop.
								var cellStack = new ArrayList();
								cellStack.add(cellElem);

								var liX = cell.getBody().iterator();
								while (liX.hasNext())
								{
									var elemX = (Element)liX.next();

									if (elemX is ElementText)
										cellElem.addElement("text").setText(((ElementText)elemX).getText());
									else if (elemX is BaseTag)
										processTag(elemX, cellStack, true);
								}
							}
						}

						// Trims the outer stack back to its size before the table.
						while (listCnt < list.size())
						{
							TRAP.trap();
							list.remove(list.size() - 1);
						}
						TRAP.trap(listCnt != list.size());
						// Adds the number of entries removed above, so later end tags are not
						// matched against elements already dropped.
						netLoops += listCnt - list.size();
					}
				}
				((ITinyWriteElement)list.get(list.size() - 1)).addComment(
					"folder example:\n<folder name='Folder name' description='Place folder description here'>\n<out select='/node' nickname='My node'/>\n</folder>\n");
				// Finishes the document on the output stream; any writer error surfaces as a
				// TinyException.
				xml.complete();
			}
			catch (net.obteren.env.xml.TinyException e)
			{
				// Writer errors are rethrown as a TagException with code 8, keeping the original
				// as the cause.
				throw new net.obteren.tags.TagException(8, e.getMessage(), null, e);
			}
		}

		/// <exception cref="net.obteren.env.xml.TinyException"> If invalid xml. </exception>
		private static void processTag(Element elem, ArrayList parents, bool unmatched)
		{
			BaseTag tag = (BaseTag)elem;
			// XML element names cannot contain spaces. For example, a tag node name "for each"
			// becomes the element "for-each".
			var node = tag.tagNodeName().Replace(' ', '-');
			var output = ((ITinyWriteElement)parents.get(parents.size() - 1)).addElement(node);
			var li = tag.getAttributes().entrySet().iterator();
			while (li.hasNext())
			{
				var entry = (java.util.Map.Entry)li.next();
				// Every tag attribute is copied unchanged onto the output element.
				output.addAttribute((string)entry.getKey(), (string)entry.getValue());
			}

			// Unmatched tags are only written. They never change the parent stack.
			if (!unmatched)
				switch (tag.getXmlType())
				{
					case BaseTag.XML_FOREACH:
					case BaseTag.XML_IF:
					case BaseTag.XML_LINK:
					case BaseTag.XML_SWITCH:
					case BaseTag.XML_RESIZE:
					case BaseTag.XML_FOREACHALL:
					case BaseTag.XML_TABLEROWS:
					{
						// Opening tags become the parent of the nodes that follow until their end
						// tag. The placeholder text marks where content may go.
						parents.add(output);
						output.addElement("text").setText("optionally add text and/or tags here");
						return;
					}
					case BaseTag.XML_ENDFOREACH:
					case BaseTag.XML_ENDIF:
					case BaseTag.XML_ENDLINK:
					case BaseTag.XML_XENDSWITCH:
					case BaseTag.XML_ENDRESIZE:
					case BaseTag.XML_XEND:
					case BaseTag.XML_ENDTABLEROWS:
					{
						parents.remove(parents.size() - 1);
						return;
					}
				}
		}

		/// <summary>
		/// Creates the schema file for a template. Use:
		/// java net.obteren.xmlreport.GetSchemaVisitor template-file.xml schema-file.xml
		/// The schema can be used transparently in Studio w/ either OOXML or Word tags, but only w/ tags (not code) in reports made
		/// with the ODF template processor.
		/// </summary>
		/// <param name="args"> command-line parameters: the template file and the schema file. </param>
		/// <exception cref="Exception"> On any errors. </exception>
		public static void main(string[] args)
		{
			// Exactly two arguments are expected, the template path and the schema path. Any other
			// count prints usage and returns without an exception.
			if (args.Length != 2)
			{
				java.lang.System.err.println("usage: GetSchemaVisitor template_file schema_file");
				return;
			}
			FileInputStream src;

			try
			{
				// Open failures are reported with the absolute path and then rethrown.
				src = new FileInputStream(args[0]);
			}
			catch (FileNotFoundException e)
			{
				java.lang.System.err.println("File not found: " + new File(args[0]).getAbsolutePath());
				throw e;
			}
			java.lang.System.@out.println("Template: " + new File(args[0]).getAbsolutePath());

			FileOutputStream dest;
			try
			{
				// Creating the stream truncates an existing schema file.
				dest = new FileOutputStream(args[1]);
			}
			catch (FileNotFoundException e)
			{
				java.lang.System.err.println("File not found: " + new File(args[1]).getAbsolutePath());
				throw e;
			}
			java.lang.System.@out.println("  Report: " + new File(args[1]).getAbsolutePath());

			var pReport = new ProcessTxt(src);
			pReport.processSetup();
			pReport.buildSchema(dest);
			dest.close();
			java.lang.System.@out.println("Schema file created");
		}
	}
}
