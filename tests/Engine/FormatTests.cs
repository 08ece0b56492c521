using global::net.obteren.tags;
using global::net.obteren.xmlreport;
using Xunit;

namespace Tests.Engine
{
    // Values as an out tag writes them (OutTag.formatText): text data read as the tag's type with its input pattern,
    // then written with the format, else the tag's pattern, through Java's DecimalFormat and date patterns.
    public class FormatTests
    {
        private static OutTag Tag(string type, string pattern, string input)
        {
            var map = new java.util.HashMap();
            map.put("select", "x");
            if (type != null) map.put("type", type);
            if (pattern != null) map.put("pattern", pattern);
            if (input != null) map.put("input", input);
            return new OutTag(map, true, false);
        }

        [Theory]
        [InlineData(1234.5, "NUMBER", null, "#,##0.00", null, "en-US", "1,234.50")]
        [InlineData(1234.5, "NUMBER", null, "#,##0.00", null, "de-DE", "1.234,50")]
        [InlineData(-1234.5, "NUMBER", null, "#,##0.00;(#,##0.00)", null, "en-US", "(1,234.50)")]
        [InlineData(-1234.5, "NUMBER", null, "#,##0.00;@de-DE", null, "en-US", "-1.234,50")]
        [InlineData(42.0, "NUMBER", null, "000000", null, "en-US", "000042")]
        [InlineData(1234.5, "CURRENCY", null, "¤#,##0.00", null, "en-US", "$1,234.50")]
        [InlineData(1234.5, "CURRENCY", null, "$#,##0.00", null, "en-US", "$1,234.50")]
        [InlineData(0.256, "PERCENT", null, "0.0%", null, "en-US", "25.6%")]
        [InlineData(1234567.0, "NUMBER", null, "0.00E+00", null, "en-US", "1.23E+06")]
        [InlineData(0.5, null, null, null, "# ?/?", "en-US", " 1/2")]
        [InlineData("1234.5", "NUMBER", null, null, null, "en-US", "1,234.5")]
        [InlineData("0.256", "PERCENT", null, "0%", null, "en-US", "26%")]
        [InlineData("1.234,50", "NUMBER", "#,##0.00", "#,##0.00", null, "de-DE", "1.234,50")]
        [InlineData("1.234", "NUMBER", "#,##0", "#,##0", null, "de-DE", "1.234")]
        [InlineData("$1,234.50", "CURRENCY", "¤#,##0.00", "#,##0.00", null, "en-US", "1,234.50")]
        [InlineData("25%", "PERCENT", "0%", "0.0%", null, "en-US", "25.0%")]
        [InlineData("2024-03-15", "DATE", "yyyy-MM-dd", "EEEE, MMMM d, yyyy", null, "en-US", "Friday, March 15, 2024")]
        [InlineData("2024-03-15", "DATE", "yyyy-MM-dd", "dd MMMM yyyy", null, "de-DE", "15 März 2024")]
        [InlineData("2024-03-15T13:45:00", "BOTH", "yyyy-MM-dd'T'HH:mm:ss", "yyyy-MM-dd HH:mm", null, "en-US", "2024-03-15 13:45")]
        [InlineData("2024-03-15", "DATE", "yyyy-MM-dd", null, "SHORT", "en-US", "3/15/24")]
        [InlineData("2024-03-15", "DATE", "yyyy-MM-dd", null, "LONG", "en-US", "March 15, 2024")]
        [InlineData("2024-03-15", "DATE", "yyyy-MM-dd", null, "SHORT", "de-DE", "15.03.24")]
        [InlineData("2024-03-15T13:45:00", "BOTH", "yyyy-MM-dd'T'HH:mm:ss", null, "SHORT", "en-US", "3/15/24 1:45 PM")]
        [InlineData("<b>x</b>", "HTML", null, "#,##0.00", null, "en-US", "<b>x</b>")]
        [InlineData("007", null, null, null, "#,##0", "en-US", "007")]
        public void FormatsAsTheTagSays(object data, string type, string input, string pattern, string format, string locale, string expected)
        {
            if (data is double)
                data = java.lang.Double.valueOf((double)data);
            Assert.Equal(expected, Tag(type, pattern, input).formatText(data, format, ObriTro.loadLocale(locale), false, false).getText());
        }

        // Text that is no value of the tag's type is a data source error.
        [Fact]
        public void TextThatIsNoNumberIsRefused()
        {
            Assert.Throws<global::net.obteren.env.DataSourceException>(() => Tag("NUMBER", "#,##0.00", null).formatText("abc", null, ObriTro.loadLocale("en-US"), false, false));
        }

        // Values shown with a spreadsheet number format code (as charts' labels and axes show them).
        [Theory]
        [InlineData("0.00E00", 0.0, "0.00E00")]
        [InlineData("0\\M", 5.0, "5M")]
        [InlineData("0,", 500.0, "1")]
        [InlineData("[Red][$-409]0.00", 1.5, "1.50")]
        [InlineData("$#,##0.00", -1234.5, "-$1,234.50")]
        [InlineData("0,", -5000.0, "-5")]
        [InlineData("mm:ss", 45296.0 / 86400, "34:56")]
        [InlineData("hh:mm dd/mm", 45292 + 45296.0 / 86400, "12:34 01/01")]
        public void FormatsWithASpreadsheetNumberFormat(string code, double value, string expected)
        {
            Assert.Equal(expected, new global::net.obteren.format.excel.ExcelNumberFormatCodeParser(code).format(value).getText());
        }

        // Fraction.getFraction: the value as a fraction, whole part included, its denominator of at most maxLen digits.
        [Theory]
        [InlineData(0.5, 1, 1, 2)]
        [InlineData(2.75, 1, 11, 4)]
        [InlineData(-1.5, 1, -3, 2)]
        [InlineData(3.14159265, 3, 355, 113)]
        public void FractionsOfValues(double value, int maxLen, int numerator, int denominator)
        {
            var fraction = global::net.obteren.util.Fraction.getFraction(value, maxLen);
            Assert.Equal(numerator + "/" + denominator, fraction.getNumerator() + "/" + fraction.getDenominator());
        }

        // The tag's format as a spreadsheet cell's number format.
        [Theory]
        [InlineData("#,##0.00", "#,##0.00")]
        [InlineData("EEEE d MMMM yyyy", "dddd d mmmm yyyy")]
        [InlineData("dd/MM/yyyy HH:mm", "dd/mm/yyyy HH:mm")]
        public void ConvertsTheFormatForSpreadsheets(string format, string expected)
        {
            Assert.Equal(expected, OutTag.convertFormat(format));
        }

        // A list number in Word's decimalZero format is padded to two digits, no more.
        [Theory]
        [InlineData(5, "05")]
        [InlineData(12, "12")]
        public void ListNumberZeroPadsToTwoDigits(int num, string expected)
        {
            Assert.Equal(expected, global::net.obteren.document.element.word.NumberFormatProperty.formatNumber(global::net.obteren.document.element.word.NumberFormatProperty.FORMAT_DECIMAL_ZERO, num));
        }

        // A cell's conditional style flags as Word's cnfStyle gives them: the first row's first column is the
        // north-west corner, its last column the north-east; the last row's first column south-west, last column south-east.
        [Fact]
        public void ConditionalStyleCornersAreTheirCompassPoints()
        {
            java.lang.Boolean t = java.lang.Boolean.valueOf(true), f = java.lang.Boolean.valueOf(false);
            var nw = new global::net.obteren.document.ConditionalStyleProps(f, f, f, f, f, f, f, f, t, f, f, f, null);
            var ne = new global::net.obteren.document.ConditionalStyleProps(f, f, f, f, f, f, f, f, f, t, f, f, null);
            var sw = new global::net.obteren.document.ConditionalStyleProps(f, f, f, f, f, f, f, f, f, f, t, f, null);
            var se = new global::net.obteren.document.ConditionalStyleProps(f, f, f, f, f, f, f, f, f, f, f, t, null);
            Assert.Equal("True False False False", string.Join(" ", nw.isNwCell(), nw.isNeCell(), nw.isSwCell(), nw.isSeCell()));
            Assert.Equal("False True False False", string.Join(" ", ne.isNwCell(), ne.isNeCell(), ne.isSwCell(), ne.isSeCell()));
            Assert.Equal("False False True False", string.Join(" ", sw.isNwCell(), sw.isNeCell(), sw.isSwCell(), sw.isSeCell()));
            Assert.Equal("False False False True", string.Join(" ", se.isNwCell(), se.isNeCell(), se.isSwCell(), se.isSeCell()));
        }

        // A style's first row (or other edge) part applies to a cell on that edge only when the props switch it on.
        [Fact]
        public void StyleOfAnEdgeFollowsItsFlag()
        {
            java.lang.Boolean t = java.lang.Boolean.valueOf(true), f = java.lang.Boolean.valueOf(false);
            var table = new global::net.obteren.document.TableStyleProps(t, f, t, f, t, t, null);
            Assert.False(table.useStyle(true, false, false, false).booleanValue());
            Assert.True(table.useStyle(false, true, false, false).booleanValue());
            Assert.False(table.useStyle(false, false, true, false).booleanValue());
            Assert.True(table.useStyle(false, false, false, true).booleanValue());
            var cell = new global::net.obteren.document.ConditionalStyleProps(t, f, t, f, f, f, f, f, f, f, f, f, null);
            Assert.False(cell.useStyle(true, false, false, false).booleanValue());
            Assert.True(cell.useStyle(false, true, false, false).booleanValue());
            Assert.False(cell.useStyle(false, false, true, false).booleanValue());
            Assert.True(cell.useStyle(false, false, false, true).booleanValue());
        }

        // A chart tag may give its select as graph0-select alone, even where the data source requires a select.
        [Fact]
        public void ChartTagWithOnlyItsGraphSelectIsValid()
        {
            var map = new java.util.HashMap();
            map.put("graph0-type", "column:clustered");
            map.put("graph0-select", "/shop");
            var select = new TagAttributes.TagItem(new[] { "select" }, new[] { BaseTag.MODE_SELECT }, TagAttributes.TagItem.TYPE_SELECT);
            TagAttributes.validateTag(new ChartTag(map, true, false), new TagAttributes(BaseTag.CHART, null, select, new TagAttributes.TagItem[0], true), false);
        }
    }
}
