/*
 * Implements an ADO.NET command that runs a CAML query against a SharePoint list and returns the
 * matching rows from an in-memory DataSet. The CommandText setter splits a listq XML block into a
 * query, optional view fields and an optional list guid. When the command runs, prepListSvcQuery
 * fills the query's placeholders with the parameter values and copies everything onto the
 * connection's shared adapter. GetListItems then fetches the rows, CreateSchemaDataTable makes one
 * column per requested field, and CreateDataTable copies row attributes into those columns. A
 * Connection must be set before executing, and transactions, Prepare, Cancel and ExecuteNonQuery
 * throw NotSupportedException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using Ixberia.WSSLists;
using System.Xml;
using System.Web.Services.Protocols;

using log4net;

namespace Ixberia.net.obteren.utils.ado.SPList.custom {
    public class SPListCommand : DbCommand {
        private static readonly ILog log = LogManager.GetLogger(typeof(SPListCommand));
        /// <summary>
        /// Set through the DbConnection setter, whose cast throws InvalidCastException for any
        /// connection that is not an SPListConnection.
        /// </summary>
        SPListConnection _conn;
        private int commandTimeout;
        private System.Data.CommandType commandType;

        /// <summary>
        /// Values are put, in collection order, into the &lt;param /&gt; placeholders of the query
        /// when the command runs.
        /// </summary>
        SPListParameterCollection parameters;

        /// <summary>
        /// Keeps the placeholders intact, and CommandText returns only this Query element, not the
        /// whole listq block that was assigned.
        /// </summary>
        XmlDocument query = new XmlDocument();

        /// <summary>
        /// Stays an empty document, with empty OuterXml, when no ViewFields was given; the schema
        /// then comes from the list's default view.
        /// </summary>
        XmlDocument viewFields = new XmlDocument();

        /// <summary>
        /// Stays null unless the command text named a list, in which case the adapter keeps
        /// whatever list guid it already had.
        /// </summary>
        string listGuid;

        public SPListCommand() {
            parameters = new SPListParameterCollection();
            loadCamlElements();
        }

        private void loadCamlElements() {
            query = new XmlDocument();
            viewFields = new XmlDocument();
        }

        public SPListCommand(string cmdText) {
            parameters = new SPListParameterCollection();
            loadCamlElements();
            CommandText = cmdText;
        }

        public SPListCommand(string cmdText, SPListConnection conn) {
            parameters = new SPListParameterCollection();
            Connection = conn;
            loadCamlElements();

            CommandText = cmdText;
        }



        public override void Cancel() {
          throw new System.NotSupportedException();
        }

        public override string CommandText {

            get {
                return query.OuterXml;
            }
            // Expects a listq root holding a Query element and, if wanted, ViewFields and
            // list/guid. A missing Query node throws a NullReferenceException; a list guid is
            // kept and put on the connection's adapter when the command runs.
            set {
                XmlDocument camlblock = new XmlDocument();
                camlblock.LoadXml(value);

                XmlNode queryNode = camlblock.SelectSingleNode("/listq/Query");
                query.LoadXml(queryNode.OuterXml);

                // Setting CommandText again replaces the query, but earlier ViewFields and list
                // guid are kept when the new text lacks them.
                XmlNode viewFieldsNode = camlblock.SelectSingleNode("/listq/ViewFields");
                if (viewFieldsNode != null) {
                    viewFields.LoadXml(viewFieldsNode.OuterXml);
                }

                XmlNode listGuidNode = camlblock.SelectSingleNode("/listq/list/guid");

                if (listGuidNode != null) {
                    listGuid = listGuidNode.InnerText;
                }


            }

        }

        public override int CommandTimeout {
            get {
                return commandTimeout;
            }
            set {
                commandTimeout = value;
            }

        }

        public override System.Data.CommandType CommandType {
            get {
                return commandType;
            }
            set {
                commandType = value;
            }
        }

        public override int ExecuteNonQuery() {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The reader wraps a DataTableReader over a fully built DataSet, so all rows are fetched
        /// before the first Read.
        /// </summary>
        private DbDataReader createSPListDataReader() {

            DataSet ds = executeAndCreateDataSet();

            return new SPListDataReader(ds.CreateDataReader());

        }

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows; the whole
        /// result is still fetched first.
        /// </summary>
        public override Object ExecuteScalar() {

            DataSet ds = executeAndCreateDataSet();

            using (DataTableReader dtr = ds.CreateDataReader()) {
                if (!dtr.HasRows) {
                    return null;
                }

                if (dtr.Read()) 
                    return dtr[0];

                return null;

            }




        }

        public override void Prepare() {
            throw new System.NotSupportedException();
        }


        public override System.Data.UpdateRowSource UpdatedRowSource {
            get {
                throw new System.NotSupportedException();
            }
            set {
                throw new System.NotSupportedException();
            }
        }



        public void Dispose() {
        }



        /************
         *			Create the DataSet to work off of.
         *			Outputs:
         *				The DataSet
         ************/



        private DataSet executeAndCreateDataSet() {

            // A SOAP fault becomes a plain Exception whose message is the fault's detail XML; that
            // new exception escapes without being logged, while other errors are logged at warn
            // level and rethrown.
            try {

                SPListWebServiceAdapter listSvcAdapter = prepListSvcQuery();
                XmlNode listItems = listSvcAdapter.GetListItems();

                DataSet ret = CreateDataSet(listItems,listSvcAdapter);

                return ret;
            } catch (SoapException sox) {
                String errMsg = sox.Detail.OuterXml;
                throw new Exception(errMsg, sox);
            } catch (Exception e) {
                if (log.IsWarnEnabled) {
                    log.Warn("Error occured creating SharePoint list dataset.", e);
                }
                throw;
            }

        }




        /************
         *			Create the DataTable to work off of.
         *			Outputs:
         *				The DataTable
         ************/



        internal DataTable executeAndCreateDataTable() {

            try {

                // Takes the same path as executeAndCreateDataSet but returns the filled table
                // without a DataSet around it.
                SPListWebServiceAdapter listSvcAdapter = prepListSvcQuery();
                XmlNode listItems = listSvcAdapter.GetListItems();

                DataTable tbl = CreateSchemaDataTable(listSvcAdapter);

                return CreateDataTable(listItems, tbl);

            } catch (SoapException sox) {
                String errMsg = sox.Detail.OuterXml;
                throw new Exception(errMsg, sox);
            } catch (Exception e) {
                if (log.IsWarnEnabled) {
                    log.Warn("Error occured creating SharePoint list data table.", e);
                }
                throw;
            }

        }


        /************
         *			Create the DataTable for use as a Schema to the DataSet.
         *			Outputs:
         *				The DataSet Schema
         ************/

        private DataTable CreateSchemaDataTable(SPListWebServiceAdapter listServiceAdapter) {

            try {
                // A second web-service call, made with the adapter's URL, credentials and list
                // guid, which fetches list and view metadata to learn the columns.
                Lists lists = new Lists();
                lists.PreAuthenticate = true;
                lists.Url = listServiceAdapter.serviceUrl;
                lists.Credentials = listServiceAdapter.credentials;
                XmlNode listAndViewMeta = lists.GetListAndView(listServiceAdapter.sListGuid, null);
                XmlDocument xmlDoc = new XmlDocument();
                // Reloaded into its own document so that namespaced XPath can be run over it with
                // a namespace manager.
                xmlDoc.LoadXml(listAndViewMeta.OuterXml);
                XmlNamespaceManager xmlNsMgr = new XmlNamespaceManager(xmlDoc.NameTable);
                xmlNsMgr.AddNamespace("df", "http://schemas.microsoft.com/sharepoint/soap/");

                DataTable schemaDt = new DataTable();

                // Example: a listq holding ViewFields with FieldRef Name="Title" and Name="ID"
                // gives the columns Title and ID; without ViewFields the columns follow the
                // FieldRefs of the view returned by GetListAndView.
                if (string.IsNullOrEmpty(viewFields.OuterXml)) {
                   
                    foreach (XmlNode ndCol in xmlDoc.SelectNodes("/df:ListAndView/df:View/df:ViewFields/df:FieldRef", xmlNsMgr)) {
                        addColToSchema(schemaDt, ndCol);
                    }

                } else {

                    // Matched without a namespace, so the command's FieldRef elements must be
                    // unqualified for any column to be found.
                    foreach (XmlNode ndCol in viewFields.SelectNodes("/ViewFields/FieldRef")) {
                        addColToSchema(schemaDt, ndCol);
                    }


                } 

                return schemaDt;
            } catch (SoapException sox) {
                String errMsg = sox.Detail.OuterXml;
                throw new Exception(errMsg, sox);
            } catch (Exception e) {
                if (log.IsWarnEnabled) {
                    log.Warn("Error occured creating schema data table for SharePoint list query.", e);
                }
                throw;
            }
        }

        /// <summary>
        /// Adds each column as a string column; FieldRefs without a Name attribute are skipped, and
        /// a repeated Name throws DuplicateNameException.
        /// </summary>
        private static void addColToSchema(DataTable schemaTable, XmlNode ndCol) {
            XmlAttribute attr = ndCol.Attributes["Name"];
            if (attr == null) {
                return;
            }
            string colNm = attr.Value;
            schemaTable.Columns.Add(colNm);
        
        }

        /************
         *			Create the DataSet to work off of.
         *			Outputs:
         *				The DataSet
         ************/
        private DataSet CreateDataSet(XmlNode listItems, SPListWebServiceAdapter listServiceAdapter) {
            DataSet ds = new DataSet();
            // The schema is fetched after the items, using the adapter state that prepListSvcQuery
            // left behind.
            ds.Tables.Add(CreateDataTable(listItems, CreateSchemaDataTable(listServiceAdapter)));
            return ds;
        }


        /************
         *			Create the DataTable to within the DataSet.
         *			Outputs:
         *				The DataSet table data
         ************/

        private static DataTable CreateDataTable(XmlNode listItems, DataTable schemaTable) {
            // The schema table itself is filled and returned, so its columns decide which values
            // are kept.
            DataTable dt = schemaTable;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(listItems.OuterXml);
            XmlNamespaceManager xmlNsMgr = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNsMgr.AddNamespace("df", "http://schemas.microsoft.com/sharepoint/soap/");
            xmlNsMgr.AddNamespace("rs", "urn:schemas-microsoft-com:rowset");
            // A response with no rs:data element leaves dataList null, and the loop then throws
            // NullReferenceException.
            XmlNode dataList = xmlDoc.SelectSingleNode("/df:listitems/rs:data", xmlNsMgr);
            foreach (XmlNode node in dataList.ChildNodes) {
                // Compares the element name literally, so rows are recognised only under the
                // prefix "z".
                if (node is XmlElement && node.Name.Equals("z:row")) {
                    XmlElement rowEle = (XmlElement)node;
                    DataRow dr = dt.NewRow();
                    dt.Rows.Add(dr);
                    foreach (XmlAttribute rowAttr in rowEle.Attributes) {
                        string attrName;
                        // Example: ows_Title fills the Title column; an attribute with no matching
                        // column is dropped, and columns that have no attribute stay DBNull.
                        if (rowAttr.Name.StartsWith("ows_")) {
                            attrName = rowAttr.Name.Substring(4);
                        } else {
                            attrName = rowAttr.Name;
                        }
                        if (dt.Columns.Contains(attrName)) {
                            dr[attrName] = rowAttr.Value;
                        }
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Puts the query, view fields, the list named in the command text (if any), a fixed row
        /// limit of 100 and query options onto the connection's shared adapter, so every command
        /// on that connection overwrites them.
        /// </summary>
        private SPListWebServiceAdapter prepListSvcQuery() {
            SPListWebServiceAdapter listSvcAdapter = (((SPListConnection)Connection).listServiceAdapter);

            // Must match the text XmlDocument writes for an empty param element, including the
            // space before the slash.
            string streplaceMe="<param />";

            string qStr = query.OuterXml;

            // Example: a query with two placeholders and the parameters "a&b" and 5 becomes
            // a&amp;b then 5; spare parameters are ignored once the placeholders run out, and
            // spare placeholders stay as empty param elements.
            foreach (SPListParameter spListParam in parameters) {

                int replaceMePos = qStr.IndexOf(streplaceMe);
                if (replaceMePos == -1) {
                    break;
                }

                qStr = qStr.Remove(replaceMePos, streplaceMe.Length);

                string paramVal = string.Empty;

                if (spListParam.Value != null) {
                    // HtmlEncode escapes characters such as &, < and >, so a value cannot change
                    // the query's XML structure; a null value becomes empty text.
                    paramVal = System.Web.HttpUtility.HtmlEncode(spListParam.Value.ToString());
                }

                qStr = qStr.Insert(replaceMePos, paramVal);
            }

            // The substituted text is loaded into a separate document, so the command's own
            // query keeps its placeholders for later runs with new parameter values.
            XmlDocument runQuery = new XmlDocument();
            runQuery.LoadXml(qStr);

            if (string.IsNullOrEmpty(runQuery.OuterXml)) {
                listSvcAdapter.query = null;
            } else {
                listSvcAdapter.query = runQuery;
            }

            if (string.IsNullOrEmpty(viewFields.OuterXml)) {
                listSvcAdapter.viewFields = null;
            } else {
                // The adapter holds a reference to this command's document rather than a copy.
                listSvcAdapter.viewFields = this.viewFields;
            }
            if (listGuid != null)
                listSvcAdapter.sListGuid = listGuid;
            // The row limit is fixed at 100 whatever the command's timeout or the reader
            // behaviour, and nothing here asks for further pages.
            listSvcAdapter.rowLimit = "100";


            // FALSE asks the service not to add the list's mandatory columns to those requested.
            string queryOptionsStr = "<QueryOptions><IncludeMandatoryColumns>FALSE</IncludeMandatoryColumns></QueryOptions>";

            XmlDocument queryOptions = new XmlDocument();
            queryOptions.LoadXml(queryOptionsStr);

            listSvcAdapter.queryOptions = queryOptions;



            return listSvcAdapter;
        }





        protected override DbParameter CreateDbParameter() {
            return new SPListParameter();
        }

        protected override DbConnection DbConnection {
            get {
                return _conn;
            }
            set {
                _conn = (SPListConnection)value;
            }

        }

        protected override System.Data.Common.DbParameterCollection DbParameterCollection {
            get {
                return parameters;
            }
        }

        protected override System.Data.Common.DbTransaction DbTransaction {
            get {
                throw new System.NotSupportedException();
            }
            set {
                throw new System.NotSupportedException();
            }
        }


        public override bool DesignTimeVisible {
            get {
                throw new System.NotSupportedException();
            }
            set {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// The behaviour flags are ignored, and every reader is built the same way.
        /// </summary>
        protected override System.Data.Common.DbDataReader ExecuteDbDataReader(System.Data.CommandBehavior behavior) {
            
            return createSPListDataReader();
        }
    }
}
