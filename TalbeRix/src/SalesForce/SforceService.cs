namespace TalbeRix.SalesForce
{
    using System;
    using System.Configuration;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    /// <summary>
    /// The SOAP client of the Salesforce partner API (urn:partner.soap.sforce.com, API 35.0): the operations the
    /// data source calls (login, logout, query, queryMore, describeSObject), with the session header they carry.
    /// Its first address is the setting "TalbeRix.SalesForce.SforceService" of the program's appSettings, else
    /// the login service of Salesforce; login gives the address of the user's instance.
    /// </summary>
    [WebServiceBinding(Name = "SoapBinding", Namespace = "urn:partner.soap.sforce.com")]
    [System.Xml.Serialization.XmlInclude(typeof(sObject))]
    public class SforceService : SoapHttpClientProtocol
    {
        /// <summary>The setting that names the first address (a login service).</summary>
        public const string URL_SETTING = "TalbeRix.SalesForce.SforceService";

        /// <summary>The session of a login, sent with every call but login.</summary>
        public SessionHeader SessionHeaderValue { get; set; }

        /// <summary>
        /// The setting, read before the first client is made (the static constructor has it read before the base
        /// constructor runs): under Mono, a SOAP client starts System.Web, whose configuration system takes the
        /// AppDomain's place and, in an AppDomain with no entry program (a test runner's), reads no config file.
        /// </summary>
        private static readonly string configuredUrl = ConfigurationManager.AppSettings[URL_SETTING];

        static SforceService()
        {
        }

        public SforceService()
        {
            Url = configuredUrl ?? "https://login.salesforce.com/services/Soap/u/35.0";
        }

        /// <summary>Logs in; the result names the instance's address and the session.</summary>
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement("result")]
        public LoginResult login(string username, string password)
        {
            return (LoginResult)Invoke("login", new object[] { username, password })[0];
        }

        /// <summary>Ends the session.</summary>
        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void logout()
        {
            Invoke("logout", new object[0]);
        }

        /// <summary>Runs a SOQL query; the result holds its first page of records.</summary>
        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement("result")]
        public QueryResult query(string queryString)
        {
            return (QueryResult)Invoke("query", new object[] { queryString })[0];
        }

        /// <summary>The next page of a query's records.</summary>
        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement("result")]
        public QueryResult queryMore(string queryLocator)
        {
            return (QueryResult)Invoke("queryMore", new object[] { queryLocator })[0];
        }

        /// <summary>The fields of an object type.</summary>
        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:partner.soap.sforce.com", ResponseNamespace = "urn:partner.soap.sforce.com",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement("result")]
        public DescribeSObjectResult describeSObject(string sObjectType)
        {
            return (DescribeSObjectResult)Invoke("describeSObject", new object[] { sObjectType })[0];
        }
    }
}
