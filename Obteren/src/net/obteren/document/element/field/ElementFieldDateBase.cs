using System;
using System.Runtime.Serialization;
using System.Text;
using java.text;
using java.util;
using net.obteren.env;
using net.obteren.util;

namespace net.obteren.document.element.field
{
   /// <summary>
   /// Base for date fields that render a date in the run's language, either with a default
   /// short-date plus medium-time form or with a pattern.
   /// </summary>
   [Serializable]
   public abstract class ElementFieldDateBase : ElementField
   {
      /// <summary>
      /// Pattern for SimpleDateFormat; null selects the default date-and-time form.
      /// </summary>
      protected internal string format = null;

      /// <summary>
      /// Creates the field from its instruction; a \@ "pattern" switch gives the date pattern. The
      /// Word day-name and AM/PM codes (ddd, dddd, AM/PM) are turned into their SimpleDateFormat
      /// forms (EEE, EEEE, a); the other codes are the same in both.
      /// </summary>
      protected internal ElementFieldDateBase(bool isSimple, ElementChar charField, string instrText, ListBody body) : base(isSimple, charField, instrText, body)
      {
         var opts = parseOptions(instrText);
         for (var i = 1; i < opts.Length - 1; i++)
         {
            if (opts[i] == "\\@")
            {
               format = toDatePattern(opts[i + 1]);
               break;
            }
         }
      }

      /// <summary>Builds the field from its stored state.</summary>
      protected internal ElementFieldDateBase(net.obteren.document.atweb.ElementFieldDateBaseFields fields) : base(fields)
      {
         format = fields.format;
      }

      private static string toDatePattern(string wordPattern)
      {
         var buf = new StringBuilder();
         var inQuote = false;
         for (var i = 0; i < wordPattern.Length; i++)
         {
            var ch = wordPattern[i];
            if (ch == '\'')
            {
               inQuote = !inQuote;
               buf.Append(ch);
            }
            else if (!inQuote && ch == 'd' && string.CompareOrdinal(wordPattern, i, "ddd", 0, 3) == 0)
            {
               var dddd = string.CompareOrdinal(wordPattern, i, "dddd", 0, 4) == 0;
               buf.Append(dddd ? "EEEE" : "EEE");
               i += dddd ? 3 : 2;
            }
            else if (!inQuote && (ch == 'A' || ch == 'a') && i + 5 <= wordPattern.Length && string.Compare(wordPattern, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
            {
               buf.Append('a');
               i += 4;
            }
            else
               buf.Append(ch);
         }
         return buf.ToString();
      }

      /// <summary> Constructor </summary>
      protected internal ElementFieldDateBase(ElementFieldDateBase src, int copyMode) : base(src, copyMode)
      {
         format = src.format;
      }

      /// <summary> Return the "result" of the field - what it translates to if it was a shape. For example,
      /// a PAGE element would return "1", "2", etc. a DATE element would return the text of the current
      /// date.
      /// </summary>
      /// <param name="fd">the data for fields.
      /// </param>
      /// <param name="chr">the current run characteristics (after this field has been executed).
      /// </param>
      public override void setResult(FieldData fd, ElementChar chr, Document document)
      {
         // A leading ElementChar in the body carries the run properties to use; when absent, the
         // characteristics passed in are used and the text is expected at index 0.
         var eleChar = (body.getFirst() is ElementChar) ? (ElementChar)body.getFirst() : null;
         var outGen = getAllText();

         // Each leading and trailing space of the current text is carried over, so "  3/4/21
         // 10:05:00 " keeps two spaces in front and one behind.
         var outActual = new StringBuilder(_getDate((eleChar == null) ? chr : eleChar, fd));
         // if a leading space and the original string had it and this does not, make sure it has it.
         for (var i = 0; i < outGen.Length; i++)
         {
            if (outGen[i] != ' ')
               break;
            outActual.Insert(0, ' ');
         }
         for (var i = outGen.Length - 1; i >= 0; i--)
         {
            if (outGen[i] != ' ')
               break;
            outActual.Append(' ');
         }

         // Nothing is touched when the rebuilt text equals what is already shown.
         if (outGen == outActual.ToString())
            return;

         // Text sits right after the optional ElementChar, so its index is 1 when one is present
         // and 0 otherwise.
         var start = ((eleChar == null) ? 0 : 1);
         if (body.size() > start && body.get(start) is ElementText)
            ((ElementText)body.get(start)).setText(outActual.ToString());
         else
         {
            TRAP.trap();
            body.add(start, new ElementText(outActual.ToString()));
         }

         // Everything after the text element is dropped so the body holds only the optional
         // ElementChar and one text.
         if (body.size() > start + 1)
            body.removeRange(start + 1, body.size());
      }

      protected internal abstract Date getDate(FieldData effd);

      protected internal virtual string _getDate(ElementChar chr, FieldData fd)
      {
         var date = getDate(fd);
         // With no Latin locale for the language, the JVM default locale is used.
         var loc = chr.getCalculatedLang().getLatin();
         if (loc == null)
            loc = Locale.getDefault();

         // A pattern or locale the formatter rejects throws; the second attempt below uses the
         // locale rebuilt from the language code.
         try
         {
            if (format == null)
               return DateFormat.getDateInstance(DateFormat.SHORT, loc).format(date) + " " + DateFormat.getTimeInstance(DateFormat.MEDIUM, loc).format(date);
            return new SimpleDateFormat(format, loc).format(date);
         }
         catch (Exception)
         {
            // fall back to the locale matching the language code
         }

         // Round-trips the locale through its language code; this retry has no catch, so a second
         // failure reaches the caller.
         var code = CharsetTranslate.LocaleToCode(loc);
         loc = CharsetTranslate.getLocale(code);
         if (format == null)
            return DateFormat.getDateInstance(DateFormat.SHORT, loc).format(date) + " " + DateFormat.getTimeInstance(DateFormat.MEDIUM, loc).format(date);
         return new SimpleDateFormat(format, loc).format(date);
      }

      [IKVM.Attributes.HideFromJava]
      protected ElementFieldDateBase(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
   }
}
