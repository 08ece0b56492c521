using java.io;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.report.data;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.util.macro;
using net.obteren.util.number;
using net.obteren.util.xml;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport.errorhandling;
using org.apache.commons.io;
namespace net.obteren.xmlreport
{

	using ObterenWrapper = net.obteren.env.ObterenWrapper;

	public partial class XmlSubNodeVisitor
	{

		private DocIterator processOut(DocIterator iterIn, OutTag outTag)
		{
			DocIterator iterPtr = iterIn;
			int removeNext = 1; // default to remove text read from  file
			DataFormatter.Display strDisplay = null;

			// set data
			object data = null;

			// see if we are doing an xls file or others (e.g., xhtml)
			int excel = (destHdr.isExcelTemplate()) ? 1 : 0;
			// see if we are working on a table cell
			int tableOnDepth = destBody.getTableOnDepth();

			string format = outTag.getFormat();
			outTag.scrubUnneededCharacterCodes();

			// if doing an xls file and in a table cell, get the formating if not already set
			if (format.Length == 0 && excel != 0 && tableOnDepth != -1)
			{
				// format not set for the tag, get it from the document
				string strFormat = destHdr.getWorkbook().findNumberFormat(destBody.getCell(tableOnDepth).getProps().getCalculatedNumFormat());
				if (strFormat != null && strFormat.Length > 0)
				{
					format = strFormat;
				}
				else if (string.Equals(outTag.getAttribute("type"), "TIME"))
				{ // they didn't set anything so we get to guess
					format = "hh:mm:ss a";
				}
				else
				{
					format = "General";
				}
			}

			try
			{
				// get data
				if (outTag.getNode().Length > 0) // XML nodes from data source tag
				{
					ObterenMacroState state = getMacroState();
					// If the equation fails, the value falls back to the node's plain output, so
					// one bad equation does not stop the report.
					if (outTag.getAttribute("equation") != null && outTag.getAttribute("equation").Length > 0)
					{ // evaluate
						try
						{
							string sp = outTag.getAttribute("equation");

							data = MacroEvaluator.evaluate(state, sp, null, nodeStack.getTopNode(outTag.getDatasource()), nodeStack.getArray(), locale, properties);
						}
						catch (Exception ex)
						{
							log.warn("processOut", ex);
							TRAP.trap();
							data = nodeStack.getTopNode(outTag.getDatasource()).getOut(outTag, nodeStack.getArray(), LocaleUtils.getSpecifiedLocaleForDataRetrieval(procReport, locale), state);
						}
					}
					else
					{
						// let node convert raw type to string (handles special elements like currentRow())
						data = nodeStack.getTopNode(outTag.getDatasource()).getOut(outTag, nodeStack.getArray(), LocaleUtils.getSpecifiedLocaleForDataRetrieval(procReport, locale), state);
					}

					// The macro state is released only on the success path. An exception thrown
					// before this line skips the release.
					releaseMacroState(state);

					errorHandler.check(outTag, data, nodeStack.getTopNode(outTag.getDatasource()), nodeStack.getArray());

					// Any non-zero data mode records the value as formatted text, including null
					// data.
					if (procReport.getDataMode() != 0)
					{
						writeDataXml(outTag, outTag.formatText(data, null, locale, false, false).getText());
					}

					// if error or null return nothing
					if (data != null)
					{
						// Data must be unboxed before the type checks below, which test for .NET
						// Number, Date and string.
						data = ObterenWrapper.unbox(data);
						// media element and no text gets written
						if (string.Equals(outTag.getAttribute("type"), "PDF"))
						{
							// PDF data is added as its own element and returns at once. No
							// display, condition or paragraph handling runs for it.
							destBody.add(new ElementPdf(outTag, new ByteArrayInputStream((byte[])data)));
							return iterIn;
						}

						// There is a bug in StringTagFormatter.dataToText where if format is defined "SHORT", "MEDIUM",
						// "LONG", or "FULL" it doesn't use it (it relies on Java's date formatter and supports a much
						// wider variety of format strings). This drastically slows down report generation
						// (an order of magnitude).
						// Work around it by stripping it out if pattern is defined (it isn't used otherwise).
						string strFormat = format; // var shortcut

						if (outTag.containsAttribute("pattern"))
						{
							// These named date styles are cleared only when a pattern is present.
							// The pattern then drives the formatting, and the named style would
							// slow formatting a great deal.
							if (string.Equals(format, "SHORT") || string.Equals(format, "MEDIUM") || string.Equals(format, "LONG") || string.Equals(format, "FULL"))
							{

								strFormat = null;
							}
						}

						strDisplay = outTag.formatText(data, strFormat, locale, false, false);
						if (log.isDebugEnabled())
						{
							log.debug("formatText(" + data + ", " + strFormat + ", " + locale + ")");
						}

						// convertFormat runs after the first formatText call, so that call sees
						// the raw format while cell handling sees the converted one.
						if (format.Length > 0)
						{
							format = OutTag.convertFormat(format);
						}

						// see if we are in a table and the given cell is a merged cell
						if (tableOnDepth != -1)
						{
							ElementCell cellSet = destBody.getCell(tableOnDepth);

							// if we have already written something to the cell (maybe multiple <out> in the same cell), then
							// we don't process as we don't know what to do...the user has screwed up (???)
							if (!cellSet.isEmpty(true))
							{
								cellSet.setValue(null);
								cellSet.setCellType(0);

								// if a string was returned and type or format was defined, convert it to the actual type
								if (strFormat != null && !strFormat.Equals("") && data is string)
								{
									Number nm = NumberUtils.tryParse((string) data, locale);
									if (nm != null)
									{
										data = nm;
										strDisplay = outTag.formatText((Number) data, format, locale, false, false);
									}
									else
									{
										object o = StringTagFormatter.dataToRaw((string) data, outTag.getAttribute("type"), format, locale, false);
										if (o is Date) // time, ObterenDate or IxriZa
										{
											data = o;
											strDisplay = outTag.formatText(data, format, locale, false, false);
										}
									}

									string s = cellSet.getText();
									// When the format starts with "$" and the cell text already
									// ends with one, the sign is removed from this value so it
									// does not appear twice.
									if (strFormat.StartsWith("$", System.StringComparison.Ordinal) && s.EndsWith("$", System.StringComparison.Ordinal))
									{
										strDisplay = new DataFormatter.Display(strDisplay.getText().Replace("$", ""), strDisplay.getColor());
									}
								}
							}
							else
							{
								int numFormat = cellSet.getProps().getCalculatedNumFormat();

								// in Excel, find the format string or add the one that is already there and use that
								if (excel != 0)
								{
									string s = destHdr.getWorkbook().findNumberFormat(cellSet.getProps().getCalculatedNumFormat());
									// if it is empty and we have a format, add it
									if (s.Length == 0 && format != null && format.Length > 0)
									{
										// A format containing "General" is not registered, so the
										// cell keeps its own number format.
										if (!format.Contains("General"))
										{
											numFormat = destHdr.getWorkbook().addNumberFormat(format);
										}
									}

									// A null format or one holding '@' marks the cell as text, and
									// the data is left as it is.
									bool isIncludeText = format == null || format.IndexOf('@') != -1;

									if (isIncludeText)
									{
										cellSet.setCellType(0);
									}
									else // convert the value
									{
										// if the data is a string and not a number, cast it to a number so we format it correctly
										if (data is string)
										{
											Number nm = NumberUtils.tryParse((string) data, locale);
											if (nm != null)
											{
												data = nm;
												strDisplay = outTag.formatText((Number) data, format, locale, false, false);
											}
											else
											{
												object o = StringTagFormatter.dataToRaw((string) data, outTag.getAttribute("type"), format, locale, false);
												if (o is Date) // time, ObterenDate or IxriZa
												{
													data = o;
													strDisplay = outTag.formatText(data, format, locale, false, false);
												}
											}
										}
									}
								}
								else if (format.Length > 0)
								{
									numFormat = destHdr.getWorkbook().addNumberFormat(format);
								}

								// if no format and has type, use it
								bool hasType = (outTag.getAttribute("type") != null && outTag.getAttribute("type").Length > 0);
								// When no format is known, the number format is chosen from the
								// type attribute. With no type, it is chosen from the data's
								// runtime class. An unknown type leaves numFormat unchanged.
								if (format.Length == 0)
								{
									if (hasType)
									{
										switch (outTag.getAttribute("type"))
										{
											case "NUMBER":
												numFormat = 3;
												break;

											case "CURRENCY":
												numFormat = destHdr.getWorkbook().addNumberFormat("\"$\"#,##0.00");
												break;

											case "PERCENT":
												numFormat = 10;
												break;

											case "BOTH":
												numFormat = 22;
												break;

											case "DATE":
												numFormat = 14;
												break;

											case "TIME":
												numFormat = 21;
												break;
										}
									}
									else
									{
										// not NULL or not specified, guess at the  the correct currency
										// these are Excel numFmtId values, taken from POI's BuiltInFormats class
										if (data is Date)
										{
											numFormat = 14; //NOI18N
										}
										else if (data is Number)
										{
											numFormat = 2; //NOI18N
										}
									}
								}

								// Cell props are copied before the format is changed, so props
								// shared with other cells are not changed along with this one.
								if (numFormat != cellSet.getProps().getCalculatedNumFormat())
								{
									cellSet.setProps(new ElementCellProps(cellSet, cellSet.getProps()));
									cellSet.getProps().setNumFormat(Integer.valueOf(numFormat));
									cellSet.setIsConditionalFormatApplied(true);
								}

								// The value was previously set kind of as part of an <if>, we had to defer setting it; if
								// it got set but the results did not pass <if>, we must clean up
								if (cellSet.getValue() != null && data != null)
								{
									// An empty string result means an earlier value left by a
									// failed condition must be flushed into the cell text and
									// cleared. Otherwise the cell would keep a value the condition
									// rejected.
									if (data is string && ((string) data).Length == 0)
									{
										DataFormatter.Display disp = outTag.formatText(cellSet.getValue(), format, locale, false, false);

										StackRun runStack = documentStack.getTopRunStack();
										// We've to respect title borders. So don't add the data to document stack runStack.CellText when
										// they are same.
										string title = runStack.getCellText().ToString();
										// Text equal to the title already in the cell is skipped,
										// so title borders are not doubled.
										if (title != null && !title.Equals(disp.getText()))
										{
											documentStack.getTopRunStack().appendCellText(disp);
										}
										cellSet.setValue(null);
									}
								}

								if (data is Number || data is Date || data is IxriZa)
								{
									TRAP.trap(data is Date);
									cellSet.setValue(data);
									// A cell already of type 2 keeps its type, and only the value
									// is replaced.
									if (cellSet.getCellType() != 2)
									{
										if (data is Number)
										{
											cellSet.setCellType(1);
										}
										else // it is a date or time
										{
											cellSet.setCellType(6);
										}
									}

									// if this cell is "text; don't include it in text;  only if is not an attribute type
									removeNext = (excel != 0 && cellSet.getCellType() != 0) ? 0 : 1;

									// If the type is set, it means that they already have converted the type and the formatting contains
									// the date/time elements -- but this approach doesn't always work. As an example a dateTime in Excel
									// does not display the date correctly. So afyer the attribute had been changed to number type
									// for (Excel file with XML report), we don't do this check for formatted text any more as the formatting is correct
									if (removeNext == 0 && hasType)
									{
										if (outTag.getAttribute("pattern") != null && outTag.getAttribute("pattern").Length > 0)
										{
											removeNext = 1;
										}
										else
										{
											// With no pattern, the cell keeps its native value
											// only when a non-text format is set. An empty format
											// or one containing '@' falls back to writing the
											// text.
											removeNext = (format != null && format.Length != 0 && format.IndexOf('@') == -1) ? 0 : 1;
										}
									}

									// put a blank in the table
									if (removeNext == 0 && !outTag.containsAttribute("condition") && (excel == 0 || !hasType))
									{
										documentStack.getTopRunStack().appendCellText(strDisplay);
									}
								}
								else
								{
									cellSet.setCellType(0);
								}
							}

						}
					}
				}
			}
			catch (DataSourceException dsEx)
			{
				// Errors the handler ignores skip the whole tag and return the original iterator.
				// Errors it does not ignore are logged and rethrown, and IO errors are wrapped in
				// a DataSourceException.
				if (!errorHandler.ignore(outTag, dsEx))
				{
					if (dsEx.getTag() == null)
					{
						// The tag is attached only when the exception lacks one, so the tag from
						// the original source is kept.
						dsEx.setProperties(outTag);
					}
					log.warn("processOut", dsEx);
					throw dsEx;
				}
				return iterIn;
			}
			catch (NumberFormatException ex)
			{
				if (!errorHandler.ignore(outTag, ex))
				{
					log.warn("processOut", ex);
					throw ex;
				}
				return iterIn;
			}
			catch (IOException ex)
			{
				if (!errorHandler.ignore(outTag, ex))
				{
					log.warn("processOut", ex);
					throw new DataSourceException("Error processing PDF read from tag select", ex, DataSourceException.INVALID_SELECT);
				}
				return iterIn;
			}

			ElementPara prevPara = documentStack.getTopRunStack().getPrevPara();
			ElementChar prevChar = documentStack.getTopRunStack().getPrevChar();

			ElementPara newPara = null;
			ElementChar newChar = null;

			// With no element body, the output goes into a fresh paragraph and run copied from the
			// previous ones, or new ones when none exist. That paragraph is closed after the text
			// is written.
			if (destBody.getElementBody() == null)
			{
				if (prevPara != null)
				{
					newPara = prevPara.duplicate(0, 0);
				}
				else
				{
					newPara = new ElementPara();
				}
				if (prevChar != null)
				{
					newChar = prevChar.duplicate(3, 0);
				}
				else
				{
					newChar = new ElementChar();
				}
				destBody.add(newPara);
				destBody.add(newChar);
				documentStack.getTopRunStack().setPrevPara(newPara);
				documentStack.getTopRunStack().setPrevChar(newChar);
			}

			DocIterator iter2 = handleDisplay(outTag.getAttribute("display"), (strDisplay != null) ? strDisplay.getText() : null, iterPtr, outTag.getDatasource());
			// A display rule that matches replaces the output. The cell text is cleared, and a
			// table cell loses its value and type.
			if (iter2 != null)
			{
				documentStack.getTopRunStack().clearCellText();
				if (tableOnDepth != -1)
				{
					ElementCell cellSet = destBody.getCell(tableOnDepth);
					cellSet.setValue(null);
					cellSet.setCellType(0);
				}
				iterPtr = iter2;
			}
			else if (outTag.containsAttribute("condition"))
			{
				iterPtr = applyConditionalFormatting(iterPtr, outTag, (strDisplay != null) ? strDisplay.getText() : "", data, false);
			}
			else if (strDisplay == null && procReport.isDebugMode())
			{ // debug
				iterPtr = processElement(iterPtr, new ElementText("Nonexistent node: " + outTag.toText()), true);
			}
			else
			{
				// if the text inserted needs to be treated as an attribute, then we ignore the next node with
				// removeNext and don't print it
				if (removeNext != 0 && (strDisplay != null) && strDisplay.getText().Length > 0)
				{
					// A colour from the formatter is applied by pushing a run that copies the
					// previous run with a new fore colour, before the text.
					if (strDisplay.getColor() != null)
					{
						ElementChar strPrevChar = documentStack.getTopRunStack().getPrevChar();
						ElementChar newElChar = (strPrevChar == null) ? new ElementChar() : new ElementChar(strPrevChar);
						newElChar.setForeColor(new ColorProperty(strDisplay.getColor()));
						processElement(iterPtr, newElChar, false);
					}
					iterPtr = processText(iterPtr, strDisplay.getText());
				}
			}
			// The previous paragraph and run are set again here because text processing may change
			// them.
			if (newPara != null)
			{
				documentStack.getTopRunStack().setPrevPara(newPara);
				documentStack.getTopRunStack().setPrevChar(newChar);
				destBody.push(new ElementParaEnd(newPara));
			}

			// if there is an index entry for this field either as an attribute or a child
			processFieldIndexEntryIfAny(destBody, iterPtr);
			return iterPtr;
		}

		/// <summary>
		/// Process the bitmap file read into iterIn.
		/// </summary>
		///   
		/// <param name="iterIn">
		///          the iterator to work on. </param>
		/// <param name="outTag">
		///          the tag selecting the bitmap. </param>
		/// <returns> the new iterator for added XML.
		/// </returns>
		/// <exception cref="DataSourceException"> Thrown when an error occured while
		/// processing the data source. </exception>
		/// <exception cref="IOException"> Thrown when an IO error occured that could not be ignored. </exception>
		private DocIterator processBitmap(DocIterator iterIn, OutTag outTag)
		{
			InputStream data = null;
			ElementPict newPict;

			try
			{
				ObterenMacroState state = getMacroState();
				data = nodeStack.getTopNode(outTag.getDatasource()).getBitmap(outTag, nodeStack.getArray(), state);
				releaseMacroState(state);

				// get XML, log it, and see if blank. BTW, if they put in display="nonexistent", return even if data mode
				// is set to none.
				ITinyWriteElement xmlDoc = writeDataXml(outTag, null);

				// The display check needs only to tell null from empty from present. Any non-empty
				// stream is represented as a non-empty string, and the content is not read.
				string val = (data != null) ? ((data.available() == 0) ? "" : "fake") : null;
				// The display rule is checked before the empty test. This way a "nonexistent"
				// display still applies when no data mode is set.
				if (handleDisplay(outTag.getAttribute("display"), val, iterIn, outTag.getDatasource()) != null)
				{
					return iterIn;
				}
				if (data == null || data.available() == 0)
				{
					if (procReport.isDebugMode())
					{
						return processElement(iterIn, new ElementText("Nonexistent node: " + outTag.toText()), true);
					}
					return iterIn;
				}

				newPict = addToOrCreateElementPict(outTag, data, "", nodeStack, state);

				// The stream is closed only after the picture has taken its data. On the early
				// returns above it is not closed here.
				data.close();

				// if we are in debug mode and have an xml write element, fill it in
				if (xmlDoc != null && (procReport.getDataMode() & 8) != 0)
				{
					TRAP.trap();
					byte[] dt = net.obteren.env.Base64Encoder.encode(destHdr.getPicture(newPict.getImageIndex()).getData(), true);
					// force it, as the type will be missing (since it is a picture)
					xmlDoc.setText(ObterenWrapper.encodeUTF8(dt));
				}
			}
			catch (DataSourceException ex)
			{
				if (!outTag.getErrorHandling().ignoreType())
				{
					log.warn("processBitmap", ex);
					throw ex;
				}

				string strData = "invalid bitmap";
				if (data != null)
				{
					// The message shows at most 27 characters of the stream, with " ..." added
					// when it is cut. For example, a 40-character body gives its first 27
					// characters followed by " ...".
					string s = IOUtils.toString(data);
					strData = java.lang.String.format("invalid bitmap '%s'", new object[] { (s.Length <= 27) ? s : s.Substring(0, 27) + " ..." });
				}
				errorHandler.getErrors().add(Issue.newInstance(Issue.Type.FORMATTING, outTag, strData));
				return iterIn;
			}

			return processElement(iterIn, newPict, true);
		}
	}

}
