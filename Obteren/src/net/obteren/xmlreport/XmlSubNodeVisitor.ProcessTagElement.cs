/*
 * Sends one template tag to the handler for its type and returns the iterator from which the
 * caller continues its walk. When the previous form field has the same name as the tag's
 * "nickname" attribute, three tag kinds fill that field instead of the body: output tags set a
 * text field's default text, loop tags build a drop-down's entries, and IF tags set a checkbox.
 * Template and document output tags open a stream from the top data-source node, decode BASE64 or
 * HEX content if needed, and include the result as RTF. A DataSourceException escaping any branch
 * is tied to the tag; in verify mode, invalid-index errors become warnings.
 */
using System;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.format;
using net.obteren.tags;
using net.obteren.xmlreport.errorhandling;

namespace net.obteren.xmlreport
{
    public partial class XmlSubNodeVisitor {

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new[] { "net.obteren.tags.TagException", "net.obteren.env.InvalidImportException", "net.obteren.env.DataSourceException", "java.io.IOException", "net.obteren.format.TemplateParseException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "java.lang.IllegalArgumentException", "net.obteren.report.data.exception.TableForEachExpansionHandlerException" })]
		private DocIterator processTagElement(Element tag, DocIterator iter, int iterLevel, BaseTag baseTag) {
			try {
				switch (baseTag.getXmlType()) {
				case BaseTag.BOOKMARK:
					return this.processBookmark(iter, (BookmarkTag)baseTag);
				case BaseTag.SET:
					return this.processSet(iter, (SetTag)baseTag);
				case BaseTag.CHART:
					return this.processChart(iter, (ChartTag)baseTag, tag is ElementChart ? (ElementChart)tag : null);
				case BaseTag.OUT:
				case BaseTag.TEXT:
				case BaseTag.NUMBER:
				case BaseTag.DATE:
				case BaseTag.IMAGE_DIRECT:
				case BaseTag.DOCUMENT_DIRECT:
				{
					if (this.prevForm is IElementFormText) {
						IElementFormText formText = (IElementFormText)this.prevForm;
						if (formText.getName().Equals(baseTag.getAttribute("nickname"))) {
							TRAP.trap();
							// The text that already ends the body is kept, so the output added by
							// processOut below can be told apart from it.
							string prevText = "";
							Element lastBefore = this.destBody.getBody().getLast();
							if (lastBefore is ElementText) {
								prevText = ((ElementText)lastBefore).getText();
							}
							iter = this.processOut(iter, (OutTag)baseTag);
							Element lastAfter = this.destBody.getBody().getLast();
							if (lastAfter is ElementText) {
								ElementText lastText = (ElementText)lastAfter;
								// If the output was appended to the existing text, only the new
								// tail becomes the default: with prevText "Name: " and a final
								// text of "Name: Smith", the field gets "Smith" and the element is
								// cut back to "Name: ". Otherwise the whole final text element is
								// moved into the field.
								if (prevText.Length > 0 && lastText.getText().StartsWith(prevText, StringComparison.Ordinal)) {
									((IElementFormText)this.prevForm).setDefaultText(lastText.getText().Substring(prevText.Length));
									lastText.setText(lastText.getText().Substring(0, prevText.Length));
								} else {
									((IElementFormText)this.prevForm).setDefaultText(lastText.getText());
									this.destBody.getBody().removeLast();
								}
							} else {
								TRAP.trap();
							}
							// The output has gone into the form field, so the other output
							// handling below is skipped.
							return iter;
						}
					}
					if (baseTag.getAttribute("type").Equals("BITMAP") || baseTag.getAttribute("type").Equals("SVG"))
						return this.processBitmap(iter, (OutTag)baseTag);
					if (baseTag.getAttribute("type").Equals("BARCODE"))
						return this.processBarcode(iter, (OutTag)baseTag);
					bool isTemplate = baseTag.getAttribute("type").Equals("TEMPLATE") || baseTag.getAttribute("type").Equals("BASE64_TEMPLATE") || baseTag.getAttribute("type").Equals("HEX_TEMPLATE");
					// Output types that are neither templates nor documents are written as plain
					// output.
					if (!isTemplate && !isDoc(baseTag.getAttribute("type")))
						return this.processOut(iter, (OutTag)baseTag);
					try {
						ObterenMacroState macroState = this.getMacroState();
						// A macro state is taken from the visitor and handed back right after the
						// data node has produced its stream.
						InputDataContainer dataContainer = this.nodeStack.getTopNode(baseTag.getDatasource()).getOutStream((OutTag)baseTag, this.nodeStack.getArray(), macroState);
						this.releaseMacroState(macroState);
						java.io.InputStream inputStream = dataContainer.getInputStream();
						string encoding = dataContainer.getEncoding();
						if (baseTag is OutTag && inputStream != null) {
							// Decoding reads the whole stream into memory and replaces it with a
							// stream over the decoded bytes; any failure is rethrown as a
							// TemplateParseException of the decode-error type.
							if (baseTag.getAttribute("type").Equals("BASE64_TEMPLATE")) {
								try {
									byte[] encoded = org.apache.commons.io.IOUtils.toByteArray(inputStream);
									byte[] decoded = Base64Encoder.decode(encoded);
									inputStream = new java.io.ByteArrayInputStream(decoded);
								} catch (Exception bex) {
									throw new TemplateParseException("Error decoding BASE64_TEMPLATE (tag=" + ((OutTag)tag).toTextNoGuid() + ")", bex, TemplateParseException.TYPE_DECODE_ERROR);
								}
							} else if (baseTag.getAttribute("type").Equals("HEX_TEMPLATE")) {
								try {
									byte[] encoded = org.apache.commons.io.IOUtils.toByteArray(inputStream);
									byte[] decoded = HexEncoder.decode(encoded);
									inputStream = new java.io.ByteArrayInputStream(decoded);
								} catch (Exception bex) {
									throw new TemplateParseException("Error decoding HEX_TEMPLATE (tag=" + ((OutTag)tag).toTextNoGuid() + ")", bex, TemplateParseException.TYPE_DECODE_ERROR);
								}
							}
						}
						// A non-null marker means the stream has bytes available. Without a
						// "display" attribute, a null or empty stream gives the mode "notEmpty",
						// and a stream with content gives "".
						string fake = inputStream != null && inputStream.available() != 0 ? "fake" : null;
						string vis = baseTag.containsAttribute("display") ? baseTag.getAttribute("display") : (fake == null) ? "notEmpty" : "";
						// The content is included only when handleDisplay returns null.
						if (this.handleDisplay(vis, fake, iter, baseTag.getDatasource()) == null) {
							this.writeDataXml(baseTag, null);
							// Each attribute overrides the default held by the visitor, and is
							// true only when its value is exactly "true".
							bool useParent = baseTag.containsAttribute("use-parent-format") ? baseTag.getAttribute("use-parent-format").Equals("true") : this.useParentFormat;
							bool inline = baseTag.containsAttribute("inline") ? baseTag.getAttribute("inline").Equals("true") : isInline;
							if (baseTag.containsAttribute("condition")) {
								iter = this.applyConditionalFormatting(iter, (OutTag)baseTag, "", null, true);
								// After conditional formatting has been applied, the include
								// always uses the parent format.
								useParent = true;
							}
							string overwriteMode = TagPropUtil.getOverwriteParentHeaderValue(baseTag.getAttribute("overwrite-parent-headers"));
							return this.processRtfInclude(iter, null, inputStream, ImportTag.StripMode.FULL, null, encoding,
									BaseTag.useChildStyles(baseTag, this.properties), useParent, true, inline, this.templateImportUtils, overwriteMode);
						}
					} catch (DataSourceException dse) {
						// The error is tied to this tag. If the error handler ignores it, the tag
						// produces nothing and the iterator is returned unchanged.
						dse.setProperties(baseTag);
						if (!this.errorHandler.ignore(baseTag, dse))
							throw;
					}
					return iter;
				}
				case BaseTag.ELSE:
					return this.processElse(iter, baseTag);
				case BaseTag.END_FOREACH:
				case BaseTag.END_IF:
				case BaseTag.END_LINK:
				case BaseTag.END_SWITCH:
				case BaseTag.END_DRILL_DOWN:
				case BaseTag.END_REPEAT:
				case BaseTag.END_ROWEXPAND:
				case BaseTag.END_COLUMNEXPAND:
					return this.processEnd(iter, baseTag, iterLevel);
				case BaseTag.FOREACH:
				case BaseTag.REPEAT:
				case BaseTag.ROWEXPAND:
				case BaseTag.COLUMNEXPAND:
				{
					ForEachTag forEachTag = (ForEachTag)baseTag;
					if (this.prevForm is IElementFormDropDown) {
						IElementFormDropDown dropDown = (IElementFormDropDown)this.prevForm;
						if (dropDown.getName().Equals(baseTag.getAttribute("nickname"))) {
							// A break element marks where this loop's output starts, so each row's
							// text can be removed back to it.
							this.destBody.add(new ElementBreak(1));
							java.util.ArrayList entries = new java.util.ArrayList();
							DataSourceIterator dataIterator = this.openDataIterator(forEachTag, this.nodeStack.getTopNode(baseTag.getDataSourceName()), this.nodeStack);
							this.documentStack.pushTagStack(forEachTag, false, false);
							int level = forEachTag.getLevel();
							while (dataIterator.hasNext()) {
								DataSourceNode node = (DataSourceNode)dataIterator.next();
								this.nodeStack.pushNodeStack(node, baseTag.getDatasource());
								// Each row replays the loop body from a snapshot of the same
								// position. Only tag elements are visited, and the visit stops
								// when a visitor returns a null iterator.
								DocIterator blockIter = iter.snapshot();
								Element element;
								while (blockIter != null && blockIter.hasNext()) {
									element = blockIter.next();
									if (element is BaseTag)
										blockIter = element.accept(this, blockIter, level);
								}
								this.nodeStack.popNodeStack();
								node.close();
								java.lang.StringBuffer entryText = new java.lang.StringBuffer();
								TRAP.trap();
								// Elements after the marker are removed from the end, and each
								// text is inserted at the front, so a row that writes "A" then "B"
								// gives the entry "AB". A row that writes no text adds no entry.
								while (this.destBody.getBody().size() > 0) {
									element = this.destBody.getLast();
									if (element is ElementBreak)
										break;
									if (element is ElementText)
										entryText.insert(0, ((ElementText)element).getText());
									this.destBody.removeLast();
								}
								if (entryText.length() > 0)
									entries.add(entryText.toString());
							}
							this.documentStack.popTagStack();
							this.closeDataIterator(dataIterator);
							// Removes the break marker once all rows have been collected.
							this.destBody.removeLast();
							dropDown.setListEntries((string[])entries.toArray(new string[entries.size()]));
							// The outer iterator is moved past the loop body to the end-foreach
							// tag at the same level, so the body is not rendered again. Matching
							// the level skips the end tags of nested loops.
							while (iter.hasNext()) {
								Element nextElement = iter.next();
								baseTag = nextElement is BaseTag ? (BaseTag)nextElement : null;
								if (nextElement is IElementWithTag)
									baseTag = ((IElementWithTag)nextElement).getTag();
								if (baseTag != null && EndForEachTag.isEndForEachTag(baseTag.getXmlType()) && baseTag.getLevel() == level) {
									// The loop only filled the drop-down, so the paragraph before
									// the end tag is removed before returning.
									this.destBody.removePrevPara(iter);
									dataIterator.close();
									return iter;
								}
							}
							// If no matching end tag is found, the iterator is returned at the end
							// of the input.
							TRAP.trap();
							return iter;
						}
					}
					return this.processForEach(iter, forEachTag);
				}
				case BaseTag.IF:
				{
					if (this.prevForm is IElementFormCheckBox) {
						IElementFormCheckBox checkBox = (IElementFormCheckBox)this.prevForm;
						if (checkBox.getName().Equals(baseTag.getAttribute("nickname"))) {
							ObterenMacroState macroState = this.getMacroState();
							// The IF condition is evaluated against the current node stack. The
							// result sets the checkbox, and skipBlock steps over the IF body
							// instead of rendering it.
							bool isChecked = this.nodeStack.getTopNode(baseTag.getDatasource()).isIf((IfTag)baseTag, this.nodeStack.getArray(), macroState);
							this.releaseMacroState(macroState);
							iter = this.skipBlock(baseTag, iter, false);
							checkBox.setChecked(isChecked);
							return iter;
						}
					}
					return this.processIf(iter, (IfTag)baseTag);
				}
				case BaseTag.IMPORT:
					return this.processImport(iter, (ImportTag)baseTag, false);
				case BaseTag.LINK:
					return this.processLink(iter, (LinkTag)baseTag);
				case BaseTag.QUERY:
					return this.processQuery(iter, (QueryTag)baseTag);
				case BaseTag.SWITCH:
					return this.processSwitch(iter, (SwitchTag)baseTag);
				case BaseTag.CASE:
					return this.processCase(iter, (CaseTag)baseTag);
				case BaseTag.DRILL_DOWN:
					return this.processDrillDown(iter, (DrillDownTag)baseTag);
				case BaseTag.IMAGE_INDIRECT:
				case BaseTag.DOCUMENT_INDIRECT:
				{
					// Indirect image and document tags are turned into an import tag that carries
					// the original data, and then use the normal import path.
					ImportTag importTag = (ImportTag)baseTag.convert(BaseTag.IMPORT);
					importTag.setData(baseTag.getData());
					return this.processImport(iter, importTag, false);
				}
				default:
					// Any tag type not listed above is rejected with UNKNOWN_TAG.
					throw new TagException(TagException.UNKNOWN_TAG, "tag type: " + baseTag.getXmlType(), baseTag);
				}
			} catch (DataSourceException dse) {
				// Only an exception that has no tag yet is tied to this one, so the tag set by a
				// nested handler is kept.
				if (dse.getTag() == null)
					dse.setProperties(baseTag);
				// Only an INVALID_INDEX error with verification on is recorded as a SELECT
				// warning, and processing then continues with the current iterator. Every other
				// data-source error is rethrown.
				if (this.errorHandler.isVerifyOn() && dse.getSubType() == DataSourceException.INVALID_INDEX)
					this.errorHandler.getErrors().add(Issue.newWarning(Issue.Type.SELECT, baseTag, dse.getMessage()));
				else
					throw;
			}
			return iter;
		}
    }
}
