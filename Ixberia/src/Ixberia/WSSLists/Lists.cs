namespace Ixberia.WSSLists
{
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml;

    /// <summary>
    /// Client of the SharePoint Lists web service (the site's _vti_bin/Lists.asmx, set in Url): the operations this
    /// product calls. Each returns the XML the service answers.
    /// </summary>
    [WebServiceBinding(Name = "ListsSoap", Namespace = Lists.Ns)]
    public class Lists : SoapHttpClientProtocol
    {
        private const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        /// <summary>
        /// The lists of the site: a Lists element with a List element (ID, Title, Description...) per list.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetListCollection", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetListCollection()
        {
            object[] results = Invoke("GetListCollection", new object[0]);
            return (XmlNode)results[0];
        }

        /// <summary>
        /// A list and its fields: a List element with Fields/Field elements.
        /// </summary>
        /// <param name="listName">The title or the ID ("{guid}") of the list.</param>
        [SoapDocumentMethod(Ns + "GetList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetList(string listName)
        {
            object[] results = Invoke("GetList", new object[] { listName });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// A list and one of its views: a ListAndView element with a List and a View element.
        /// </summary>
        /// <param name="listName">The title or the ID ("{guid}") of the list.</param>
        /// <param name="viewName">The ID of the view, null or empty for the default view.</param>
        [SoapDocumentMethod(Ns + "GetListAndView", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetListAndView(string listName, string viewName)
        {
            object[] results = Invoke("GetListAndView", new object[] { listName, viewName });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// One page of the items of a list: a listitems element whose rs:data holds a z:row per item and, when more
        /// items follow, the ListItemCollectionPositionNext to ask for the next page with (QueryOptions/Paging).
        /// </summary>
        /// <param name="listName">The title or the ID ("{guid}") of the list.</param>
        /// <param name="viewName">The ID of the view, null or empty for the default view.</param>
        /// <param name="query">A CAML Query element (may be null).</param>
        /// <param name="viewFields">A CAML ViewFields element: the fields to return (may be null).</param>
        /// <param name="rowLimit">The most items in a page (may be null).</param>
        /// <param name="queryOptions">A QueryOptions element (may be null).</param>
        /// <param name="webID">The ID of the site (may be null).</param>
        [SoapDocumentMethod(Ns + "GetListItems", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetListItems(string listName, string viewName, XmlNode query, XmlNode viewFields, string rowLimit, XmlNode queryOptions, string webID)
        {
            object[] results = Invoke("GetListItems", new object[] { listName, viewName, query, viewFields, rowLimit, queryOptions, webID });
            return (XmlNode)results[0];
        }
    }
}
