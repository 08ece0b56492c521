/*
 * Fetches SharePoint list items through the Lists web service and follows its paging bookmarks, so
 * the caller gets one merged rowset. The public fields hold the request arguments. GetListItems
 * calls GetListItemsSinglePage and reads the next-page bookmark with getBookMarkNode. It then
 * writes that bookmark into a Paging element inside queryOptions and repeats, appending each
 * page's rows under the first page's rs:data element. Because queryOptions is replaced during
 * paging, the instance keeps the last rewritten options after the call returns.
 */
using System.Xml;
using System.Web.Services;

using System.Net;

using Ixberia.WSSLists;


namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
    public class SPListWebServiceAdapter
    {
        public string serviceUrl;
        public NetworkCredential credentials;

        public string sListGuid;
        public string sViewGuid;
        public XmlNode query;
        public XmlNode viewFields;
        public string rowLimit;
        public XmlNode queryOptions;
        public string sWebID;

        public SPListWebServiceAdapter()
        {
        }

        public SPListWebServiceAdapter(string serviceUrl,
            NetworkCredential credentials,
            string sListGuid,
            string sViewGuid,
            XmlNode query,
            XmlNode viewFields,
            string rowLimit,
            XmlNode queryOptions,
            string sWebID)
        {
            this.serviceUrl = serviceUrl;
            this.credentials = credentials;
            this.sListGuid = sListGuid;
            this.sViewGuid = sViewGuid;
            this.query = query;
            this.viewFields = viewFields;
            this.rowLimit = rowLimit;
            this.queryOptions = queryOptions;
            this.sWebID = sWebID;
        }

        /// <summary>
        /// When the first page carries no bookmark, the service's own node is returned unchanged.
        /// Otherwise the return value is a new XmlDocument holding every page gathered.
        /// </summary>
        public XmlNode GetListItems()
        {
            XmlNode resultNode = GetListItemsSinglePage();
            XmlNode bookMarkNode = getBookMarkNode(resultNode);
            // no bookmark node means this is the full result set
            if (bookMarkNode == null)
            {
                return resultNode;
            }

            // The first page is copied into a document this method owns, so that rows from later
            // pages can be imported into it and appended.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(resultNode.OuterXml);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("df", "http://schemas.microsoft.com/sharepoint/soap/");
            nsmgr.AddNamespace("rs", "urn:schemas-microsoft-com:rowset");
            
            // Rows from every later page are appended under this element, so the result keeps the
            // first page's listitems/data envelope.
            XmlElement totalDataElement = (XmlElement)doc.SelectSingleNode("/df:listitems/rs:data", nsmgr);
            
            // The loop needs non-empty queryOptions. If queryOptions is null or empty, only the
            // first page is returned, even when a bookmark exists.
            while (bookMarkNode != null && queryOptions != null && !string.IsNullOrEmpty(queryOptions.OuterXml))
            {
                XmlDocument doc2 = new XmlDocument();
                doc2.LoadXml(queryOptions.OuterXml);
                XmlNode queryOptionsNode = doc2.SelectSingleNode("/QueryOptions");
                // The XPath starts with "/", so it is evaluated from the root of doc2 and not from
                // queryOptionsNode.
                XmlElement pageElem = (XmlElement)queryOptionsNode.SelectSingleNode("/QueryOptions/Paging");
                if (pageElem == null)
                {
                    // create a new one
                    pageElem = doc2.CreateElement("Paging");
                    queryOptionsNode.AppendChild(pageElem);
                }

                // The bookmark string from the previous page tells the service where the next page
                // begins.
                pageElem.SetAttribute("ListItemCollectionPositionNext", bookMarkNode.Value);

                // GetListItemsSinglePage reads the queryOptions field, so this assignment is what
                // makes the next request carry the bookmark.
                queryOptions = doc2;

                resultNode = GetListItemsSinglePage();
                XmlDocument docResult = new XmlDocument();
                docResult.LoadXml(resultNode.OuterXml);
                XmlNamespaceManager nsmgrResult = new XmlNamespaceManager(docResult.NameTable);
                nsmgrResult.AddNamespace("df", "http://schemas.microsoft.com/sharepoint/soap/");
                nsmgrResult.AddNamespace("rs", "urn:schemas-microsoft-com:rowset");
                XmlElement dataElement = (XmlElement)docResult.SelectSingleNode("/df:listitems/rs:data", nsmgrResult);
                // if err occured, return total result says we have; that some data is better than no data
                if (dataElement == null || !dataElement.HasChildNodes)
                {
                    return doc;
                }
                foreach (XmlNode node in dataElement.ChildNodes)
                {
                    totalDataElement.AppendChild(doc.ImportNode(node, true));
                }
                // The last page has no ListItemCollectionPositionNext attribute, so the result is
                // null and the loop ends.
                bookMarkNode = getBookMarkNode(resultNode);
            }

            return doc;
        }

        /// <summary>
        /// Each call builds a fresh proxy from the current field values, including any rewritten
        /// queryOptions.
        /// </summary>
        private XmlNode GetListItemsSinglePage()
        {
            Ixberia.WSSLists.Lists listsService = new Ixberia.WSSLists.Lists();
            listsService.Url = serviceUrl;
            listsService.Credentials = credentials;
            return listsService.GetListItems(sListGuid,
                                              sViewGuid,
                                              query,
                                              viewFields,
                                              rowLimit,
                                              queryOptions,
                                              sWebID);
        }

        /// <summary>
        /// The result is reparsed into its own document so that prefixed XPath can be used. Returns
        /// the bookmark attribute node, or null when there is none.
        /// </summary>
        private XmlNode getBookMarkNode(XmlNode listResult)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(listResult.OuterXml);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("df", "http://schemas.microsoft.com/sharepoint/soap/");
            nsmgr.AddNamespace("rs", "urn:schemas-microsoft-com:rowset");
            return doc.SelectSingleNode("/df:listitems/rs:data/@ListItemCollectionPositionNext", nsmgr);
        }
    }
}
