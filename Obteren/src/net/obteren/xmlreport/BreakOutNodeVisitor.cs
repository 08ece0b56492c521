using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace net.obteren.xmlreport
{
	
	using ChartProvider = net.obteren.chart.ChartProvider;
	using DebugException = net.obteren.debug.DebugException;
	using DocBody = net.obteren.document.DocBody;
	using DocIterator = net.obteren.document.DocIterator;
	using Document = net.obteren.document.Document;
	using IElementBody = net.obteren.document.IElementBody;
	using ListBody = net.obteren.document.ListBody;
	using RgbProperty = net.obteren.document.RgbProperty;
	using DataSourceException = net.obteren.env.DataSourceException;
	using Logger = net.obteren.env.Logger;
	using SystemWrapper = net.obteren.env.SystemWrapper;
	using TRAP = net.obteren.env.TRAP;
	using Element = net.obteren.document.element.Element;
	using ElementChar = net.obteren.document.element.ElementChar;
	using ElementChart = net.obteren.document.element.ElementChart;
	using ElementContentControl = net.obteren.document.element.content_control.ElementContentControl;
	using ElementContentControlTag = net.obteren.document.element.content_control.ElementContentControlTag;
	using ElementEoln = net.obteren.document.element.ElementEoln;
	using ElementHeader = net.obteren.document.element.ElementHeader;
	using ElementMark = net.obteren.document.element.ElementMark;
	using ElementMarkEnd = net.obteren.document.element.ElementMarkEnd;
	using ElementPara = net.obteren.document.element.ElementPara;
	using ElementPict = net.obteren.document.element.ElementPict;
	using ElementSection = net.obteren.document.element.ElementSection;
	using ElementText = net.obteren.document.element.ElementText;
	using ElementWorksheet = net.obteren.document.element.excel.ElementWorksheet;
	using ElementFieldEnd = net.obteren.document.element.field.ElementFieldEnd;
	using ElementFieldTag = net.obteren.document.element.field.ElementFieldTag;
	using ElementFieldTOC = net.obteren.document.element.field.ElementFieldTOC;
	using EdgeProperty = net.obteren.document.element.drawing.EdgeProperty;
	using HorzPositionRelativeProperty = net.obteren.document.element.drawing.HorzPositionRelativeProperty;
	using VertPositionRelativeProperty = net.obteren.document.element.drawing.VertPositionRelativeProperty;
	using ElementTable = net.obteren.document.element.table.ElementTable;
	using ElementCell = net.obteren.document.element.table.ElementCell;
	using ElementAlternateContent = net.obteren.document.element.word.ElementAlternateContent;
	using ElementTextbox = net.obteren.document.element.word.ElementTextbox;
	using BaseTag = net.obteren.tags.BaseTag;
	using ChartTag = net.obteren.tags.ChartTag;
	using EndForEachTag = net.obteren.tags.EndForEachTag;
	using EndIfTag = net.obteren.tags.EndIfTag;
	using EndLinkTag = net.obteren.tags.EndLinkTag;
	using ForEachTag = net.obteren.tags.ForEachTag;
	using IfTag = net.obteren.tags.IfTag;
	using ImportTag = net.obteren.tags.ImportTag;
	using LinkTag = net.obteren.tags.LinkTag;
	using OutTag = net.obteren.tags.OutTag;
	using SetTag = net.obteren.tags.SetTag;
	using TagException = net.obteren.tags.TagException;
	using XmlParser = net.obteren.util.XmlParser;
	using StringUtils = net.obteren.util.StringUtils;
	using TableForEachExpansionHandlerException = net.obteren.report.data.exception.TableForEachExpansionHandlerException;
	using IOUtils = org.apache.commons.io.IOUtils;

	
	/// <summary>
	/// Break out the xml nodes - dependent on our XMLtext parser allowing only a single layer:
	///         text   - which we save it all (any formatting changes counts toward it).
	///         elements  - which we toss (headers and footers handled later).
	/// We convert all attributes and tags to their TAG objects (BaseTag).
	/// </summary>
	public partial class BreakOutNodeVisitor : NodeVisitor
	{
		/// <summary>
		/// Break out the xml nodes - dependent on our XMLtext parser allowing only a single layer:
		///         text   - which we save it all (any formatting changes counts toward it).
		///         elements  - which we toss (headers and footers handled later).
		/// We convert all attributes and tags to their TAG objects (BaseTag).
		/// </summary>
		/// <param name="proc"> The process handler that had processed the data file. </param>
		/// <param name="src"> source Document </param>
		/// <param name="debug"> ture to pause here if there is a debug thread </param>
		/// <param name="importStack"> the import stack (null if master) in case of debug </param>
		/// <returns> the destination Document. </returns>
		/// <exception cref="TableForEachExpansionHandlerException"> if something goes wrong expanding tables </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Document process(ProcessReport proc, Document src, bool debug, string[] importStack)
		{
			Document dest = new Document(src.getHeader());
			BreakOutNodeVisitor bon = new BreakOutNodeVisitor(proc, src, dest, debug);
			// Debug hooks run only when a debug handler is attached. The same flag decides below
			// whether errors are reported to it before being rethrown.
			bool doneDebug = proc != null && proc.getDebugHandler() != null;
			if (doneDebug)
			{
				bon.debugTemplate = new net.obteren.debug.ObterenDocument(src);
				bon.importStack = importStack;
				bon.debugCommand = proc.getDebugHandler().breakoutNodesStart(importStack, bon.debugTemplate);
				if (bon.debugCommand.getExecute() == net.obteren.debug.DebugCommand.STOP)
				{
					throw new net.obteren.debug.DebugException(net.obteren.debug.DebugException.STOP);
				}
			}
			// The text boxes are put in order before the walk, so the tags inside them are met in
			// page order.
			if (src.getHeader().isPowerPointTemplate())
			{
				// text boxes in PP need to be left-to-right in document order. Presumably they give us a random order
				// when there are more than one per page or something.
				rearrangeTextboxes(src.getElementBody());
			}

			try
			{
				DocIterator li = new DocIterator(src);
				while (li.hasNext())
				{
				    Element cur = li.next();
				    // A visit may swap in a different iterator, for example after it has inserted
				    // elements, so the returned one is used from here on.
				    li = cur.accept(bon, li, 0);
				}
			}
			catch (TagException ex)
			{
				if (doneDebug)
				{
					TRAP.trap();
					proc.getDebugHandler().exceptionHit(ex, new net.obteren.debug.ObterenDocument.Tag(bon.debugTagOn), bon.debugTemplate, new net.obteren.debug.ObterenDocument(bon.destDoc));
				}
                throw ex;
			}
			catch (DataSourceException ex)
			{
				if (doneDebug)
				{
					TRAP.trap();
					proc.getDebugHandler().exceptionHit(ex, new net.obteren.debug.ObterenDocument.Tag(bon.debugTagOn), bon.debugTemplate, new net.obteren.debug.ObterenDocument(bon.destDoc));
				}
				throw ex;
			}
			catch (TableForEachExpansionHandlerException ex)
			{
				if (doneDebug)
				{
					TRAP.trap();
					proc.getDebugHandler().exceptionHit(ex, new net.obteren.debug.ObterenDocument.Tag(bon.debugTagOn), bon.debugTemplate, new net.obteren.debug.ObterenDocument(bon.destDoc));
				}
			    throw ex;
			}

			// close() flushes the last paragraph, checks that all nesting has ended, and swaps in
			// fallback bodies. It is not reached when the walk throws.
			bon.close();
			return dest;
		}
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public BreakOutNodeVisitor(ProcessReport proc, Document srcDoc, Document destDoc, bool debugMode)
		{
			this.proc = proc;
			this.srcDoc = srcDoc;
			this.destDoc = destDoc;
			this.vertCellParents = new Hashtable();
			// Template version 0 counts as current, so explicit selects are turned on only for
			// versions 1 to 9.
			this.makeSelectsExplicit = (proc == null || proc.getTemplateVersion() == 0 || proc.getTemplateVersion() >= 10) ? false : true;
			// Data formatting is converted only for versions 1 to 14; version 0 and 15 or later
			// leave it alone.
			this.convertDataFormatting = (proc == null || proc.getTemplateVersion() == 0 || proc.getTemplateVersion() >= 15) ? false : true;

			// A null process is allowed here as in the two lines above, and then no chart provider
			// is looked up.
			ChartProvider chartProv = proc == null ? null : proc.getChartProvider();
			if (proc != null && chartProv == null)
			{
				log.warn("ChartProvider is not loaded. Check for mismatched assembly versions.");
			}
			// Charting is off only when a process exists and has no chart provider. A null process
			// leaves charting on.
			this.haveCharting = proc != null && chartProv == null ? false : true;
			this.destBody = new DocBody(destDoc);
			this.levelObjects = new Hashtable();
			this.sectOn = destDoc.getHeader().getSection();
		}
        /// <summary>
        /// Orders the text boxes of the body by their vertical position. Each run of text boxes up to a
        /// section is ordered on its own.
        /// </summary>
        /// <param name="TheBody">Body whose text boxes are ordered</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void rearrangeTextboxes(ListBody TheBody)
		{
			ArrayList textboxinds = new ArrayList();
			for (int ind = 0; ind < TheBody.size(); ind++)
			{
				Element elem = (Element) TheBody.get(ind);
				if (elem.getType() == Element.TYPE_TEXTBOX)
				{
					textboxinds.Add(ind);
				}
				else if (elem.getType() == Element.TYPE_SECTION)
				{
					// They can span sections so process up to the section
					rearrange(textboxinds, TheBody);
					textboxinds.Clear();
				}
			}
			rearrange(textboxinds, TheBody);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processPara(IElementBody paraOwner)
		{
			// Only an empty buffer waits for the field or content control to end; once text has
			// built up it is handled at once.
			if (paraContent.length() == 0)
			{
				if (paraOwner is ElementFieldTag || paraOwner is ElementFieldTOC)
				{
					// don't process while in the middle of a field (except for tag fields) - wait until end of field
					paraDone();
					return;
				}

				if (paraOwner is ElementContentControl && !((ElementContentControl) paraOwner).isUdtFrame())
				{
					// don't process while in the middle of a content control - wait until end of content control
					paraDone();
					return;
				}
			}

			if (srcDoc.getHeader().isExcelTemplate())
			{
				// autotag has two forms, one of which does not follow normal XML rules. So we replace it with a
				// standard autotag tag. Note that since Excel does/allows more than one per cell, we process in a loop.
				for (;;)
				{
					int autoind = this.paraContent.indexOf("autotag(\"");
					if (autoind == -1)
					{
						break;
					}

					CombinedContent content = new CombinedContent();
					for (int ind = 0; ind < autoind; ind++)
					{
						CombinedContent.CharPos pos = paraContent.getChar(ind);
						if (pos != null)
							content.add(pos.chr);
						content.append(this.paraContent.charAt(ind));
					}
					CombinedContent.CharPos posOn = this.paraContent.getChar(autoind);
					if (posOn != null)
						content.add(posOn.chr);

					int inQuote = 0;
					int inDollar = 0;
					int quoteEndInd = 0;
					int endQuoteInd = -1;
					// The scan begins at the opening quote after "autotag(" (eight characters in),
					// so the first '"' sets inQuote. It stops at the first ')' outside quotes that
					// directly follows a '"'.
					for (int ind = autoind + 8; ind < paraContent.length() && endQuoteInd == -1; ind++)
					{
						posOn = paraContent.getChar(ind);
						char ch = this.paraContent.charAt(ind);
						switch (ch)
						{
						case '"':
							// A closing quote after an '&' outside quotes ends a concatenation
							// such as "a"&"b". The text back to the end of the previous quoted
							// part is dropped, so the pieces join into one string.
							if (inDollar != 0 && inQuote == 0)
							{
								content.delete(quoteEndInd, content.length());
								inDollar = 0;
							}
							// quoteEndInd notes where the last quoted part ended in the output, so
							// a later concatenation can cut back to that point.
							if (inQuote != 0)
								quoteEndInd = content.length();
							inQuote = inQuote != 0 ? 0 : 1;
							break;
						case ')':
							if (inQuote == 0)
							{
								// Excel uses "" instead of \" - so need to lose them
								TRAP.trap(!(this.paraContent.charAt(ind - 1) == '"'));
								if (this.paraContent.charAt(ind - 1) == '"')
								{
									endQuoteInd = ind;
								}
							}
							else
							{
								if (posOn != null)
									content.add(posOn.chr);
								content.append(ch);
							}
							break;
						case '&':
							if (inQuote == 0)
								inDollar = 1;
							else
							{
								if (posOn != null)
									content.add(posOn.chr);
								content.append(ch);
							}
							break;
						default:
							if (posOn != null)
								content.add(posOn.chr);
							content.append(ch);
							break;
						}
					}
					if (endQuoteInd == -1)
					{
						// No closing quote and parenthesis were found, so the text is left
						// untouched and the loop ends. Otherwise this would repeat for ever.
						break; // probably a . formula - leave it be
					}

					// When the whole cell is "=autotag(...)", the leading '=' is dropped because
					// the formula handling adds one of its own.
					if (autoind == 1 && content.charAt(0) == '=' && endQuoteInd == paraContent.length() - 1)
					{
						// we shouldn't have a = sign as well - we put on our own
						content.delete(0, 1);
					}

					for (int ind = endQuoteInd + 1; ind < paraContent.length(); ind++)
					{
						posOn = this.paraContent.getChar(ind);
						if (posOn != null)
							content.add(posOn.chr);
						content.append(this.paraContent.charAt(ind));
					}

					// The rewritten text replaces the buffer, and the search runs again, because
					// an Excel cell can hold more than one autotag call.
					paraContent = content;
				}
			}

			// better be an xml tag
			int startInd = 0;
			for (;;)
			{
				int wrStartInd = this.paraContent.indexOf("<wr:", startInd);
				int wrEndInd = this.paraContent.indexOf("</wr:", startInd);
				if (wrStartInd == -1)
				{
					// Either search can come back as -1. The nearer of the two found positions is
					// taken; when neither is found startInd becomes -1 and the check below ends
					// the paragraph.
					startInd = wrEndInd;
				}
				else if (wrEndInd == -1)
				{
					startInd = wrStartInd;
				}
				else
				{
					startInd = Math.Min(wrStartInd, wrEndInd);
				}
				int endInd = this.paraContent.indexOf('>', startInd + 1);
				if (startInd == -1 || endInd == -1)
				{
					this.paraDone();
					return;
				}

				// The snapshot lets a tag-like string that turns out not to be a tag be put back
				// exactly as it was, after the quote and entity rewrites below have changed it.
				this.paraContent.takeSnapshot();
				for (int ind = startInd; ind < endInd; ind++)
				{
					char ch = this.paraContent.charAt(ind);
					switch (ch)
					{
					case '\u0094':
					case '\u201C':
					case '\u201D':
						// smart quotes
						this.paraContent.setCharAt(ind, '"');
						break;
					case '\u0092':
					case '\u2018':
					case '\u2019':
						this.paraContent.setCharAt(ind, '\'');
						break;
					case '&':

						// An entity needs four characters from here, so one this close to the end
						// of the text cannot be "&lt;" or "&gt;" and is left as it is.
						if (ind > paraContent.length() - 4)
						{
							continue;
						}
						if (this.paraContent.substring(ind, ind + 4).Equals("&lt;"))
						{
							this.paraContent.delete(ind, ind + 4);
							this.paraContent.insert(ind, '<');
							// Four characters become one, so the closing '>' index moves back by
							// three. Example: "&lt;" at 10..13 turns into '<' at 10, and a '>'
							// that was at 20 is now at 17.
							endInd -= 3;
						}
						else if (this.paraContent.substring(ind, ind + 4).Equals("&gt;"))
						{
							this.paraContent.delete(ind, ind + 4);
							this.paraContent.insert(ind, '>');
							endInd -= 3;
						}
						break;
					}
				}

				String tag = this.paraContent.substring(startInd, endInd + 1);

				try
				{
					BaseTag btag;
					try
					{
						if (this.srcDoc.getHeader().isPowerPointTemplate())
						{
							// we need to remove + just like xml - pptx and xml are the only ones that need this
							tag = this.convertPlusesToSpaces(tag);
						}
						btag = BaseTag.factory(tag, this.nestLevel, false, this.makeSelectsExplicit);
						if (btag == null)
						{
							if (this.proc.isCleanTemplate() && tag.StartsWith("<wr:function"))
							{
								btag = this.convertFunctionTag(tag);
							}
							else
							{
								if (tag.StartsWith("<wr:"))
								{
									throw new TagException(TagException.UNKNOWN_TAG, "not a obteren tag: " + tag, null);
								}
								// Not a tag, so the rewritten quotes and entities are undone.
								// startInd has already moved past this text through the finally
								// block, so the loop goes on from after it rather than finding it
								// again.
								this.paraContent.restoreSnapshot();
								continue;
							}
						}

						// Text before the tag is written first, so the tag ends up in the right
						// place in the output.
						this.addParaText(startInd, endInd);
					}
					catch (java.util.NoSuchElementException ex)
					{
						throw new TagException(TagException.WRONG_ATTRIBUTES, "NoSuchElementException " + ex.Message + ", tag = " + tag, null);
					}
					catch (java.io.UnsupportedEncodingException ex)
					{
						throw new java.lang.RuntimeException(ex);
					}
					finally
					{
						// Runs even when the tag is rejected or not recognised, so the scan always
						// moves forward and cannot loop on the same text.
						startInd = endInd + 1;
					}

					if (btag is ChartTag)
					{
						// Chart tags must be charts, not text tags
						throw new TagException(TagException.ILLEGAL_LOCATION, "Chart tags must be charts, not text tags. Convert in the designer" + tag, btag);
					}

					// The attribute match is case-sensitive; only the exact string "BITMAP" takes
					// this path.
					if ((btag is OutTag || btag is ImportTag) && "BITMAP".Equals(btag.getAttribute("type")))
					{
						ElementPict epict;
						try
						{
							// A bitmap-typed out or import tag becomes a picture that uses the
							// built-in default bitmap as its placeholder image. It goes straight
							// into the body, so addTagToBody and its nesting checks are skipped.
							epict = new ElementPict(this.destDoc.getHeader(), new java.io.ByteArrayInputStream(bitmapMokaluas), btag, ElementPict.TYPE_JPEG);
							epict.setStretch(new ElementPict.ElementStretch(new EdgeProperty()));
							if (!btag.containsAttribute("image-size"))
							{
								btag.setAttribute("image-size", "bitmap");
							}
						}
						catch (DataSourceException ex)
						{
							throw new TagException(TagException.BAD_BITMAP, "ElementPict ctor " + ex.Message + ", tag = " + tag, btag, ex);
						}
						catch (java.io.IOException ex)
						{
							throw new TagException(TagException.BAD_BITMAP, "ElementPict ctor " + ex.Message + ", tag = " + tag, btag, ex);
						}
						btag.setData(epict);
						btag.reduceToObjectAttributes();
						destBody.add(epict);
						continue;
					}
					addTagToBody(btag);
				}
				catch (TagException ex)
				{
					ex = new TagException(ex, tag);
					log.warn("Text: " + paraContent.text, ex);
					// Only in clean-template mode is a bad tag kept as highlighted text; otherwise
					// the error stops the whole build.
					if (proc == null || !proc.isCleanTemplate())
					{
						throw ex;
					}
					proc.addCleanTemplateError(tag, ex.Message);
					// The tag text may have been shortened by entity replacement, so its start is
					// worked out back from endInd. Example: endInd 19 with a 10-character tag
					// gives 10.
					int startText = endInd + 1 - tag.Length;
					addParaText(startText, endInd);
					paraContent.setTextStartInd(endInd + 1);
					addHighlightedErrorText(tag);
				}
			}
		}

		/// <summary>
		/// Closes up/finishes the processing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void close()
		{
			// A null owner never matches the field or content-control checks, so any text still
			// buffered is always handled here.
			processPara(null);
			if (this.nestLevel != 0)
			{
				String s = "Missing " + this.nestLevel + " end(s) for if/forEach/switch";
				log.error(s);
				// levelObjects is keyed by nesting level, so the innermost open tag is the one
				// reported as missing its end.
				BaseTag tagOn = (BaseTag) this.levelObjects[this.nestLevel];
				if (tagOn == null)
				{
					// some template bug (since they put in bad tags)
					TRAP.trap();
					throw new TagException(TagException.MISSING_END_FOREACH, this.nestLevel, null);
				}

			    // The error code follows the kind of open tag; any kind that is not if, link or
			    // forEach is reported as a missing end-switch.
			    int code = !(tagOn is IfTag) ? (!(tagOn is LinkTag) ? (!(tagOn is ForEachTag) ? TagException.MISSING_END_SWITCH : TagException.MISSING_END_FOREACH) : TagException.MISSING_END_LINK) : TagException.MISSING_END_IF;
			    throw new TagException(code, this.nestLevel, tagOn);
			}

			// go through all textboxes and finish off any linked
			for (java.util.Iterator boxes = this.textboxMap.values().iterator(); boxes.hasNext();)
			{
                var loc = (TextboxLocation) boxes.next();
				if (loc.textbox.getNextTextbox().isSet())
				{
					// linked to a next textbox - if it has tags (and only if it has tags) the next one uses fallbacks
					if (!loc.hasTag)
						continue;
					String nextId = loc.textbox.getNextTextbox().getValue();
					// The link value may start with "#", while the map is keyed by the bare id.
					if (nextId.StartsWith("#"))
						nextId = nextId.Substring(1);
					var nextLoc = (TextboxLocation)this.textboxMap.get(nextId);
					if (nextLoc == null)
					{
						TRAP.trap();
					}
					else
					{
						java.util.Iterator acIter = nextLoc.altContLocs.iterator();
						while (acIter.hasNext())
						{
							AltContLocation acl = (AltContLocation) acIter.next();
							acl.useFallbackBody = true;
						}
					}
				}
			}

			// at this point, we know which alt content objects need their fallback so swap them in
			java.util.ListIterator it = altContList.listIterator(altContList.size());
			while (it.hasPrevious())
			{
                AltContLocation acLoc = (AltContLocation) it.previous();
				if (!acLoc.useFallbackBody)
					continue;

				int ind = acLoc.index;
				// The alternate content is replaced in place by each element of its fallback, in
				// order, starting at its own index.
				acLoc.body.remove(ind);
				ListBody fallbackBody = acLoc.altCont.getFallback().getElementBody();
				// An empty fallback means the choice body is used in its place.
				if (fallbackBody.size() == 0)
				{
					// all asian languages have the Choice as well
					fallbackBody = acLoc.altCont.getChoice().getElementBody();
				}
				java.util.Iterator fbIter = fallbackBody.iterator();
				while (fbIter.hasNext())
				{
					Element elem = (Element) fbIter.next();
					acLoc.body.add(ind, elem);
					ind++;
				}
			}
		}



		/// <summary>
		/// Sort the vertical texboxes of "textboxList".
		/// </summary>
		/// <param name="textboxList">List of the textbox index that do not have other elements between them.</param>
		/// <param name="body"> ListBody.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void rearrange(ArrayList textboxList, ListBody body)
		{
			// A pairwise exchange sort over the given slots: after pass i, slot i holds the
			// topmost remaining text box. Boxes only swap slots, so other elements never move.
			for (int i = 0; i < (textboxList.Count - 1); ++i)
			{
				for (int j = i + 1; j < textboxList.Count; ++j)
				{
					int indT = Convert.ToInt32(textboxList[i]);
					int indB = Convert.ToInt32(textboxList[j]);

					ElementTextbox ci = (ElementTextbox) body.get(indT);
					ElementTextbox cj = (ElementTextbox) body.get(indB);

					// We check if ci is under cj, if yes we need to switch the order of the textbox.
					if (ci.getTop() > cj.getTop())
					{
						body.set(indT, cj);
						body.set(indB, ci);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addTagToBody(BaseTag tag)
		{
			// A tag anywhere inside an alternate content means every open alternate content must
			// use its fallback body in the output.
			java.util.Iterator acIter = this.altContStack.iterator();
			while (acIter.hasNext())
			{
				AltContLocation loc = (AltContLocation) acIter.next();
				loc.useFallbackBody = true;
			}
			if (this.textboxOn != null)
				this.textboxOn.hasTag = true;

			if (this.proc != null && this.proc.getDebugHandler() != null)
			{
				this.debugTagOn = tag;
				TRAP.trap(this.proc.getDebugHandler().isPaused());
				if (this.debugCommand.getExecute() == net.obteren.debug.DebugCommand.STEP || proc.getDebugHandler().isPaused())
				{
					this.debugCommand = proc.getDebugHandler().breakoutBreakpointHit(importStack, new net.obteren.debug.ObterenDocument.Tag(tag), this.debugTemplate, new net.obteren.debug.ObterenDocument(this.destDoc));
					if (debugCommand.getExecute() == net.obteren.debug.DebugCommand.STOP)
					{
						throw new DebugException(DebugException.STOP);
					}
				}
			}

			switch (tag.getXmlType())
			{
				case BaseTag.CHART:
					if (!this.haveCharting)
					{
						throw new java.lang.IllegalArgumentException("There is no charting engine loaded - cannot use chart tags");
					}
					break;

				case BaseTag.FOREACH:
				case BaseTag.IF:
				case BaseTag.SWITCH:
				case BaseTag.LINK:
				case BaseTag.REPEAT:
				case BaseTag.COLUMNEXPAND:
				case BaseTag.ROWEXPAND:
				case BaseTag.DRILL_DOWN:
					// Each opening tag gets the next level and is filed under it, so the matching
					// end tag can find it by the current level.
					++this.nestLevel;
					tag.setLevel(this.nestLevel);
					this.levelObjects[this.nestLevel] = tag;
					break;

				case BaseTag.ELSE:
					{
					tag.setLevel(this.nestLevel);
					BaseTag linedWith = (BaseTag) this.levelObjects[this.nestLevel];
					// Without tag processor 2, an elseif must sit directly inside an if. A null
					// opener is always rejected.
					if (linedWith == null || linedWith.getXmlType() != BaseTag.IF && !this.proc.isTagProcessor2Enabled())
					{
						throw new TagException(TagException.UNEXPECTED_ELSE, "", tag);
					}
					// no point in moving this into the first if (handling tag errors) as with the !exception it won't exist in the document
					if (linedWith.containsAttribute("enabled"))
						tag.getAttributes().put("enabled", linedWith.getAttribute("enabled"));
					break;
					}

				case BaseTag.CASE:
					{
					tag.setLevel(this.nestLevel);
					BaseTag linedWith = (BaseTag) this.levelObjects[this.nestLevel];
					if (linedWith == null || linedWith.getXmlType() != BaseTag.SWITCH)
					{
						throw new TagException(TagException.UNEXPECTED_CASE, "", tag);
					}
					// no point in moving this into the first if (handling tag errors) as with the !exception it won't exist in the document
					if (linedWith.containsAttribute("enabled"))
						tag.getAttributes().put("enabled", linedWith.getAttribute("enabled"));
					break;
					}

				case BaseTag.END_FOREACH:
				case BaseTag.END_IF:
				case BaseTag.END_SWITCH:
				case BaseTag.END_LINK:
				case BaseTag.END_REPEAT:
				case BaseTag.END_COLUMNEXPAND:
				case BaseTag.END_ROWEXPAND:
				case BaseTag.END_DRILL_DOWN:
					{
					tag.setLevel(this.nestLevel);
					BaseTag linedWith = (BaseTag) this.levelObjects[this.nestLevel];
					if (linedWith == null)
					{
						int i = tag is EndIfTag ? TagException.UNEXPECTED_END_IF : tag is EndLinkTag ? TagException.UNEXPECTED_END_LINK : tag is EndForEachTag ? TagException.UNEXPECTED_END_FOREACH : TagException.UNEXPECTED_END_SWITCH;
						throw new TagException(i, nestLevel + 1, tag);
					}

					// don't worry about who's who - XML does that with </tag> - the only restriction we apply
					// is that within for-each and if/switch must be seperately nested. no overlap allowed.
					switch (linedWith.getXmlType())
					{
						case BaseTag.FOREACH:
							if (tag.getXmlType() != BaseTag.END_FOREACH && !proc.isTagProcessor2Enabled())
								throw new TagException(TagException.UNEXPECTED_END_FOREACH, "Expected end-forEach", linedWith);
							break;
						case BaseTag.REPEAT:
							if (tag.getXmlType() != BaseTag.END_REPEAT && !proc.isTagProcessor2Enabled())
								throw new TagException(TagException.UNEXPECTED_END_FOREACH, "Expected end-repeat", linedWith);
							break;

						case BaseTag.ROWEXPAND:
							if (tag.getXmlType() != BaseTag.END_ROWEXPAND && !proc.isTagProcessor2Enabled())
								throw new TagException(TagException.UNEXPECTED_END_FOREACH, "Expected end-rowExpand", linedWith);
							break;
						case BaseTag.COLUMNEXPAND:
							if (tag.getXmlType() != BaseTag.END_COLUMNEXPAND && !proc.isTagProcessor2Enabled())
								throw new TagException(TagException.UNEXPECTED_END_FOREACH, "Expected end-columnExpand", linedWith);
							break;
						case BaseTag.IF:
							if (tag.getXmlType() != BaseTag.END_IF && !proc.isTagProcessor2Enabled())
								throw new TagException(TagException.UNEXPECTED_END_IF, "Expected end-if", linedWith);
							break;

						case BaseTag.LINK:
							if (tag.getXmlType() != BaseTag.END_LINK)
								throw new TagException(TagException.UNEXPECTED_END_LINK, "Expected end-link", linedWith);
							break;

						case BaseTag.SWITCH:
							if (tag.getXmlType() != BaseTag.END_SWITCH)
								throw new TagException(TagException.UNEXPECTED_END_SWITCH, "Expected end-switch", linedWith);
							break;

						case BaseTag.DRILL_DOWN:
							if (tag.getXmlType() != BaseTag.END_DRILL_DOWN)
								throw new TagException(TagException.UNEXPECTED_END_LINK, "Expected end-drillDown", linedWith);
							break;
					}
					// The level is closed before the end tag inherits "enabled", so an end tag is
					// switched off exactly when its opening tag is.
					this.levelObjects.Remove(this.nestLevel);

					this.nestLevel--;
					// no point in moving this into the first two ifs (handling tag errors) as with the !exception it won't exist in the document
					if (linedWith.containsAttribute("enabled"))
						tag.getAttributes().put("enabled", linedWith.getAttribute("enabled"));
					break;
					}
			}

			// Disabled tags still take part in the nesting count above, so switching one off never
			// unbalances its pair; they are only kept out of the output.
			if (isTagDisabled(tag, proc))
			{
				if (log.isDebugEnabled())
					log.debug("tag [" + tag.getLevel() + "] is DISABLED - " + tag.safeToText());
				return;
			}
			if (log.isDebugEnabled())
				log.debug("Adding tag [" + tag.getLevel() + "] " + tag.safeToText());

			// Tags with a var attribute are remembered as possible anchors for pictures and charts
			// placed later.
			if (!StringUtils.isNullOrEmpty(tag.getAttribute("var")))
			{
				allVarTags.Add(tag);
			}
			destBody.add(tag);
		}

		/// <summary>
		/// Since pictures and charts are ElementPict's we can't move the chart placement elsewhere,
		/// so do the move now. The "anchored" attribute locates the chart/picture by a symbolic tag reference.
		/// </summary>
		/// <param name="allVarTags">All tags in the body that are variables. </param>
		/// <param name="allChartsAndPictures">All images and charts. </param>
		/// <exception cref="TagException"> if we can't locate the anchor or other errors. </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void moveAnchoredTag(List<BaseTag> allVarTags, List<ElementPict> allChartsAndPictures)
		{
			foreach (ElementPict pictOn in allChartsAndPictures)
			{
				BaseTag tagOn = pictOn.getTag();
				if (tagOn == null)
				{
					TRAP.trap();
					continue;
				}

				string varAnchor = tagOn.getAttribute("anchor");
				if (StringUtils.isNullOrEmpty(varAnchor))
				{
					TRAP.trap();
					continue;
				}

				bool found = false;
				foreach (BaseTag var in allVarTags)
				{
					if (!varAnchor.Equals(var.getAttribute("var")))
						continue;

					// Where the tag itself is in a body, the tag moves; otherwise the picture
					// element moves. In both cases it goes straight after the anchor variable.
					if (((IElementBody) tagOn.getParent()).getElementBody().contains(tagOn))
					{
						((IElementBody) tagOn.getParent()).getElementBody().remove(tagOn);
						ListBody body = ((IElementBody) var.getParent()).getElementBody();
						int ind = body.find(var);
						// must do add so page breaks don't get misplaced
						body.add(ind + 1, tagOn);
					}
					else
					{
						net.obteren.util.AssertException._assert(((IElementBody) pictOn.getParent()).getElementBody().contains(pictOn));
						bool doingTextBox = false;
						if (pictOn.getParent() != null)
						{
							// A picture whose parent or grandparent is the document counts as
							// sitting at top level, which is the only case that can later need to
							// move out of a text box.
							if (pictOn.getParent() is Document || pictOn.getParent().getParent() is Document)
							{
								doingTextBox = true;
							}
						}
						((IElementBody) pictOn.getParent()).getElementBody().remove(pictOn);
						ListBody body = ((IElementBody) var.getParent()).getElementBody();
						int ind = body.find(var);

						// must do add so page breaks don't get misplaced
						body.add(ind + 1, pictOn);
						if (doingTextBox && pictOn.getParent() is ElementPara && pictOn.getParent().getParent() is ElementTextbox)
						{
							// because word makes the picture part of the textbox itself, and we need to move out of word
							// and also, we only want to move out the upper left and not other pictures
							pictOn.setUnshiftTextboxParent(true);
						}
					}
					// we have to adjust the relative if moved
					if (this.srcDoc.getHeader().isPowerPointTemplate())
					{
						ElementCell tabCell = (ElementCell) var.getParentOfType(Element.TYPE_CELL);
						if (tabCell != null)
						{
							// adjust so varParent is the point of reference
							ElementTable et = tabCell.getRow().getTable();
							int left = et.getLeft();
							for (int colInd = 0; colInd < tabCell.getColumnIndex(); colInd++)
							{
								left += ((java.lang.Integer) et.getProps().getGridCols().get(colInd)).intValue();
							}
						    pictOn.getPositionHorizontalRelative();
							pictOn.positionHorizontalRelative = new HorzPositionRelativeProperty(HorzPositionRelativeProperty.COLUMN);
							pictOn.left = java.lang.Integer.valueOf(pictOn.left.intValue() - left);
						    pictOn.getPositionVerticalRelative();
							pictOn.positionVerticalRelative = new VertPositionRelativeProperty(VertPositionRelativeProperty.POSITION_CELL);
							pictOn.top = java.lang.Integer.valueOf(pictOn.top.intValue() - et.getTop());
						}
						else
						{
							ElementTextbox tabBox = (ElementTextbox) var.getParentOfType(Element.TYPE_TEXTBOX);
						    if (tabBox != null)
						    {
						        // adjust so varParent is the point of reference
						        HorzPositionRelativeProperty fromProp = pictOn.getPositionHorizontalRelative();
						        // Inside a text box, only character-relative and line-relative
						        // positions are re-based onto the box's left and top edges.
						        if (fromProp != null && fromProp.getValue() == HorzPositionRelativeProperty.CHARACTER)
						        {
						            pictOn.positionHorizontalRelative = new HorzPositionRelativeProperty(HorzPositionRelativeProperty.PAGE);
						            pictOn.left = java.lang.Integer.valueOf(pictOn.left.intValue() - tabBox.left.intValue());
						        }
						        VertPositionRelativeProperty prop = pictOn.getPositionVerticalRelative();
						        if (prop != null && prop.getValue() == VertPositionRelativeProperty.LINE)
                                {
                                    pictOn.positionVerticalRelative = new VertPositionRelativeProperty(VertPositionRelativeProperty.PARAGRAPH);
                                    pictOn.top = java.lang.Integer.valueOf(pictOn.top.intValue() - tabBox.top.intValue());
                                }
						    }
						    else
						    {
						        TRAP.trap();
						    }
						}
					}
					found = true;
					break;
				}
				if (!found)
				{
					// Every anchored picture must find a var tag with the same name among those
					// gathered so far. Otherwise the build fails.
					throw new TagException(TagException.ANCHOR_NOT_FOUND, "Chart tag with anchor=" + varAnchor, tagOn);
				}
			}
		}

	    /// <summary>
		/// Tags have an attribute of "enabled" to indicate if they should be dropped (running a template as
		/// designed) or turned into if tests. This function addresses the issue.
		/// </summary>
		/// <param name="tag"> The tag to test. </param>
		/// <param name="prop"> The ReportProperties object. </param>
		/// <returns> true is the tag should be dropped. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isTagDisabled(BaseTag tag, ProcessReport prop)
		{
			if (!tag.containsAttribute("enabled"))
			{
				return false;
			}
			String val = tag.getAttribute("enabled");
			// "engine-only" drops the tag when the previous product was autotag; "autotag-only"
			// drops it in every other case; "off" always drops it.
			if ("off".Equals(val) || ("engine-only".Equals(val) && prop.getPrevProduct() == ProcessReport.PRODUCT_AUTOTAG) || ("autotag-only".Equals(val) && prop.getPrevProduct() != ProcessReport.PRODUCT_AUTOTAG))
			{
				if (log.isDebugEnabled())
					log.debug("Skipping disabled tag " + tag.safeToText());
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds all the text of the paragraph that has not been added yet and clears the paragraph content.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void paraDone()
		{
			// The end index equals the length, so everything still pending is written, along with
			// any leftover formatting and marks.
			addParaText(this.paraContent.length(), this.paraContent.length());
			this.paraContent.clear();
		}

		/// <summary>
		/// pluses in tags are not allowed - but papal requires it in an XML tag - so we replace them. In this
		/// case we LEAVE any inside quotes.
		/// </summary>
		/// <param name="text"> in tag with + </param>
		/// <returns> the same text with + changed to spaces </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string convertPlusesToSpaces(String text)
		{
			StringBuilder buf = new StringBuilder();
			int inQuote = 0;
			char[] chars = text.ToCharArray();
			int charCount = chars.Length;
			for (int index = 0; index < charCount; ++index)
			{
				int ch = chars[index];
				// Single quotes switch quoting on and off, so '+' inside a quoted value is kept.
				// Double quotes do not count.
				if (ch == '\'')
				{
					inQuote = inQuote != 0 ? 0 : 1;
				}
				if (ch == '+' && inQuote == 0)
				{
					ch = ' ';
				}
				buf.Append((char) ch);
			}
			return buf.ToString();
		}

		/// <summary>
		/// Because Excel only likes one function per tag, we let the user have it function="xxx" in one tag.
		/// </summary>
		/// <param name="text"> the tag text </param>
		/// <returns> a standard set or out tag. </returns>
		/// <exception cref="TagException"> if there is something wrong with the input. </exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private BaseTag convertFunctionTag(String text)
		{
			String trim = text.Trim();
			// isEnd is 1 for a self-closing tag, which has two closing characters ("/>") rather
			// than one.
			int isEnd = trim.EndsWith("/>") ? 1 : 0;
			int startInd = "<wr:function".Length;
			int endInd = isEnd == 0 ? trim.Length - 1 : trim.Length - 2;
			String attributes = trim.Substring(startInd, endInd - startInd).Trim();

			java.util.Map attribs = new java.util.HashMap();
			XmlParser parser = new XmlParser(attributes);
			while (parser.hasNext())
			{
                var attPair = (XmlParser.AttribPair) parser.next();
				attribs.put(attPair.getKey(), attPair.getValue());
			}
			String func = (String) attribs.get("function");
			if (func == null)
			{
			    String s = "function tag is missing required 'function' attribute. Tag: " + text;
				throw new TagException(TagException.WRONG_ATTRIBUTES, s, null);
			}
			func = func.ToUpper();
			if (!this.functionTypes.contains(func))
			{
			    String s = "function tag has invalid function '" + func + "'. Allowed values: " + functionTypes;
				throw new TagException(TagException.WRONG_ATTRIBUTES, s, null);
			}
			String sel = (String) attribs.get("select");
			if (sel == null)
				sel = "";
			// Example: function="sum" select="x" gives select "=SUM(DATA(\"x\"))".
			String newSel = "=" + func + "(DATA(\"" + sel + "\"))";
			String display = (String) attribs.get("display");
			attribs.remove("function");
			attribs.remove("display");
			attribs.put("select", newSel);
			// display="false", in any case, makes a set tag that stores the value without showing
			// it; otherwise an out tag shows it.
			return (display != null && display.Equals("false", StringComparison.OrdinalIgnoreCase)) ? new SetTag(attribs, isEnd != 0, false) : new OutTag(attribs, isEnd != 0, false);
		}

		
		
		/// <summary>
		/// Adds the text that has not been added.
		/// </summary>
		/// <param name="startInd"> start of text that has not been added </param>
		/// <param name="endInd"> just past end (paraContent.length() if want to add all) </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addParaText(int startInd, int endInd)
		{
		    while (true)
		    {
		        int formatEnd;
		        CombinedContent.CharPos charFormat = paraContent.peekChar();

		        if (charFormat != null)
		        {
		            // Formatting at or before the write position is written ahead of the text it
		            // applies to and removed from the queue.
		            if (charFormat.offset <= paraContent.getTextStartInd())
		            {
		                destBody.add(charFormat.chr);
		                paraContent.removeFirstChar();
		                continue;
		            }
		            else
		            {
		                // Text is written only up to the next formatting change or the limit,
		                // whichever comes first, so formatting changes land between the right
		                // pieces of text.
		                formatEnd = Math.Min(charFormat.offset, startInd);
		            }
		        }
		        else
		        {
		            formatEnd = startInd;
		        }

		        CombinedContent.MarkPos nextMark;
		        while ((nextMark = paraContent.peekMark()) != null &&
		               nextMark.getOffset() <= paraContent.getTextStartInd())
		        {
		            destBody.add(nextMark.getMark());
		            paraContent.removeFirstMark();
		        }


		        // Nothing is left before the next formatting change or the limit, so the writing
		        // loop ends here.
		        if (paraContent.getTextStartInd() >= formatEnd)
		        {
		            break;
		        }
		        String str = paraContent.substring(paraContent.getTextStartInd(), formatEnd);

		        // Finally, within Excel, the \n are tabs *and* parse errors*unless* we flag
		        // when the data is ready to go. So, for Excel we output them as ElementEoln()s
		        if (!srcDoc.getHeader().isExcelTemplate() || str.IndexOf('\n') == -1)
		        {
		            destBody.add(new ElementText(str));
		        }
		        else
		        {
		            while (str.Length > 0)
		            {
		                int curInd = str.IndexOf('\n');
		                if (curInd == -1)
		                {
		                    destBody.add(new ElementText(str));
		                    break;
		                }

		                if (curInd > 0)
		                {
		                    destBody.add(new ElementText(str.Substring(0, curInd)));
		                }
		                str = str.Substring(curInd);
		                // Each newline in Excel text becomes its own soft line break, and a run of
		                // them gives that many breaks.
		                while (str.Length > 0 && str[0] == '\n')
		                {
		                    destBody.add(new ElementEoln(1));
		                    str = str.Substring(1);
		                }
		            }
		        }
		        paraContent.setTextStartInd(formatEnd);
		    }

		    // endInd is the last character of a tag, so writing resumes one past it; formatting
		    // before that point is thrown away.
		    paraContent.setTextStartInd(endInd + 1);
		    paraContent.removeCharTo(paraContent.getTextStartInd());
		}

		/// <summary>
		/// When a tag caused an error and the "clean template" option is set, the tag text is written out
		/// highlighted so the designer can see it is broken (but yet can formally design - unlike an exception).
		/// </summary>
		/// <param name="text"> The errored tag </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void addHighlightedErrorText(String text)
		{
			ElementChar origEC = this.destBody.getCharOn();
		    // The highlight copies the current character formatting where there is one, and the
		    // original is added again after the text so the highlight does not run on.
		    ElementChar highlightCharEC = origEC != null ? new ElementChar(origEC) : new ElementChar(destDoc.getHeader());
			highlightCharEC.setHighlight(new RgbProperty("yellow", RgbProperty.HIGHLIGHT_MAP));
			destBody.add(highlightCharEC);
			destBody.add(new ElementText(text));
            // reset the original char
			if (origEC != null)
				destBody.add(origEC);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DocIterator visit(Element elem, DocIterator li, int level)
		{
			switch (elem.getType())
			{
				case Element.TYPE_CHAR:
				case Element.TYPE_PARA:
					break;

				// A formula held back from a cell is added to the paragraph text before any
				// element other than character or paragraph formatting, so its autotag is parsed
				// as text.
				default:
					if (formulaText != null)
					{
						paraContent.append(formulaText);
						formulaText = null;
					}
					break;
			}
			// Inside a tag field, only text, character formatting and the matching field end get
			// through; everything else in the field is skipped.
			if (inFieldTag && !(elem is ElementText) && !(elem is ElementChar))
			{
			    var eEnd = elem as ElementFieldEnd;
				if (eEnd == null || (eEnd.getField() != this.fieldTagOn))
				{
					// we don't want to output anything inside the field unless it is the end and matches
					return li;
				}
			}
			if (inFieldTag && elem is ElementChar)
			{
				ElementChar charOn = (ElementChar) elem;
				// Only the formatting in front of the tag, while no text has been gathered yet, is
				// kept, and it replaces any earlier one at position 0.
				if (paraContent.length() > 0)
					return li;
				// we only want the one in front of the tag
				if (paraContent.charFormatting.Count == 0)
					paraContent.charFormatting.Add(new CombinedContent.CharPos(0, charOn));
				else
					paraContent.charFormatting[0] = new CombinedContent.CharPos(0, charOn);
				return li;
			}
			switch (elem.getType())
			{
				case Element.TYPE_HEADER:
				{
					ElementHeader head = (ElementHeader) elem;
					this.sectOn.getHeader(head.getHeaderInd()).assignMeta(head.getHeader());
					this.processPara(li.getElemBody());
					this.destBody.add(elem);
					return li;
				}

				case Element.TYPE_TEXT:
				{
					ElementText text = (ElementText) elem;
					// Outside a tag field, text goes into the buffer. Inside one, the field's own
					// text is dropped and the held tag text is parsed in its place.
					if (li.getElemBody() == null || !this.inFieldTag)
					{
						paraContent.append(text.getText());
					}
					else if (this.tagText != null)
					{
						paraContent.append(tagText);
						tagText = null;
						this.processPara(li.getElemBody(li.getDepth() - 2));
					}
					return li;
				}
				case Element.TYPE_FIELD:
					if (!(elem is ElementFieldTag))
					{
					    processPara(li.getElemBody());
						destBody.add(elem.duplicate(Element.COPY_MODE_DEEP_DUPLICATE, 0));
						return li;
					}
					ElementFieldTag eft = (ElementFieldTag)elem;
					// A hidden mark on the formatting just before the tag is cleared, because
					// hidden text in front of a tag keeps the tag from being seen.
					if (removeHiddenFromTags)
					{
						// Hidden text before a tag in Word templates keeps wwtemplate from seeing the tag.
						// So, we drop the hidden mark if there.
						CombinedContent.CharPos cp = paraContent.peekLastChar();
						if (cp != null && cp.chr.isHidden())
							cp.chr.setHidden(null);
					}
					this.processPara(li.getElemBody(li.getDepth() - 2));
					this.inFieldTag = true;
					this.fieldTagOn = elem;
					StringBuilder txtContent = new StringBuilder();
					ListBody body = eft.getElementBody();
					if (body.size() > 0)
					{
					    Element firstElem = body.getFirst();
						if (firstElem is ElementChar)
						{
							// use the char format from the field as it will have the hidden mark (or any other marks).
							paraContent.add((ElementChar)firstElem);
						}
						java.util.Iterator fieldIter = body.iterator();
						while (fieldIter.hasNext())
						{
							Element fieldElem = (Element) fieldIter.next();
							if (fieldElem is ElementText)
								txtContent.Append(((ElementText) fieldElem).getText());
						}
					}
					tagText = eft.getTag();
					if (txtContent.Length > 0)
					{
						string nickname = txtContent.ToString().Trim();
						if (nickname.Length > 0)
						{
							try
							{
								// The text shown in the field becomes a nickname attribute, unless
								// the tag already has one. It is added just before "/>" or ">".
								if (! tagText.Contains("nickname="))
								{
									nickname = " nickname='" + XmlParser.encode(nickname, false) + "'";
									if (tagText.EndsWith("/>"))
									{
										tagText = tagText.Substring(0, tagText.Length - 2) + nickname + "/>";
									}
									else
									{
										tagText = tagText.Substring(0, tagText.Length - 1) + nickname + ">";
									}
								}
							}
							catch (java.lang.Exception)
							{
								TRAP.trap();
							}
						}
					}
					return li;

				case Element.TYPE_FIELD_END:
					if (((ElementFieldEnd) elem).getField() is ElementFieldTag)
					{
						inFieldTag = false;
						fieldTagOn = null;
						if (this.tagText != null)
						{
							this.paraContent.append(tagText);
							tagText = null;
							this.processPara(li.getElemBody(li.getDepth() - 2));
						}
						// A field that leaves no text also leaves no formatting behind, so it
						// cannot carry over into the next paragraph.
						if (paraContent.length() == 0)
						{
							paraContent.charFormatting.Clear();
						}
						return li;
					}

				    processPara(li.getElemBody(li.getDepth() - 2));
					destBody.add(elem);
					return li;

				case Element.TYPE_TEXTBOX:
					this.processPara(li.getElemBody());
					ElementTextbox textbox = (ElementTextbox) elem.duplicate(Element.COPY_MODE_DEEP_DUPLICATE, 0);
					this.textboxOn = new TextboxLocation(this, textbox);
					// The text box is registered under its id, so a box linked to it can be found
					// in close().
					this.textboxMap.put(textbox.getId().getValue(), this.textboxOn);
					this.destBody.add(textbox);
					return li;

				case Element.TYPE_TEXTBOX_END:
					this.processPara(li.getElemBody(li.getDepth() - 2));
					this.destBody.add(elem);
					textboxOn = null;
					return li;

				case Element.TYPE_CONTENT_CONTROL_TAG:
					if (((ElementContentControlTag)elem).getPara() != null)
					{
						// UDT - (user defined tag)
						ElementContentControlTag ccTag = ((ElementContentControlTag) elem);
						BaseTag pptxTag = ccTag.getTag();
						ElementPara para = ccTag.getPara();
						// The content control's paragraph is spliced into the walk: it is visited
						// for its text, the tag is added after it, and the nickname text is taken
						// out of it.
						para.setParent(elem.getParent());
						para._setNext(elem.getNext());
						this.visit(para, li, level);
						addTagToBody(pptxTag);
						String nickname = pptxTag.getAttribute("nickname");
						if (nickname != null && !"".Equals(nickname))
						{
							if (para.getAllText().Contains(nickname))
							{
								para.removeText(nickname);
							}
						}
						li.addAndSet(para);
						li.next();
					}
					else
					{
						this.processPara(li.getElemBody());
						this.verifyChar((ElementContentControlTag) elem);
						addTagToBody(((ElementContentControlTag)elem).getTag());
					}
					return li;

				case Element.TYPE_CONTENT_CONTROL_END:
					this.processPara(li.getElemBody(li.getDepth() - 2));
					this.destBody.add(elem);
					return li;

				case Element.TYPE_CHAR:
				    var marker = paraContent.peekLastChar();
					// A repeat of the last character formatting is dropped, except in PowerPoint,
					// where every formatting element is kept.
					if (marker == null || (srcDoc.getHeader().isPowerPointTemplate() || !marker.chr.Equals(elem)))
					{
						// eliminate dupicate layered text formats - it appears Word sometimes will include them
						paraContent.add((ElementChar) elem);
					}
					return li;

				case Element.TYPE_CHART:
					ElementChart ec = (ElementChart) elem;
					if (ec.getTag() != null)
					{
						ec.getTag().setData(ec);
						ec.getTag().setParent(this.destDoc);
						// Anchored charts are moved later, when a layout or cell mark is reached,
						// once their anchor tags have been gathered.
						if (ec.getTag().containsAttribute("anchor"))
						{ // must do these at the END of document build or the anchored may NOT be in document
							this.allChartsAndPictures.Add(ec);
						}
					}
					break;
				case Element.TYPE_SECTION:
				    if (this.srcDoc.getHeader().isPowerPointTemplate())
				    {
				        // PowerPoint anchors apply only within one slide, so the lists of
				        // candidates are cleared at each section.
				        this.allVarTags.Clear();
				        this.allChartsAndPictures.Clear();
				    }
				    this.processPara(li.getElemBody());
					this.sectOn = new ElementSection((ElementSection) elem, false);
					this.destBody.add(this.sectOn);
					return li;

				// The end of a section (a slide in PowerPoint) is made by the iterator and is not
				// copied; a slide's anchored tags are moved there.
				case Element.TYPE_SECTION_END:
					if (!this.srcDoc.getHeader().isPowerPointTemplate())
					{
						return li;
					}
					this.moveAnchoredTag(this.allVarTags, this.allChartsAndPictures);
					return li;
				case Element.TYPE_WORKSHEET:
					this.processPara(li.getElemBody());
					this.sectOn = new ElementWorksheet((ElementWorksheet) elem, false);
					this.destBody.add(this.sectOn);
					return li;

				case Element.TYPE_TABLE:
					this.processPara(li.getElemBody());
					Element newTabElem = elem.duplicate(Element.COPY_MODE_DEEP_DUPLICATE, 0);
					this.destBody.add(newTabElem);
					if (newTabElem is ElementTable)
						this.tableOn = (ElementTable) newTabElem;
					return li;

				case Element.TYPE_TABLE_END:
					this.tableOn = null;
					break;
				case Element.TYPE_CELL:
				{
					if (this.srcDoc.getHeader().isExcelTemplate())
					{
					    // Excel anchors apply only within one cell, so the lists are cleared at
					    // each new cell.
					    allVarTags.Clear();
					    allChartsAndPictures.Clear();
					}

					this.processPara(li.getElemBody());
					ElementCell cell = ((ElementCell) elem).duplicate(Element.COPY_MODE_DEEP_DUPLICATE, 0, false);
					// Determine if the cell is vertically merged
				    if (cell.isFirstVertMerged())
                    {
						// A cell that begins a vertical merge is filed under its source reference
						// id, so later merged cells can point at this copy.
						this.vertCellParents[elem.getReferenceId()] = cell;
					}

					if (cell.isChildVertMerged())
					{
						ElementCell parent = (ElementCell) this.vertCellParents[cell.getVertMergeParent().getReferenceId()];
						cell.setVertMergeParent(parent);
					}

					this.destBody.add(cell);
					if (cell.hasFormula())
					{
						// Excel - for every >1 character in the cell, it makes a formula out of it. We don't, but if
						// we encounter an autotag function we do. It's easier than moving this elsewhere, and shouldn't
						// hurt Excel.
						int ind = cell.getFormula().IndexOf("autotag(\"", StringComparison.Ordinal);
						// An autotag call in the cell formula is turned into cell text and the
						// cell is set blank, so the tag parser handles it like any other tag.
						if (ind != -1 && cell.getFormula().IndexOf("\")", ind, StringComparison.Ordinal) != -1)
						{
							formulaText = '=' + cell.getFormula();
							cell.setCellType(5); // blank, as FormulaEvaluator marks an empty cell
							cell.setFormula(null);
						}
					}
					return li;
				}

				case Element.TYPE_CELL_END:
				{
					ElementCell cell = this.destBody.getCell();
					// Cells whose formula or body holds tags are flagged. Excel anchors are then
					// resolved against the var tags gathered in this cell.
					if (cell.getFormula() != null && (cell.getFormula().Contains("<wr:") || cell.getFormula().Contains("</wr:")))
					{
					    TRAP.trap();
						cell.setContainsTags(true);
					}
					else if (srcDoc.getHeader().isExcelTemplate())
					{
					    DocIterator cellIter = new DocIterator(cell.getBody());
					    while (cellIter.hasNext())
					    {
					        Element aCell = cellIter.next();
					        if (aCell is BaseTag)
					        {
					            cell.setContainsTags(true);
					            break;
					        }
					    }

					    moveAnchoredTag(allVarTags, allChartsAndPictures);
					}
					break;
				}
				case Element.TYPE_PICT:
				{
					ElementPict pict = (ElementPict) elem;
					if (pict.getTag() == null)
					{
						// this picture is not tagged
						this.processPara(li.getElemBody());
						this.destBody.add(elem);
						return li;
					}

					// A disabled picture tag drops the picture completely, and text before it is
					// not flushed at this point.
					if (isTagDisabled(pict.getTag(), proc))
						return li;

					this.processPara(li.getElemBody());
					pict.getTag().setData(pict);
					if (log.isDebugEnabled())
						log.debug("Adding picture " + pict.getTag().safeToText());
					pict.getTag().setParent(this.destDoc);
					this.destBody.add(pict);
					if (pict.getTag().containsAttribute("anchor"))
					{
						// must do these at the END of document build or the anchored may NOT be in document
						this.allChartsAndPictures.Add(pict);
					}
					return li;
				}
				case Element.TYPE_ALTERNATE_CONTENT:
				    elem = elem.duplicate(Element.COPY_MODE_DEEP_DUPLICATE, 0);
				    this.processPara(li.getElemBody());
					// The index saved here is where the alternate content goes in the output body,
					// which is the slot close() replaces.
					this.altContStack.add(new AltContLocation((ElementAlternateContent)elem, destBody.getBody()));
					this.altContList.add(this.altContStack.getLast());
					this.destBody.add(elem);
					return li;

				case Element.TYPE_ALTERNATE_CONTENT_END:
				    // The end of the alternate content closes the innermost one, so tags found
				    // after it no longer force that fallback.
				    this.altContStack.removeLast();
					break;
				case Element.TYPE_PARA:
					ElementPara ep = (ElementPara) elem;
					int hiddenRun = 0;
					if (removeHiddenFromTags)
					{
						// A hidden paragraph mark on a paragraph that holds a tag field is made
						// visible, so the tag is not hidden along with it.
						if (ep.getProps().getBulletRunProps().isHidden())
						{
							// if the para mark is hidden, also hide the tag as it may be an empty if (which would
							// prevent the specified tags from displaying.
							java.util.Iterator paraIter = ep.getElementBody().iterator();
							while (paraIter.hasNext())
							{
								Element pElem = (Element) paraIter.next();
								if (pElem is ElementFieldTag)
								{
									string tag = ((ElementFieldTag) pElem).getTag().ToLower();
									if (tag.Contains("<wr:") || tag.Contains("</wr:"))
									{
										hiddenRun = 1;
										break;
									}
								}
							}
						}
					}
					elem = elem.duplicate(Element.COPY_MODE_DEEP_DUPLICATE, 0);
					if (hiddenRun != 0)
					{
					    ((ElementPara)elem).getProps().getBulletRunProps().setHidden(null);
					}
					break;

				case Element.TYPE_MARK:
					paraContent.add((ElementMark) elem);
					return li;

				case Element.TYPE_MARK_END:
					paraContent.add((ElementMarkEnd) elem);
					return li;

				// Rows and the bodies the iterator walks into are copied without their children,
				// which the walk adds to the copy one by one.
				case Element.TYPE_ROW:
				case Element.TYPE_CONTENT_CONTROL:
				case Element.TYPE_CHOICE:
				case Element.TYPE_FALLBACK:
				case Element.TYPE_FOOTNOTE:
				case Element.TYPE_FOOTNOTES_BLOCK:
				case Element.TYPE_SHAPE:
				case Element.TYPE_GROUP_SHAPE:
					elem = elem.duplicate(Element.COPY_MODE_DEEP_DUPLICATE, 0);
				    break;
			}

			this.processPara(li.getElemBody());
			this.destBody.add(elem);
			return li;
		}


		/// <summary>
		/// Location info for a textbox: the alt content objects it sits in and whether it holds any tags.
		/// </summary>
		internal partial class TextboxLocation
		{
		    internal TextboxLocation(BreakOutNodeVisitor visitor, ElementTextbox textbox)
			{
				this.textbox = textbox;
                altContLocs = new net.obteren.document.ListWrapper();
				altContLocs.addAll(visitor.altContStack);
			}
			internal net.obteren.document.ListWrapper altContLocs;
			internal bool hasTag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void verifyChar(ElementContentControlTag ec)
		{
			if (this.destBody.getCharOn() == null && ec.getCharFormatting() != null)
			{
				// omits empty content - there are legitimate templates that do that (word just uses the default)
				ElementChar ce = new ElementChar();
				ce.assign(ec.getCharFormatting());
				this.destBody.add(ce);
			}
		}

		/// <summary>
		/// A class for holding an ElementAlternateContent, Body and index.
		/// </summary>
		internal partial class AltContLocation
		{
			internal ListBody body;
			internal int index;
			internal bool useFallbackBody;

		    [MethodImpl(MethodImplOptions.NoInlining)]
		    internal AltContLocation(ElementAlternateContent altCont, ListBody body)
			{
				this.altCont = altCont;
				this.body = body;
				// The current body size is where the alternate content lands, since it is added
				// straight after this object is made.
				this.index = body.size();
			}
		}

		/// <summary>
		/// Working with a list body can be tricky. You never know exactly what the inherited class has done.
		/// For instance, for excel, <i>Para</i> (object, element and text) really reside in the ElementCell
		/// object and not on the body. So, we create yet another canonical structure to work with.
		/// </summary>
		internal partial class CombinedContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CombinedContent()
			{
				this.text = new java.lang.StringBuffer();
				this.charFormatting = new ArrayList();
				this.marks = new ArrayList();
				this.textStartInd = 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void append(string str)
			{
				this.text.append(str);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual int indexOf(string s)
			{
				return this.text.ToString().IndexOf(s, StringComparison.Ordinal);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual CharPos getChar(int ind)
			{
				// Formatting entries are kept in offset order, so the search stops at the first
				// one past ind.
				if (this.charFormatting.Count == 0)
				{
					return null;
				}

				foreach (CharPos chPos in this.charFormatting)
				{
					if (chPos.offset == ind)
						return chPos;
					if (chPos.offset > ind)
						return null;
				}
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual char charAt(int ec)
			{
				return this.text.charAt(ec);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void append(char str)
			{
				this.text.append(str);
			}


			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void delete(int st, int end)
			{
				for (int i = 0; i < charFormatting.Count; )
				{
					CharPos chPos = (CharPos) charFormatting[i];
					if (chPos.offset <= st)
					{
						i++;
						continue;
					}
					if (chPos.offset < end)
					{
						this.charFormatting.RemoveAt(i);
						continue;
					}
					chPos.offset -= (end - st);
					i++;
				}
				for (int i = 0; i < marks.Count; )
				{
					MarkPos markPos = (MarkPos) marks[i];
					if (markPos.getOffset() <= st)
					{
						i++;
						continue;
					}
					if (markPos.getOffset() < end)
					{
						this.marks.RemoveAt(i);
						continue;
					}
					markPos.setOffset(markPos.getOffset() - (end - st));
					i++;
				}

				this.text.delete(st, end);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual int indexOf(string str, int start)
			{
				return this.text.ToString().IndexOf(str, start, StringComparison.Ordinal);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual int indexOf(char str, int start)
			{
				return this.text.ToString().IndexOf(str, start);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual int lastIndexOf(string str)
			{
				return this.text.ToString().LastIndexOf(str, StringComparison.Ordinal);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual int lastIndexOf(char str, int start)
			{
				return this.text.ToString().LastIndexOf(str, start);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void takeSnapshot()
			{
				this.textSnapshot = this.text.ToString();
				this.offsetSnapshot = new int[this.charFormatting.Count];
				for (int ind = 0; ind < this.charFormatting.Count; ind++)
				{
					this.offsetSnapshot[ind] = ((CharPos) this.charFormatting[ind]).offset;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void setCharAt(int ind, char ch)
			{
				this.text.setCharAt(ind, ch);
			}


			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual string substring(int startInd, int endInd)
			{
				return this.text.substring(startInd, endInd);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void insert(int ind, char val)
			{
				// Only offsets after ind move; formatting at ind stays in front of the inserted
				// character.
				foreach (CharPos chPos in charFormatting)
				{
					if (chPos.offset <= ind)
						continue;
					chPos.offset = chPos.offset + 1;
				}

				this.text.insert(ind, val);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void restoreSnapshot()
			{
				// Restoring brings back the text and the formatting offsets only, and counts on no
				// formatting having been added or removed since the snapshot.
				this.text.delete(0, this.text.length());
				this.text.append(this.textSnapshot);
				for (int ind = 0; ind < this.charFormatting.Count; ind++)
				{
					((CharPos) this.charFormatting[ind]).offset = this.offsetSnapshot[ind];
				}
				this.textSnapshot = null;
				this.offsetSnapshot = null;
			}

		    public virtual void setTextStartInd(int textStartInd)
			{
				this.textStartInd = textStartInd;
			}



			public virtual int getTextStartInd()
			{
				return this.textStartInd;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void removeFirstChar()
			{
				this.charFormatting.RemoveAt(0);
			}


			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void removeFirstMark()
			{
				this.marks.RemoveAt(0);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void removeCharTo(int offset)
			{
				for (;;)
				{
					CharPos nextChar = this.peekChar();
					if (nextChar == null || nextChar.offset >= offset)
						break;
					this.removeFirstChar();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    internal MarkPos peekMark()
			{
				if (this.marks.Count == 0)
					return null;

				return (MarkPos) this.marks[0];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    internal CharPos peekChar()
			{
				if (this.charFormatting.Count == 0)
					return null;

				return (CharPos) this.charFormatting[0];
			}


			[MethodImpl(MethodImplOptions.NoInlining)]
		    internal void clear()
			{
			    this.text.delete(0, this.text.length());
				this.charFormatting.Clear();
				this.marks.Clear();
				this.textStartInd = 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    internal int length()
			{
				return this.text.length();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
		    internal void add(ElementMarkEnd emark)
			{
				this.marks.Add(new MarkPos(this.text.length(), emark));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    internal void add(ElementMark smark)
			{
				this.marks.Add(new MarkPos(this.text.length(), smark));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CharPos peekLastChar()
			{
				if (this.charFormatting.Count == 0)
					return null;

				return (CharPos) this.charFormatting[this.charFormatting.Count - 1];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    internal void add(ElementChar echar)
			{
				this.charFormatting.Add(new CharPos(this.text.length(), echar));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual CharPos popChar(int offset)
			{
				if (this.charFormatting.Count == 0)
					return null;

				CharPos ch = this.peekChar();
				if (ch.offset > offset)
					return null;

				this.charFormatting.RemoveAt(0);
				return ch;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    private MarkPos peekLastMark()
			{
				// This checks the formatting list rather than the mark list before reading the
				// last mark.
				if (this.charFormatting.Count == 0)
					return null;

				return (MarkPos) this.marks[this.marks.Count - 1];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
		    public virtual void removeMarkTo(int offset)
			{
				for (;;)
				{
					MarkPos nextMark = this.peekMark();
					if (nextMark == null || nextMark.getOffset() >= offset)
						break;
					this.removeFirstMark();
				}
			}

		    internal partial class CharPos
		    {
		        internal int offset;

		        [MethodImpl(MethodImplOptions.NoInlining)]
		        public CharPos(int offset, ElementChar chr)
		        {
		            this.offset = offset;
		            this.chr = chr;
		        }
		    }

		    internal class MarkPos
			{
				private int offset = 0;
				private Element elm;

				public virtual Element getMark()
				{
					return this.elm;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public MarkPos(int offset, ElementMark elmMark)
				{
					this.offset = offset;
					this.elm = elmMark;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public MarkPos(int offset, ElementMarkEnd elmMark)
				{
					this.offset = offset;
					this.elm = elmMark;
				}

				public virtual int getOffset()
				{
					return this.offset;
				}

                internal void setOffset(int offset)
                {
                    this.offset = offset;
                }
            }

			internal java.lang.StringBuffer text;
		    internal ArrayList charFormatting;
		    private ArrayList marks;
		    private int textStartInd;
			private String textSnapshot;
		    private int[] offsetSnapshot;

		}


		/// <summary>
		/// For debug processing the document handler - set when we stop on a tag.
		/// </summary>
		private BaseTag debugTagOn;
	
		/// <summary>
		/// the debug template in ObterenDocument form           
		/// </summary>
		private net.obteren.debug.ObterenDocument debugTemplate;
	
		/// <summary>
		/// The last command we got back from debug handler. 
		/// </summary>
		private net.obteren.debug.DebugCommand debugCommand;

		/// <summary>
		/// The import stack (null if master) for the debug handler.
		/// </summary>
		private string[] importStack;
			
		/// <summary>
		/// Used to build tags we add for old style commands and record keeping.
		/// </summary>
		private int nestLevel;
		
		/// <summary>
		/// Map of the levels of nesting (Obteren tags) we currently have; map from Integer level to BaseTag. 
		/// </summary>
		private IDictionary levelObjects;
		
		/// <summary>
		/// set make selects explicit for and if, foreach or out tags for version 10
		/// </summary>
		private bool makeSelectsExplicit;

		/// <summary>
		/// Version 14 and prior converted all database numeric/date results to "general". This still
		/// worked as if it were formatted, but since Excel considers the function numeric it breaks
		/// and such cells no longer worked right for charts.
		/// </summary>
		private bool convertDataFormatting;
		
		/// <summary>
		/// Document to output to.
		/// </summary>
		private readonly Document destDoc;
	
		/// <summary>
		/// Document taked from.
		/// </summary>
		private readonly Document srcDoc;
		
		/// <summary>
		/// Document body we are building.
		/// </summary>
		private readonly DocBody destBody;

		/// <summary>
		/// The process handler that had processed the data file.
		/// </summary>
		private readonly ProcessReport proc;
		
		/// <summary>
		/// Paragraph content - text and content tags.
		/// </summary>
		private CombinedContent paraContent = new CombinedContent();

		/// <summary>
		/// Not using paraContent.text anymore as it messes up page breaks (mixes the page break character with
		/// the output).
		/// </summary>
		private String tagText = null;

		/// <summary>
		/// Forms in Word don't use a cell, but instead a hidden data mark followed by a text mark followed by a
		/// static reference to the name of the source followed by a literal insert of the text you enter into the
		/// form. We need to skip the element content since it is static and we want the tags. So, after we hit the
		/// field (type 5) we wait for the end-field (type 25) and then resume output (minus any text output).
		/// </summary>
		private bool inFieldTag = false;
		
		/// <summary>
		/// After we do a "field begin", don't output anything until we hit the matching field end.
		/// </summary>
		private Element fieldTagOn = null;

		/// <summary>
		/// Obteren v15 can run without charting so we embed the charting engine. If we don't have it
		/// and we get a chart tag, we give an error.
		/// </summary>
		private bool haveCharting = false;

		/// <summary>
		/// For Excel, all vertical merged cells have a reference to the uppermost cell in the merge. This info
		/// says what the parent cell is for each vertical cell.
		/// </summary>
		private Hashtable vertCellParents;
		
		
		private String formulaText = null;

		/// <summary>
		/// The alt content objects we are currently inside of, innermost last.
		/// </summary>
		private java.util.LinkedList altContStack = new java.util.LinkedList();
		
		/// <summary>
		/// List of all alt content objects (in order definition).
		/// </summary>
		private java.util.LinkedList altContList = new java.util.LinkedList();

		/// <summary>
		/// map of all textboxes and their locations by link id.
		/// </summary>
		private java.util.HashMap textboxMap = new java.util.HashMap();

		/// <summary>
		/// If we are in a textbox, this is its locational info.
		/// </summary>
		private TextboxLocation textboxOn = null;
		
		/// <summary>
		/// Word likes to put a hidden entry before a Obteren tag (as text) - we want to remove this.
		/// </summary>
		private bool removeHiddenFromTags = true;
		
		/// <summary>
		/// List of all tags with a var attribute (in order definition).
		/// </summary>
		private List<BaseTag> allVarTags = new List<BaseTag>();
		
		/// <summary>
		/// List of all charts and pictures (in order definition).
		/// </summary>
		private List<ElementPict> allChartsAndPictures = new List<ElementPict>();

	    /// <summary>
	    /// The mokaluas bitmap (for the bitmap tag).
	    /// </summary>
	    private static byte[] bitmapMokaluas;

		
		/// <summary>
		/// How we log errors and data.
		/// </summary>
		private static Logger log = Logger.getLogger(typeof(BreakOutNodeVisitor));
		
		static BreakOutNodeVisitor()
		{
			try
			{
				// If the default bitmap fails to load, it stays null and only the error is logged.
				LoadStream res = SystemWrapper.loadResource("Mokulua.jpeg", 0x1f);
				if (res == null)
					throw new java.io.FileNotFoundException("Mokulua.jpeg");
				bitmapMokaluas = IOUtils.toByteArray(res.getStream());
				res.close();
			}
			catch (java.io.IOException ex)
			{
				log.error("Error loading default bitmap tag picture", ex);
			}
		}

		private java.util.List functionTypes = java.util.Arrays.asList(new String[] {"AVG", "SUM", "COUNT", "MIN", "MAX"});
	}
 
}
