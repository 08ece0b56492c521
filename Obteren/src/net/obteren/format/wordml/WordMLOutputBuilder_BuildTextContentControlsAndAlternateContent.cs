/*
 * Writes WordprocessingML for content controls, text, symbols, hyperlinks, marks,
 * mc:AlternateContent, embedded objects and drawings. paraElem is the element that new runs go
 * into. Start handlers push onto shared stacks and the matching end handlers pop them: paraStack
 * and blockElem for content controls, stack for links, altContElem and runElem for alternate
 * content. Start and end elements must therefore arrive properly nested. Plain text is collected
 * in textRun and written by writeText, which preProcess calls before most other elements.
 * Pictures, embeds and drawing files that the output uses are gathered in maps keyed by file name.
 */
using cli = System;

namespace net.obteren.format.wordml {
    public partial class WordMLOutputBuilder {
        /// <summary>
        /// Writes the tag as a w:sdt whose content is one run holding the tag's display text. With
        /// no open paragraph, the sdt goes into the body and its content gets its own w:p.
        /// </summary>
        public override void buildContentControlTag(net.obteren.document.element.content_control.ElementContentControlTag elem) {
            try {
                var name = elem.getTag().toText();
                var displayText = elem.getTag().toDisplay(1);
                var sdt = ( paraElem == null ) ? bodyElem.addElement("w:sdt") : paraElem.addElement("w:sdt");
                var sdtPr = sdt.addElement("w:sdtPr");
                // An alias of 64 or more characters is cut to its first 60 characters plus "...",
                // so a 70-character name becomes 63 characters.
                sdtPr.addElement("w:alias").addAttribute("w:val", ( java.lang.String.instancehelper_length(name) >= 64 ) ? ( java.lang.String.instancehelper_substring(name, 0, 60) + "..." ) : name);
                // The tag value is the number of the tag, and tagContentControl maps it back to
                // the full tag text (written as the document variable WR_TAGS<number>, which the
                // parser reads), since the alias may be cut short.
                var text = java.lang.Integer.toString(tagContentControl.size());
                // The number is the map size before the put, so the first tag gets "0" and the
                // next "1".
                tagContentControl.put(text, name);
                sdtPr.addElement("w:tag").addAttribute("w:val", text);
                var runParent = sdt.addElement("w:sdtContent");
                // At body level, w:sdtContent cannot hold a run directly, so a paragraph is added
                // to wrap it.
                if (( paraElem == null )) runParent = runParent.addElement("w:p");
                var run = runParent.addElement("w:r");
                run.addElement("w:t").setText(displayText);
            } catch (net.obteren.tags.TagException ex) {
                // A TagException from reading the tag is reported as an output limitation that
                // names the element.
                throw new net.obteren.env.OutputLimitationException(0, "tag " + elem.toString(), ex);
            }
        }
        /// <summary>
        /// An empty control only saves state and writes no markup.
        /// </summary>
        public override void buildContentControl(net.obteren.document.element.content_control.ElementContentControl elem) {
            if (( elem.getElementBody().size() == 0 )) {
                saveState();
                return;
            }
            try {
                // The sdt goes into the open paragraph, or into the paragraph parent when none is
                // open.
                var sdtParent = ( paraElem == null ) ? getParaParent() : paraElem;
                // Unless framing is preserved, UDT frames write nothing here.
                // buildContentControlEnd tests the same condition, so pushes and pops stay paired.
                if (( proc.isPreservePodFraming() || !elem.isUdtFrame() )) {
                    if (( isTable() )) (( WordMLOutputBuilder.TablePosition )getObject()).setHasParaInCell(true);
                    // A block-mode control sits beside paragraphs, not inside one. Clearing
                    // paraElem ends the current paragraph.
                    if (( elem.getMode() == net.obteren.document.element.content_control.ElementContentControlBase.MODE_BLOCK )) {
                        sdtParent = getParaParent();
                        paraElem = null;
                    }
                    var sdt = sdtParent.addElement("w:sdt");
                    if (( elem.getSdtPr() != null )) {
                        // The stored w:sdtPr XML is parsed so that its w:id can be given a fresh
                        // random value. Without a w:id it is copied unchanged.
                        var tinyDocument = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(net.obteren.util.StringUtils.getUTF8Bytes(elem.getSdtPr())));
                        var tinyElement = ( net.obteren.env.xml.TinyElement )tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:sdtPr/w:id");
                        if (( tinyElement != null )) tinyElement.addAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", java.lang.Integer.toString(rnd.nextInt()));
                        sdt.addInnerXml(tinyDocument.buildString(false));
                    }
                    if (( elem.getSdtEndPr() != null )) sdt.addInnerXml(elem.getSdtEndPr());
                    // The previous paraElem (possibly null) is pushed and state is saved. The new
                    // w:sdtContent then takes runs and is also tracked in blockElem.
                    paraStack.add(paraElem);
                    saveState();
                    paraElem = sdt.addElement("w:sdtContent");
                    blockElem.add(paraElem);
                    paraElemIsSdtContent = true;
                }
            } catch (net.obteren.env.xml.TinyException ex) {
                throw new net.obteren.env.OutputLimitationException(0, "tag " + elem.toString(), ex);
            }
        }
        /// <summary>
        /// Reverses buildContentControl: it drops the last blockElem entry, restores state and
        /// reinstates the pushed paraElem. The size checks make a surplus end leave the stacks
        /// untouched.
        /// </summary>
        public override void buildContentControlEnd(net.obteren.document.element.content_control.ElementContentControlEnd elem) {
            if (( proc.isPreservePodFraming() || !elem.getControl().isUdtFrame() )) {
                if (( blockElem.size() > 0 )) blockElem.remove(blockElem.size() - 1);
                restoreState();
                if (( paraStack.size() > 0 )) paraElem = ( net.obteren.util.xml.ITinyWriteElement )paraStack.remove(paraStack.size() - 1);
            }
        }
        /// <summary>
        /// With a DOCX template the chart goes through buildChartBase. Otherwise the base builder
        /// handles it after TRAP.trap().
        /// </summary>
        public override void buildChart(net.obteren.document.element.ElementChart elem) {
            if (( !docHdr.isDocxTemplate() )) {
                net.obteren.env.TRAP.trap();
                base.buildChart(elem);
            } else {
                buildChartBase(elem);
            }
        }
        /// <summary>
        /// Same split as buildChart, for native charts.
        /// </summary>
        public override void buildChartNative(net.obteren.document.element.ElementChartNative elem) {
            if (( !docHdr.isDocxTemplate() )) {
                net.obteren.env.TRAP.trap();
                base.buildChartNative(elem);
            } else {
                buildChartBase(elem);
            }
        }
        /// <summary>
        /// A tab is written as its own run, styled with the current character formatting.
        /// </summary>
        public override void buildTab(net.obteren.document.element.ElementTab elem) {
            var tinyWriteElement = paraElem.addElement("w:r");
            buildStyleChar(tinyWriteElement.addElement("w:rPr"), charOut, charState, false, false);
            tinyWriteElement.addElement("w:tab");
        }
        /// <summary>
        /// Runs before each element. Inside a header, only the base handling applies.
        /// </summary>
        public override void preProcess(net.obteren.document.element.Element elem) {
            if (( inHeader )) {
                base.preProcess(elem);
                return;
            }
            // Any element other than a character element clears paraChar.
            if (( paraChar && !(elem is net.obteren.document.element.ElementChar) )) paraChar = false;
            // Pending bookmarks go into the open paragraph. For a new paragraph element, or when
            // no paragraph is open, they go into the paragraph parent instead.
            var tinyWriteElement = ( paraElem != null && !(elem is net.obteren.document.element.ElementPara) ) ? paraElem : getParaParent();
            insertBookmarkStartAndEnd(tinyWriteElement);
            // A forced paragraph is opened before the next element that is not header-related.
            // Paragraph and import elements clear the flag without getting one built.
            if (( forceParaNext && !inHeader && !(elem is net.obteren.document.element.ElementHeader) && !(elem is net.obteren.document.element.ElementHeaderEnd) )) {
                forceParaNext = false;
                if (( !(elem is net.obteren.document.element.ElementPara) && !(elem is net.obteren.document.element.ElementImportStart) && !(elem is net.obteren.document.element.ElementImportEnd) )) buildPara(paraState, charState);
            }
            // Buffered text is flushed first unless the element is more text, an end-of-line whose
            // break is not 1, or there is nothing buffered. This keeps text in order with the runs
            // other elements add.
            if (( elem is net.obteren.document.element.ElementText || textRun.length() == 0 || ( elem is net.obteren.document.element.ElementEoln && ( ( net.obteren.document.element.ElementEoln )elem ).getBreak() != 1 ) )) {
                base.preProcess(elem);
            } else {
                writeText();
                base.preProcess(elem);
            }
        }
        /// <summary>
        /// Text is not written here: filtered characters are appended to textRun for writeText to
        /// emit later.
        /// </summary>
        public override void buildText(net.obteren.document.element.ElementDisplay elem) {
            // Text inside a pseudo form (depth above 0) is dropped.
            if (( psuedoFormDepth > 0 )) return;
            var stringBuffer = new java.lang.StringBuffer();
            var text = elem.getText();
            for (int i = 0; java.lang.String.instancehelper_length(text) > i; i++) {
                var num = (int)java.lang.String.instancehelper_charAt(text, i);
                if (( num == 173 )) {
                    textRun.append(stringBuffer);
                    writeText();
                    stringBuffer.delete(0, stringBuffer.length());
                    var tinyWriteElement = paraElem.addElement("w:r");
                    tinyWriteElement.addElement("w:softHyphen");
                } else if (( num < 32 && num != 9 && num != 10 && num != 13 )) {
                    stringBuffer.append('▫');
                } else if (( num == 65534 || num == 65535 )) {
                    stringBuffer.append('▫');
                } else if (( net.obteren.util.StringUtils.isSurrogateHigh(( char )num) )) {
                    stringBuffer.append(( char )num);
                    i++;
                    stringBuffer.append(java.lang.String.instancehelper_charAt(text, i));
                } else {
                    stringBuffer.append(( char )num);
                }
            }
            textRun.append(stringBuffer);
        }
        /// <summary>
        /// Symbol codes 1 to 4 map to soft hyphen, non-breaking hyphen, separator and continuation
        /// separator. Any other code traps and leaves an empty run.
        /// </summary>
        public override void buildSymbol(net.obteren.document.element.ElementSymbol elem) {
            var tinyWriteElement = paraElem.addElement("w:r");
            int symbol = elem.getSymbol();
            if (( symbol == 2 )) {
                tinyWriteElement.addElement("w:noBreakHyphen");
            } else if (( symbol == 1 )) {
                tinyWriteElement.addElement("w:softHyphen");
            } else if (( symbol == 3 )) {
                tinyWriteElement.addElement("w:separator");
            } else if (( symbol == 4 )) {
                tinyWriteElement.addElement("w:continuationSeparator");
            } else {
                net.obteren.env.TRAP.trap();
            }
        }
        /// <summary>
        /// The current paraElem is pushed so that buildLinkEnd can return to it after
        /// writeHyperlink.
        /// </summary>
        public override void buildLink(net.obteren.document.element.ElementLink elem) {
            linkOn = elem;
            restartLink = false;
            stack.push(paraElem);
            writeHyperlink(elem);
        }
        public override void buildLinkEnd(net.obteren.document.element.ElementLinkEnd elem) {
            linkOn = null;
            // When restartLink has been set since the link began, the flag is cleared and nothing
            // is popped.
            if (( restartLink )) {
                restartLink = false;
            } else {
                paraElem = ( net.obteren.util.xml.ITinyWriteElement )stack.pop();
            }
        }
        public override void buildMark(net.obteren.document.element.ElementMark elem) {
            // Unless framing is preserved, marks whose names start with "_UDT" are not recorded.
            if (( !proc.isPreservePodFraming() && java.lang.String.instancehelper_startsWith(elem.getName(), "_UDT") )) return;
            marksOn.add(new WordMLOutputBuilder.MarkPair(this, elem));
        }
        public override void buildMarkEnd(net.obteren.document.element.ElementMarkEnd elem) {
            // Flags the first open pair that matches. When both marks have original names, only
            // those are compared and a mismatch moves on to the next pair. Otherwise the plain
            // names decide. No pair is removed here.
            for (int i = 0; i < marksOn.size(); i++) {
                WordMLOutputBuilder.MarkPair markPair = ( WordMLOutputBuilder.MarkPair )marksOn.get(i);
                if (( markPair.mark.getOriginalName() != null && elem.getMark().getOriginalName() != null )) {
                    if (( java.lang.String.instancehelper_equals(markPair.mark.getOriginalName(), elem.getMark().getOriginalName()) )) {
                        markPair.markEnd = true;
                        break;
                    }
                    continue;
                }
                if (( java.lang.String.instancehelper_equals(markPair.mark.getName(), elem.getMark().getName()) )) {
                    markPair.markEnd = true;
                    break;
                }
            }
        }
        public override void buildAlternateContent(net.obteren.document.element.word.ElementAlternateContent elem) {
            // Without alternate-content support nothing is written. altContIgnoreDepth goes up
            // here and down in buildChoiceEnd.
            if (( !hasAlternateContent() )) {
                altContIgnoreDepth++;
                return;
            }
            // The mc:AlternateContent is placed in a new run and pushed onto altContElem, so
            // Choice and Fallback can attach to it.
            var tinyWriteElement = paraElem.addElement("w:r").addElement("mc:AlternateContent");
            altContElem.add(tinyWriteElement);
        }
        public override void buildChoice(net.obteren.document.element.word.ElementChoice elem) {
            if (( !hasAlternateContent() )) return;
            // Pictures the choice refers to are recorded for packaging. An image index of -1 is
            // skipped, and the same file name is stored only once.
            var enumerator = elem.getAllIds().values().iterator();
            while (( enumerator.hasNext() ))
            {
                var relationship = ( net.obteren.document.element.word.ElementChoice.Relationship )enumerator.next();
                if (( relationship.getImageIndex() == -1 )) continue;
                var pictData = docHdr.getPicture(relationship.getImageIndex());
                mapPicturesUsed.put(pictData.getFilename(), pictData);
            }
            var alternateContent = ( net.obteren.util.xml.ITinyWriteElement )altContElem.getLast();
            // A choice with no child elements is copied as raw XML with its docPr ids made unique.
            // It is not pushed onto runElem, which is why buildChoiceEnd pops only for a non-empty
            // body.
            if (( elem.getElementBody().size() == 0 )) {
                try {
                    var text = ensureUniqueDocPrId(elem.getXml());
                    alternateContent.addInnerXml(text);
                    return;
                } catch (net.obteren.env.xml.TinyException ex) {
                    throw new net.obteren.env.OutputLimitationException(0, "tag " + java.lang.Object.instancehelper_toString(elem), ex);
                }
            }
            // Otherwise an mc:Choice carrying the Requires value becomes the target for the runs
            // that follow.
            var choice = alternateContent.addElement("mc:Choice").addAttribute("Requires", elem.getChoiceRequires());
            runElem.add(choice);
        }
        public override void buildChoiceEnd(net.obteren.document.element.word.ElementChoiceEnd elem) {
            if (( !hasAlternateContent() )) {
                altContIgnoreDepth--;
                return;
            }
            // Pops the mc:Choice only when buildChoice pushed one, that is, when the body was
            // non-empty.
            if (( ( ( net.obteren.document.element.word.ElementChoice )elem.getStartElement() ).getElementBody().size() != 0 )) runElem.removeLast();
        }
        public override void buildFallback(net.obteren.document.element.word.ElementFallback elem) {
            // Fallback pictures are recorded before the support check, so they are packaged even
            // when alternate content is not written; an image index of -1 means no picture.
            var enumerator = elem.getAllIds().entrySet().iterator();
            while (( enumerator.hasNext() ))
            {
                var entry = ( java.util.Map.Entry )enumerator.next();
                if (( ( ( net.obteren.document.element.word.ElementChoice.Relationship )entry.getValue() ).getImageIndex() == -1 )) continue;
                var pictData = docHdr.getPicture(( ( net.obteren.document.element.word.ElementChoice.Relationship )entry.getValue() ).getImageIndex());
                mapPicturesUsed.put(pictData.getFilename(), pictData);
            }
            // From here on, the fallback is handled the same way as buildChoice.
            if (( !hasAlternateContent() )) return;
            var alternateContent = ( net.obteren.util.xml.ITinyWriteElement )altContElem.getLast();
            if (( elem.getElementBody().size() == 0 )) {
                try {
                    var text = ensureUniqueDocPrId(elem.getXml());
                    alternateContent.addInnerXml(text);
                    return;
                } catch (net.obteren.env.xml.TinyException ex) {
                    throw new net.obteren.env.OutputLimitationException(0, "tag " + java.lang.Object.instancehelper_toString(elem), ex);
                }
            }
            // A non-empty fallback becomes the target for runs until buildFallbackEnd pops it.
            var fallback = alternateContent.addElement("mc:Fallback");
            runElem.add(fallback);
        }
        public override void buildFallbackEnd(net.obteren.document.element.word.ElementFallbackEnd elem) {
            if (( !hasAlternateContent() )) return;
            if (( ( ( net.obteren.document.element.word.ElementFallback )elem.getStartElement() ).getElementBody().size() != 0 )) runElem.removeLast();
        }
        public override void buildAlternateContentEnd(net.obteren.document.element.word.ElementAlternateContentEnd elem) {
            // Drops the mc:AlternateContent that buildAlternateContent pushed.
            if (( !hasAlternateContent() )) return;
            altContElem.removeLast();
        }
        public override void buildObject(net.obteren.document.element.ElementObject elem) {
            // Nothing is written when embedded processing mode is 0 or the template type differs
            // from the report type. A non-DOCX template renders the object as a picture.
            if (( proc.getModeProcessEmbedded() == 0 || !proc.isTemplateTypeEqualsReportType() )) return;
            if (( !docHdr.isDocxTemplate() )) {
                buildPict(elem);
                return;
            }
            var embedData = docHdr.getEmbed(elem.getEmbedIndex());
            // The embed is packaged only if it has data, while its picture is always recorded.
            if (( embedData.getData() != null )) mapEmbedsUsed.put(embedData.getFilename(), embedData);
            var pictData = docHdr.getPicture(elem.getImageIndex());
            mapPicturesUsed.put(pictData.getFilename(), pictData);
            try {
                var tinyWriteElement = paraElem.addElement("w:r");
                // The object's stored XML is copied into a new run.
                tinyWriteElement.addInnerXml(elem.getXmlObject());
            } catch (net.obteren.env.xml.TinyException ex) {
                throw new net.obteren.env.OutputLimitationException(0, "tag " + elem.toString(), ex);
            }
        }
        public override void buildDrawing(net.obteren.document.element.drawing.ElementDrawing elem) {
            // Drawings are copied only by ProcessOpenXmlAPI with drawing copying enabled, and only
            // into a DOCX template.
            if (( !(proc is net.obteren.xmlreport.ProcessOpenXmlAPI) || !( ( net.obteren.xmlreport.ProcessOpenXmlAPI )proc ).isCopyDrawings() )) return;
            if (( !docHdr.isDocxTemplate() )) return;
            var enumerator = elem.getMedia().iterator();
            while (( enumerator.hasNext() ))
            {
                var drawingImage = ( net.obteren.document.element.drawing.ElementDrawing.DrawingImage )enumerator.next();
                var pictData = docHdr.getPicture(drawingImage.getImageIndex());
                mapPicturesUsed.put(pictData.getFilename(), pictData);
            }
            enumerator = elem.getDrawingFiles().iterator();
            while (( enumerator.hasNext() ))
            {
                var drawingFile = ( net.obteren.document.element.drawing.ElementDrawing.DrawingFile )enumerator.next();
                // If any of the drawing's files is already recorded, the method returns before
                // writing this drawing. Its media pictures, though, are already recorded above.
                if (( mapDrawingsUsed.containsKey(drawingFile.getFilename()) )) return;
            }
            enumerator = elem.getDrawingFiles().iterator();
            while (( enumerator.hasNext() ))
            {
                var drawingFile = ( net.obteren.document.element.drawing.ElementDrawing.DrawingFile )enumerator.next();
                mapDrawingsUsed.put(drawingFile.getFilename(), drawingFile);
            }
            try {
                // docPr ids are made unique before the drawing XML goes into the run from
                // getRunElement.
                var text = ensureUniqueDocPrId(elem.getXmlDrawing());
                var runElement = getRunElement();
                runElement.addInnerXml(text);
            } catch (net.obteren.env.xml.TinyException ex) {
                throw new net.obteren.env.OutputLimitationException(0, "tag " + java.lang.Object.instancehelper_toString(elem), ex);
            }
        }
    }
}
