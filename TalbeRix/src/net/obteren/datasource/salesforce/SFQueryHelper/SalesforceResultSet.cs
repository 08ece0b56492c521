namespace TalbeRix.net.obteren.datasource.salesforce.SFQueryHelper
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using global::net.obteren.datasource;
    using global::net.obteren.datasource.abstract_datasource;
    using global::net.obteren.env;
    using global::net.obteren.tags;
    using global::net.obteren.utils;
    using ikvm.extensions;
    using java.util;
    using Ixberia.net.obteren.utils;
    using OblaLor.net.obteren.datasource.abstract_datasource;
    using TalbeRix.SalesForce;

    /// <summary>
    ///     Implements the trivial result set we return on a select query.
    /// </summary>
    public class SalesforceResultSet : IDataSourceDotNetResultSet
    {
        private readonly SforceService connection;
        private readonly string[] fields;
        private readonly Dictionary<string, DescribeSObjectResult> metadataHash;
        private readonly string query;
        private readonly List<DataSourceResultRow> records;

        // OBTEREN-1093 We need the table aliases to properly map the query back to the object fields.
        private readonly Dictionary<string, string> tableAliases;

        /// <summary>
        ///     Simple constructor.
        /// </summary>
        /// <param name="fields">jdbc column names.</param>
        /// <param name="query">The query string to execute.</param>
        /// <param name="tableAliases">A mapping of table aliases to their names.</param>
        /// <param name="numRecords">The number of records we have as a SOQL "COUNT".</param>
        public SalesforceResultSet(
            SforceService connection,
            string[] fields,
            Dictionary<string, string> tableAliases,
            string query,
            int numRecords)
        {
            this.records = new List<DataSourceResultRow>();
            this.fields = fields;
            this.tableAliases = tableAliases;
            this.connection = connection;
            this.metadataHash = new Dictionary<string, DescribeSObjectResult>();
            this.query = query;

            // This is probably a COUNT query. COUNT queries return a result set of a single row, with a single column labled "count()", with a value of the actual count.
            // This means that the "fields" object contains a single string with value "count()"
            if (fields.Length == 1 && fields[0].ToLower() == "count()")
            {
                // A COUNT() query carries no records to parse, so the single row is built here
                // from the count alone, keyed by the field name exactly as given, for example
                // "COUNT()" rather than "count()".
                Dictionary<string, Object> rowToAdd = new Dictionary<string, Object>();
                // The count is boxed as a Java Integer instead of a .NET int, so consumers of this
                // row see a Java type for this one column.
                rowToAdd[fields[0]] = new java.lang.Integer(numRecords);
                this.records.Add(new SalesforceResultRow(rowToAdd));
            }
        }

        public SalesforceResultSet(
            SforceService connection,
            string[] fields,
            Dictionary<string, string> tableAliases,
            string query,
            int numRecords,
            Dictionary<string, DescribeSObjectResult> metadataHash)
        {
            this.records = new List<DataSourceResultRow>();
            this.fields = fields;
            this.tableAliases = tableAliases;
            this.connection = connection;
            // The caller's dictionary is kept by reference, so descriptions fetched by GetMetadata
            // are added to it and reused by other result sets sharing it.
            this.metadataHash = metadataHash;
            this.query = query;

            // This is probably a COUNT query. COUNT queries return a result set of a single row, with a single column labled "count()", with a value of the actual count.
            // This means that the "fields" object contains a single string with value "count()"
            if (fields.Length == 1 && fields[0].ToLower() == "count()")
            {
                Dictionary<string, Object> rowToAdd = new Dictionary<string, Object>();
                rowToAdd[fields[0]] = new java.lang.Integer(numRecords);
                this.records.Add(new SalesforceResultRow(rowToAdd));
            }
        }

        /// <summary>
        ///     Converts the input XML query result representation, and builds the appropriate SalesforceResultRow object from it.
        /// </summary>
        /// <param name="toAdd">The XML encoding of the query result, which we got as part of our Salesforce query response.</param>
        public void AddRecord(XmlElement toAdd)
        {
            // Aggregate rows name their columns expr0, expr1 and so on instead of by field, so
            // they take a separate path.
            if (toAdd.GetAttribute("type").Equals("AggregateResult"))
            {
                this.AddAggregateResultRecord(toAdd);
            }
            else
            {
                // Map of the query result's fields to their parsed values
                Dictionary<string, Object> resultAsKVPs = new Dictionary<string, object>();

                for (int i = 0; i < this.fields.Length; i++)
                {
                    string currentField = this.fields[i];

                    // If we have a relationship query, we can have bounded subqueries on our query. This will lead to brakcet substitution by the client and our actual query being a string containing as many '^' characters as we have subqueries,
                    // and with the order of subqueries matching the order of '^' tokens in our query string. Note that the case where the same subquery exists twice in the query, in disparate part, will lead to ambiguity in side mapping, and the
                    // driver will throw a generic error.
                    string subQuery = null;
                    // A field such as "Contacts^SELECT ..." splits into the column name and the
                    // subquery text; only the parts before and after the first delimiter are kept.
                    if (currentField.contains(SalesforceQueryHelper.SUBQUERY_DELIMINATOR))
                    {
                        subQuery = currentField.split(SalesforceQueryHelper.SUBQUERY_DELIMINATOR)[1];
                        currentField = currentField.split(SalesforceQueryHelper.SUBQUERY_DELIMINATOR)[0];
                    }

                    // If we're still in this loop, we're dealing with a first-level call to drilldown. This will either immediately bi-furcate the search (if we have a relationship query and are requesting data across
                    // the relationship.
                    Object parseResult = null;
                    if (currentField.Contains("."))
                    {
                        // OBTEREN-1093 Removing the aliases allows us to support aliases by allowing us to pass the alias to the result set. Here is what's happening:
                        // 1. The query gets broken up into its constituent parts.
                        // 2. Each token in the query (just about) is checked to see if it is an alias. If it is, the alias is replaced with the object it represents (both table names and column names)
                        // 3. Each alias is stored in a map so we can grab the column data for it.
                        // 4. Once we find the column data, it is stored in the map according to its alias.
                        //
                        // Through all of this, we maintain the separation of tokens, so we can simply call .getField() with the same values, since we are preserving their order.
                        parseResult = this.DrillDown(toAdd, -1, currentField);
                    }
                    else
                    {
                        // This branch and the dotted branch make the same call; DrillDown returns
                        // GetField directly when there is no dot.
                        parseResult = this.DrillDown(toAdd, -1, currentField);
                    }

                    // An XmlElement here means the column held nested records and not a scalar, so
                    // it has to be expanded with its own subquery.
                    if (parseResult is XmlElement)
                    {
                        if (subQuery == null)
                        {
                            throw new DataSourceException("Subquery was null, could not parse the query results!", 1);
                        }

                        // The nested result set shares metadataHash, so describe calls already
                        // made for this query are not repeated.
                        parseResult = SalesforceQueryHelper.buildResultSetForSubquery(this.connection, (XmlElement)parseResult, subQuery, this.metadataHash);
                    }

                    // The key is the field name without the subquery suffix, so two fields that
                    // differ only in their subquery overwrite one another.
                    resultAsKVPs[currentField] = parseResult;
                }

                // Once we've finished the per-fields logic above, we can go asbout making our ResultRow.
                SalesforceResultRow resultToAppend = new SalesforceResultRow(resultAsKVPs);
                this.records.Add(resultToAppend);
            }
        }

        /// <summary>
        ///     Converts the input object representation, and builds the appropriate SalesforceResultRow object from it.
        /// </summary>
        /// <param name="record">The representation of the object we are processing.</param>
        public void AddRecord(sObject record)
        {
            if (record.type == "AggregateResult")
            {
                this.AddAggregateResultRecord(record);
            }
            else
            {
                // Map of the query result's fields to their parsed values
                Dictionary<string, object> resultAsKVPs = new Dictionary<string, object>();

                for (int i = 0; i < this.fields.Length; i++)
                {
                    string currentField = this.fields[i];

                    // If we have a relationship query, we can have bounded subqueries on our query. This will lead to brakcet substitution by the client and our actual query being a string containing as many '^' characters as we have subqueries,
                    // and with the order of subqueries matching the order of '^' tokens in our query string. Note that the case where the same subquery exists twice in the query, in disparate part, will lead to ambiguity in side mapping, and the
                    // driver will throw a generic error.
                    string subQuery = null;
                    if (currentField.Contains(SalesforceQueryHelper.SUBQUERY_DELIMINATOR))
                    {
                        subQuery = currentField.split(SalesforceQueryHelper.SUBQUERY_DELIMINATOR)[1];
                        currentField = currentField.split(SalesforceQueryHelper.SUBQUERY_DELIMINATOR)[0];
                    }

                    // If we're still in this loop, we're dealing with a first-level call to drilldown. This will either immediately bi-furcate the search (if we have a relationship query and are requesting data across
                    // the relationship.
                    Object parseResult = null;
                    if (currentField.Contains("."))
                    {
                        // OBTEREN-1093 Removing the aliases allows us to support aliases by allowing us to pass the alias to the result set. Here is what's happening:
                        // 1. The query gets broken up into its constituent parts.
                        // 2. Each token in the query (just about) is checked to see if it is an alias. If it is, the alias is replaced with the object it represents (both table names and column names)
                        // 3. Each alias is stored in a map so we can grab the column data for it.
                        // 4. Once we find the column data, it is stored in the map according to its alias.
                        //
                        // Through all of this, we maintain the separation of tokens, so we can simply call .getField() with the same values, since we are preserving their order.
                        parseResult = this.DrillDown(record, -1, currentField);
                    }
                    else
                    {
                        // Unlike the XML overload, non-dotted fields go straight to GetField; the
                        // result is the same because DrillDown does this for undotted names.
                        parseResult = this.GetField(record, currentField, -1, true);
                    }

                    if (parseResult is XmlElement)
                    {
                        if (subQuery == null)
                        {
                            throw new DataSourceException("Subquery was null, could not parse the query results!", 1);
                        }

                        parseResult = SalesforceQueryHelper.buildResultSetForSubquery(this.connection, (XmlElement)parseResult, subQuery, this.metadataHash);
                    }

                    resultAsKVPs[currentField] = parseResult;
                }

                // Once we've finished the per-fields logic above, we can go asbout making our ResultRow.
                SalesforceResultRow resultToAppend = new SalesforceResultRow(resultAsKVPs);
                this.records.Add(resultToAppend);
            }
        }

        // The behavior in this method is similar to the above one, except that it can handle the slightly modified case of an AggregateResult (aka, the sObject.type == "AggregateResult"), which forced OBTEREN-665; OBTEREN-666.
        private void AddAggregateResultRecord(sObject record)
        {
            // Map of the query result's fields to their parsed values
            Dictionary<string, object> resultAsKVPs = new Dictionary<string, object>();

            // We have a special case to deal with for aggregate queries; they can be of the form "SELECT COUNT(Id), Country FROM Account GROUP BY Country", and match COUNT(...) as 'expr#', where # is incremented per invocation of count, and
            // index by position.
            // Note - it appears that count is the only expression that behaves this way. Others throw RequestErrors when not bounded by a substitution in the query.
            int numExprsFound = 0;
            for (int i = 0; i < this.fields.Length; i++)
            {
                string currentField = this.fields[i];
                string tempLower = currentField.ToLower();
                object parseResult = null;

                // Matches any field containing '(', so COUNT(Id), SUM(Amount) and
                // CALENDAR_MONTH(CreatedDate) each take the next expr# name.
                Regex aggregateRegex = new Regex(".*\\s*\\(.*");
                Match aggregateRegexMatch = aggregateRegex.Match(tempLower);
                if (aggregateRegexMatch.Success == true)
                {
                    currentField = "expr" + numExprsFound;
                    ++numExprsFound;
                }

                // If we're still in this loop, we're dealing with a first-level call to drilldown. This will either immediately bi-furcate the search (if we have a relationship query and are requesting data across
                // the relationship.
                if (currentField.Contains("."))
                {
                    // OBTEREN-1093 Removing the aliases allows us to support aliases by allowing us to pass the alias to the result set. Here is what's happening:
                    // 1. The query gets broken up into its constituent parts.
                    // 2. Each token in the query (just about) is checked to see if it is an alias. If it is, the alias is replaced with the object it represents (both table names and column names)
                    // 3. Each alias is stored in a map so we can grab the column data for it.
                    // 4. Once we find the column data, it is stored in the map according to its alias.
                    //
                    // Through all of this, we maintain the separation of tokens, so we can simply call .getField() with the same values, since we are preserving their order.
                    parseResult = this.DrillDown(record, -1, currentField);
                }
                else
                {
                    parseResult = this.GetField(record, currentField, -1, true);
                }

                if (parseResult is XmlElement)
                {
                    // Aggregate values are not typed from metadata, so the raw text is parsed here
                    // by trying int, then double, then date forms.
                    parseResult = ((XmlElement)parseResult).InnerText;
                }

                if (parseResult is string)
                {
                    int intValue;
                    // int comes first so that "5" stays an int; "5.5" fails this parse and becomes
                    // a double below.
                    if (int.TryParse((string)parseResult, out intValue) == true)
                    {
                        parseResult = intValue;
                    }
                    // OBTEREN-712: Double is not a legal type, and having parseResult in the same 'if' as intValue can lead
                    // to errors when a double ends up having no decimal when printed in the salesforce object
                    else
                    {
                        double doubleValue;
                        if (double.TryParse((string)parseResult, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out doubleValue) == true)
                        {
                            parseResult = doubleValue;
                        }
                        else
                        {
                            // This can either be a "Datetime" or a "Date".If it is a Datetime, it'll be formatted per Salesforce's "Date format specification", and has the format
                            // YYYY-MM-DDTHH:mm:SS.SSS+00:00. We need to chop off the '.SSS' portion, which will allow us to encode it as a DateTime. Values of this form are returned when we group by a particular date object.
                            // Other values of 'CALENDAR_MONTH' will be of the form YYYY-MM-DD form - this is obviously a different encoding than above.

                            // First attempt to parse with a ParseExact, since Salesforce uses an extended ISO format without Time Zone
                            DateTime date;
                            // This format has no fraction or zone part, so a value such as
                            // 2020-01-01T00:00:00.000+00:00 fails here and falls to the general
                            // parse.
                            if (DateTime.TryParseExact(
                                    (string)parseResult,
                                    "yyyy-MM-ddTHH:mm:ss",
                                    CultureInfo.InvariantCulture,
                                    DateTimeStyles.None,
                                    out date) == true)
                            {
                                // If Successful, set the parse result to be a proper Date
                                parseResult = date;
                            }
                            else if (DateTime.TryParse((string)parseResult, out date) == true)
                            {
                                // Else if successful, set the parse result to be a proper Date
                                parseResult = date;
                            }
                        }
                    }

                    // Deal with the special case where we need to convert a number back into a month.
                    if (tempLower.Contains("calendar_month"))
                    {
                        // CALENDAR_MONTH groups come back as 1 to 12 and are turned into names, so
                        // 3 gives "March" in the invariant culture. The cast fails unless the int
                        // parse above succeeded.
                        DateTimeFormatInfo dtfi = new DateTimeFormatInfo();
                        parseResult = dtfi.GetMonthName((int)parseResult);
                    }
                }

                // The row key is the original field text, not the expr# name used to look it up.
                resultAsKVPs[this.fields[i]] = parseResult;
            }

            // Once we've finished the per-fields logic above, we can go about making our ResultRow.
            SalesforceResultRow resultToAppend = new SalesforceResultRow(resultAsKVPs);
            this.records.Add(resultToAppend);
        }

        /// <summary>
        ///     The XML encoding of the CAST aggregatable result;s special (it deviates from the typical output version of the
        ///     result).
        /// </summary>
        /// <param name="record"></param>
        private void AddAggregateResultRecord(XmlElement record)
        {
            // Map of the query result's fields to their parsed values
            Dictionary<string, object> resultAsKVPs = new Dictionary<string, object>();

            // We have a special case to deal with for aggregate queries; POST-DOG we need to codify that aggregatable results will always be output in order, and return a number of parsed children XML Nodes (count now - see... and any
            // grouped by by other fields).
            int numAggregatableResultFound = 0;
            for (int i = 0; i < this.fields.Length; i++)
            {
                string currentField = this.fields[i];
                string tempLower = currentField.ToLower();
                object parseResult = null;

                if (tempLower.StartsWith("count") || tempLower.StartsWith("max") || tempLower.StartsWith("min")
                    || tempLower.StartsWith("count_distinct") || tempLower.StartsWith("sum"))
                {
                    // If we're still in this loop, we're dealing with a first-level call to drilldown. This will either immediately bi-furcate the search (if we have a relationship query and are requesting data across
                    // the relationship.
                    if (currentField.Contains("."))
                    {
                        // OBTEREN-1093 Removing the aliases allows us to support aliases by allowing us to pass the alias to the result set. Here is what's happening:
                        // 1. The query gets broken up into its constituent parts.
                        // 2. Each token in the query (just about) is checked to see if it is an alias. If it is, the alias is replaced with the object it represents (both table names and column names)
                        // 3. Each alias is stored in a map so we can grab the column data for it.
                        // 4. Once we find the column data, it is stored in the map according to its alias.
                        //
                        // Through all of this, we maintain the separation of tokens, so we can simply call .getField() with the same values, since we are preserving their order.
                        parseResult = this.DrillDown(record, numAggregatableResultFound, currentField);
                    }
                    else
                    {
                        parseResult = this.GetField(record, currentField, numAggregatableResultFound, true);
                    }

                    // The index advances only for aggregate fields, so grouped plain fields
                    // between them do not shift the expr numbering.
                    numAggregatableResultFound++;
                }
                else
                {
                    // If we're still in this loop, we're dealing with a first-level call to drilldown. This will either immediately bi-furcate the search (if we have a relationship query and are requesting data across
                    // the relationship.
                    if (currentField.Contains("."))
                    {
                        // OBTEREN-1093 Removing the aliases allows us to support aliases by allowing us to pass the alias to the result set. Here is what's happening:
                        // 1. The query gets broken up into its constituent parts.
                        // 2. Each token in the query (just about) is checked to see if it is an alias. If it is, the alias is replaced with the object it represents (both table names and column names)
                        // 3. Each alias is stored in a map so we can grab the column data for it.
                        // 4. Once we find the column data, it is stored in the map according to its alias.
                        //
                        // Through all of this, we maintain the separation of tokens, so we can simply call .getField() with the same values, since we are preserving their order.
                        parseResult = this.DrillDown(record, -1, currentField);
                    }
                    else
                    {
                        parseResult = this.GetField(record, currentField, -1, true);
                    }
                }

                resultAsKVPs[this.fields[i]] = parseResult;
            }

            // Once we've finished the per-fields logic above, we can go about making our ResultRow.
            SalesforceResultRow resultToAppend = new SalesforceResultRow(resultAsKVPs);
            this.records.Add(resultToAppend);
        }

        /// <summary>
        ///     Removes aliases from the outside in.
        /// </summary>
        /// <param name="field">The FROM field, separated alphanumerically.</param>
        /// <returns>The field with the aliases removed</returns>
        private string RemoveAliases(string field)
        {
            // A single-token field is returned as is; an alias is only replaced when it is the
            // front token of a dotted path.
            string[] wholeSplit = field.Split(new[] { '.' });

            if (wholeSplit.Length == 1)
            {
                return wholeSplit[0];
            }
            if (this.tableAliases.ContainsKey(wholeSplit[0]))
            {
                wholeSplit[0] = this.tableAliases[wholeSplit[0]];
            }

            // Only the front token is passed to the recursive call, and it has no dot, so that
            // call returns it unchanged; the recursion is always one level deep.
            string temp = this.RemoveAliases(wholeSplit[0]);
            for (int i = 1; i < wholeSplit.Length; ++i)
            {
                temp = temp + "." + wholeSplit[i];
            }

            return temp;
        }

        /// <summary>
        ///     Search downwards for our fields. This function is invoked if we are a relatioship query, and we have to work our way
        ///     through the resulting XML to get relevant data.
        ///     NOTE - OBTEREN-1129. In the event that when we recurse on extended query fields, we can't locate a field which IS
        ///     in the request, we will return NULL. On our
        ///     driver-lib side, we ignore query results that are NULL (e.g. can't locate matches for). The effect of this is that
        ///     querys which seek AcccountRoles which don't exist
        ///     will still pull in Contacts(as those are in the result set, in the wwriter, and it reads as if the relationships
        ///     exist on the SalesForce side.
        /// </summary>
        /// <param name="record">The element we are currently looking in.</param>
        /// <param name="field">The field we are currently seeking a match for.</param>
        /// <returns>The element we dug down to get</returns>
        private object DrillDown(sObject record, int exprNum, string field)
        {
            if (!field.Contains("."))
            {
                // Base case - we've found our desired element.
                return this.GetField(record, field, exprNum, true);
            }

            // OBTEREN-1093 - We need to convert field into something that will support removing aliases. In a relationship query, that will always be the front token.
            string fieldNoAlias = this.RemoveAliases(field);

            // The front token may be an alias, and that alias may stand in for the table we are currently on. We have to do this in the no alias world.
            string containerRecord = record.type;

            // Now, we bifurcate. Note - there is an implicit assumption that we know the precise format of the SalesForceQuery output; since this assumption is codified into the architecture, this is reasonable.
            // The first token is always what we want to look at (the indices are TypeOutput, and then the token (in descending order) - so Accounts.Contacts.Fax would yield [0] -> Accounts, [2] -> Contacts, and [4] -> Fax.
            // The second token is always what we want to recurse on if a match is found for our preceding indices.
            // NOTE - wintest#22 `SELECT Invoice_Line_Items__r.Price__c FROM Invoice_Statement__c` has the table name as the 1st token so we have to consider that
            string[] fieldTokens = fieldNoAlias.Split(new[] { '.' });

            string fieldToLookat = fieldTokens[0];
            // Covers fields written with the table name in front, such as Invoice_Statement__c.X
            // on an Invoice_Statement__c record; the table token is dropped and the rest is
            // searched in the same record.
            if (fieldToLookat == containerRecord)
            {
                // HACK
                fieldToLookat = fieldTokens[1];
                for (int i = 2; i < fieldTokens.Length; i++)
                {
                    fieldToLookat = fieldToLookat + "." + fieldTokens[i];
                }

                return this.DrillDown(record, exprNum, fieldToLookat);
            }

            // The first token is always the object type we want to work on - the subsequent fields are relationships forged from this token.
            // OBTEREN-996 Turns out that after the object you're iterating over, everything is a relationship field (so Account.Contacts.Name has Contacts - with the last token being a beginning token for another drill.down.
            XmlElement elementToLookat = (XmlElement)this.GetField(record, fieldToLookat, exprNum, false);

            string fieldToLookAtSelf = fieldTokens[1];
            for (int i = 2; i < fieldTokens.Length; i++)
            {
                fieldToLookAtSelf = fieldToLookAtSelf + "." + fieldTokens[i];
            }

            // OBTEREN-1129 There are cases where we will request to recruse on null - when there are relationship fields defined but no
            // relationship is found. This is a logically
            // safe operation (null propogation), but requires null checks elsewhere in code.
            return elementToLookat != null ? this.DrillDown(elementToLookat, exprNum, fieldToLookAtSelf) : null;
        }

        /// <summary>
        ///     Search downwards for our fields. This function is invoked if we are a relatioship query, and we have to work our way
        ///     through the resulting XML to get relevant data.
        /// </summary>
        /// <param name="record">The element we are currently looking in.</param>
        /// <param name="field">The field we are currently seeking a match for.</param>
        /// <returns>The element we dug down to get.</returns>
        private object DrillDown(XmlElement record, int exprNum, string field)
        {
            if (!field.Contains("."))
            {
                // Base case - we've found our desired element.
                return this.GetField(record, field, exprNum, true);
            }

            // OBTEREN-1093 - We need to convert field into something that will support removing aliases. In a relationship query, that will always be the front token.
            string fieldNoAlias = this.RemoveAliases(field);

            // The front token may be an alias, and that alias may stand in for the table we are currently on. We have to do this in the no alias world.
            string containerRecord = record.LocalName;

            // Now, we bifurcate. Note - there is an implicit assumption that we know the precise format of the SalesForceQuery output, since we control how those are built
            // and how they fail to contain '.' indexes if they're fields on a relationship.
            // The first token is always what we want to look at (the indices are TypeOutput, and then the token (in descending order) - so Accounts.Contacts.Fax would yield [0] -> Accounts, [2] -> Contacts, and [4] -> Fax.
            // The second token is always what we want to recurse on if a match is found for our preceding indices.
            string[] fieldTokens = fieldNoAlias.Split(new[] { '.' });

            string fieldToLookat = fieldTokens[0];
            if (fieldToLookat == containerRecord)
            {
                // HACK
                fieldToLookat = fieldTokens[1];
                for (int i = 2; i < fieldTokens.Length; i++)
                {
                    fieldToLookat = fieldToLookat + "." + fieldTokens[i];
                }

                return this.DrillDown(record, exprNum, fieldToLookat);
            }

            // The first token is always the object type we want to work on - the subsequent fields are relationships forged from this token.
            XmlElement elementToLookat = (XmlElement)this.GetField(record, fieldToLookat, exprNum, false);

            string fieldToLookAtSelf = fieldTokens[1];
            for (int i = 2; i < fieldTokens.Length; i++)
            {
                fieldToLookAtSelf = fieldToLookAtSelf + "." + fieldTokens[i];
            }

            // OBTEREN-1129 There are cases where we will request to recruse on null - when there are relationship fields defined but no relationship is found.
            // This is a logically safe operation (null propogation), but requires null checks elsewhere in code.
            return elementToLookat != null ? this.DrillDown(elementToLookat, exprNum, fieldToLookAtSelf) : null;
        }

        /// <summary>
        ///     Returns the metadata for the given object type.
        /// </summary>
        /// <param name="recordType">The tag relating to the type of object we're getting metadata for.</param>
        /// <returns>A sObject-metadata-esque object..</returns>
        private DescribeSObjectResult GetMetadata(string recordType)
        {
            // A failed describe is cached as null too, so an object that cannot be described is
            // asked for only once per metadata cache.
            if (this.metadataHash.Keys.Contains(recordType))
            {
                return this.metadataHash[recordType];
            }

            DescribeSObjectResult sobjectDescribe = null;

            try
            {
                sobjectDescribe = this.connection.describeSObject(recordType);
            }
            catch (Exception)
            {
                // ignored because object described may be a subquery that doesn't map to a valid sobject
                TRAP.trap();
            }

            this.metadataHash[recordType] = sobjectDescribe;
            return sobjectDescribe;
        }

        /// <summary>
        ///     Gets the first element in the record whose celement name matches that of the input field.
        /// </summary>
        /// <param name="record">The element we are currently examining.</param>
        /// <param name="fieldName">The name of the field we are seeking.</param>
        /// <param name="exprNum">
        ///     Parameter which is supplied iff we are aggregating results. This is necessary as we can have multiple
        ///     invocations of aggregate-able expressions in our query,
        ///     and these will display in the query results as 'expr#', ex 'expr 0'.
        /// </param>
        /// <param name="finalField">True if this is the last field in the query.</param>
        /// <returns>The element in the record whose element name matches fieldName.</returns>
        private object GetField(XmlElement record, string fieldName, int exprNum, bool finalField)
        {
            object toReturn = null;
            string type = null;
            // The first child named "type" sets the object type used for the metadata lookup; the
            // loop stops once both it and the field are found.
            foreach (XmlNode element in record)
            {
                if (element.LocalName == "type")
                {
                    type = element.InnerText;
                }

                if (element.LocalName == (exprNum >= 0 ? "expr" + exprNum : fieldName))
                {
                    toReturn = element;
                }

                if (type != null && toReturn != null)
                {
                    break;
                }
            }

            // Relationship hops return the element itself so the caller can search inside it.
            if (!finalField)
            {
                return toReturn;
            }

            DescribeSObjectResult metadata = this.GetMetadata(type);
            Field objectField = null;
            // An object without metadata has an empty field list, so objectField stays null.
            Field[] metadataFields = metadata == null ? new Field[] { } : metadata.fields;

            // fields property cannot be null if describsObjectResult exists
            for (int j = 0; j < metadataFields.Length; j++)
            {
                if (metadataFields[j].name == fieldName)
                {
                    objectField = metadataFields[j];
                    break;
                }
            }

            if (toReturn != null)
            {
                toReturn = ((XmlElement)toReturn).InnerText;
            }

            if (toReturn == null)
            {
                return null;
            }

            // OBTEREN-1062 String handling here to emulate SFDC Data Loader
            if (toReturn is string && ((string)toReturn) == "")
            {
                return "";
            }
            // end WINDFWARD-1062

            if (objectField == null)
            {
                // shouldn't happen but doesn't hurt
                TRAP.trap();
            }

            object parsedReturnType = objectField == null ? null : objectField.type;
            // A null field type is treated as "string", so CastField returns the text unchanged.
            parsedReturnType = parsedReturnType == null ? "string" : parsedReturnType;

            try
            {
                toReturn = this.CastField(parsedReturnType.ToString(), toReturn.ToString());
            }
            catch (Exception)
            {
                // Any parse failure is rethrown as a DataSourceException with code 5 that names
                // the value and the target type.
                throw new DataSourceException("Unable to parse object: " + toReturn + ", to type: " + parsedReturnType, 5);
            }
            return toReturn;
        }

        /// <summary>
        ///     Attempts to get the field from the object.
        /// </summary>
        /// <param name="record">The representation of the sObject we're processing.</param>
        /// <param name="fieldName">The name of the field we're getting data for.</param>
        /// <param name="exprNum">The expression number, for the case of aggregated results.</param>
        /// <param name="finalField">True if the field being grabbed for is the final field specified in the query.</param>
        /// <returns>The value of the field, as an adequately parsed result.</returns>
        private object GetField(sObject record, string fieldName, int exprNum, bool finalField)
        {
            string recordKey = fieldName;
            if (exprNum >= 0)
            {
                // Aggregate lookups ignore the field name and use the expr# key, so exprNum must
                // be -1 for ordinary fields.
                recordKey = "expr" + exprNum;
            }

            // Elements in Any carry the "sf:" prefix, so the field name is matched as "sf:Name"
            // and not "Name".
            object toReturn = record.Any.FirstOrDefault(f => f.Name == "sf:" + recordKey);

            // We either can't (or don't need) to pull information out of an aggregate result.
            if (record.type == "AggregateResult")
            {
                // Aggregate results have no describe metadata, so the raw element is returned and
                // parsed by the caller.
                return toReturn;
            }

            // Parse out our field name, to build the metadata for the field name.
            DescribeSObjectResult metadata = this.GetMetadata(record.type);

            Field objectField = null;
            Field[] metadataFields = metadata == null ? new Field[] { } : metadata.fields;

            // fields property cannot be null if describsObjectResult exists
            for (int j = 0; j < metadataFields.Length; j++)
            {
                if (metadataFields[j].name == fieldName)
                {
                    objectField = metadataFields[j];
                    break;
                }
                else if (j == metadataFields.Length - 1)
                {
                    // OBTEREN-1129 Since we return null for lookups into objects which are not largess to our relationship when we iterate over
                    // relationship queries,
                    // we'll get a bunch of calls back into this method which will fail to find a match. This just returns the first non-null value
                    // found for expr#, and will still fail deep
                    // if we have a legit query failure (which is not the case with the relationship issues here).
                    return toReturn;
                }
            }

            // In the event we aren't the last field we're looking for, we can just return the element we have in hand now (this is a relationship field)
            if (!finalField)
            {
                return toReturn;
            }

            // Otherwise, we're a final field - we want the text value and to parse it.
            if (toReturn != null)
            {
                toReturn = ((XmlElement)toReturn).InnerText;
            }

            if (toReturn == null)
            {
                return null;
            }

            // OBTEREN-1062 String handling here to emulate SFDC Data Loader
            if (toReturn is string && ((string)toReturn) == "")
            {
                return "";
            }

            object parsedReturnType;

            if (record.type == "AggregateResult")
            {
                try
                {
                    // This branch cannot be reached, because aggregate records already returned
                    // above.
                    toReturn = this.TryCastField(toReturn.ToString());
                    parsedReturnType = toReturn;
                }
                catch (Exception)
                {
                    throw new DataSourceException("Unable to parse object: " + toReturn, 5);
                }
            }
            else
            {
                // Parse the return result into its actually tpye
                parsedReturnType = objectField == null ? null : objectField.type;
                parsedReturnType = parsedReturnType == null ? "string" : parsedReturnType;

                try
                {
                    toReturn = this.CastField(parsedReturnType.ToString(), toReturn.ToString());
                }
                catch (Exception)
                {
                    throw new DataSourceException("Unable to parse object: " + toReturn + ", to type: " + parsedReturnType, 5);
                }
            }

            return toReturn;
        }

        /// <summary>
        ///     Create an aggregate field from the string which was returned by the query engine (since aggregate fields aren't
        ///     present in the metadata).
        ///     NOTE - this will still throw errors, however, since aggregate fields aren't always parsed appropriately.
        /// </summary>
        /// <param name="field">The field as a string.</param>
        /// <returns>The object representation of a field.</returns>
        private object TryCastField(string field)
        {
            int bufferInt;

            if (int.TryParse(field, out bufferInt) == true)
            {
                return bufferInt;
            }

            double bufferDouble;

            if (double.TryParse(field, out bufferDouble) == true)
            {
                return bufferDouble;
            }

            bool bufferBool;

            if (bool.TryParse(field, out bufferBool) == true)
            {
                return bufferBool;
            }

            DateTime bufferDate;

            // Matches full timestamps such as 2020-01-01T10:00:00.000+00:00 and converts them to
            // UTC.
            if (DateTime.TryParseExact(
                    field,
                    "yyyy-MM-dd'T'HH:mm:ss.fffK",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal,
                    out bufferDate) == true)
            {
                return bufferDate;
            }

            if (DateTime.TryParse(field, out bufferDate) == true)
            {
                return bufferDate;
            }

            return field;
        }

        /// <summary>
        ///     Parses a field to type 'fieldType'; this will throw a class cast exception if the provided'field' element is not
        ///     valid for the given fieldType.
        /// </summary>
        /// <param name="fieldType">The type the field should be parsed to.</param>
        /// <param name="field">The field that should be parsed to type 'fieldType' - this is provided as a string. </param>
        /// <returns>The 'field' element represented as a 'fieldType' type - since its been boxed, it can be as a generic object.</returns>
        private object CastField(string fieldType, string field)
        {
            switch (fieldType)
            {
                case "string":
                    return field;
                case "_int":
                case "int":
                    // Parsing uses the current culture, so the server's invariant number text
                    // could fail under a culture with a different decimal separator.
                    return int.Parse(field);
                case "double":
                case "_double":
                case "percent":
                case "currency":
                    return double.Parse(field, CultureInfo.InvariantCulture);
                case "base64":
                    return Convert.FromBase64String(field);
                case "boolean":
                case "_boolean":
                    return bool.Parse(field);
                case "byte":
                    return byte.Parse(field);
                case "date":
                    return DateTime.Parse(field);
                case "datetime":

                    // This is of the form YYYY-MM-DDTHH:mm:SS.SSS+00:00
                    DateTime dateTimeResult = DateTime.ParseExact(
                        field,
                        "yyyy-MM-dd'T'HH:mm:ss.fffK",
                        CultureInfo.InvariantCulture);
                    // The fraction is fixed at three digits and a zone is required, so a timestamp
                    // in any other form throws here and surfaces as a DataSourceException.
                    return dateTimeResult.ToUniversalTime();

                case "time":

                    // This is of the form HH:mm:SS.SSSZ; the Z indicates that this is the UTC epoch.
                    TimeSpan timeSpanResult = TimeSpan.Parse(field.Substring(0, field.Length - 1));
                    DateTime utcTime = DateTime.UtcNow;
                    utcTime = DateTime.SpecifyKind(utcTime.Date + timeSpanResult, DateTimeKind.Utc);
                    return utcTime.ToLocalTime();

                // All available field types; returns the field as a string.
                case "url":
                case "address":
                case "anyType":
                case "combobox":
                case "location":
                case "picklist":
                case "textarea":
                case "calculated":
                case "datacategorygroupreference":
                case "email":
                case "phone":
                case "encryptedstring":
                case "id":
                case "masterrecord":
                case "multipicklist":
                case "reference":
                    return field;
                default:
                    // An unknown type gives null, so that column reads as empty and no error is
                    // raised.
                    TRAP.trap();
                    return null;
            }
        }

        /// <summary>
        ///     Return the first (and only) expected record in the result set.
        /// </summary>
        /// <returns>The result record.</returns>
        public IDataSourceResultRow getFirst()
        {
            // This throws if the set is empty, so callers must check isEmpty first.
            return this.records[0];
        }

        public string getResultSetQuery()
        {
            return this.query;
        }

        /// <summary>
        ///     Return the number of records we have.
        /// </summary>
        /// <returns>Total number of records retrieved.</returns>
        public int getSize()
        {
            return this.records.Count;
        }

        /// <summary>
        ///     Gets an iterator for iterating over the result rows.
        /// </summary>
        /// <returns>An iterator instance.</returns>
        public java.util.Iterator getRowIterator()
        {
            return new global::net.obteren.morph.JavaIterator(this.records.GetEnumerator());
        }

        /// <summary>
        ///     Gets the rows from begin up to end (not included), every step-th, as a DataTable.
        /// </summary>
        /// <returns>The DataTable.</returns>
        public object GetDataTable(BaseTag tag, IList<DataSourceNode> stack, int begin = 0, int step = 1, int end = 1)
        {
            DataTable dt = new DataTable();

            foreach (string str in this.GetColumnNames())
            {
                // Every column is typed object because values in one column can differ in type
                // from row to row, as with the date parses above.
                dt.Columns.Add(new DataColumn(str, typeof(object)));
            }

            for (int i = begin; i < this.records.Count && i < end; i += Math.Max(1, step))
            {
                SalesforceResultRow row = (SalesforceResultRow)this.records[i];
                DataRow dr = dt.NewRow();
                foreach (KeyValuePair<string, object> pair in row.GetRow())
                {
                    string strKey = pair.Key;
                    object oVal = pair.Value;
                    // This throws if a row key is not a column name; the names come from the first
                    // row, so all rows must share its keys.
                    dr[strKey] = oVal;
                }

                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        ///     Return the number of columns in the result.
        /// </summary>
        public int GetNumColumns()
        {
            return this.fields.Length;
        }

        /// <summary>
        ///     Return the name of all columns.
        /// </summary>
        public string[] GetColumnNames()
        {
            if (this.records.Count > 0)
            {
                // The first row's keys are used when rows exist, so subquery suffixes are already
                // removed from these names.
                return this.records[0].getFieldNames();
            }

            return this.fields;
        }

        /// <summary>
        ///     Gets the type of the given column.
        /// </summary>
        /// <param name="fieldName">Name of the column to return the type of.</param>
        /// <returns>The type of the column.</returns>
        public Type GetColumnType(string fieldName)
        {
            if (this.records.Count > 0)
            {
                // This throws if the first row holds null for the column.
                return this.records[0].getFieldEx(fieldName, 1, "").getValue().GetType();
            }

            return typeof(object);
        }

        /// <summary>
        ///     Gets an enumerator that can be enumerated foreach.
        /// </summary>
        public IEnumerator<IDataSourceResultRow> GetRowEnumerator()
        {
            return this.records.GetEnumerator();
        }

        /// <summary>
        ///     Convert to a string.
        /// </summary>
        /// <returns>This object as a string.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (SalesforceResultRow row in this.records)
            {
                sb.Append(" {" + row + "},");
            }

            if (sb.Length > 0)
            {
                // Removes the trailing comma after the last row.
                sb.Remove(sb.Length - 1, 1);
            }

            return sb.ToString();
        }

        /// <summary>
        ///     Close this result set and release all resources.
        /// </summary>
        public void close()
        {
        }

        /// <summary>
        ///     Determines whether this instance is empty.
        /// </summary>
        /// <returns>True iff this instance is empty.</returns>
        public bool isEmpty()
        {
            return this.records.Count == 0;
        }
    }
}
