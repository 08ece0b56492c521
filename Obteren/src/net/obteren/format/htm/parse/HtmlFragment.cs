/*
 * Builds a tree of HTML elements from the tokenizer's flat element list, under a synthetic "#root"
 * tag. The constructor runs buildTree once. buildTree walks the tokens in order while tracking the
 * current parent tag: open tags are attached and become the parent, close tags are attached after
 * moving back up, and self-contained tags and non-blank text are attached in place. A stack of
 * open div tags and two flags decide which text elements render on a new line around div
 * boundaries. Tables or rows that close empty are removed, rows and tables pass their bgcolor down
 * to cells, and root-level text is dropped once an html or body tag is present.
 */
using System;
using Logger = net.obteren.env.Logger;
using net.obteren.env;
using java.awt.color;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.awt;
using java.lang;
using java.util;
using java.io;
namespace net.obteren.format.htm.parse
{
	using net.obteren.document.element;

	internal class HtmlFragment : java.lang.Object
	{


	/// <summary>
	/// Tree root; assigned only by buildTree during construction.
	/// </summary>
	private HtmlRootTag rootTag;
	/// <summary>
	/// Last non-blank text element attached; whitespace-only text that follows it appends a single
	/// space to it.
	/// </summary>
	private HtmlTextElement prevTextElem;


		/// <summary>
		/// Div open tags still open, with the innermost on top.
		/// </summary>
		private Stack divTagStack = new Stack();
		/// <summary>
		/// Set by non-blank text and consumed by the next div open tag, so a div that follows text
		/// starts on a new line.
		/// </summary>
		private bool isNextDivNewLineBefore = false;
		/// <summary>
		/// Cleared when a div closes, so the next non-blank text after it is flagged to render on a
		/// new line.
		/// </summary>
		private bool isDivNewLineAfterAccountedFor = true;


		private void buildTree(HtmlTokenizer tokenizer)
		{
			try
			{
				rootTag = (HtmlRootTag)ParseModelHtmlTag.CreateTag("#root")[0];
			}
			catch (TemplateParseException)
			{
				throw new RuntimeException("Internal error creating root element in HtmlParser.");
			}

			HtmlOpenTag currentParentTag = rootTag;
			// A level of -1 gives the root's direct children level 0; every attached element gets
			// its parent's level plus one.
			rootTag.setNestingLevel(-1);

			java.util.List elementList = tokenizer.getHtmlElements();

			for (int ii=0; ii < elementList.size(); ii++)
			{
				HtmlElement htmlElem = (HtmlElement)elementList.@get(ii);
				if (htmlElem is ParseModelHtmlTag)
				{
					// Open tags under an excluded parent are not nested and fall through to the
					// other branches.
					if (htmlElem is HtmlOpenTag && !(currentParentTag is HtmlExcludedOpenTag))
					{
						currentParentTag.addElement(htmlElem);
						((ParseModelHtmlTag)htmlElem).setNestingLevel(currentParentTag.getNestingLevel() + 1);
						currentParentTag = (HtmlOpenTag)htmlElem;

						if (htmlElem is HtmlDivOpenTag)
						{
							((HtmlDivOpenTag)htmlElem).setNewLineBefore(isNextDivNewLineBefore);
							isNextDivNewLineBefore = false;
							divTagStack.push(htmlElem);
						}
						else if (htmlElem is HtmlParaOpenTag)
						{
							// A paragraph opening inside a div that still owes its leading new
							// line marks that line as supplied, so the text that follows is not
							// flagged again.
							if (!IsDivNewLineBeforeAccountedFor())
							{
								((HtmlDivOpenTag)divTagStack.peek()).setNewLineBeforeAccountedFor(true);
							}
						}
						else if (htmlElem is HtmlTableCellOpenTag)
						{
							copyBgColorToTableCellTag((HtmlTableCellOpenTag) htmlElem);
						}
					}
					else if (htmlElem is HtmlCloseTag)
					{
						HtmlCloseTag closeTag = (HtmlCloseTag)htmlElem;
						// Close tags seen at root level are attached to the root without moving
						// up.
						if (currentParentTag != rootTag)
						{
							// Only the innermost open tag is compared, ignoring case; no search
							// further up is made.
							bool correctClosingTagFound = java.lang.String.instancehelper_equalsIgnoreCase(closeTag.getTagName(), currentParentTag.getTagName());
							if (correctClosingTagFound)
							{
								closeTag.setOpenTag(currentParentTag);

								if (closeTag is HtmlTableCloseTag && !doesTableHaveRow((HtmlTableOpenTag) currentParentTag))
								{
									// The table being closed is still the last child of its
									// parent, because everything after its open tag went inside
									// it, so removing that last child removes the table.
									currentParentTag.getParentTag().removeElement(currentParentTag.getParentTag().getNumChildren() - 1);
								}
								if (closeTag is HtmlTableRowCloseTag && !doesRowHaveCell((HtmlTableRowOpenTag) currentParentTag))
								{
									removeRow((HtmlTableRowOpenTag) currentParentTag);
								}

								// if exception occurs while parsing html file we can end up closing a tag and emptying the stack!
								if (closeTag is HtmlDivCloseTag && divTagStack.empty())
								{
									TRAP.trap();
								}
								if (closeTag is HtmlDivCloseTag && !divTagStack.empty())
								{
									// Leaving a div pops it and owes a new line to the next
									// non-blank text.
									divTagStack.pop();
									isDivNewLineAfterAccountedFor = false;
								}						
							}

							// An excluded tag keeps every unmatched close tag inside it and is
							// left only by its own close tag; any other parent is left on every
							// close tag, matched or not.
							if (currentParentTag is HtmlExcludedOpenTag)
							{
								// Keep moving up the hierarchy until we find a matching open tag
								if (correctClosingTagFound)
								{
									currentParentTag = currentParentTag.getParentTag();
								}
							}
							else
							{
								currentParentTag = currentParentTag.getParentTag();
							}
						}
						// The close tag becomes a sibling after its open tag, at the same nesting
						// level.
						currentParentTag.addElement(htmlElem);

						((ParseModelHtmlTag)htmlElem).setNestingLevel(currentParentTag.getNestingLevel() + 1);
					}
					else if (htmlElem is HtmlSelfContainedTag)
					{
						currentParentTag.addElement(htmlElem);
						((ParseModelHtmlTag)htmlElem).setNestingLevel(currentParentTag.getNestingLevel() + 1);
					}
				}
				else
				{
					// Anything that is not a tag is treated as a text element.
					string textElement = ((HtmlTextElement)htmlElem).getText();

					if (textElement != null && !java.lang.String.instancehelper_equals(java.lang.String.instancehelper_trim(textElement), ""))
					{
						prevTextElem = (HtmlTextElement)htmlElem;

						currentParentTag.addElement(htmlElem);
						isNextDivNewLineBefore = true;

						// Text that is the first output in a div wanting a new line before takes
						// that new line; otherwise text directly after a closed div takes the new
						// line owed to that div.
						if (!IsDivNewLineBeforeAccountedFor())
						{
							htmlElem.setIsRenderOnNewLine(true);
							((HtmlDivOpenTag)divTagStack.peek()).setNewLineBeforeAccountedFor(true);
						}
						else if (!isDivNewLineAfterAccountedFor)
						{
							htmlElem.setIsRenderOnNewLine(true);
							isDivNewLineAfterAccountedFor = true;
						}
					}
					else if (java.lang.String.instancehelper_equals(java.lang.String.instancehelper_trim(textElement), "") && prevTextElem != null)
					{
						// Whitespace-only text is not attached; it collapses into one trailing
						// space on the previous non-blank text.
						prevTextElem.setText(prevTextElem.getText() + " ");
					}
				}
			}

			// if root contains html and/or body, throw away the text elements directly contained in root
			if (rootContainsBodyLevelTag())
			{
				for (int ii=0; ii < rootTag.getNumChildren(); ii++)
				{
					HtmlElement htmlElem = rootTag.getChild(ii);
					if (htmlElem is HtmlTextElement)
					{
						rootTag.removeElement(ii);
					}
				}
			}
		}

		public virtual bool IsDivNewLineBeforeAccountedFor()
		{
			// With no open div there is nothing owed, so true.
			if (divTagStack.empty()) return true;

			HtmlDivOpenTag divTag = (HtmlDivOpenTag)divTagStack.peek();
			if (divTag.isNewLineBefore() && !divTag.isNewLineBeforeAccountedFor())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The row's bgcolor wins; the table's bgcolor is used only when the row has none and the
		/// row sits directly in a table.
		/// </summary>
		private void copyBgColorToTableCellTag(HtmlTableCellOpenTag cellTag)
		{
			HtmlOpenTag parentTag = cellTag.getParentTag();
			if (parentTag is HtmlTableRowOpenTag)
			{
				HtmlTagAttribute attr = parentTag.getAttribute("bgcolor");
				if (attr != null)
				{
					cellTag.getAttributes().cheatAddAttribute(attr);
					return;
				}

				parentTag = parentTag.getParentTag();
				if (parentTag is HtmlTableOpenTag)
				{
					attr = parentTag.getAttribute("bgcolor");
					if (attr != null)
					{
						cellTag.getAttributes().cheatAddAttribute(attr);
					}
				}
			}
		}

		/// <summary>
		/// Checks direct children only.
		/// </summary>
		private bool doesTableHaveRow(HtmlTableOpenTag tag)
		{
			bool rowFound = false;
			for (int ii=0; ii < tag.getNumChildren(); ii++)
			{
				HtmlElement htmlElem = tag.getChild(ii);
				if (htmlElem is HtmlTableRowOpenTag)
				{
					rowFound = true;
					break;
				}
			}
			return rowFound;
		}

		private bool doesRowHaveCell(HtmlTableRowOpenTag tag)
		{
			bool cellFound = false;
			for (int ii = 0; ii < tag.getNumChildren(); ii++)
			{
				HtmlElement htmlElem = tag.getChild(ii);
				if (htmlElem is HtmlTableCellOpenTag)
				{
					cellFound = true;
					break;
				}
			}
			return cellFound;
		}

		/// <summary>
		/// This removes last row in table; adjusts rowspan if row containing cell(s) spanning the rows removed </summary>
		private void removeRow(HtmlTableRowOpenTag tag)
		{
			// The row being closed is the table's last child, so this removes it.
			HtmlOpenTag tableTag = tag.getParentTag();
			tableTag.removeElement(tableTag.getNumChildren() - 1);
			HtmlElement elem;
			if (tableTag.getNumChildren() > 0)
			{
				elem = tableTag.getChild(tableTag.getNumChildren() - 1);
			}
			else
			{
				return;
			}
			HtmlOpenTag prevTag = null;
			if (elem is HtmlOpenTag)
			{
				prevTag = (HtmlOpenTag)elem;
			}
			else if (elem is HtmlCloseTag)
			{
				// The previous row usually ends in its close tag, which leads back to its open
				// tag.
				prevTag = ((HtmlCloseTag)elem).getOpenTag();
			}
			if (prevTag == null || !(prevTag is HtmlTableRowOpenTag))
			{
				return;
			}

			for (int ii = 0; ii < prevTag.getNumChildren(); ii++)
			{
				HtmlElement htmlElem = prevTag.getChild(ii);
				if (!(htmlElem is HtmlTableCellOpenTag))
				{
					continue;
				}
				HtmlTableCellOpenTag cell = (HtmlTableCellOpenTag)htmlElem;
				HtmlTagAttribute attr = cell.getAttribute("rowspan");
				if (attr == null)
				{
					continue;
				}
				if (!(attr is HtmlRowspanAttribute))
				{
					continue;
				}
				HtmlRowspanAttribute rowAttr = (HtmlRowspanAttribute)attr;
				int rows = rowAttr.getSpanValue();
				if (rows < 2)
				{
					continue;
				}
				// Example: a cell in the previous row with rowspan 3 now spans 2, because the row
				// below it was removed; spans of 1 are left unchanged.
				rowAttr.cheatSetSpanValue(rows - 1);
			}
		}

		/// <summary>
		/// Checks only the root's direct children.
		/// </summary>
		private bool rootContainsBodyLevelTag()
		{
			for (int i=0; i < rootTag.getNumChildren(); i++)
			{
				HtmlElement htmlElem = rootTag.getChild(i);
				if (htmlElem is HtmlDocRootOpenTag || htmlElem is HtmlBodyOpenTag)
				{
					return true;
				}
			}
			return false;
		}

		public HtmlFragment(HtmlTokenizer tokenizer)
		{
		  buildTree(tokenizer);
		}

		  public virtual HtmlOpenTag getRootTag()
		  {
			return rootTag;
		  }
	}

}
