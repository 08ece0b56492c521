/*
 * Connects the data source framework to Salesforce over the SOAP API. Every constructor ends with
 * an SforceService binding whose Url and SessionHeader carry a live session. The session comes
 * from logging in with credentials, from a given LoginResult, from an endpoint and access token,
 * or from another provider's URL and session id. That binding is handed to a
 * SalesforceQueryHelper, which getQueryHelper returns for running queries. The nested node and
 * iterator classes expose result rows as data source nodes and pass metadata work on to
 * AbstractDataSourceMetaDataHelper. close ends the session only when logoutWhenDone was set.
 */
#define _JAVAIZED_
#undef _STRONG_TYPE_INFO_

using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using TalbeRix.SalesForce;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using ObterenInterfaces.net.obteren.datasource;
using OblaLor.net.obteren.AccessProviders.protocols;
using OblaLor.net.obteren.datasource.abstract_datasource;
using TalbeRix.net.obteren.datasource.salesforce.SFQueryHelper;
using StringUtils = net.obteren.util.StringUtils;
using java.lang;
using java.util;
using java.util.regex;
using ikvm.runtime;
using log4net;
using Object = System.Object;
using String = System.String;

namespace TalbeRix.net.obteren.datasource.salesforce
{
    public class SFDataSourceProvider : AbstractDataSource, IDataSourceProviderMetaData, DataSourceProvider
    {
        private ILog logger = LogManager.GetLogger(typeof(SFDataSourceProvider));
        /// <summary>
        /// Holds the authenticated binding: Url is the session's server URL and SessionHeaderValue
        /// carries its session id; the copy constructors read both from here.
        /// </summary>
        public SforceService binding_;
        /// <summary>
        /// Null when the provider was built from an endpoint and access token, because no login
        /// takes place there.
        /// </summary>
        private readonly LoginResult loginResults;
        /// <summary>
        /// Decides whether close calls logout on the session; the token constructor leaves it
        /// false.
        /// </summary>
        private readonly bool logoutWhenDone;
        public override bool supportsDataSets()
        {
            return false;
        }

        public static bool IsSupported
        {
            get { return false; }
        }

        public string password;

        private readonly SalesforceQueryHelper queryHelper;

        public string username;

        /// <summary>
        /// Constructors that chain here through this() run the security protocol setup before any
        /// login call is made.
        /// </summary>
        private SFDataSourceProvider()
        {
            HttpAccessProvider.InitializeSecurityProtocol();
        }

        public ObterenInterfaces.net.obteren.datasource.IDataSourceMetaData RootNode
        {
            get
            {
                return (ObterenInterfaces.net.obteren.datasource.IDataSourceMetaData)rootNode;
            }
        }
        /// <summary>
        /// The token is appended to the password, so "pw" and "TOK" are sent to login as "pwTOK".
        /// After login, the binding is moved to the returned serverUrl and given the session id, so
        /// later calls go to that server in that session. A SoapException from login becomes a
        /// DataConnectionException, and other exceptions pass through unchanged.
        /// </summary>
        public SFDataSourceProvider(string username_, string password_, string token, bool logoutWhendone)
            : this()
        {
            logoutWhenDone = logoutWhendone;
            rootNode = new SalesForceDataSourceNode(this);
            SforceService binding = new SforceService();

            username = username_;
            password = password_ + token;
            try
            {
                loginResults = binding.login(username, password);
            }
            catch (SoapException e)
            {
                throw new DataConnectionException("Username or password are incorrect. Could not login.", e);
            }

            Object origUrl = binding.Url;
            binding.Url = loginResults.serverUrl;
            binding.SessionHeaderValue = new SessionHeader();
            binding.SessionHeaderValue.sessionId = loginResults.sessionId;
            binding_ = binding;
            queryHelper = new SalesforceQueryHelper(binding);
        }

        /// <summary>
        /// No login call is made: the endpoint and token are used as the URL and session id
        /// directly. username and password stay null here, so Properties returns null values.
        /// </summary>
        public SFDataSourceProvider(string soapApiEndpoint, string accessToken)
        {
            rootNode = new SalesForceDataSourceNode(this);
            SforceService binding = new SforceService();
            binding.Url = soapApiEndpoint;
            binding.SessionHeaderValue = new SessionHeader();
            binding.SessionHeaderValue.sessionId = accessToken;
            binding_ = binding;
            queryHelper = new SalesforceQueryHelper(binding);
        }

        /// <summary>
        /// Same login flow as the token overload, but the password is sent exactly as given.
        /// </summary>
        public SFDataSourceProvider(string username_, string password_, bool logoutWhendone)
            : this()
        {
            logoutWhenDone = logoutWhendone;
            rootNode = new SalesForceDataSourceNode(this);
            SforceService binding = new SforceService();

            username = username_;
            password = password_;
            try
            {
                loginResults = binding.login(username, password);
            }
            catch (SoapException e)
            {
                throw new DataConnectionException("Username or password are incorrect. Could not login.", e);
            }

            Object origUrl = binding.Url;
            binding.Url = loginResults.serverUrl;
            binding.SessionHeaderValue = new SessionHeader();
            binding.SessionHeaderValue.sessionId = loginResults.sessionId;
            binding_ = binding;
            queryHelper = new SalesforceQueryHelper(binding);
        }
        /// <summary>
        /// The caller's binding is itself logged in and changed, because its Url and
        /// SessionHeaderValue are overwritten. The caller's object and binding_ are therefore one
        /// and the same.
        /// </summary>
        public SFDataSourceProvider(SforceService binding, string Username, string Password, bool logoutWhendone)
            : this()
        {
            logoutWhenDone = logoutWhendone;
            username = Username;
            password = Password;
            try
            {
                loginResults = binding.login(username, password);
            }
            catch (SoapException e)
            {
                throw new DataConnectionException("Username or password are incorrect. Could not login.", e);
            }

            Object origUrl = binding.Url;
            binding.Url = loginResults.serverUrl;
            binding.SessionHeaderValue = new SessionHeader();
            binding.SessionHeaderValue.sessionId = loginResults.sessionId;
            binding_ = binding;
            rootNode = new SalesForceDataSourceNode(this);
            queryHelper = new SalesforceQueryHelper(binding);
        }

        /// <summary>
        /// Makes no network call: it trusts the given LoginResult and takes the server URL and
        /// session id from it onto a new binding.
        /// </summary>
        public SFDataSourceProvider(LoginResult lr, string User, string Pass, string Token, bool logoutWhendone)
            : this()
        {
            logoutWhenDone = logoutWhendone;

            username = User;
            password = Pass + Token;

            SforceService binding = new SforceService();

            Object origUrl = binding.Url;
            loginResults = lr;

            binding.Url = loginResults.serverUrl;
            binding.SessionHeaderValue = new SessionHeader();
            binding.SessionHeaderValue.sessionId = loginResults.sessionId;
            binding_ = binding;
            rootNode = new SalesForceDataSourceNode(this);
            queryHelper = new SalesforceQueryHelper(binding);
        }
        /// <summary>
        /// The copy gets its own SforceService that carries the source's session id. If
        /// logoutWhendone is true, closing the copy calls logout on that same session.
        /// </summary>
        public SFDataSourceProvider(DataSourceProvider toCopy, bool logoutWhendone)
            : this()
        {
            if (!(toCopy is SFDataSourceProvider))
                throw new DataSourceException("Cannot copy a data source which is not a sales force data source!", 0);
            // A source built from an access token has no loginResults, so the server URL and
            // session id are taken from the source's binding, which every constructor sets.
            loginResults = ((SFDataSourceProvider)toCopy).getLoginResults();
            logoutWhenDone = logoutWhendone;
            SforceService binding = new SforceService();

            binding.Url = ((SFDataSourceProvider)toCopy).binding_.Url;
            binding.SessionHeaderValue = new SessionHeader();
            binding.SessionHeaderValue.sessionId = ((SFDataSourceProvider)toCopy).binding_.SessionHeaderValue.sessionId;
            binding_ = binding;
            rootNode = new SalesForceDataSourceNode(this);
            queryHelper = new SalesforceQueryHelper(binding);
        }

        /// <summary>
        /// Like the copy above, but it never logs out when closed, so the source still owns the
        /// session.
        /// </summary>
        public SFDataSourceProvider(DataSourceProvider toCopy)
            : this()
        {
            if (!(toCopy is SFDataSourceProvider))
                throw new DataSourceException("Cannot copy a data source which is not a sales force data source!", 0);
            loginResults = ((SFDataSourceProvider)toCopy).getLoginResults();
            logoutWhenDone = false;
            SforceService binding = new SforceService();

            binding.Url = ((SFDataSourceProvider)toCopy).binding_.Url;
            binding.SessionHeaderValue = new SessionHeader();
            binding.SessionHeaderValue.sessionId = ((SFDataSourceProvider)toCopy).binding_.SessionHeaderValue.sessionId;
            binding_ = binding;
            rootNode = new SalesForceDataSourceNode(this);
            queryHelper = new SalesforceQueryHelper(binding);
        }

        /// <summary>
        /// Builds a new dictionary on each call. "passwordAndToken" holds the password field, which
        /// includes the token when one was given.
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get
            {
                return new Dictionary<string, string> { { "username", username }, { "passwordAndToken", password } };
            }
        }

        /// <summary>
        /// Read by the copy constructors; it returns null for a provider built from an access
        /// token.
        /// </summary>
        internal LoginResult getLoginResults()
        {
            return loginResults;
        }

        public override string getDatasourceName()
        {
            return "sfdc";
        }

        public override string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Does nothing unless logoutWhenDone was set at construction.
        /// </summary>
        public override void close()
        {
            if (logoutWhenDone)
                logout(binding_);
        }

        /// <summary>
        /// A SOAP fault is written to the console and not rethrown, so close does not fail on it.
        /// Other exception types still propagate.
        /// </summary>
        private void logout(SforceService binding)
        {
            try
            {
                binding.logout();
                System.Console.WriteLine("Logged out.");
            }
            catch (SoapException e)
            {
                System.Console.WriteLine(e.Code);
                System.Console.WriteLine("An unexpected error has occurred: " + e.Message);
                System.Console.WriteLine(e.StackTrace);
            }
        }

        public override IDataSourceQueryHelper getQueryHelper()
        {
            return queryHelper;
        }

        /// <summary>
        /// The node's getQueryMode passes its calls to this method.
        /// </summary>
        public override int getQueryMode(String query, global::net.obteren.tags.BaseTag tag)
        {
            return StringUtils.getActualQueryMode(2, query, tag);
        }

        /// <summary>
        /// The root node has no result row; each node made by the iterator wraps one row together
        /// with this provider.
        /// </summary>
        public class SalesForceDataSourceNode : AbstractDataSourceNode, IAbstractDataSourceMetaData
        {
            public SalesForceDataSourceNode(SFDataSourceProvider dsp)
                : base(dsp)
            {
            }

            public SalesForceDataSourceNode(IDataSourceResultRow s, SFDataSourceProvider dsp)
                : base(dsp)
            {
                resultRow = s;
            }

            /// <summary>
            /// The cast requires the result set to be an IDataSourceDotNetResultSet; any other type
            /// throws InvalidCastException.
            /// </summary>
            protected override DataSourceIterator makeDataSourceIterator(global::net.obteren.tags.ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet data)
            {
                return new SalesForceDataSourceIterator(tag, stack, (IDataSourceDotNetResultSet)data, (SFDataSourceProvider)abstractDataSource);
            }

            protected class SalesForceDataSourceIterator : AbstractDataSourceIterator
            {
                public SalesForceDataSourceIterator(global::net.obteren.tags.ForEachTag t
                    , DataSourceNode[] stack, IDataSourceDotNetResultSet resultSet, SFDataSourceProvider dsp)
                    : base(dsp, t, stack, resultSet)
                {
                }

                /// <summary>
                /// Each call counts one step and moves the index by getStep(). It then takes
                /// getStep() rows from fullResultsIterator into slots 0 to step-1 of getNodes(). A
                /// slot becomes null when getItNodes() has no next item or the row is null. For
                /// example, with a step of 2, count rises by 1, index rises by 2, two rows are
                /// taken, and slot 0 is returned.
                /// </summary>
                public override Object next()
                {
                    setCount(getCount() + 1);
                    setIndex(getIndex() + getStep());
                    for (int i = 0; i < getStep(); i++)
                    {
                        global::net.obteren.datasource.abstract_datasource.IDataSourceResultRow irow = null;
                        irow = (global::net.obteren.datasource.abstract_datasource.IDataSourceResultRow)fullResultsIterator.next();
                        if (!getItNodes().hasNext() || irow == null)
                            getNodes()[i] = null;
                        else
                            getNodes()[i] = new SalesForceDataSourceNode(irow, (SFDataSourceProvider)abstractDataSource);
                    }
                    return getNodes()[0];
                }
            }
            /// <summary>
            /// textIsNode is ignored; the check is only whether the text is an SQL select.
            /// </summary>
            public override bool isSelect(String select, bool textIsNode)
            {
                return StringUtils.isSqlSelect(select);
            }

            public override int getQueryMode(String query, global::net.obteren.tags.BaseTag tag)
            {
                return abstractDataSource.getQueryMode(query, tag);
            }

            public IList<MetaDataElement> GetMetaData(global::net.obteren.tags.BaseTag tag, int index, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetMetaData(this, tag, index, stack);
            }

            public Object GetForEach(global::net.obteren.tags.ForEachTag tag, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetForEach(this, tag, stack);
            }

            public Object GetQuery(global::net.obteren.tags.BaseTag tag, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetQuery(this, tag, stack);
            }

            public String GetSet(global::net.obteren.tags.SetTag tag, IList<DataSourceNode> stack, Locale locale)
            {
                return AbstractDataSourceMetaDataHelper.GetSet(this, tag, stack, locale);
            }

            public String AdjustSelect(String select, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.AdjustSelect(this, select, stack);
            }

            /// <summary>
            /// Returns the query unchanged and ignores num, so no row limit is added here.
            /// </summary>
            public String TopNSelect(String query, int num)
            {
                return query;
            }

            public IList<ObterenInterfaces.net.obteren.datasource.MetaDataElement> GetMetaDataHelper(string select, String varName, IEnumerable<DataSourceNode> stack, String tagType,
                int tagXmlType)
            {
                return AbstractDataSourceMetaDataHelper.GetMetaDataHelper(this, select, varName, stack, tagType, tagXmlType);
            }

            public void SetDseProps(DataSourceException dse, global::net.obteren.tags.BaseTag tag, DataSourceNode[] stack)
            {
                abstractDataSource.SetDseProps(dse, tag, stack);
            }
        }
    }
}
