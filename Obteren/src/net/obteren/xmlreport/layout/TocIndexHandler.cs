/*
 * Collects table-of-contents and index material during one walk over a document's elements, then
 * fills in the TOC and index fields from it. Each element goes to addElement, which first lets
 * findPara track the pending paragraph, its text and its bookmarks, then records TOC fields, index
 * fields and index entries; elements between a header start and its end are ignored. When a
 * pending paragraph is flushed, addPara matches it against the recorded TOCs and appends an entry
 * to a shared list. walkDocumentComplete flushes the last pending paragraph, buildBodies builds
 * the field bodies from the collected data, and updatePageNumbers then updates their page numbers.
 */
using System;
using System.Collections.Generic;

namespace net.obteren.xmlreport.layout 
{
#pragma warning disable 109
#pragma warning disable 1591
    #region TocIndexHandler

    public partial class TocIndexHandler : global::java.lang.Object
    {
        /// <summary>
        /// Only docState comes from the caller; every collection starts empty and the walk state
        /// starts null, false or zero.
        /// </summary>
        public TocIndexHandler(DocState docState) {
            this.docState = docState; 
            this.toc = new global::java.util.ArrayList(); 
            this.index = new global::java.util.ArrayList(); 
            this.indexEntry = new global::java.util.TreeSet(); 
            this.ieMap = new global::java.util.HashMap(); 
            this.listTocParaPairs = new global::java.util.ArrayList(); 
            this.prevText = new global::java.lang.StringBuffer(); 
            this.names = new global::java.util.HashMap();
            this.markMap = new global::java.util.HashMap(); 
            this.tabMapForToc = new global::java.util.HashMap(); 
        }
        
        private global::net.obteren.xmlreport.layout.DocState docState;
        /// <summary>The section, paragraph and bookmark the walk is in, and the paragraph before it.</summary>
        private global::net.obteren.document.element.ElementSection sectOn;
        private global::net.obteren.document.element.ElementPara paraOn;
        private global::net.obteren.document.element.ElementPara prevPara;
        private global::net.obteren.document.element.ElementMark markOn;
        /// <summary>
        /// TOCParaTuple entries, one per TOC reference id, each holding the section and paragraph
        /// that were current when the field was met; addPara tries them in this order.
        /// </summary>
        private global::java.util.List toc;
        /// <summary>
        /// IndexParaPair entries for every index field met outside headers, each with the paragraph
        /// current at that point.
        /// </summary>
        private global::java.util.List index;
        /// <summary>
        /// One WordPair per distinct index-entry word, kept in TreeSet order; the whole set goes to
        /// every index field when building and updating.
        /// </summary>
        private global::java.util.TreeSet indexEntry;
        /// <summary>
        /// Finds the WordPair for a word, so repeated entries join the existing pair instead of
        /// adding a second one to indexEntry.
        /// </summary>
        private global::java.util.Map ieMap;
        /// <summary>
        /// TOC entries produced by addPara in document order; every TOC field receives this same
        /// list in buildBodies and updatePageNumbers.
        /// </summary>
        private global::java.util.List listTocParaPairs;
        /// <summary>
        /// Style of the pending paragraph; empty when the paragraph has none, in which case
        /// findPara may replace it with the link style of its character runs.
        /// </summary>
        private string styleName;
        /// <summary>
        /// True while a style-less paragraph waits for a character run to supply its style.
        /// maybeLinkMode is set when that run's style is unknown and stops text collection; if no
        /// later run resolves it before the paragraph end, the paragraph is dropped.
        /// </summary>
        private bool linkMode;
        private bool maybeLinkMode;
        /// <summary>
        /// Text gathered for the pending paragraph; cleared when a paragraph starts with none
        /// pending, and at the end of addPara.
        /// </summary>
        private global::java.lang.StringBuffer prevText;
        /// <summary>
        /// Start bookmarks keyed by the name they had when met, so an end mark can still find its
        /// start after the start has been renamed.
        /// </summary>
        private global::java.util.Map names;
        /// <summary>
        /// Header starts minus header ends; while it is positive, findPara and addElement ignore
        /// elements.
        /// </summary>
        private int headerDepth;
        /// <summary>
        /// Maps paragraph text to the list of TOC bookmarks carrying that text, because several
        /// marks can share one text.
        /// </summary>
        private global::java.util.Map markMap;
        /// <summary>
        /// Tab list of each linked paragraph, keyed by the link URL, and read back in addPara by a
        /// bookmark's original name.
        /// </summary>
        private global::java.util.Map tabMapForToc;
        
        
        /// <summary>
        /// findPara runs before the header check so that header start and end elements still change
        /// headerDepth; the header start itself and everything inside a header stop here.
        /// </summary>
        public virtual void addElement(global::net.obteren.document.element.Element ele) {
            this.findPara(ele, true); 
            if (this.headerDepth > 0) { 
                return; 
            } 
            if (ele is global::net.obteren.document.element.ElementPara) { 
                this.paraOn = (global::net.obteren.document.element.ElementPara)ele;
            } 
            else if (ele is global::net.obteren.document.element.ElementSection) { 
                this.sectOn = (global::net.obteren.document.element.ElementSection)ele;
            } 
            else if (ele is global::net.obteren.document.element.field.ElementFieldTOC) { 
                global::net.obteren.document.element.field.ElementFieldTOC toc = (global::net.obteren.document.element.field.ElementFieldTOC)ele; 
                // A TOC met before any paragraph takes the first paragraph in its own body. If the
                // body has none, a new paragraph is made from the properties of getDefStyle(1),
                // and paraOn stays null when that style is missing.
                if (this.paraOn == null) { 
                    global::java.util.Iterator iter = toc.getElementBody().iterator(); 
                    while (iter.hasNext()) { 
                        global::net.obteren.document.element.Element bodyEle = (global::net.obteren.document.element.Element)iter.next(); 
                        if (bodyEle is global::net.obteren.document.element.ElementPara) { 
                            this.paraOn = (global::net.obteren.document.element.ElementPara)bodyEle;
                            break; 
                        } 
                    } 
                    if (this.paraOn == null) { 
                        global::net.obteren.env.TRAP.trap();
                        global::net.obteren.document.ParaStyle style = docState.getDocHeader().getDefStyle(1); 
                        if (style != null) { 
                            this.paraOn = new global::net.obteren.document.element.ElementPara(style.getParaProps());
                        } 
                    } 
                } 
                // remove any existing entry for this
                for (int n = 0; n < this.toc.size(); n++) { 
                    // A TOC with the same reference id as an earlier one replaces it; the new
                    // tuple is appended, so it moves to the end of the order addPara tries.
                    if (((global::net.obteren.document.element.field.ElementFieldTOC)((global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple)this.toc.get(n)).toc).getReferenceId() == toc.getReferenceId()) { 
                        this.toc.remove(n); 
                        break; 
                    } 
                } 
                this.toc.add(new global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple(toc, this.sectOn, this.paraOn));
            } 
            else if (ele is global::net.obteren.document.element.field.ElementFieldIndex) { 
                // Index fields are not deduplicated, so each occurrence gets its own pair and its
                // own buildBody call.
                this.index.add(new global::net.obteren.xmlreport.layout.TocIndexHandler.IndexParaPair((global::net.obteren.document.element.field.ElementFieldIndex)ele, this.paraOn));
            } 
            
            // index references are collected here in the order in which they appear in the document
            if (ele is global::net.obteren.document.element.field.ElementFieldIndexEntry) { 

                global::net.obteren.document.element.field.ElementFieldIndexEntry indexEntryFld = (global::net.obteren.document.element.field.ElementFieldIndexEntry)ele; 
                // The first entry for a word creates a WordPair stored in both ieMap and
                // indexEntry, and later entries with the same word are added to that pair.
                global::net.obteren.document.element.field.ElementFieldIndex.WordPair wordPair = (global::net.obteren.document.element.field.ElementFieldIndex.WordPair)this.ieMap.get(indexEntryFld.getWord()); 
                if (wordPair != null) { 
                    wordPair.add(indexEntryFld);
                } 
                else { 
                    wordPair = new global::net.obteren.document.element.field.ElementFieldIndex.WordPair(indexEntryFld.getWord(), indexEntryFld); 
                    this.indexEntry.add(wordPair); 
                    this.ieMap.put(indexEntryFld.getWord(), wordPair); 
                } 
            } 
        }
        
        /// <summary>
        /// Appends a tuple directly, without the reference-id replacement that addElement performs.
        /// </summary>
        public virtual void addTupleToToc(global::net.obteren.document.element.field.ElementFieldTOC toc, global::net.obteren.document.element.ElementPara para, global::net.obteren.document.element.ElementSection sect) {
            this.toc.add(new global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple(toc, sect, para));
        }
        
        /// <summary>
        /// Needed because the last paragraph is otherwise flushed only by a following cell end,
        /// line or table, which may never come.
        /// </summary>
        public virtual void walkDocumentComplete() {
            if (this.prevPara != null) { 
                this.addPara(this.prevPara, this.styleName, this.prevText);
            } 
        }
        
        /// <summary>
        /// Each TOC body is built from the shared listTocParaPairs and markMap together with the
        /// section and paragraph stored in its tuple; each index body gets the full sorted
        /// indexEntry set.
        /// </summary>
        public virtual void buildBodies() {
            // loop through the tocs and build the fields - loop not inverted as usually only one TOC
            global::java.util.Iterator iter = this.toc.iterator(); 
            while (iter.hasNext()) { 
                global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple tuple = (global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple)iter.next(); 
                ((global::net.obteren.document.element.field.ElementFieldTOC)tuple.toc).buildBody(docState.getDocHeader(), (global::net.obteren.document.element.ElementSection)tuple.sect, (global::net.obteren.document.element.ElementPara)tuple.para, this.listTocParaPairs, this.markMap);
            } 
            // loop through the indexs and build the fields - loop not inverted as usually only one index
            iter = this.index.iterator(); 
            while (iter.hasNext()) { 
                global::net.obteren.xmlreport.layout.TocIndexHandler.IndexParaPair pair = (global::net.obteren.xmlreport.layout.TocIndexHandler.IndexParaPair)iter.next(); 
                ((global::net.obteren.document.element.field.ElementFieldIndex)pair.index).buildBody(docState.getDocHeader(), this.indexEntry);
            } 
        }
        /// <summary>
        /// Walks the same tuples and pairs as buildBodies, passing the shared entry list or index
        /// set to each field's updatePageNum.
        /// </summary>
        public virtual void updatePageNumbers() {
            // loop through the tocs and update the page numbers - loop not inverted as usually only one TOC
            global::java.util.Iterator iter = this.toc.iterator(); 
            while (iter.hasNext()) { 
                global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple tuple = (global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple)iter.next(); 
                ((global::net.obteren.document.element.field.ElementFieldTOC)tuple.toc).updatePageNum(docState.getDocHeader(), this.listTocParaPairs);
            } 
            // loop through the indexs and update the page numbers - loop not inverted as usually only one index
            iter = this.index.iterator(); 
            while (iter.hasNext()) { 
                global::net.obteren.xmlreport.layout.TocIndexHandler.IndexParaPair pair = (global::net.obteren.xmlreport.layout.TocIndexHandler.IndexParaPair)iter.next(); 
                ((global::net.obteren.document.element.field.ElementFieldIndex)pair.index).updatePageNum(this.indexEntry);
            } 
        }
        
        
        /// <summary>
        /// The branches exclude each other up to the ElementParaEnd case; after that, the flush
        /// check and the paragraph start check run for every element that did not return early.
        /// addElement passes true for addToToc; when it is false, bookmarks are neither matched nor
        /// recorded.
        /// </summary>
        private void findPara(global::net.obteren.document.element.Element ele, bool addToToc) {
            if (ele is global::net.obteren.document.element.ElementHeader) { 
                this.headerDepth++; 
                return; 
            } 
            else if (ele is global::net.obteren.document.element.ElementHeaderEnd) { 
                this.headerDepth--; 
                return; 
            } 
            else if (this.headerDepth > 0) { 
                return; 
            } 
            // since we encounter names at the end, we need this bit of gymnastics
            else if (ele is global::net.obteren.document.element.ElementMarkEnd) { 
                // end marks
                // we have just completed a mark inside a para
                if (addToToc != false) { 
                    // The start is looked up in names by the end mark's original name, then by its
                    // current name. When found, it replaces the end mark's reference and receives
                    // the text gathered so far in the paragraph.
                    global::net.obteren.document.element.ElementMark mark = (global::net.obteren.document.element.ElementMark)this.names.get(((global::net.obteren.document.element.ElementMarkEnd)ele).getMark().getOriginalName()); 
                    if (mark == null) { 
                        mark = (global::net.obteren.document.element.ElementMark)this.names.get(((global::net.obteren.document.element.ElementMarkEnd)ele).getMark().getName());
                    } 
                    if (mark != null) { 
                        ((global::net.obteren.document.element.ElementMarkEnd)ele).setMark(mark); 
                        mark.setText(this.prevText.toString());
                    } 
                } 
            } 
            else if (addToToc != false && ele is global::net.obteren.document.element.ElementMark) { 
                // starting marks
                if (!((global::net.obteren.document.element.ElementMark)ele).getName().StartsWith("_Toc", StringComparison.Ordinal) && !((global::net.obteren.document.element.ElementMark)ele).getName().StartsWith("FTOC", StringComparison.Ordinal)) { 
                    // Ordinary bookmarks are only remembered for end-mark matching; only marks
                    // whose names start with _Toc or FTOC become markOn for a TOC entry.
                    this.names.put(((global::net.obteren.document.element.ElementMark)ele).getName(), ele); 
                    return; 
                } 
                // The TOC mark is stored under its old name before newName renames it, so its end
                // mark can still find it.
                this.names.put(((global::net.obteren.document.element.ElementMark)ele).getName(), ele); 
                // change the name so we can tell if it already exists
                ((global::net.obteren.document.element.ElementMark)ele).setName(global::net.obteren.document.element.ElementMark.newName()); 
                // markOn stays set until addPara places a paragraph in a TOC, so a mark not yet
                // placed can attach to a later paragraph.
                this.markOn = (global::net.obteren.document.element.ElementMark)ele;
            } 
            else if (this.prevPara != null && this.maybeLinkMode == false && ele is global::net.obteren.document.element.ElementText) { 
                // keep track of the preceeding text in the para - this is so we can add a preview when something is marked
                this.prevText.append(((global::net.obteren.document.element.ElementText)ele).getText());
            } 
            else if (this.linkMode && ele is global::net.obteren.document.element.ElementChar) { 
                // TOCs can be wrapped in  link
                global::net.obteren.document.ParaStyle sty = this.docState.getDocHeader().getStyle(((global::net.obteren.document.element.ElementChar)ele).getStyle()); 
                // A style-less paragraph takes its TOC style from the link style of its character
                // runs. For example, if the first run links to style A, styleName becomes A; a
                // later run linking to style B, or to no style, drops the paragraph by clearing
                // prevPara. An unknown character style sets maybeLinkMode and leaves the decision
                // to later runs.
                if (sty == null) { 
                    this.maybeLinkMode = true; 
                } 
                else { 
                    string linkStyle = sty.getLinkStyle(); 
                    if (linkStyle == null || linkStyle.Length == 0) { 
                        this.maybeLinkMode = this.linkMode = false; 
                        this.prevPara = null; 
                    } 
                    else if (global::net.obteren.util.StringUtils.isNullOrEmpty(this.styleName)) { 
                        this.styleName = linkStyle; 
                        this.maybeLinkMode = false; 
                    } 
                    else if (this.styleName != linkStyle) { 
                        this.maybeLinkMode = this.linkMode = false; 
                        this.prevPara = null; 
                    } 
                } 
                // Character runs in link mode return here, so they never reach the flush or
                // paragraph checks below.
                return; 
            } 
            else if (this.maybeLinkMode && ele is global::net.obteren.document.element.ElementParaEnd) { 
                // The style is still undecided at the paragraph end, so the paragraph is dropped
                // and its text is never submitted.
                this.maybeLinkMode = this.linkMode = false; 
                this.prevPara = null; 
            } 
            
            // figure out if it was part of a para
            if (this.prevPara != null && (ele is global::net.obteren.document.element.table.ElementCellEnd || ele is global::net.obteren.document.element.ElementHeaderEnd || ele is global::net.obteren.document.element.ElementLine || ele is global::net.obteren.document.element.table.ElementTable)) { 
                // A pending paragraph reaches addPara only at these boundaries or in
                // walkDocumentComplete, not at its own ElementParaEnd.
                this.addPara(this.prevPara, this.styleName, this.prevText); 
                this.prevPara = null; 
            } 
            
            
            // if it is a para, start a para
            if (ele is global::net.obteren.document.element.ElementPara) { 
                // Text is reset only when nothing is pending. When a paragraph replaces a pending
                // one that was never flushed, the earlier text stays in prevText and becomes part
                // of the new paragraph's text.
                if (this.prevPara == null) { 
                    this.prevText.delete(0, this.prevText.length()); 
                } 
                this.prevPara = (global::net.obteren.document.element.ElementPara)ele; 
                this.styleName = this.prevPara.getProps().getStyle() == null ? "" : this.prevPara.getProps().getStyle();
                // An empty style name turns on link mode, so the character branch above can supply
                // the style.
                this.linkMode = this.styleName.Length == 0; 
                this.maybeLinkMode = false; 
            } 
        }
        
        
        /// <summary>
        /// Tries each TOC in list order and places the paragraph in the first one that accepts it,
        /// then clears the text whether or not any TOC accepted it.
        /// </summary>
        private void addPara(global::net.obteren.document.element.ElementPara para, string styleName, global::java.lang.StringBuffer text) { 
            // look for first toc matching and add it if found
            bool hasUnknownField = para.containsElementOfType(global::net.obteren.document.element.Element.TYPE_FIELD) && para.getElementOfType(global::net.obteren.document.element.Element.TYPE_FIELD) is global::net.obteren.document.element.field.ElementFieldUnknown;

            // A paragraph whose field is an unknown field is kept even without text, because
            // getUnknownFieldText may take the entry text from the field's instruction.
            if (text.length() == 0 && !hasUnknownField) { 
                // empty para - skip
                return; 
            } 
            // see if there is a \t
            if (para.containsElementOfType(global::net.obteren.document.element.Element.TYPE_LINK) && para.getProps().getTabList() != null) { 
                // Tab stops are remembered under the link URL; a later TOC entry whose bookmark
                // original name equals that URL picks them up.
                global::net.obteren.document.element.ElementLink link = (global::net.obteren.document.element.ElementLink)para.getElementOfType(global::net.obteren.document.element.Element.TYPE_LINK); 
                this.tabMapForToc.put(link.getUrl(), para.getProps().getTabList()); 
            } 

            global::java.util.Iterator iter = this.toc.iterator(); 
            while (iter.hasNext()) { 
                global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple tuple = (global::net.obteren.xmlreport.layout.TocIndexHandler.TOCParaTuple)iter.next(); 
                global::net.obteren.document.element.field.ElementFieldTOC toc = (global::net.obteren.document.element.field.ElementFieldTOC)tuple.toc; 
                // A level of -1 is treated below as not belonging to this TOC.
                int level = toc.getLevel(docState.getDocHeader(), styleName);
                string paraText = !hasUnknownField ? text.toString() : this.getUnknownFieldText((global::net.obteren.document.element.field.ElementFieldUnknown)para.getElementOfType(global::net.obteren.document.element.Element.TYPE_FIELD));
                // A paragraph that holds a pending _Toc or FTOC mark, which this TOC links to in
                // its own body, is taken at level 1 even when its style gives -1. The collected
                // text is used when the field text is empty.
                if (level == -1 && this.markOn != null && this.isMarkLinkedInToc(toc, this.markOn) != false && para.containsElementOfType(global::net.obteren.document.element.Element.TYPE_MARK)) { 
                    // bookmark - add to level 1
                    if (paraText.Length == 0) { 
                        paraText = text.toString(); 
                    } 
                    level = 1; 
                } 
                
                // True when the paragraph has no link and equals the only element of this TOC's
                // body. Such a paragraph skips the level, style-name, blank-text and filter
                // checks.
                bool inLinkTagInToc = !para.containsElementOfType(global::net.obteren.document.element.Element.TYPE_LINK) && toc.getElementBody().size() == 1 && ((global::net.obteren.document.element.Element)toc.getElementBody().get(0)).Equals(para) != false; 
                if (!inLinkTagInToc) {
                    if (level == -1) 
                        continue; // not in TOC

                    // NOTE: don't add the toc itself to the toc (as can really mess up things for some docs) except in when its the only item
                    if (styleName.ToLower().Contains("toc") || paraText.Trim().Length == 0) 
                        continue; // not in TOC
                }

                // check the filters
                // if not in toc and not linking in field, don't add it
                // if linking in field, level 0 indicates to display it
                if (!this.isItemInTocFilter(para, level, toc) && !inLinkTagInToc) 
                    continue;              // not in TOC

                // Only the first accepting TOC reaches here, so each mark gets one level and one
                // text. For example, two headings that both read Summary give one markMap list
                // with two marks.
                if (this.markOn != null) { 
                    // we have hit this TOC marker - figure out the level
                    this.markOn.setTocLevel(level); 
                    this.markOn.setText(paraText); 
                    if (this.markMap.containsKey(paraText)) { 
                        ((global::java.util.List)this.markMap.get(paraText)).add(markOn);
                    } 
                    else { 
                        global::java.util.ArrayList arr = new global::java.util.ArrayList(); 
                        ((global::java.util.List)arr).add(markOn); 
                        this.markMap.put(paraText, arr); 
                    } 
                    if (toc.isSequenceTOC()) { 
                        // if its a sequece we need to let the markers to react (change bookmark text)
                        this.markOn.setInSequenceToc(true); 
                    } 
                } 
                // Tabs come from tabMapForToc only when a mark is pending; otherwise the entry
                // carries null tabs.
                global::net.obteren.document.TabsProperty tabs = this.markOn == null ? null : (global::net.obteren.document.TabsProperty)(this.tabMapForToc.get(this.markOn.getOriginalName())); 
                this.listTocParaPairs.add(new global::net.obteren.document.element.field.ElementFieldTOC.ParaPair(level, para, this.markOn, paraText.Trim(), toc, tabs, inLinkTagInToc));
                // Clearing markOn ends that mark's use, and the break keeps the paragraph out of
                // any other TOC.
                this.markOn = null; 
                break; 
            } 
            
            // Reached after the loop whether or not an entry was added, so the next paragraph
            // starts with empty text.
            text.delete(0, text.length());
        }
        
        /// <summary>
        /// pageVisited receives the TOC level from isItemInTocFilter.
        /// </summary>
        private bool isInNumberTocFilter(int pageVisited, string instrText) {
            // The range runs from just after \o up to the next switch, or to the end when there is
            // none. For example, \o "1-3" \h gives "1-3", so levels 1 to 3 pass. A single "2" gives the
            // range {2,2}.
            // When there is no \o, IndexOf gives -1, so start is 1.
            int start = instrText.IndexOf("\\o", StringComparison.Ordinal) + 2;
            int hrange = instrText.IndexOf('\\', start);
            if (hrange == -1)
                hrange = instrText.Length;
            string strRange = instrText.Substring(start, hrange - start);
            strRange = strRange.Replace("\"", "");
            strRange = strRange.Replace(" ", "");
            // Bounds are inclusive: with the range 1-3, level 3 passes and level 4 fails. A piece
            // that is not a number, such as the empty piece after a trailing dash, makes parseInt
            // throw.
            int[] range = strRange.Split('-').Length <= 1 ? new int[]{global::java.lang.Integer.parseInt(strRange), global::java.lang.Integer.parseInt(strRange)} : new int[]{global::java.lang.Integer.parseInt(strRange.Split('-')[0]), global::java.lang.Integer.parseInt(strRange.Split('-')[1])};
            if (pageVisited < range[0] || pageVisited > range[1]) 
                return false; 
            return true;
        }
        
        /// <summary>
        /// Compares the identifier after \c in the TOC instruction with the identifier after seq in
        /// the paragraph's unknown field, both cut at \*, stripped of quotes and spaces, and
        /// lowercased. For example, \c "Figure" gives figure, and a field SEQ Figure \* ARABIC
        /// lowercases to seq figure \* arabic, whose text from four characters past seq is figure,
        /// so the two match.
        /// </summary>
        private bool isInSequenceTocFilter(string instrText, global::net.obteren.document.element.ElementPara para) {
            int end = instrText.Contains("\\*") ? instrText.IndexOf("\\*", StringComparison.Ordinal) : instrText.Length;
            int start = instrText.IndexOf("\\c", StringComparison.Ordinal) + 2;
            string strRange = instrText.Substring(start, end - start);
            strRange = strRange.Replace("\"", "");
            strRange = strRange.Replace(" ", "").ToLower();
            
            global::net.obteren.document.element.field.ElementFieldUnknown seqField = para.getElementOfType(global::net.obteren.document.element.Element.TYPE_FIELD) as global::net.obteren.document.element.field.ElementFieldUnknown;
            // A paragraph without a field, or whose field is not an unknown field, never passes a
            // sequence TOC.
            if (seqField == null)
                return false;
            
            string seqContent = seqField.getInstrText().ToLower();
            int hrange = seqContent.Contains("\\*") ? seqContent.IndexOf("\\*", StringComparison.Ordinal) : seqContent.Length;
            // The offset skips the three letters of seq and the one character after it.
            int seqStart = seqContent.IndexOf("seq", StringComparison.Ordinal) + 4;
            string range = seqContent.Substring(seqStart, hrange - seqStart);
            range = range.Replace("\"", "");
            range = range.Replace(" ", "");
            
            if (!range.ToLower().Equals(strRange))
                return false;
            
            return true;
        }
        /// <summary>
        /// Example: TC "Intro" \l 1 splits on straight quotes into TC, Intro and the rest, giving
        /// Intro. Without straight quotes, the text between the first opening curly quote and the
        /// last closing curly quote is used. Any other instruction gives an empty string.
        /// </summary>
        private string getUnknownFieldText(global::net.obteren.document.element.field.ElementFieldUnknown fld) {
            string instrText = fld.getInstrText();
            if (instrText.StartsWith("TC", StringComparison.Ordinal)) { 
                string[] toks = instrText.Split('"'); 
                if (toks.Length > 1) { 
                    return toks[1]; 
                } 
                int p1 = instrText.IndexOf('“'); 
                int p2 = instrText.LastIndexOf('”'); 
                if (p1 != -1 && p2 != -1 && p1 < p2) { 
                    return instrText.Substring(p1 + 1, p2 - p1 - 1); 
                } 
            } 
            return "";
        }
        
        /// <summary>
        /// Returns true when any paragraph in the TOC's body has a link, as returned by
        /// getElementOfType, whose URL equals the mark's original name; body elements that are not
        /// paragraphs are skipped.
        /// </summary>
        private bool isMarkLinkedInToc(global::net.obteren.document.element.field.ElementFieldTOC toc, global::net.obteren.document.element.ElementMark mark) {
            // see if the mark is linked in the field itself and ignore (as if empty para because it causes unexpected results)
            global::java.util.Iterator iter = toc.getElementBody().iterator(); 
            while (iter.hasNext()) { 
                global::net.obteren.document.element.Element ele = (global::net.obteren.document.element.Element)iter.next(); 
                if (!(ele is global::net.obteren.document.element.ElementPara)) 
                    continue; 
                global::net.obteren.document.element.ElementPara para = (global::net.obteren.document.element.ElementPara)ele; 
                if (para.getElementBody().containsElementType(global::net.obteren.document.element.Element.TYPE_LINK)) { 
                    global::net.obteren.document.element.ElementLink link = (global::net.obteren.document.element.ElementLink)para.getElementOfType(global::net.obteren.document.element.Element.TYPE_LINK); 
                    if (string.Equals(link.getUrl(), mark.getOriginalName())) { 
                        return true; 
                    } 
                } 
            } 
            return false;
        }

        private bool isItemInTocFilter(global::net.obteren.document.element.ElementPara para, int level, global::net.obteren.document.element.field.ElementFieldTOC toc) {
            // When bit value 2 of getMethod is set, the level range filter alone decides.
            // Otherwise sequence TOCs use the sequence filter and all other TOCs accept every
            // paragraph.
            bool isNumberToc = (toc.getMethod() & 2) == 0 ? false : true;
            bool isSequenceTOC = toc.isSequenceTOC();
            string instrText = toc.getInstrText();
            if (isNumberToc) {
                return this.isInNumberTocFilter(level, instrText);
            }
            return !isSequenceTOC || this.isInSequenceTocFilter(instrText, para);
        }
    }

    #endregion
#pragma warning restore 1591
}
