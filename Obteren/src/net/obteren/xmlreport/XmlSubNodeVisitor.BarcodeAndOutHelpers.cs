/*
 * Renders output tags as barcode pictures or conditionally formatted text while the report
 * document is built, with small helpers for display rules, data-XML output, template imports and
 * data iterators. A barcode tag's value comes from its equation attribute or from the top data
 * node. The value is written to the data XML and checked against the tag's display rule, then
 * drawn at the size of a placeholder picture or of the width/height attributes. Every macro state
 * taken with getMacroState is handed back through releaseMacroState, which clears it and returns
 * it to the shared pool. handleDisplay also updates the shared removePara field, which later
 * paragraph handling reads.
 */
using System;
using IKVM.Runtime;
using java.io;
using net.obteren.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.report.data;
using net.obteren.tags;
using net.obteren.util.macro;
using net.obteren.util.xml;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport.xsnv.conditionalformatter;
using net.obteren.xmlreport.xsnv.processor;
using CharSequence = java.lang.CharSequence;
using DataSourceException = net.obteren.env.DataSourceException;
using Exception = java.lang.Exception;
using Integer = java.lang.Integer;
using Object = java.lang.Object;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;
namespace net.obteren.xmlreport
{

	public partial class XmlSubNodeVisitor
	{
		/// <summary>
		/// Returns the iterator after the inserted barcode picture, or i unchanged when the display
		/// rule suppresses the tag, when the value is null outside debug mode, or when an ignorable
		/// DataSourceException is recorded as a FORMATTING issue.
		/// </summary>
		private DocIterator processBarcode(DocIterator i, OutTag tag)
		{
			string str = null;
			ElementPict barcodePict;
			try
			{
				ObterenMacroState macroState = getMacroState();
				object value;
				// A non-empty equation attribute takes priority; otherwise the top node of the
				// tag's datasource produces the value through getOut.
				if (tag.getAttribute("equation") != null && tag.getAttribute("equation").Length > 0)
				{
					try
					{
						var eq = tag.getAttribute("equation");
						value = net.obteren.util.macro.MacroEvaluator.evaluate(macroState, eq, null, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray(), net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(procReport, locale), properties);
					}
					catch (System.Exception ex)
					{
						// MapException yields null for exceptions that are not Java exceptions,
						// and those are rethrown as they are; Java exceptions are logged and the
						// node's getOut result is used instead.
						Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (mapped == null)
							throw;
						// if they're using xpath nodes, that would be correct, so just in case we missed something there, fall back to
						// the text version.
						log.warn("processOut", mapped);
						TRAP.trap();
						value = nodeStack.getTopNode(tag.getDatasource()).getOut(tag, nodeStack.getArray(), net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(procReport, locale), macroState);
					}
				}
				else
					value = nodeStack.getTopNode(tag.getDatasource()).getOut(tag, nodeStack.getArray(), net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(procReport, locale), macroState);
				releaseMacroState(macroState);
				// A null value becomes an empty string here, so the data XML and the display check
				// receive "" rather than null; the null value itself is still tested after the
				// display check.
				str = value != null ? value.ToString() : "";
				writeDataXml(tag, str);
				// handleDisplay returns null when the tag should be shown, and otherwise the
				// iterator to continue from without output.
				DocIterator suppressedIt = this.handleDisplay(tag.getAttribute("display"), str, i, tag.getDatasource());
				if (suppressedIt != null)
					return suppressedIt;
				if (value == null)
					return procReport.isDebugMode() ? this.processElement(i, new ElementText(new StringBuilder().append("Nonexistent node: ").append(tag.toText()).toString()), true) : i;
				ByteArrayInputStream byteArrayInputStream;
				int cx;
				int cy;
				// When the tag's data is an existing picture, its image bytes are reloaded from
				// the destination header only to read the extent, so the barcode takes the
				// placeholder's width and height.
				if (tag.getData() is ElementPict)
				{
					ElementPict data = (ElementPict) tag.getData();
					byteArrayInputStream = new ByteArrayInputStream(this.destHdr.getPicture(data.getImageIndex()).getData());
					ElementPict.__clinit();
					ElementPict elementPict = new ElementPict(this.destHdr, byteArrayInputStream, tag, 0);
					cx = elementPict.getExtent().getWidth();
					cy = elementPict.getExtent().getHeight();
				}
				else
				{
					// Without a placeholder picture the size defaults to 1440 by 720 units, and a
					// width or height attribute replaces that default, e.g. width="2880" gives
					// 2880 by 720.
					cx = 1440;
					cy = 720;
					if (tag.containsAttribute("width"))
						cx = Integer.valueOf(tag.getAttribute("width")).intValue();
					if (tag.containsAttribute("height"))
						cy = Integer.valueOf(tag.getAttribute("height")).intValue();
				}
				try
				{
					// The generated image bytes become a new picture bound to this tag; it is
					// marked populated and carries the encoded text as its description.
					byte[] buffer = createBarcode(this.dpiImages, tag.getAttribute("barcode-format"), str, cx, cy);
					byteArrayInputStream = new ByteArrayInputStream(buffer);
					ElementPict.__clinit();
					barcodePict = new ElementPict(this.destHdr, byteArrayInputStream, tag, 0);
					byteArrayInputStream.close();
					barcodePict.setPopulated(true);
					barcodePict.setDescription(str);
				}
				catch (System.Exception ex)
				{
					// Any Java exception from generation is wrapped in a DataSourceException that
					// carries the text and the tag's properties, so the outer handler applies the
					// tag's error handling to it.
					Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
						throw;
					DataSourceException barcodeException = new DataSourceException("Barcode generation exception", str, mapped, 1);
					barcodeException.setProperties(tag);
					throw barcodeException;
				}
			}
			catch (DataSourceException ex)
			{
				// Unless the tag's error handling ignores this error type, the exception is logged
				// and rethrown; otherwise an issue is recorded and nothing is inserted.
				if (!tag.getErrorHandling().ignoreType())
				{
					log.warn("processBarcode", ex);
					throw;
				}
				string message = "invalid barcode";
				// str is still null when the failure came before the value was converted, so the
				// message then omits the value.
				if (str != null)
					message = String.format("invalid barcode '%s'", new object[] { str });
				this.errorHandler.getErrors().add((object)
					Issue.newInstance(Issue.Type.FORMATTING, tag, message));
				return i;
			}
			return this.processElement(i, barcodePict, true);
		}

		/// <summary>
		/// Matches the extension against extDocs with a case-insensitive comparison; a null or
		/// empty extension is never a match.
		/// </summary>
		private static bool isDoc(string extension)
		{
			if (extension == null || extension.Length == 0)
				return false;
			foreach (string extDoc in extDocs)
			{
				if (String.instancehelper_compareToIgnoreCase(extension, extDoc) == 0)
					return true;
			}
			return false;
		}

		public virtual void releaseMacroState(ObterenMacroState macroState)
		{
			// Attributes are cleared before the state goes back to the pool, so the next
			// getMacroState caller does not inherit this tag's attributes.
			macroState.setAttributes(null);
			macroStatePool.push(macroState);
		}

		/// <summary>
		/// Returns null to show the tag and i to suppress it. "always" or an empty string always
		/// shows, "notNull" and "notEmpty" test the result, and any other text is evaluated as a
		/// boolean expression on the datasource's top node. display must be non-null because Equals
		/// is called on it directly.
		/// </summary>
		private DocIterator handleDisplay(string display, string result, DocIterator i, string datasource)
		{
			if (display.Equals("always") || display.Length == 0)
			{
				this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NADA;
				return null;
			}
			if (display.Equals("notNull"))
			{
				if (result != null)
				{
					this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NADA;
					return null;
				}
				// Once removePara is REMOVE_NADA because a tag was shown, a later suppressed tag
				// leaves it unchanged; otherwise suppression sets REMOVE_YES.
				if (this.removePara != XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NADA)
					this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_YES;
				if (log.isDebugEnabled())
					log.debug("tag ignored - display=notNull");
				return i;
			}
			if (display.Equals("notEmpty"))
			{
				if (result != null && result.Length > 0)
				{
					this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NADA;
					return null;
				}
				if (this.removePara != XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NADA)
					this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_YES;
				if (log.isDebugEnabled())
					log.debug("tag ignored - display=notEmpty");
				return i;
			}
			// The macro state is released on both outcomes of the evaluation, before removePara is
			// updated.
			ObterenMacroState macroState = getMacroState();
			if (nodeStack.getTopNode(datasource).evaluate(display, nodeStack.getArray(), macroState))
			{
				releaseMacroState(macroState);
				this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NADA;
				return null;
			}
			releaseMacroState(macroState);
			if (this.removePara != XmlSubNodeVisitor.RemoveParaSetting.REMOVE_NADA)
				this.removePara = XmlSubNodeVisitor.RemoveParaSetting.REMOVE_YES;
			if (log.isDebugEnabled())
				log.debug("tag ignored - display=false()");
			return i;
		}

		private ITinyWriteElement writeDataXml(BaseTag tag, string text)
		{
			// A data mode of 0 turns data-XML output off; otherwise bit 4 copies all tag
			// attributes, bit 2 (used only without bit 4) adds the select node, and bit 1 adds the
			// text, e.g. mode 5 gives all attributes plus text.
			if (procReport.getDataMode() == 0)
				return null;
			string str = tag.getAttribute("nickname");
			// A bracketed nickname loses its brackets, e.g. "[Total]" becomes "Total"; if no
			// usable element name remains, the tag's node name is used.
			if (str.Length > 1 && str[0] == '[' && str[str.Length - 1] == ']')
				str = str.Substring(1, str.Length - 2);
			string name = net.obteren.util.StringUtils.makeSafeElementName(str);
			if (name == null || name.Length == 0)
				name = tag.tagNodeName();
			// The new element is appended under the last element of listDataXmlElements, so
			// nesting follows whatever element was pushed last.
			ITinyWriteElement tinyWriteElement = ((ITinyWriteElement) this.listDataXmlElements.getLast()).addElement(name);
			if ((procReport.getDataMode() & 4) != 0)
			{
				java.util.Iterator iterator = tag.getAttributes().entrySet().iterator();
				while (iterator.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
					tinyWriteElement.addAttribute((string) entry.getKey(), (string) entry.getValue());
				}
			}
			else if ((procReport.getDataMode() & 2) != 0)
			{
				TRAP.trap();
				tinyWriteElement.addAttribute("select", tag.getNode());
			}
			if ((procReport.getDataMode() & 1) != 0 && text != null)
				tinyWriteElement.setText(text);
			return tinyWriteElement;
		}

		/// <summary>
		/// The condition attribute has the form "=cond::fmt1//fmt2::true;;=cond2::fmt3". Each true
		/// condition applies its formats in order, and a third part of "true" stops after that
		/// match. Without the attribute it returns i and writes no text; a Java exception during
		/// processing is logged and the plain text is written instead.
		/// </summary>
		private DocIterator applyConditionalFormatting(DocIterator i, OutTag tag, string txtResult, object res, bool wasImport)
		{
			int suppressElementWrite = wasImport ? 1 : 0;
			string strCondString = null;
			try
			{
				if (!tag.containsAttribute("condition"))
					return i;
				strCondString = tag.getAttribute("condition");
				string[] conditionArray = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(strCondString), ";;");
				if (conditionArray.Length == 0)
					return processText(i, txtResult);
				ElementChar.__clinit();
				// Two copies of the previous run formatting: formattedChar receives the conditional
				// formats and originalChar keeps the original so it can be restored after the
				// text.
				ElementChar formattedChar = new ElementChar(this.documentStack.getTopRunStack().getPrevChar());
				ElementChar.__clinit();
				ElementChar originalChar = new ElementChar(this.documentStack.getTopRunStack().getPrevChar());
				ElementCell elementCell = null;
				if (this.destBody.isInsideTable())
				{
					elementCell = this.destBody.getCell(this.destBody.getTableOnDepth());
					if (elementCell.getCellType() == 7)
						elementCell.setCellType(0);
				}
				foreach (string rawConditionElement in conditionArray)
				{
					// Entries with fewer than two parts are skipped without a warning; a missing
					// third part counts as "false".
					string[] condElems = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(rawConditionElement), "::");
					if (condElems.Length >= 2)
					{
						string strCondition = String.instancehelper_trim(condElems[0]);
						string strResult = String.instancehelper_trim(condElems[1]);
						string strIsFinalResponse = condElems.Length < 3 ? "false" : String.instancehelper_trim(condElems[2]);
						// A condition without a leading "=" gets one added so the evaluator parses
						// it as an expression.
						if (!strCondition.StartsWith("="))
						{
							log.warn(String.format("Condition [%s] doesn't start with [%s].  Fixing.", new object[] { strCondition, "=" }));
							strCondition = "=" + strCondition;
						}
						ObterenMacroState macroStateCondition = getMacroState();
						bool bResult = MacroEvaluator.evaluateBoolean(strCondition, null, this.nodeStack.getTopNode(tag.getDatasource()), this.nodeStack.getArray(), this.locale, macroStateCondition, properties);
						releaseMacroState(macroStateCondition);
						if (bResult)
						{
							if (elementCell != null)
								elementCell.setIsConditionalFormatApplied(true);
							string[] sFormatArray = org.apache.commons.lang3.StringUtils.splitByWholeSeparatorPreserveAllTokens(String.instancehelper_trim(strResult), "//");
							foreach (string s in sFormatArray)
							{
								string sConditionFormatElement = String.instancehelper_trim(s);
								ProcessConditionalFormat procCondFormat = new ProcessConditionalFormat();
								// Every format element gets a fresh processor and state, but all
								// of them share formattedChar and the cell, so formats from
								// several matches accumulate.
								var state = createXsnvState(formattedChar, elementCell);
								procCondFormat.applyFormatConditionCodeToElement(sConditionFormatElement, tag, state, res);

								var formatText = state.formattedText;
								// Formatted text replaces the output only when non-empty, so a
								// later format that sets text overrides an earlier one.
								if (!org.apache.commons.lang3.StringUtils.isEmpty((CharSequence) formatText))
									txtResult = state.formattedText;
							}
							if (String.instancehelper_equalsIgnoreCase(strIsFinalResponse, "true"))
								break;
						}
					}
				}
				// The changed formatting is written before the text and the original formatting
				// after it, restoring the run for following content; with wasImport the restore is
				// skipped.
				if (!formattedChar.equals(originalChar))
					i = this.processElement(i, formattedChar, true);
				i = this.processText(i, txtResult);
				if (originalChar != null && suppressElementWrite == 0)
					i = this.processElement(i, originalChar, true);
				return i;
			}
			catch (System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
					throw;
				log.warn("applyConditionalFormatting(" + strCondString + ")", mapped);
				return this.processText(i, txtResult);
			}
		}

		private DocIterator processRtfInclude(DocIterator i, string source, InputStream stream, ImportTag.StripMode stripMode, string format, string path, bool copyStyles, bool copyHeaders, bool copyFooters, bool copyPageSetup, TemplateImportUtils importUtils, string tagId)
		{
			int num1 = copyStyles ? 1 : 0;
			int num2 = copyHeaders ? 1 : 0;
			int num3 = copyFooters ? 1 : 0;
			int num4 = copyPageSetup ? 1 : 0;
			// Each RTF include counts as one template import in the statistics before the work is
			// handed to a new DocumentImporter bound to this visitor.
			++this.phoneHomeStats.numTemplateImports;
			return new DocumentImporter(this).process(i, stream, path, stripMode, format, source, num1 != 0, num2 != 0, num3 != 0, num4 != 0, importUtils, tagId, false);
		}

		private DataSourceIterator openDataIterator(ForEachTag tag, DataSourceNode node, net.obteren.xmlreport.xsnv.NodeStack stack)
		{
			// Every iterator opened here is added to openDataIterators, so the visitor keeps a
			// record of all data iterators it has opened.
			DataSourceIterator dataSourceIterator = node.iterator(tag, stack.getArray());
			this.openDataIterators.add(dataSourceIterator);
			return dataSourceIterator;
		}
	}
}
