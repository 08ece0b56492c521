using System;
using ikvm.extensions;
using System.Resources;
using ikvm.runtime;
using Number = java.lang.Number;
using Throwable = java.lang.Throwable;
using ArrayIndexOutOfBoundsException = java.lang.ArrayIndexOutOfBoundsException;
using Character = java.lang.Character;
using Exception = java.lang.Exception;
using IllegalAccessException = java.lang.IllegalAccessException;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using Long = java.lang.Long;
using Object = java.lang.Object;
using RuntimeException = java.lang.RuntimeException;
using StringBuilder = java.lang.StringBuilder;
using AssertException = net.obteren.util.AssertException;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;
namespace net.obteren.document.element.field
{
    /// <summary>
    /// Index entry field (XE). Holds the entry text, whose part before the first colon is the main
    /// word and whose part after it is the sub-entry, plus the page it lands on and a per-instance
    /// cross-reference id.
    /// </summary>
    [Serializable]
    public class ElementFieldIndexEntry : ElementField
    {
        public ElementFieldIndexEntry() :
        base()
        {
            ElementFieldIndexEntry.setRefId(this);
        }

        /**
         * Creates the entry from its instruction: XE "text" with \b (bold page number), \i (italic
         * page number) and \t "text" (a cross-reference shown instead of the page). Each entry gets
         * its own reference id.
         */
        public ElementFieldIndexEntry(bool isSimple, string instrText, net.obteren.document.ListBody body) :
        base(isSimple, null, instrText, body)
        {
            string[] opts = parseOptions(instrText);
            this.text = opts.Length > 1 ? opts[1] : "";
            for (int i = 2; i < opts.Length; i++)
            {
                string opt = opts[i].ToLowerInvariant();
                if (opt.Equals("\\b"))
                    this.bold = true;
                else if (opt.Equals("\\i"))
                    this.italic = true;
                else if (opt.Equals("\\t") && i + 1 < opts.Length)
                    this.refText = opts[++i];
            }
            setRefId(this);
        }
        
        private string text = null;
        private bool bold = false;
        private bool italic = false;
        private string refText = null;
        private int pageNum = 1;
        private int refId = 0;
        /// <summary>
        /// Shared counter for all instances, so ids stay distinct across threads; values start at
        /// 1000 and only ever grow.
        /// </summary>
        private static java.util.concurrent.atomic.AtomicInteger atomicNextRefId = null;
        static ElementFieldIndexEntry()
        {
            // The first id handed out is 1000, the next 1001, and so on. The counter is never
            // reset, so ids from earlier documents are not reused.
            atomicNextRefId = new java.util.concurrent.atomic.AtomicInteger(1000);
        }
        
        /**
	 * Return the page number.
	 * 
	 * @return The page number.
	 */
        public virtual int getPageNum()
        {
            return this.pageNum;
        }
        
        /**
	 * Test if bold.
	 * 
	 * @return true if bold, false otherwise.
	 */
        public virtual bool isBold()
        {
            return this.bold;
        }
        
        /**
	 * Test if italic.
	 * 
	 * @return true if italic, false otherwise.
	 */
        public virtual bool isItalic()
        {
            return this.italic;
        }
        
        /**
	 * Return the reference text.
	 * 
	 * @return The reference text.
	 */
        public virtual string getReferenceText()
        {
            return this.refText;
        }
        
        /**
	 * Test to see if enry is a sub-entry.
	 * 
	 * @return True if a sub-entry, false if a main entry.
	 */
        public virtual bool isSubEntry()
        {
            // Text must have been set first, since a null text throws here. Any colon marks a
            // sub-entry; "Fruit:Apple" is a sub-entry, "Fruit" is not.
            return (this.text.indexOf(':') != -1);
        }
        
        /**
	 * Returns the sub-entry text.
	 * 
	 * @return The sub-entry text.
	 */
        public virtual string getSubEntry()
        {
            // Takes everything after the first colon, trimmed: "Fruit: Apple " gives "Apple". With
            // no colon, indexOf is -1, so the whole text comes back trimmed.
            return this.text.substring(this.text.indexOf(':') + 1).trim();
        }
        
        /// <summary>
        /// Each call takes a fresh value from the shared counter, so two entries given ids this way
        /// never share one.
        /// </summary>
        private static void  setRefId(ElementFieldIndexEntry entry)
        {
            entry.refId = ElementFieldIndexEntry.atomicNextRefId.getAndIncrement();
        }
        
        /**
	 * Copy Constructor. For a given Element, this instantiates a duplicate of that element in full (independent of
	 * the original). Duplicates always has values possibly inherited from parent nodes as direct formatting and does
	 * not have a parent node.
	 *
	 * @param src The original Element to be copied.
	 * @param copyMode How the element should be copied.
	 */
        public ElementFieldIndexEntry(ElementFieldIndexEntry src, int copyMode) :
        base(src, copyMode)
        {
            this.text = src.text;
            this.bold = src.bold;
            this.italic = src.italic;
            this.refText = src.refText;
            // The page number is copied but is overwritten by setResult once the copy is laid out.
            this.pageNum = src.pageNum;
            // don't copy: refId (meaningless for copies/we want it unique)
            ElementFieldIndexEntry.setRefId(this);
        }
        
        /**
	 * Returns a copy of this element. This copy will contain all of the properties (as would be returned by
	 * element.getProperty) but not contain a parent node or explicit properties. This allows us to create a block
	 * in one place and then duplicate it in many locations adding it to the document.
	 *
	 * @param copyProps Types of properties that should be copied to the new object (see CP_xxx values).
	 * @param copyBody True if the body should be copied as well (only valid for Run).
	 * @return A duplicate of this Element.
	 */
        public override Element duplicate(int copyProps, int copyBody)
        {
            // The copy mode passed on is copyBody; copyProps is not forwarded.
            return new ElementFieldIndexEntry(this, copyBody);
        }
        
        /**
	 * Returns a unique ID for this index entry - used to cross-reference index entry markers and the index locations.
	 * 
	 * @return  a unique ID for this index entry.
	 */
        public virtual int getRefId()
        {
            return this.refId;
        }
        
        /**
	 * Returns the text of this ElementField.
	 *
	 * @return The text of this ElementField.
	 */
        public virtual string getText()
        {
            // This always returns an empty string. The entry text itself is read through getWord,
            // getFullWord and getSubEntry.
            return "";
        }
        
        /**
	 * Sets the entry text after tag expansion and builds the matching XE field instruction.
	 *
	 * @param text The expanded entry text.
	 */
        public virtual void  setTextAfterTagExpansion(string text)
        {
            this.text = text;
            // The instruction quotes the text as is; "Fruit:Apple" becomes XE "Fruit:Apple".
            // Quotes inside the text are not escaped.
            this.instrText = java.lang.String.format("XE \"%s\"", new System.Object[]{ text });
        }
        
        /**
	 * Returns the first word of this index entry. If it is a sub-index (text contains a colon), only returns the
	 * text up to the colon.
	 * 
	 * @return The first word of this index entry.
	 */
        public virtual string getWord()
        {
            // The colon is the main/sub separator. Only the first colon counts, so "A:B:C" gives
            // "A".
            int ndx = this.text.indexOf(':');
            if (ndx == -1)
                return this.text;
            else
                return this.text.substring(0, ndx);
        }
        
        /**
	 * Returns the text of this index entry including entire text (if it is a sub-index, include the colon).
	 * 
	 * @return The entire text of this index entry.
	 */
        public virtual string getFullWord()
        {
            return this.text;
        }
        
        /**
	 * Returns true if this is a dynamic field (if setResult can benefit from the Element and Document parameters on
	 * the call), or false if it is a non-dynamic static field (eg: hyperlinks).
	 *
	 * <p>We can't rely on doing things like setting dynamic fields to specific DOC_REFER_xxx in case a dynamic field
	 * is not initialized, so setting a non-dynamic field may suppress it unless REFER is specified).</p>
	 *
	 * <p>Also, if this is a dynamic field but not nested field (eg hyperlink INCLUDETEXT) the result of setResult
	 * may be cached when originally loaded (since setResult is called when the page is formatted).</p>
	 *
	 * @return true if this is a dynamic field, false if it is a non-dynamic static field.
	 */
        public override bool isDynamic()
        {
            // Reported as not dynamic, yet setResult still uses the field data to update the page
            // number.
            return false;
        }
        
        /**
	 * Until we are formatting the final document, our page number may be wrong, so set it when getting result.
	 *
	 * @param fd            The section field data.
	 * @param elem          The element we are calling this when processing.
	 * @param document      The containing document.
	 */
        public override void  setResult(ElementField.FieldData fd, ElementChar elem, net.obteren.document.Document document)
        {
            // The section-relative page is recorded each time a result is set, so the last
            // formatting pass decides the page shown in the index.
            this.pageNum = fd.getSectionPageOn();
        }
        
        /**
	 * the toString
	 * 
	 * @return the String
	 */
        public override string toString()
        {
            return new StringBuilder().append("field-indexentry{").append(base.toString()).append(",name:").append(this.text).append("}").toString();
        }
    }
}
