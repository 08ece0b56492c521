/*
 * Builds the body of an index field from its switch settings and a sorted set of entry groups,
 * then keeps that body's page numbers current. The constructor reads the switches; buildBody takes
 * each WordPair, sorts its ElementFieldIndexEntry items into plain page references,
 * cross-references and subentries, and writes a paragraph per entry, with extra paragraphs for
 * subentries and optional letter headings. While writing, it keeps the page-number ElementText
 * objects on the WordPair (textPages, subEntryPages). updatePageNum works on the same set and
 * rewrites only those saved texts, so buildBody must run first on the same WordPair objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using net.obteren.env;

namespace net.obteren.document.element.field
{
   [Serializable]
   public class ElementFieldIndex : ElementField
   {
      /// <summary>
      /// Gathers all entries that share one subentry text under one entry, with their pages and
      /// combined emphasis; sorts case-insensitively by that text.
      /// </summary>
      internal class SubPair : IComparable
      {
         public virtual string getWord()
         {
            return word;
         }

         private string word;

         /// <summary>
         /// Boxed java.lang.Integer pages in arrival order; the constructor puts in the first one,
         /// and add skips a page only when it equals the last one stored.
         /// </summary>
         private java.util.ArrayList pageNumbers;

         /// <summary>Return the pageNumbers.</summary>
         /// <returns>Returns the pageNumbers.</returns>
         public virtual java.util.ArrayList getPageNumbers()
         {
            return pageNumbers;
         }

         /// <summary>
         /// Once any merged entry is bold or italic, the flag stays set; no later entry clears it.
         /// </summary>
         private bool bold;

         private bool italic;

         public SubPair(string word, ElementFieldIndexEntry xe)
         {
            this.word = word;
            pageNumbers = new java.util.ArrayList();
            pageNumbers.add(java.lang.Integer.valueOf(xe.getPageNum()));
            if (xe.isBold())
               bold = true;

            if (xe.isItalic())
               italic = true;
         }

         public virtual bool isBold()
         {
            return bold;
         }

         public virtual bool isItalic()
         {
            return italic;
         }

         public virtual int compareTo(object o)
         {
            // Casts the argument to SubPair, so comparing against another type throws
            // InvalidCastException.
            return java.lang.String.CASE_INSENSITIVE_ORDER.compare(word, ((SubPair)o).word);
         }

         public virtual void add(ElementFieldIndexEntry xe)
         {
            // Only the last page stored is checked, so pages 3, 3, 5, 3 are kept as 3, 5, 3;
            // buildPageNumbers then writes them out in that order.
            if (((java.lang.Integer)pageNumbers.get(pageNumbers.size() - 1)).intValue() != xe.getPageNum())
               pageNumbers.add(java.lang.Integer.valueOf(xe.getPageNum()));

            if (xe.isBold())
               bold = true;

            if (xe.isItalic())
               italic = true;
         }

         int IComparable.CompareTo(object o)
         {
            return compareTo(o);
         }
      }

      /// <summary>
      /// Groups all entries for one main index word; setWords orders these by compareTo.
      /// </summary>
      public class WordPair : IComparable
      {
         public virtual string getWord()
         {
            return word;
         }

         private string word;

         /// <summary>
         /// Every ElementFieldIndexEntry for this word, in the order they were added; buildBody and
         /// updatePageNum sort them into pages, cross-references and subentries.
         /// </summary>
         private java.util.ArrayList xeList;

         /// <summary>Return the xeList.</summary>
         /// <returns>Returns the xeList.</returns>
         public virtual java.util.ArrayList getXeList()
         {
            return xeList;
         }

         /// <summary>
         /// Holds the page-number texts of the subentries in sorted order, or the one combined text
         /// when subentries share a line; updatePageNum matches them by position.
         /// </summary>
         internal java.util.ArrayList subEntryPages;

         /// <summary>
         /// The page-number text that buildBody writes for the main entry; stays null when the word
         /// has no plain page entries.
         /// </summary>
         internal net.obteren.document.element.ElementText textPages;

         public WordPair(string word, ElementFieldIndexEntry xe)
         {
            this.word = word;
            xeList = new java.util.ArrayList();
            xeList.add(xe);
            subEntryPages = new java.util.ArrayList();
         }

         public virtual void add(ElementFieldIndexEntry xe)
         {
            xeList.add(xe);
         }

         public virtual int compareTo(object o)
         {
            //3.9.7: sort ignoring case.
            return java.lang.String.CASE_INSENSITIVE_ORDER.compare(word, ((WordPair)o).word);
         }
         int IComparable.CompareTo(object o)
         {
            return compareTo(o);
         }
      }

      /// <summary>
      /// Each setting keeps the value below unless its switch in the instruction gives a valid
      /// argument.
      /// </summary>
      private int numColumns = 1;

      private string textPage = ", ";

      private string pageRange = " - ";

      private string textCross = ". ";

      private string pagePage = ", ";

      /// <summary>
      /// Set by \r alone, which takes no argument; when true, subentries are joined into one text
      /// instead of one paragraph each.
      /// </summary>
      private bool subentriesSameLine = false;

      /// <summary>
      /// Null means no letter headings are written.
      /// </summary>
      private string heading;

      /// <summary>
      /// Creates the field from its instruction switches: \c columns, \e text between an entry and
      /// its pages, \g page range separator, \k cross-reference separator, \l separator between
      /// pages, \r subentries on the entry's line, \h letter heading.
      /// </summary>
      public ElementFieldIndex(bool isSimple, string instrText, ListBody body)
         : base(isSimple, null, instrText, body)
      {
         // Index 0 of the tokens is skipped; switch matching starts at the second token.
         var opts = parseOptions(instrText);
         for (var i = 1; i < opts.Length; i++)
         {
            // A following token counts as the switch's argument only if it does not start with a
            // backslash; in that case ++i below uses it up, so it is not read again as a switch.
            var hasArg = i + 1 < opts.Length && !opts[i + 1].StartsWith("\\", StringComparison.Ordinal);
            // Lowercased, so \C and \c are treated alike; switches not listed here are ignored.
            switch (opts[i].ToLowerInvariant())
            {
               case "\\c":
                  if (hasArg)
                  {
                     int cols;
                     // A column count that is not a number, or is zero or negative, leaves
                     // numColumns unchanged.
                     if (int.TryParse(opts[++i], out cols) && cols > 0)
                        numColumns = cols;
                  }
                  break;
               case "\\e":
                  if (hasArg)
                     textPage = opts[++i];
                  break;
               case "\\g":
                  if (hasArg)
                     pageRange = opts[++i];
                  break;
               case "\\k":
                  if (hasArg)
                     textCross = opts[++i];
                  break;
               case "\\l":
                  if (hasArg)
                     pagePage = opts[++i];
                  break;
               case "\\r":
                  subentriesSameLine = true;
                  break;
               case "\\h":
                  if (hasArg)
                     heading = opts[++i];
                  break;
            }
         }
      }

      /// <summary>Constructor.</summary>
      public ElementFieldIndex(ElementFieldIndex src, int copyMode)
         : base(src, copyMode)
      {
         numColumns = src.numColumns;
         textPage = src.textPage;
         pageRange = src.pageRange;
         textCross = src.textCross;
         pagePage = src.pagePage;
         subentriesSameLine = src.subentriesSameLine;
         heading = src.heading;
      }

      /// <summary>
      /// copyProps is not used; copyBody is passed on as the copy mode.
      /// </summary>
      public override Element duplicate(int copyProps, int copyBody)
      {
         return new net.obteren.document.element.field.ElementFieldIndex(this, copyBody);
      }

      public virtual int getNumColumns()
      {
         return numColumns;
      }

      public virtual string getTextPage()
      {
         return textPage;
      }

      public virtual string getPageRange()
      {
         return pageRange;
      }

      public virtual string getTextCross()
      {
         return textCross;
      }

      public virtual string getPagePage()
      {
         return pagePage;
      }

      public virtual bool isSubentriesSameLine()
      {
         return subentriesSameLine;
      }

      public override bool isDynamic()
      {
         return true;
      }

      /// <summary>
      /// Joins runs of consecutive pages with pageRange and other pages with pagePage; with the
      /// defaults, 1, 2, 3, 5 gives "1 - 3, 5" and 7 alone gives "7". An empty list gives "".
      /// </summary>
      private string buildPageNumbers(java.util.ArrayList pageNumbers)
      {
         var ret = new StringBuilder();
         var start = -1;
         var last = -1;
         for (var i = 0; i < pageNumbers.size(); i++)
         {
            var num = ((java.lang.Integer)pageNumbers.get(i)).intValue();
            // A page equal to the previous one is skipped, so 4, 4, 5 gives the same result as 4,
            // 5.
            if (num == last)
               continue;
            if (start == -1)
               ret.Append((start = (last = num)));
            else if (num == last + 1)
               last = num;
            else
            {
               // Ends the run in progress: it adds " - last" only if the run covered more than one
               // page, then starts a new run at num.
               if (last != start)
                  ret.Append(pageRange + last);

               ret.Append(pagePage + num);
               start = last = num;
            }
         }

         if (last != start)
            ret.Append(pageRange + last);

         return ret.ToString();
      }

      /// <summary>
      /// Replaces the field body with the generated index. It keeps a leading section element and
      /// the trailing elements after the last non-empty paragraph, and places the entries in
      /// between.
      /// </summary>
      public virtual void buildBody(DocHeader hdr, java.util.TreeSet setWords)
      {
         ElementSection eleSection = null;
         var endOfFlow = new List<Element>();
         var iter = body.listIterator();
         // Skips leading empty paragraphs and stops at the first other element; that element is
         // kept only if it is a section.
         while (iter.hasNext())
         {
            var ele = (Element)iter.next();
            if (ele is ElementPara && ((ElementPara)ele).isEmpty())
               continue;

            if (ele is ElementSection)
               eleSection = (ElementSection)ele;

            break;
         }
         // Walks back from the end, collecting everything after the last non-empty paragraph, in
         // document order, so it can be put back after the entries.
         iter = body.listIterator(body.size());
         while (iter.hasPrevious())
         {
            var ele = (Element)iter.previous();
            if ((ele is ElementPara && !((ElementPara)ele).isEmpty()))
               break;
            endOfFlow.Insert(0, ele);
         }

         // The old contents are gone from here on; only eleSection and endOfFlow are carried over.
         body.clear();
         var newbody = new DocBody(body, hdr);
         if (eleSection != null)
            newbody.add(eleSection);

         // Starts at 0, so the first word always gets a heading when heading is set.
         var useLetter = 0;
         for (var itWords = setWords.iterator(); itWords.hasNext(); )
         {
            var pair = (WordPair)itWords.next();
            if (heading != null && char.ToLowerInvariant(pair.getWord()[0]) != useLetter)
            {
               useLetter = char.ToLowerInvariant(pair.getWord()[0]);
               var styleHeader = hdr.getStyleIndexHeader();
               var ep = new ElementPara(styleHeader.getParaProps());
               newbody.add(ep);
               var ec = new ElementChar(styleHeader.getRunProps());
               newbody.add(ec);
               var wordStr = new StringBuilder(heading);
               // A leading 'a' in the heading text becomes the lower-case letter and 'A' the
               // upper-case letter; with heading "A" and word "banana", the heading is "B". Any
               // other first character is left unchanged.
               if (wordStr[0] == 'a')
                  wordStr[0] = (char)useLetter;
               else if (wordStr[0] == 'A')
                  wordStr[0] = char.ToUpperInvariant((char)useLetter);
               newbody.add(new ElementText(wordStr.ToString()));
               newbody.add(new ElementParaEnd(ep));
            }
            // Level-1 index style for the main entry paragraph; echr is the run start that
            // writeText copies when adding bold or italic.
            var style = hdr.getStyleIndex(1);
            var para = new ElementPara(style.getParaProps());
            newbody.add(para);
            var echr = new ElementChar(style.getRunProps());
            newbody.add(echr);

            var firstBold = 0;
            var firstItalic = 0;

            var listPages = new java.util.ArrayList();
            var listRefs = new List<ElementFieldIndexEntry>();
            var listSubs = new SortedSet<SubPair>();
            var mapSubs = new java.util.HashMap();

            var eleList = pair.getXeList();
            for (var itXe = eleList.iterator(); itXe.hasNext(); )
            {
               var ele = (ElementFieldIndexEntry)itXe.next();
               if (ele.getReferenceText() != null)
                  listRefs.Add(ele);
               else if (ele.isSubEntry())
               {
                  // Subentries are looked up by their exact text; mapSubs is only read once
                  // listSubs holds something.
                  var subpair = (listSubs.Count == 0) ? null : (SubPair)mapSubs.get(ele.getSubEntry());
                  if (subpair == null)
                  {
                     subpair = new SubPair(ele.getSubEntry(), ele);
                     listSubs.Add(subpair);
                     mapSubs.put(ele.getSubEntry(), subpair);
                  }
                  else
                     subpair.add(ele);
               }
               else
               {
                  if (ele.isBold())
                     firstBold = 1;
                  if (ele.isItalic())
                     firstItalic = 1;
                  // A plain page is kept only if it is greater than the last one kept, so entries
                  // on pages 2, 5, 4, 5 give 2, 5.
                  if (listPages.size() == 0)
                     listPages.add(java.lang.Integer.valueOf(ele.getPageNum()));
                  else if (((java.lang.Integer)listPages.get(listPages.size() - 1)).intValue() < ele.getPageNum())
                     listPages.add(java.lang.Integer.valueOf(ele.getPageNum()));
               }
            }

            if (listPages.size() > 0)
            {
               var pageNumsHold = buildPageNumbers(listPages);
               // The word and textPage are written as separate text; only the page list is saved,
               // which updatePageNum later rewrites.
               pair.textPages = writeText(newbody, firstBold != 0, firstItalic != 0, echr, pair.getWord() + textPage, pageNumsHold);
            }

            if (listRefs.Count > 0)
            {
               TRAP.trap((listRefs.Count > 1));
               // If page numbers were already written, the word is on the line already, so only
               // the first cross-reference gets the word and later ones get none.
               var hasEoln = ((listPages.size() == 0) ? 1 : 0);
               var word = (hasEoln == 0) ? "" : pair.getWord();
               foreach (var xe in listRefs)
               {
                  writeText(newbody, xe.isBold(), xe.isItalic(), echr, word + textCross, xe.getReferenceText());
                  word = "";
               }
            }

            if (listSubs.Count > 0)
            {
               // The word is written here only when neither pages nor cross-references wrote it
               // before.
               var hasEoln = ((listPages.size() != 0 || listRefs.Count != 0) ? 0 : 1);
               var subEntries = new StringBuilder((hasEoln == 0) ? ": " : pair.getWord() + ": ");
               // In the one-paragraph-per-subentry layout, the word stands alone as the level-1
               // line; in the same-line layout, it is included in the combined text instead.
               if (!subentriesSameLine && hasEoln != 0)
               {
                  var txtWord = new ElementText(pair.getWord());
                  newbody.add(txtWord);
               }
               foreach (var sub in listSubs)
               {
                  var pageNums = buildPageNumbers(sub.getPageNumbers());
                  if (subentriesSameLine)
                  {
                     TRAP.trap();
                     // Separates subentries with "; " and leaves none after the last one in the
                     // sorted set.
                     subEntries.Append(sub.getWord() + " " + pageNums + ((listSubs.Last() == sub) ? "" : "; "));
                  }
                  else
                  {
                     var styleSub = hdr.getStyleIndex(2);
                     // Each subentry closes the current paragraph and opens a level-2 paragraph;
                     // para then refers to the newest one, which the ParaEnd after the loop
                     // closes.
                     newbody.add(new ElementParaEnd(para));
                     para = new ElementPara(styleSub.getParaProps());
                     newbody.add(para);
                     echr = new ElementChar(styleSub.getRunProps());
                     newbody.add(echr);
                     var txt = writeText(newbody, sub.isBold(), sub.isItalic(), echr, sub.getWord() + textPage, pageNums);
                     pair.subEntryPages.add(txt);
                  }
               }
               // The whole combined line is one volatile text and becomes the only item in
               // subEntryPages.
               if (subentriesSameLine)
               {
                  TRAP.trap();
                  var txt = new ElementText(subEntries.ToString());
                  txt.setVolatile(true);
                  newbody.add(txt);
                  pair.subEntryPages.add(txt);
               }
            }
            newbody.add(new ElementParaEnd(para));
         }

         // Puts back the saved trailing elements and closes each paragraph among them with its own
         // ParaEnd.
         foreach (var ele in endOfFlow)
         {
            newbody.add(ele);
            if (ele is ElementPara)
               newbody.add(new ElementParaEnd((ElementPara)ele));
         }
      }

      /// <summary>
      /// Writes the entry text, then the pages as a separate volatile text, which it returns. When
      /// bold or italic is asked for, a copied character run sets those toggles between the two, so
      /// only the pages are emphasized.
      /// </summary>
      private static ElementText writeText(DocBody body, bool fbold, bool fitalic, ElementChar echr, string txtWord, string txtPages)
      {
         int bold = fbold ? 1 : 0;
         int italic = (fitalic ? 1 : 0);
         ElementText words;
         if (bold != 0 || italic != 0)
         {
            body.add(new ElementText(txtWord));
            var eleChar = new ElementChar(echr);
            eleChar.setBold(new ToggleProp(bold != 0));
            eleChar.setItalic(new ToggleProp(italic != 0));
            body.add(eleChar);
            words = new ElementText(txtPages);
         }
         else
         {
            body.add(new ElementText(txtWord));
            words = new ElementText(txtPages);
         }
         words.setVolatile(true);
         body.add(words);
         return words;
      }
      /// <summary>
      /// Works out each word's pages again from its entries in the same way as buildBody, and
      /// updates only the texts buildBody saved, leaving the rest of the body as it is.
      /// </summary>
      public virtual void updatePageNum(java.util.TreeSet setWords)
      {
         for (var itWords = setWords.iterator(); itWords.hasNext(); )
         {
            var pair = (WordPair)itWords.next();
            var listPages = new java.util.ArrayList();
            var listRefs = false;
            var listSubs = new SortedSet<SubPair>();
            var mapSubs = new java.util.HashMap();
            for (var itXe = pair.getXeList().iterator(); itXe.hasNext(); )
            {
               var xe = (ElementFieldIndexEntry)itXe.next();
               if (xe.getReferenceText() != null)
                  listRefs = true;
               else if (xe.isSubEntry())
               {
                  var subpair = (listSubs.Count == 0) ? null : (SubPair)mapSubs.get(xe.getSubEntry());
                  if (subpair == null)
                  {
                     subpair = new SubPair(xe.getSubEntry(), xe);
                     listSubs.Add(subpair);
                     mapSubs.put(xe.getSubEntry(), subpair);
                  }
                  else
                     subpair.add(xe);
               }
               else if (listPages.size() == 0)
                  listPages.add(java.lang.Integer.valueOf(xe.getPageNum()));
               else if (((java.lang.Integer)listPages.get(listPages.size() - 1)).intValue() < xe.getPageNum())
                  listPages.add(java.lang.Integer.valueOf(xe.getPageNum()));
            }

            if (listPages.size() > 0)
            {
               var pageNumsHold = buildPageNumbers(listPages);
               // The saved text starts out holding only the pages; if it also starts with the word
               // and textPage, the new text gets that same prefix.
               if (pair.textPages.getText().StartsWith(pair.getWord() + textPage, StringComparison.Ordinal))
                  pageNumsHold = pair.getWord() + textPage + pageNumsHold;
               // setText is called only when the text actually changes.
               if (pageNumsHold != pair.textPages.getText())
                  pair.textPages.setText(pageNumsHold);
            }

            if (listSubs.Count > 0)
            {
               var hasEoln = ((listPages.size() != 0 || listRefs) ? 0 : 1);
               var subEntries = new StringBuilder((hasEoln == 0) ? ": " : pair.getWord() + ": ");
               var ix = 0;
               foreach (var sub in listSubs)
               {
                  // Subentry texts are matched to sorted subentries by position; subentries past
                  // the number of saved texts are skipped.
                  if (!subentriesSameLine && ix >= pair.subEntryPages.size())
                     break;
                  var pageNums = buildPageNumbers(sub.getPageNumbers());
                  if (subentriesSameLine)
                  {
                     TRAP.trap();
                     subEntries.Append(sub.getWord() + " " + pageNums + ((listSubs.Last() == sub) ? "" : "; "));
                  }
                  else if (pageNums != ((ElementText)pair.subEntryPages.get(ix)).getText())
                     ((ElementText)pair.subEntryPages.get(ix)).setText(pageNums);

                  ix++;
               }
               // In the same-line layout, the combined string is compared with, and written to,
               // the single saved text.
               if (subentriesSameLine && pair.subEntryPages.size() > 0 && subEntries.ToString() != ((ElementText)pair.subEntryPages.get(0)).getText())
                  ((ElementText)pair.subEntryPages.get(0)).setText(subEntries.ToString());
            }
         }
      }

      public override string toString()
      {
         return "field-index{" + base.toString() + "}";
      }

      #region Serialization

      /// <summary>
      /// Only the base class is restored here; this constructor reads none of the switch settings
      /// itself.
      /// </summary>
      protected ElementFieldIndex(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }

      #endregion
   }
}
