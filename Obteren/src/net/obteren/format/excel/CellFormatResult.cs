/*
 * Holds the output of applying a cell format: the text, an optional colour and whether the
 * format's condition was met. The colour is stored as a six-digit hex string, looked up from a
 * fixed table of eight colour names. The condition flag starts as true.
 */
using System;


namespace net.obteren.format.excel
{
    public class CellFormatResult : java.lang.Object
    {
        private static global::java.util.HashMap colorMap = new global::java.util.HashMap();
        private string color;
        private string text;
        private bool satisfiesCondition;

        static CellFormatResult()
        {
            colorMap.put("Black", "000000");
            colorMap.put("Green", "00FF00");
            colorMap.put("White", "FFFFFF");
            colorMap.put("Blue", "0000FF");
            colorMap.put("Magenta", "FF00FF");
            colorMap.put("Yellow", "FFFF00");
            colorMap.put("Cyan", "00FFFF");
            colorMap.put("Red", "FF0000");
        }

        public virtual string getColor()
        {
            return color;
        }

        public virtual string getText()
        {
            return text;
        }

        public virtual void setText(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Until `setSatisfiesCondition` is called, the result counts as matching; the colour stays
        /// null until `setColor` is given a valid name.
        /// </summary>
        public CellFormatResult()
        {
            satisfiesCondition = true;
        }

        /// <summary>
        /// The lookup is case-sensitive: "Red" stores "FF0000", while "red" or any name outside the
        /// table throws `IllegalArgumentException` and leaves the colour unchanged.
        /// </summary>
        public virtual void setColor(string color)
        {
            if (!colorMap.containsKey(color))
            {
                string message = "Invalid color.";
                throw new global::java.lang.IllegalArgumentException(message);
            }
            this.color = (string)colorMap.get(color);
        }

        public virtual bool isSatisfiesCondition()
        {
            return satisfiesCondition;
        }

        public virtual void setSatisfiesCondition(bool b)
        {
            satisfiesCondition = b;
        }
    }
}
