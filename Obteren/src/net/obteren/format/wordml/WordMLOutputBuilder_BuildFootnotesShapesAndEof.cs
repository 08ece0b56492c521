/*
 * Writes WordprocessingML for footnotes, permission ranges and DrawingML shapes and groups, and
 * finishes the output package written through zipWriter. Footnote references and marks become new
 * runs under the current paragraph element. buildFootnotesDoc opens a separate footnotes.xml entry
 * whose root, footnotesElem, receives one w:footnote per buildFootnote call until
 * buildFootnotesDocEnd completes that entry. Shapes are written into xmlWsp, and groups into the
 * xmlWgp stack, whose first item is the innermost open group, so each start call must be matched
 * by its end call in nested order. buildEof completes the main part and, unless a header is being
 * written, adds the remaining package files and finishes the zip.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLOutputBuilder
	{
		/// <summary>
		/// Emits a w:r holding the run properties built from charOut and charState, followed by a
		/// w:footnoteReference. customMarkFollows is written only when the flag is set: "on" for
		/// true and "off" for false. The id is written as a decimal string.
		/// </summary>
		public override void buildFootnoteReference(net.obteren.document.element.word.ElementFootnoteReference elem)
		{
			net.obteren.util.xml.ITinyWriteElement wStyleElem = paraElem.addElement("w:r");
			buildStyleChar(wStyleElem.addElement("w:rPr"), charOut, charState, false, false);
			// paraChar is cleared once the run's properties are written, the same step
			// buildFootnoteRef takes.
			paraChar = false;
			net.obteren.util.xml.ITinyWriteElement wRpElem = wStyleElem.addElement("w:footnoteReference");
			if ((elem.getCustomMarkFollow().isSet()))
			{
				net.obteren.env.TRAP.trap();
				wRpElem.addAttribute("w:customMarkFollows", !(elem.getCustomMarkFollow().getValue()) ? "off" : "on");
			}
			wRpElem.addAttribute("w:id", java.lang.Integer.toString(elem.getId()));
		}

		public override void buildFootnotesDoc(net.obteren.document.element.word.ElementFootnotesDoc elem)
		{
			zipWriter.createEntry("word\\footnotes.xml");
			footnoteDoc = net.obteren.env.xml.TinyWriteDocument.createDocument(zipWriter, false);
			footnotesElem = footnoteDoc.addElement("w:footnotes", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			// The namespace declarations go on the shared root once, before any footnote is
			// appended under it.
			addStoryNamespaces(footnotesElem);
		}

		public override void buildFootnote(net.obteren.document.element.word.ElementFootnote elem)
		{
			// bodyElem is reassigned to the new w:footnote, so anything later code writes under
			// bodyElem goes into this footnote.
			bodyElem = footnotesElem.addElement("w:footnote");
			// w:type is written only when a footnote type exists, and its text comes from
			// getDocxType rather than from the type object itself.
			if ((elem.getFootnoteType() != null))
			{
				bodyElem.addAttribute("w:type", elem.getDocxType());
			}
			bodyElem.addAttribute("w:id", java.lang.Integer.toString(elem.getId()));
		}

		/// <summary>
		/// Writes the w:footnoteRef mark, the number shown inside the footnote's own text, in a run
		/// styled the same way as in buildFootnoteReference.
		/// </summary>
		public override void buildFootnoteRef(net.obteren.document.element.word.ElementFootnoteRef elem)
		{
			net.obteren.util.xml.ITinyWriteElement wStyleElem = paraElem.addElement("w:r");
			buildStyleChar(wStyleElem.addElement("w:rPr"), charOut, charState, false, false);
			paraChar = false;
			wStyleElem.addElement("w:footnoteRef");
		}

		/// <summary>
		/// The footnotes part must be completed before its entry is closed. The two fields are then
		/// nulled so no later call can append to a finished document. Next, a footnotes.xml.rels
		/// entry is filled from storyInfoOn, and startDocument is called last.
		/// </summary>
		public override void buildFootnotesDocEnd(net.obteren.document.element.word.ElementFootnotesDocEnd elem)
		{
			footnoteDoc.complete();
			zipWriter.closeEntry();
			footnotesElem = null;
			footnoteDoc = null;
			zipWriter.createEntry("word\\_rels\\footnotes.xml.rels");
			net.obteren.util.xml.ITinyWriteDocument doc = net.obteren.env.xml.TinyWriteDocument.createDocument(zipWriter, false);
			net.obteren.util.xml.ITinyWriteElement relElem = doc.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
			createRels(storyInfoOn, relElem);
			doc.complete();
			zipWriter.closeEntry();
			startDocument();
		}

		/// <summary>
		/// Each attribute is written only if it is set: colFirst and colLast as decimal integers,
		/// and ed, edGrp and id as given. Afterwards proc is cast to ProcessDocx, which throws
		/// InvalidCastException if proc is any other type.
		/// </summary>
		public override void buildPermStart(net.obteren.document.element.word.ElementPermStart elem)
		{
			net.obteren.util.xml.ITinyWriteElement permStartElem = paraElem.addElement("w:permStart");
			if ((elem.getColFirst().isSet()))
			{
				permStartElem.addAttribute("w:colFirst", java.lang.Integer.toString(elem.getColFirst().getValue()));
			}
			if ((elem.getColLast().isSet()))
			{
				permStartElem.addAttribute("w:colLast", java.lang.Integer.toString(elem.getColLast().getValue()));
			}
			if ((elem.getEd().isSet()))
			{
				permStartElem.addAttribute("w:ed", elem.getEd().getValue());
			}
			if ((elem.getEdGrp().isSet()))
			{
				permStartElem.addAttribute("w:edGrp", elem.getEdGrp().getValue());
			}
			if ((elem.getId().isSet()))
			{
				permStartElem.addAttribute("w:id", elem.getId().getValue());
			}
			((net.obteren.xmlreport.ProcessDocx)proc).protect();
		}

		public override void buildPermEnd(net.obteren.document.element.word.ElementPermEnd elem)
		{
			// The three header/footer placements write nothing here. The element is queued on
			// storyInfoOn.listShiftedElements, and the method returns. Every other location writes
			// a w:permEnd into the current paragraph.
			switch (elem.getLocation())
			{
			case net.obteren.document.element.word.RangePermHeaderFooterPlacement.BEFORE_END_OF_OTHER_THREE_HF:
			case net.obteren.document.element.word.RangePermHeaderFooterPlacement.END_OF_OTHER_THREE_HF:
			case net.obteren.document.element.word.RangePermHeaderFooterPlacement.END_OF_ALL_HF:
				net.obteren.env.TRAP.trap(elem.getLocation() == net.obteren.document.element.word.RangePermHeaderFooterPlacement.END_OF_OTHER_THREE_HF);
				net.obteren.env.TRAP.trap(elem.getLocation() == net.obteren.document.element.word.RangePermHeaderFooterPlacement.END_OF_ALL_HF);
				storyInfoOn.listShiftedElements.add(elem);
				return ;
			}
			net.obteren.util.xml.ITinyWriteElement permEndElem = paraElem.addElement("w:permEnd");
			if ((elem.getId().isSet()))
			{
				permEndElem.addAttribute("w:id", elem.getId().getValue());
			}
		}

		/// <summary>
		/// Flushes pending text, then places the pending bookmark starts and ends in the open
		/// paragraph, or in the paragraph parent if no paragraph is open.
		/// </summary>
		public override void close()
		{
			writeText();
			net.obteren.util.xml.ITinyWriteElement parent = (paraElem != null ? paraElem : getParaParent());
			insertBookmarkStartAndEnd(parent);
		}

		public override void buildEof()
		{
			// Asserts that no table is open when the end of the output is reached.
			net.obteren.util.AssertException._assert(!(isTable()));
			writeText();
			net.obteren.util.xml.ITinyWriteElement parent = (paraElem != null ? paraElem : getParaParent());
			insertBookmarkStartAndEnd(parent);
			// A header or footer part has no section properties.
			if (!writingHeader)
				endSection(getParaContainer(), sectState, sectState.getPageBreak());
			// The main part is completed before its zip entry is closed.
			wordMlDoc.complete();
			if ((zipWriter != null))
			{
				zipWriter.closeEntry();
				// For a header, the method returns right after closing the entry. It skips
				// settings, binary files, drawing files, zip.finish and base.buildEof. When
				// zipWriter is null, base.buildEof is still reached.
				if ((writingHeader))
				{
					return ;
				}
				createSettings();
				writeDocxBinaryFiles();
				writeDrawingFiles();
				zipWriter.finish();
			}
			base.buildEof();
		}

		/// <summary>
		/// Maps a Background to w:shd. For the default pattern, the shading percent is treated in
		/// hundredths: 0 gives "clear" and 10000 gives "solid". Any other value gives "pct-" plus
		/// value/100 with integer division, so 2500 and 2550 both give "pct-25". w:color comes from
		/// the pattern colour and w:fill from the background colour.
		/// </summary>
		private void attrBackground2003(net.obteren.util.xml.ITinyWriteElement elem, net.obteren.document.Background back_)
		{
			net.obteren.util.xml.ITinyWriteElement shdElem = elem.addElement("w:shd");
			switch ((back_.getBackPattern().intValue()))
			{
			default:
				if (back_.getShadingPercent().intValue() == 0)
				{
					shdElem.addAttribute("w:val", "clear");
				}
				else
					if (back_.getShadingPercent().intValue() == 10000)
					{
						shdElem.addAttribute("w:val", "solid");
					}
					else
					{
						shdElem.addAttribute("w:val", "pct-" + java.lang.Integer.toString(back_.getShadingPercent().intValue() / 100));
					}
				break;
			case net.obteren.document.Background.HORZ:
				shdElem.addAttribute("w:val", "thin-horz-stripe");
				break;
			case net.obteren.document.Background.VERT:
				shdElem.addAttribute("w:val", "thin-vert-stripe");
				break;
			// FWD_DIAG maps to the reverse-diagonal value and BACK_DIAG to the plain diagonal one,
			// and the DK_ cases below repeat this pairing.
			case net.obteren.document.Background.FWD_DIAG:
				shdElem.addAttribute("w:val", "thin-reverse-diag-stripe");
				break;
			case net.obteren.document.Background.BACK_DIAG:
				shdElem.addAttribute("w:val", "thin-diag-stripe");
				break;
			case net.obteren.document.Background.CROSS:
				shdElem.addAttribute("w:val", "thin-horz-cross");
				break;
			case net.obteren.document.Background.DIAG_CROSS:
				shdElem.addAttribute("w:val", "thin-diag-cross");
				break;
			case net.obteren.document.Background.DK_HORZ:
				shdElem.addAttribute("w:val", "horz-stripe");
				break;
			case net.obteren.document.Background.DK_VERT:
				shdElem.addAttribute("w:val", "vert-stripe");
				break;
			case net.obteren.document.Background.DK_FWD_DIAG:
				shdElem.addAttribute("w:val", "reverse-diag-stripe");
				break;
			case net.obteren.document.Background.DK_BACK_DIAG:
				shdElem.addAttribute("w:val", "diag-stripe");
				break;
			case net.obteren.document.Background.DK_CROSS:
				shdElem.addAttribute("w:val", "horz-cross");
				break;
			case net.obteren.document.Background.DK_DIAG_CROSS:
				shdElem.addAttribute("w:val", "diag-cross");
				break;
			}
			shdElem.addAttribute("w:color", back_.getColorPattern().getRgbProperty().getValue());
			shdElem.addAttribute("w:fill", back_.getColorBackground().getRgbProperty().getValue());
		}

		/// <summary>
		/// Inside an open group, the shape becomes a wps:wsp under the innermost group. Otherwise,
		/// it is wrapped in a new w:drawing in the current run, inline or anchored, with a fresh
		/// docPr id. For example, id 7 is named "Shape 7". The graphicData uri marks a
		/// wordprocessing shape.
		/// </summary>
		public override void buildShape(net.obteren.document.element.drawing.ElementShape shape)
		{
			if (xmlWgp.size() > 0)
			{
				xmlWsp = ((net.obteren.util.xml.ITinyWriteElement)xmlWgp.peekFirst()).addElement("wps:wsp");
			}
			else
			{
				net.obteren.util.xml.ITinyWriteElement wordRunElem = getRunElement();
				net.obteren.util.xml.ITinyWriteElement drawingElem = wordRunElem.addElement("w:drawing");
				net.obteren.util.xml.ITinyWriteElement parentDocElem = addInlineOrAnchorElem(shape, drawingElem);
				string id = java.lang.String.valueOf(genDocPrId());
				parentDocElem.addElement("wp:docPr").addAttribute("id", id).addAttribute("name", "Shape " + id);
				parentDocElem.addElement("wp:cNvGraphicFramePr");
				net.obteren.util.xml.ITinyWriteElement graphoc = parentDocElem.addElement("a:graphic", "http://schemas.openxmlformats.org/drawingml/2006/main");
				net.obteren.util.xml.ITinyWriteElement gd = graphoc.addElement("a:graphicData");
				gd.addAttribute("uri", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
				xmlWsp = gd.addElement("wps:wsp");
			}
			// Child XML is appended in this order: non-visual, non-visual shape, connector, shape
			// properties, style, extension list. The body properties follow later in
			// buildShapeEnd, so the order of these calls fixes the element order in the output.
			if ((shape.hasNormalEastAsianFlow()))
			{
				xmlWsp.addAttribute("normalEastAsianFlow", !(shape.getNormalEastAsianFlow()) ? "0" : "1");
			}
			if ((shape.hasNVProperties()))
			{
				xmlWsp.addInnerXml(shape.getNVProperties().getXml());
			}
			if ((shape.hasNVShapeProperties()))
			{
				xmlWsp.addInnerXml(shape.getNVShapeProperties().getXml());
			}
			if ((shape.hasNVConnectorProperties()))
			{
				xmlWsp.addInnerXml(shape.getNVConnectorProperties().getXml());
			}
			if ((shape.hasProperties()))
			{
				xmlWsp.addInnerXml(shape.getProperties().getXml());
			}
			if ((shape.hasStyle()))
			{
				xmlWsp.addInnerXml(shape.getStyle().getXml());
			}
			if ((shape.hasExtensionList()))
			{
				xmlWsp.addInnerXml(shape.getExtensionList().getXml());
			}
		}

		public override void buildShapeEnd(net.obteren.document.element.drawing.ElementShapeEnd elem)
		{
			// The start element is cast to ElementShape. bodyPr is appended after everything
			// buildShape wrote, and then xmlWsp is cleared.
			net.obteren.document.element.drawing.ElementShape shape = (net.obteren.document.element.drawing.ElementShape)elem.getStartElement();
			if ((shape.hasBodyProperties()))
			{
				xmlWsp.addInnerXml(shape.getBodyProperties().getXml());
			}
			xmlWsp = null;
		}

		/// <summary>
		/// The outermost group opens a new w:drawing named "Group N" and pushes its wpg:wgp. A
		/// nested group pushes a wpg:grpSp created under the current innermost group. Either way,
		/// the new element becomes the stack top.
		/// </summary>
		public override void buildGroupShape(net.obteren.document.element.drawing.ElementGroupShape group)
		{
			net.obteren.util.xml.ITinyWriteElement xmlWgpElem;
			if (xmlWgp.size() == 0)
			{
				net.obteren.util.xml.ITinyWriteElement wordRunElem = getRunElement();
				net.obteren.util.xml.ITinyWriteElement drawingElem = wordRunElem.addElement("w:drawing");
				net.obteren.util.xml.ITinyWriteElement parentDocElem = addInlineOrAnchorElem(group, drawingElem);
				string id = java.lang.String.valueOf(genDocPrId());
				parentDocElem.addElement("wp:docPr").addAttribute("id", id).addAttribute("name", "Group " + id);
				parentDocElem.addElement("wp:cNvGraphicFramePr");
				net.obteren.util.xml.ITinyWriteElement graphoc = parentDocElem.addElement("a:graphic", "http://schemas.openxmlformats.org/drawingml/2006/main");
				net.obteren.util.xml.ITinyWriteElement gd = graphoc.addElement("a:graphicData");
				gd.addAttribute("uri", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
				xmlWgp.addFirst(gd.addElement("wpg:wgp"));
			}
			else
			{
				xmlWgpElem = ((net.obteren.util.xml.ITinyWriteElement)xmlWgp.peekFirst()).addElement("wpg:grpSp");
				xmlWgp.addFirst(xmlWgpElem);
			}
			// The properties below go to the element just pushed, which is the group being
			// started.
			if ((group.hasNVProperties()))
			{
				((net.obteren.util.xml.ITinyWriteElement)xmlWgp.peekFirst()).addInnerXml(group.getNVProperties().getXml());
			}
			if ((group.hasNVGroupShapeProperties()))
			{
				((net.obteren.util.xml.ITinyWriteElement)xmlWgp.peekFirst()).addInnerXml(group.getNVGroupShapeProperties().getXml());
			}
			if ((group.hasProperties()))
			{
				((net.obteren.util.xml.ITinyWriteElement)xmlWgp.peekFirst()).addInnerXml(group.getProperties().getXml());
			}
		}

		/// <summary>
		/// Adds the extension list to the innermost group, then pops it so its parent becomes the
		/// target again. Popping the outermost group empties the stack, so the next shape or group
		/// starts a new w:drawing.
		/// </summary>
		public override void buildGroupShapeEnd(net.obteren.document.element.drawing.ElementGroupShapeEnd elem)
		{
			net.obteren.document.element.drawing.ElementGroupShape group = (net.obteren.document.element.drawing.ElementGroupShape)elem.getStartElement();
			if ((group.hasExtensionList()))
			{
				((net.obteren.util.xml.ITinyWriteElement)xmlWgp.peekFirst()).addInnerXml(group.getExtensionList().getXml());
			}
			xmlWgp.removeFirst();
		}
	}
}
