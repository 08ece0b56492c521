using java.lang;
using java.math;
using java.time;
using java.util;
using net.sf.saxon.s9api;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using org.apache.commons.lang3;

namespace net.obteren.datasource.xml
{

/**
 * Utility class to help query a Saxon process
 */
    public class SaxonQueryHelper : IDataSourceQueryHelper
    {

/** Set the backwards compatible compiler, used if the query fails with the first compiler. */
public virtual void setBackwardsCompatibleCompiler(XPathCompiler bc) 
{
this.xPathBackwardsCompatibleCompiler = bc;
}
        private XdmNode xmlDocument;
        private XPathCompiler xPathCompiler;
        private XPathCompiler xPathBackwardsCompatibleCompiler;
        protected internal List @params = new ArrayList();

        protected internal List nullParams = new ArrayList();

/**
     * Creates a new SaxonQueryHelper.
     *  @param document the XML document being queried
     * @param xPath the XPath being used to query this document. This is a Saxon XPath.
     */
        protected internal  SaxonQueryHelper(XdmNode document, XPathCompiler xPath) : base()
        {
            xmlDocument = document;
            xPathCompiler = xPath;
            @params = new ArrayList();
        }
protected internal virtual SaxonResultSet makeResultSet(XdmNode xmlDocument, string query, XPathCompiler xpath)
{
return new SaxonResultSet(xmlDocument, query, xpath, @params);
}

/**
     * Try to get a result set from the backwards compatible compiler (if it exists), and handle all of the exceptions.
     * @param query the query to be run by the compiler
     * @return a result set containing the results, or null if there were errors
     */
private SaxonResultSet tryBackwardsCompatibleQuery(string query)
{
try
{
if (xPathBackwardsCompatibleCompiler != null) {
SaxonResultSet resultSet = makeResultSet(xmlDocument, query, xPathBackwardsCompatibleCompiler);
return resultSet;
}
}
catch (System.Exception e)
{
// Only Java exceptions count as query failures and lead to a null result. Any other .NET exception
// is thrown again unchanged.
if (!(ikvm.runtime.Util.mapException(e) is java.lang.Exception))
{
throw;
}
}
return null;
}

/**
     * Test an XPath to see if it is valid at all (only needs to be computed once,
     * so we should do it, at the latest, when looking for a primary key.)
     *
     * @param query XPath or XQuery query to be run
     * @return true if the query is "." or compiles, false otherwise
     */
public virtual bool isValidQuery(string query)
{

if (String.instancehelper_equals(query, "."))
{
return true;
}

// A query that doesn't start with "." and has no "/" is never compiled, so a name like "foo" is
// always treated as not valid.
if (!String.instancehelper_startsWith(query, ".") && !query.Contains("/"))
{
return false;
}
try {
xPathCompiler.compile(query);
return true;
} catch (SaxonApiException ) {}
return false;
}

/**
     * Check whether a given string of text is within brackets or not
     * @param queryText all text in the current group of the query
     * @param searchString string containing the substring to find
     * @return true if within brackets, and false otherwise
     */
private bool isWithinBrackets(string searchString, string queryText)
{
// check the index of this substring
int searchStringIndex = String.instancehelper_indexOf(queryText, searchString);
if (searchStringIndex < 0)
{
// return false if the substring is not in the queryText
return false;
}
// search backwards for the first opening bracket
int k;
// Scans backwards from the match, including the match's own first character, looking for '[' (91).
// The forward scan that follows looks for the first ']' (93) at or after the match. It doesn't
// check that the two brackets are a pair.
for (k = searchStringIndex; k >= 0; k--)
{
if (String.instancehelper_charAt(queryText, k) == 91)
{
// stop at an opening bracket
break;
}
}
if (k < 0)
{
return false;
}
// search forwards for the first closing brace
k = searchStringIndex;
while (k < String.instancehelper_length(queryText))
{
if (String.instancehelper_charAt(queryText, k) == 93)
{
return true;
}
k++;
}
return false;
}

/**
     * Check whether a given string of text is part of a comparison or not
     * @param queryText all text in the current group of the query
     * @param searchString string containing the substring to find
     * @return true if part of a comparison
     */
private bool isInComparison(string searchString, string queryText)
{
char[] comparators = new char[]{'=', '!', '<', '>'};

// Spaces are removed before the search, so "a = $x" and "a=$x" are treated alike. The index points
// into the text without spaces.
string querySimple = String.instancehelper_replaceAll(queryText, " ", "");
// first check for existence of substring
int searchStringIndex = String.instancehelper_indexOf(querySimple, searchString);
if (searchStringIndex < 0)
{
return false;
}

// next, check the characters before and after the substring to see if they are comparators
if (searchStringIndex - 1 >= 0 && ArrayUtils.contains(comparators, String.instancehelper_charAt(querySimple, searchStringIndex - 1)))
{
return true;
}
// Looks at the character right after the match, for example "$x!" in "$x!=3".
if (searchStringIndex + String.instancehelper_length(searchString) < String.instancehelper_length(querySimple) && ArrayUtils.contains(comparators, String.instancehelper_charAt(querySimple, searchStringIndex + String.instancehelper_length(searchString))))
{
return true;
}

return false;
}

/**
     * Query an XPath
     *
     * @param query XPath or XQuery query to be run
     * @return the result set of the query, or null if the query is null
     * @throws DataSourceException for any queries that throw errors
     */
public virtual SaxonResultSet getQueryResults(string query, string tagType)
{
try {
if (query == null) {
return null;
}
SaxonResultSet queryResults = makeResultSet(xmlDocument, query, xPathCompiler);
return queryResults;
} catch (SaxonApiException se) {
// FORG0001 is a Saxon cast error. The retry turns every bound parameter into its ToString text,
// and those strings stay in the list for later calls.
if (String.instancehelper_equals("err:FORG0001", se.getErrorCode().toString())) 
{
// Try again with strings instead of objects
try {
for (int i = 0; i < @params.size(); i++) {
var obj = @params.get(i);
var str = obj.ToString();
@params.set(i, str);
}
SaxonResultSet queryResults = makeResultSet(xmlDocument, query, xPathCompiler);
return queryResults;
} catch (System.Exception e1) {
java.lang.Exception e2 = ikvm.runtime.Util.mapException(e1) as java.lang.Exception;
if (e2 == null) {
throw;
}
// If the string retry also fails, the backwards compatible compiler gets one attempt. If it also
// fails, the error from the string retry is reported, not the first error.
SaxonResultSet testSet2 = tryBackwardsCompatibleQuery(query);
if (testSet2 != null) {
return testSet2;
}
throw new DataSourceException("Evaluating query returned error " + e2.getMessage(), query, e2, DataSourceException.INVALID_SELECT);
}
}
SaxonResultSet testSet = tryBackwardsCompatibleQuery(query);
if (testSet != null) {
return testSet;
}
throw new DataSourceException("Evaluating query returned error " + se.getMessage(), query, se, DataSourceException.INVALID_SELECT);
} catch (System.Exception e4) {
java.lang.Exception e5 = ikvm.runtime.Util.mapException(e4) as java.lang.Exception;
if (e5 == null) {
throw;
}
SaxonResultSet testSet = tryBackwardsCompatibleQuery(query);
if (testSet != null) {
return testSet;
}
throw new DataSourceException("Evaluating query returned error " + e5.getMessage(), query, e5, DataSourceException.INVALID_SELECT);
}
}

/**
     * @param queryParts  the result of {@link SQLQueryHelper#splitQueryParameters(String)}
     * @param toInsert  the Objects being injected into the query text using {@link SQLQueryHelper#substituteQueryParameters(String[], Object[], List)}
     * @param parameters   list of all the objects (strings and result sets) being substituted into the query. Needed to re-substitute for iteration
     * @return the query text, or null if a parameter is an empty result set
     */
public virtual string substituteVariables(string[] queryParts, object[] toInsert, string querytext, List parameters)
{
StringBuilder subText = new StringBuilder();
@params.clear();
nullParams.clear();
int literalCount = 1;
for (int i = 0; i < queryParts.Length; i++) {
VarResults varResult = null;
if (parameters != null && i >= 0 && i < parameters.size()) {
varResult = (VarResults) parameters.get(i);
}
int useLiteralSubstitution = 0;
if (varResult != null) {
useLiteralSubstitution = varResult.isLiteralSubstitution() ? 1 : 0;
}
subText.append(queryParts[i]);
// Parts past the end of the parameter list are copied as text only. If the parameter list is null,
// this line throws.
if (i >= parameters.size()) {
continue;
}
VarResults vr = (VarResults) parameters.get(i);
// A parameter that evaluated to an empty result set makes the whole query empty, so the caller
// gets null instead of query text.
if (vr.getResultValue() is DataSourceResultSetEmpty) {
return null;
}
// The parameter list and the null list are rebuilt as copies of what was gathered so far for every
// part. The null list starts as a copy of the parameter values, so it holds no names for earlier
// parameters.
ArrayList origParamsList = new ArrayList(@params);
var toInsertObj = vr.getResult();
@params = new ArrayList(origParamsList);
nullParams = new ArrayList(origParamsList);
if (toInsertObj is SaxonResultRow) {
SaxonResultRow row = (SaxonResultRow) toInsertObj;
XdmItem obj = row.getNode(0);
// A row that holds a node is written as its unique path, so the query walks to that node. Only an
// atomic value is passed as a bound parameter.
if (!(obj is XdmAtomicValue)) {
string path = row.getUniquePath();
subText.append(path);
continue;
} else {
toInsertObj =  ((XdmAtomicValue) obj).getValue();
}
} else if (toInsertObj is SaxonResultSet) {
string path = ((SaxonResultSet) toInsertObj).getResultSetQuery();
subText.append(path);
continue;
}
if (useLiteralSubstitution != 0) {
env.TRAP.trap();
subText.append(toInsertObj);
continue;
}
int increment = 1;
if (toInsertObj is List) {
env.TRAP.trap();
@params.addAll((List) toInsertObj);
increment = ((List) toInsertObj).size();
} else {
if (toInsertObj == null) {
nullParams.add(vr.getVarName());
}
@params.add(toInsertObj);
}
for (int j = 0; j < increment; j++) {
subText.append("$p" + literalCount++ + ",");
}
if (subText.length() == 0) {
continue;
}
// Takes off the comma after the last placeholder. For example, a list of 3 items after two earlier
// parameters gives "$p3,$p4,$p5".
subText.setLength(subText.length() - 1);
}
return subText.toString();
}

/**
     * Run a backwards compatible test to see if some text (delineated by the literal) should be treated as literal or as part of the query.
     * @param query the query being executed
     * @param literal the literal that was substituted
     * @param querypart the text group the literal comes from (delineated by )
     * @return true if the literal query failure should be swallowed and considered a valid query, false if it should throw an exception
     */
private bool isLiteralInQuery(string query, string literal, string querypart)
{
// check if it's a number
if (isValidQuery(query))
{
return false;
}
if (NumberUtils.isDefinitelyANumber(query))
{
return false;
}
if (isWithinBrackets(literal, querypart))
{
return true;
}
if (isInComparison(literal, querypart))
{
return true;
}
return false;
}

private static void replace(StringBuffer buffer, string original, string replace)
{
int start = buffer.indexOf(original, 0);
if (start != -1)
{
buffer.replace(start, start + String.instancehelper_length(original), replace);
}
}

/**
     * Converts the given Object to string.
     *
     * @param object the object being converted.
     * @return a String representation of the object.
     */
public virtual string valueToString(object @object)
{
if (@object == null)
{
return null;
}
if (@object is string)
{
return (string) @object;
}
if (@object is SaxonResultRow) {
return  ((SaxonResultRow) @object).getNode(0).getStringValue();
}
if (@object is SaxonResultSet) {
SaxonResultSet rs = (SaxonResultSet) @object;
if (rs.getFirst() == null) {
return null;
}
SaxonResultRow row = (SaxonResultRow) rs.getFirst();
if (row == null) {
return null;
}
XdmItem result = row.getNode(0);
if (result == null) {
return null;
}
return result.getStringValue();
}

return @object.ToString();
}

public virtual Iterator selectNodes(IDataSourceResultSet resultSet)
{
if (resultSet != null)
{
return resultSet.getRowIterator();
}
return Collections.emptyList().iterator();
}

public virtual bool isValidSet(object value)
{
if (value is SaxonResultSet) {
// Checks only the string value of the first result. A result set with no results is not valid.
if (((SaxonResultSet) value).getQueryResults().size() == 0) {
return false;
}
value =  ((XdmItem) ((SaxonResultSet) value).getQueryResults().get(0)).itemAt(0).getStringValue();
}
return !String.instancehelper_equals("", value);
}

public virtual string getValueFromKey(object o)
{
if (o is SaxonResultSet) {
SaxonResultSet rs = (SaxonResultSet) o;
return rs.getResultSetQuery();
}
return o.ToString();
}

public virtual string fixQuery(string query, IDataSourceResultRow resultRow)
{
// A query such as "./a" is made absolute by putting the row's unique path in front of "/a". The
// row must not be null here.
if (String.instancehelper_startsWith(query, ".") && String.instancehelper_indexOf(query, "/") == 1) {
query = resultRow.getUniquePath() + String.instancehelper_substring(query, String.instancehelper_indexOf(query, 47));
}
if (String.instancehelper_startsWith(query, "!")) {
query = String.instancehelper_substring(query, 1);
}
// A query that uses a bound parameter after its first character is returned as it is, after the
// "./" and "!" handling above.
if (!(!query.Contains("$p") || !(String.instancehelper_indexOf(query, "$p") > 0)))
{
return query;
}
// Only queries that look like function calls or arithmetic get a row path added in front. Note
// that a "-" inside a name also counts.
if (!(query.Contains("(") && query.Contains(")") || query.Contains("div") || query.Contains("mod") || query.Contains("+") || query.Contains("-")))
{
return query;
}
if (!query.Contains("/") && resultRow != null) {
query = resultRow.getUniquePath() + "/" + query;
}
return query;
}

public virtual object resultSetToString(string query)
{
// Puts each value straight into the query text for "$p1", "$p2", and so on. The highest placeholder
// is replaced first, so "$p1" is never matched inside "$p10".
for (int i = @params.size() - 1; i >= 0; i--) {
object paramValue = @params.get(i);
string varName = "$p" + (i + 1);
if (paramValue == null) {
// Looks up the variable name by the parameter's position. If there is no name at that position,
// "null" is shown, and the error text shows the query with "${name}" in place of the placeholder.
string nullVarName = nullParams.size() <= i ? "null" : (string) nullParams.get(i);
string varNameBrace = new StringBuilder().append("${").append(nullVarName).append("}").toString();
throw new DataSourceException("Query parameter " + nullVarName + " is null",
query.Replace(varName, varNameBrace), null, 8);
}
// A Boolean is written as a function call, so true becomes "true()", which XPath reads as the
// boolean and not as a child element.
if (paramValue is Boolean) {
paramValue = paramValue.ToString() + "()";
}
query = query.Replace(varName, paramValue.ToString());
}
return query;
}

public static XdmAtomicValue createAtomicValue(object value)
{
// A null value becomes the empty string, not an empty sequence.
if (value == null)
{
return XdmAtomicValue.makeAtomicValue("");
}
if (value is BigInteger)
{
return XdmAtomicValue.makeAtomicValue((BigInteger) value);
}
if (value is BigDecimal)
{
return new XdmAtomicValue((BigDecimal) value);
}
if (value is Boolean)
{
return new XdmAtomicValue(((Boolean) value).booleanValue());
}
if (value is Byte)
{
return new XdmAtomicValue(((Byte) value).byteValue());
}
if (value is Double)
{
return new XdmAtomicValue(((Double) value).doubleValue());
}
if (value is Float)
{
return new XdmAtomicValue(((Float) value).floatValue());
}
if (value is Integer)
{
return new XdmAtomicValue(((Integer) value).intValue());
}
if (value is Long)
{
return new XdmAtomicValue(((Long) value).longValue());
}
if (value is Short)
{
return new XdmAtomicValue(((Short) value).shortValue());
}
if (value is string)
{
return new XdmAtomicValue((string) value);
}
// A Date is changed in two steps, first to IxriZa and then to its local date, so the time
// of day is dropped.
if (value is java.util.Date)
{
value = new IxriZa((Date) value);
}
if (value is IxriZa)
{
value = ((IxriZa) value).getLocalDate();
}
if (value is Instant)
{
return new XdmAtomicValue((Instant) value);
}
if (value is LocalDate)
{
return new XdmAtomicValue((LocalDate) value);
}
if (value is LocalDateTime)
{
return new XdmAtomicValue((LocalDateTime) value);
}
if (value is OffsetDateTime)
{
return new XdmAtomicValue((OffsetDateTime) value);
}
if (value is ZonedDateTime)
{
return new XdmAtomicValue((ZonedDateTime) value);
}
// Types with no branch above end here and give back null.
TRAP.trap();
return null;
}

IDataSourceResultSet IDataSourceQueryHelper.getQueryResults(string query, string tagType)
{
return this.getQueryResults(query, tagType);
}
}

}
