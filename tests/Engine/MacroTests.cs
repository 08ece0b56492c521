/*
 * Evaluates template equations through MacroEvaluator with no data row and compares the string
 * form of each result, covering arithmetic, text, math, date and error functions. Cell formulas go
 * through SimpleEvaluator instead. Variable lookups come from small VariableEval classes that
 * return an object array for a known name and null otherwise. Malformed equations must throw
 * DataSourceException rather than return an error value.
 */
using global::net.obteren.env;
using global::net.obteren.util.macro;
using global::net.obteren.xmlreport;
using Xunit;

namespace Tests.Engine
{
    // The formula language of the templates (=...), evaluated as a cell's formula is: MacroEvaluator with no data.
    // A result is compared as the engine writes it (Java's toString of the number, text, boolean or error value).
    public class MacroTests
    {
        /// <summary>
        /// Passes no variables and a fresh ReportProperties on every call; a null result stays
        /// null, so it cannot be confused with empty text.
        /// </summary>
        private static string Eval(string equation)
        {
            object value = MacroEvaluator.evaluate(equation, null, null, new ReportProperties());
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// "=7/2" gives 3.5 but "=10/5" gives 2, so an exact quotient has no fraction. "=0.1+0.2"
        /// shows double rounding, while "=99999999999999999999+1" stays exact, so large integers
        /// are not held as doubles. "=1+2=3" shows + binding tighter than =. Single-quoted text
        /// doubles its quote; double-quoted text escapes it with a backslash.
        /// </summary>
        [Theory]
        [InlineData("=1+2*3", "7")]
        [InlineData("=(1+2)*3", "9")]
        [InlineData("=10-4-3", "3")]
        [InlineData("=7/2", "3.5")]
        [InlineData("=10/5", "2")]
        [InlineData("=-2*3", "-6")]
        [InlineData("=-(2+3)", "-5")]
        [InlineData("=7%3", "1")]
        [InlineData("=0.1+0.2", "0.30000000000000004")]
        [InlineData("=99999999999999999999+1", "100000000000000000000")]
        [InlineData("=1+2=3", "true")]
        [InlineData("=2>3 || 1<2 && 2<3", "true")]
        [InlineData("=!1 == 2", "true")]
        [InlineData("=\"a\" & 1", "a1")]
        [InlineData("='it''s' & \" \\\"ok\\\"\"", "it's \"ok\"")]
        public void ArithmeticAndPrecedence(string equation, string expected)
        {
            Assert.Equal(expected, Eval(equation));
        }

        /// <summary>
        /// MID and SEARCH count from 1: MID("report", 2, 3) starts at "e" and gives "epo", and "c"
        /// in "abcabc" is at 3. SUBSTITUTE, REPLACE and SEARCH take "." literally, while
        /// REGEXREPLACE treats its pattern as a regex. LEN of "ab1.5" is 5, and SEARCH on NULL()
        /// gives #N/A.
        /// </summary>
        [Theory]
        [InlineData("=LEFT(\"report\", 3)", "rep")]
        [InlineData("=MID(\"report\", 2, 3)", "epo")]
        [InlineData("=PROPER(\"hello big world\")", "Hello Big World")]
        [InlineData("=SUBSTITUTE(\"a-b-c\", \"-\", \"+\")", "a+b+c")]
        [InlineData("=SUBSTITUTE(\"a.b.c\", \".\", \"+\")", "a+b+c")]
        [InlineData("=SUBSTRING(\"\", 0)", "")]
        [InlineData("=REPLACE(\"a.b.c\", \".\", \"$\", false)", "a$b$c")]
        [InlineData("=REPLACE(\"Abc abc\", \"a\", \"x\", true)", "xbc xbc")]
        [InlineData("=SEARCH(\"c\", \"abcabc\")", "3")]
        [InlineData("=LEN(CONCATENATE(\"ab\", 1.5))", "5")]
        [InlineData("=REGEXREPLACE(\"abc123\", \"[0-9]\", \"#\")", "abc###")]
        [InlineData("=URLENCODE(\"http://example.com/a b?x=1\")", "http://example.com/a%20b?x=1")]
        [InlineData("=NUMBERTOWORD(1234)", "one thousand two hundred thirty-four")]
        [InlineData("=TEXT(1234.5, \"#,##0.00\")", "1,234.50")]
        [InlineData("=TEXT(-2.25, \"# ?/?\")", "-2 1/4")]
        [InlineData("=CONCATENATE(-5, \"/\", -1.5, \"/\", -99999999999999999999)", "-5/-1.5/-99999999999999999999")]
        [InlineData("=SEARCH(\"a\", \"abc\", 1)", "1")]
        [InlineData("=SEARCH(\"a\", NULL())", "#N/A")]
        [InlineData("=SEARCH(\".\", \"abc.d\")", "4")]
        public void TextFunctions(string equation, string expected)
        {
            Assert.Equal(expected, Eval(equation));
        }

        /// <summary>
        /// POWER and STDEVP print as doubles ("1024.0", "2.0"). ROUND(-2.5, 0) gives -3, rounding
        /// half away from zero, and ROUND(..., -2) rounds to hundreds: 1234.5678 becomes 1200.
        /// QUOTIENT(-7, 2) is -3, truncating toward zero. MEDIAN of 1,3,5,9 averages the middle
        /// pair: (3+5)/2 = 4. SUMPRODUCT skips the empty text: 2*3 = 6. DECIMAL rejects "G" in base
        /// 16.
        /// </summary>
        [Theory]
        [InlineData("=SUM(1, 2, 3.5)", "6.5")]
        [InlineData("=AVERAGE(1, 2, 3, 4)", "2.5")]
        [InlineData("=ROUND(2.345, 2)", "2.35")]
        [InlineData("=ROUND(-2.5, 0)", "-3")]
        [InlineData("=ROUND(1234.5678, -2)", "1200")]
        [InlineData("=POWER(2, 10)", "1024.0")]
        [InlineData("=QUOTIENT(-7, 2)", "-3")]
        [InlineData("=MEDIAN(1, 5, 3, 9)", "4")]
        [InlineData("=SUMPRODUCT(2, \"\", 3)", "6")]
        [InlineData("=STDEVP(2, 4, 4, 4, 5, 5, 7, 9)", "2.0")]
        [InlineData("=DECIMAL(\"FF\", 16)", "255")]
        [InlineData("=BASE(5, 2, 8)", "00000101")]
        [InlineData("=DECIMAL(\"FG\", 16)", "#NUM!")]
        [InlineData("=ROUND(2.5, \"a\")", "#VALUE!")]
        [InlineData("=PERCENTILE.EXC(10, 20, 30, 40, 0.5)", "25.0")]
        [InlineData("=PERCENTILE.INC(10, 20, 30, 40, 0.5)", "25.0")]
        [InlineData("=PERCENTILERANK.EXC(1, 2, 3, 3)", "0.75")]
        [InlineData("=SUM(RANGEARRAY(1, 2, 0.5))", "4.5")]
        public void MathFunctions(string equation, string expected)
        {
            Assert.Equal(expected, Eval(equation));
        }

        /// <summary>
        /// 17 March 2024 is a Sunday and WEEKDAY gives 7, so Monday is 1. DATEDIF "M" from
        /// 2020-01-01 to 2024-03-15 counts 4*12+2 = 50 whole months, and reversed dates give a
        /// negative count rather than an error. DAYS takes the start first: 1 to 15 March is 14.
        /// The DATEVALUE serials 45366 and 45306 differ by 60, which is 16+29+15 days across leap
        /// February. In TEXT patterns, MM is the month and mm the minutes.
        /// </summary>
        [Theory]
        [InlineData("=TEXT(DATE(2024, 3, 15), \"EEEE d MMMM yyyy\")", "Friday 15 March 2024")]
        [InlineData("=TEXT(DATETIME(2024, 3, 5, 14, 7, 9), \"dd/MM/yy h:mm a\")", "05/03/24 2:07 PM")]
        [InlineData("=YEAR(DATE(1999, 12, 31)) + 1", "2000")]
        [InlineData("=WEEKDAY(DATE(2024, 3, 17))", "7")]
        [InlineData("=HOUR(TIME(13, 45, 30)) * 100 + MINUTE(TIME(13, 45, 30))", "1345")]
        [InlineData("=DATEDIF(DATE(2020, 1, 1), DATE(2024, 3, 15), \"M\")", "50")]
        [InlineData("=DATEDIF(DATE(2024, 3, 15), DATE(2020, 1, 1), \"Y\")", "-4")]
        [InlineData("=DAYS(DATE(2024, 3, 1), DATE(2024, 3, 15))", "14")]
        [InlineData("=DATEVALUE(2024, 3, 15)", "45366")]
        [InlineData("=DATEVALUE(2024, 1, 15)", "45306")]
        [InlineData("=DATEDIF(DATE(2020, 1, 5), DATE(2020, 3, 20), \"MD\")", "15")]
        [InlineData("=DATEDIF(DATE(2020, 2, 29), DATE(2020, 3, 31), \"MD\")", "2")]
        [InlineData("=DATEDIF(DATE(2019, 1, 1), DATE(2020, 2, 29), \"YM\")", "1")]
        [InlineData("=TEXT(DATETIME(2024, 3, 5, 0, 7, 9), \"h:mm\")", "0:07")]
        [InlineData("=TEXT(DATETIME(2024, 3, 5, 14, 7, 9), \"mm:ss\")", "07:09")]
        public void DateFunctions(string equation, string expected)
        {
            Assert.Equal(expected, Eval(equation));
        }

        // WEEKNUM and WEEKDAY read a date-time on its own offset's local day: Monday 2024-03-18 00:30 at +02:00 (still
        // Sunday in UTC) is Monday, of ISO week 12.
        [Theory]
        [InlineData("=WEEKNUM(D)", "12")]
        [InlineData("=WEEKDAY(D)", "1")]
        public void DateTimesKeepTheirOffset(string equation, string expected)
        {
            // The instant keeps its +02:00 offset and is wrapped in IxriZa before being passed as
            // the value of D.
            var date = new global::net.obteren.util.datetime.IxriZa(java.time.OffsetDateTime.parse(java.lang.CharSequence.Cast("2024-03-18T00:30:00+02:00")));
            Assert.Equal(expected, MacroEvaluator.evaluate(equation, new Values("D", date), null, new ReportProperties()).ToString());
        }

        /// <summary>
        /// Answers exactly one variable name with a one-element array and returns null for every
        /// other name.
        /// </summary>
        private class Values : MacroEvaluator.VariableEval
        {
            private readonly string name;
            private readonly object value;

            public Values(string name, object value)
            {
                this.name = name;
                this.value = value;
            }

            public object[] getValue(string name)
            {
                // C# string == compares content, so the match is by value and case-sensitive.
                return name == this.name ? new object[] { value } : null;
            }
        }

        // The error values pass through operators and functions as text; IFERROR and IF take them.
        [Theory]
        [InlineData("=1/0", "#DIV/0!")]
        [InlineData("=1/0 + 1", "#DIV/0!")]
        [InlineData("=SQRT(-1)", "#NUM!")]
        [InlineData("=VALUE(\"abc\")", "#VALUE!")]
        [InlineData("=REPLACE(NULL(), \"a\", \"b\", false)", "#N/A")]
        [InlineData("=LEFT(\"abc\", -1)", "#N/A")]
        [InlineData("=unknownName", "#NAME?")]
        [InlineData("=IFERROR(1/0, \"none\")", "none")]
        [InlineData("=IF(ISNUMBER(\"x\"), \"n\", \"t\")", "t")]
        public void ErrorValues(string equation, string expected)
        {
            // 1/0 + 1 stays #DIV/0!, and LEFT with a negative count yields #N/A instead of
            // throwing. ISNUMBER("x") is false, so IF returns its else value "t".
            Assert.Equal(expected, Eval(equation));
        }

        // A spreadsheet cell's formula (SimpleEvaluator, as FormulaEvaluator recalculates a sheet): its cells and
        // ranges come from the sheet; a name the sheet does not hold is refused.
        [Theory]
        [InlineData("SUM(A1:A3) * 2", "15.0")]
        [InlineData("=MAX(A1:A3) - A1", "3")]
        [InlineData("A1 / (A1 - 1)", "#DIV/0!")]
        [InlineData("IF(A1 > 0, A1 & \" item\", \"none\")", "1 item")]
        public void CellFormulas(string formula, string expected)
        {
            // SimpleEvaluator accepts a formula with or without a leading "=". SUM(A1:A3) = 1 +
            // 2.5 + 4 = 7.5, and doubled that gives 15.0; MAX minus A1 gives 4 - 1 = 3; A1/(A1-1)
            // divides by zero.
            Assert.Equal(expected, global::net.obteren.util.SimpleEvaluator.evaluate(formula, new Sheet()).ToString());
            // Z9 is unknown to Sheet, so every formula extended with it must throw
            // IllegalArgumentException.
            Assert.Throws<java.lang.IllegalArgumentException>(() => global::net.obteren.util.SimpleEvaluator.evaluate(formula + " + Z9", new Sheet()));
        }

        /// <summary>
        /// Answers A1 with a Long and A1:A3 with a Long, Double, Long array; any other name gives
        /// null.
        /// </summary>
        private class Sheet : MacroEvaluator.VariableEval
        {
            public object[] getValue(string name)
            {
                if (name == "A1")
                    return new object[] { java.lang.Long.valueOf(1) };
                if (name == "A1:A3")
                    return new object[] { java.lang.Long.valueOf(1), java.lang.Double.valueOf(2.5), java.lang.Long.valueOf(4) };
                return null;
            }
        }

        [Theory]
        [InlineData("=1 +")]
        [InlineData("=SUM(1, 2")]
        [InlineData("=NOSUCHFUNCTION(1)")]
        [InlineData("=\"abc")]
        [InlineData("=1 2")]
        [InlineData("=DATEDIF(DATE(2024, 1, 1), DATE(2024, 3, 15), \"q\")")]
        [InlineData("=DATE(2024, 2, 30)")]
        [InlineData("=TEXT(5)")]
        [InlineData("=HOUR(NULL())")]
        [InlineData("=DAY(NULL())")]
        public void AMalformedEquationIsADataSourceException(string equation)
        {
            // The cases cover syntax faults (a dangling operator, an unclosed parenthesis or
            // string, two operands with no operator, an unknown function) and bad arguments
            // (DATEDIF unit "q", 30 February, TEXT without a format, HOUR or DAY of NULL). Each
            // must throw instead of yielding an error value.
            Assert.Throws<DataSourceException>(() => Eval(equation));
        }
    }
}
