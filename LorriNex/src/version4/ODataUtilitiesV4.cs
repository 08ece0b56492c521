using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Net;
using System.Text;
using log4net;
using Microsoft.OData;
using Microsoft.OData.Edm;
using net.obteren.env;
using net.obteren.util;
using Ixberia.net.obteren.utils;
using OblaLor.net.obteren.AccessProviders;
using OblaLor.net.obteren.AccessProviders.protocols;
using StringUtils = net.obteren.util.StringUtils;
using FileUtils = Ixberia.net.obteren.utils.FileUtils;

namespace LorriNex.net.obteren.odata.version4
{
	/// <summary>
	/// A class full of OData utilities.
	/// </summary>
	public class ODataUtilitiesV4 : ODataUtilitiesBase
	{
		/// <summary>
		/// Constructs the one and only instance of this class.
		/// </summary>
		protected internal ODataUtilitiesV4() : base()
		{
		}

		/// <summary>
		/// Convert an output object to a string.
		/// </summary>
		/// <param name="value">The value to convert to a string.</param>
		/// <returns>The string version of this value.</returns>
		public override String Convert(Object value)
		{
			Trap.trap();
			// value must be an ODataResourceValue; anything else leaves asresult null and the loop
			// below throws NullReferenceException. Nested resources are flattened with no
			// separator, so {A "x", B {C "y"}} gives "xy".
			var asresult = value as ODataResourceValue;
			var sb = new StringBuilder();

			foreach (var prop in asresult.Properties)
			{
				Trap.trap();
				var pasres = prop.Value as ODataResourceValue;
				if (pasres != null)
				{
					Trap.trap();
					sb.Append(Convert(pasres));
				}
				else
					sb.Append(prop.Value);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Convert an output object to what we think it should be based on passed in data type.
		/// </summary>
		/// <param name="typeObj">The desired output type.</param>
		/// <param name="var">The value to convert to that type.</param>
		/// <returns>The var converted to the specific datatype.</returns>
		public override Object Convert(Object typeObj, Object var)
		{
			try
			{
				// Any failure here falls to the catch below and returns var unchanged. That
				// includes a typeObj that is not an IEdmTypeReference and an out of range value.
				switch (EdmTypeSemantics.PrimitiveKind((IEdmTypeReference)typeObj))
				{
					case EdmPrimitiveTypeKind.Boolean:
						Trap.trap();
						return System.Convert.ToBoolean(var);
					case EdmPrimitiveTypeKind.Byte:
						Trap.trap();
						return System.Convert.ToByte(var);
					// Both DateTimeOffset and TimeOfDay produce a DateTime.
					case EdmPrimitiveTypeKind.DateTimeOffset:
						return System.Convert.ToDateTime(var);
					case EdmPrimitiveTypeKind.Decimal:
						return System.Convert.ToDecimal(var);
					case EdmPrimitiveTypeKind.Double:
						Trap.trap();
						return System.Convert.ToDouble(var);
					case EdmPrimitiveTypeKind.Int16:
						Trap.trap();
						return System.Convert.ToInt16(var);
					case EdmPrimitiveTypeKind.Int32:
						return System.Convert.ToInt32(var);
					case EdmPrimitiveTypeKind.Int64:
						Trap.trap();
						return System.Convert.ToInt64(var);
					case EdmPrimitiveTypeKind.SByte:
						Trap.trap();
						return System.Convert.ToSByte(var);
					case EdmPrimitiveTypeKind.Single:
						Trap.trap();
						return System.Convert.ToSingle(var);
					case EdmPrimitiveTypeKind.String:
						return System.Convert.ToString(var);
					case EdmPrimitiveTypeKind.TimeOfDay:
						Trap.trap();
						return System.Convert.ToDateTime(var);
					case EdmPrimitiveTypeKind.Guid:
						// A non-string var throws on this cast, and the outer catch returns it as
						// is. The stripping turns "guid'abc'" into "guid'abc" and then "abc", and
						// turns "'abc'" into "abc".
						var s = (String)var;
						if (String.IsNullOrEmpty(s))
							return var;
						if (s.StartsWith("'"))
							s = s.Substring(1);
						if (s.EndsWith("'"))
							s = s.Substring(0, s.Length - 1);
						if (s.StartsWith("guid'"))
							s = s.Substring(5);
						try
						{
							// need to convert "guid'9c16c43d-2af1-48b7-aa58-8b54cc3b8462'" to actual guid
							return new Guid(s);
						}
						catch
						{
							// Unparsable text returns the original var, not the stripped string.
							return var;
						}
					default:
						Trap.trap();
						return var;
				}
			}
			catch (Exception)
			{
				Trap.trap();
				return var;
			}
		}

		/// <summary>
		/// Converts a value to its URI literal representation.
		/// </summary>
		/// <param name="objResult">The value to convert.</param>
		/// <param name="oDataVersionObj">The desired output version.</param>
		/// <param name="modelObj">The model type.</param>
		/// <returns>Converted value as URI.</returns>
		public override String ConvertToUriLiteral(Object objResult, Object oDataVersionObj, Object modelObj)
		{
			return ODataUriUtils.ConvertToUriLiteral(objResult, (ODataVersion)oDataVersionObj, (IEdmModel)modelObj);
		}

		/// <summary>
		/// Sets the model path parameters in a base URI
		/// </summary>
		/// <param name="rootUri">The root URI.</param>
		/// <param name="selectUri">The URI to insert the parameters into.</param>
		/// <param name="parameters">The parameter values. These must be URI safe already.</param>
		/// <param name="modelObj">The model to use to convert parameters to URIs.</param>
		/// <param name="versionObj">The version to use to convert parameters to URIs.</param>
		/// <returns>The URI with parameters inserted.</returns>
		public override String BuildUri(String rootUri, String selectUri, List<Object> parameters, Object modelObj, Object versionObj)
		{
			var model = (IEdmModel)modelObj;
			var version = (ODataVersion)versionObj;
			rootUri = rootUri.Trim();
			selectUri = selectUri.Trim();
			StringBuilder sbParms;
			// An absolute http or https URI, or one that already starts with rootUri, is kept as given.
			// Anything else is appended to rootUri.
			if (selectUri.ToLower().StartsWith("http:") || selectUri.ToLower().StartsWith("https:") || selectUri.StartsWith(rootUri))
				sbParms = new StringBuilder(selectUri);
			else
				sbParms = new StringBuilder(FileUtils.UrlCombine(rootUri, selectUri));
			foreach (var param in parameters)
			{
				// we parse in order so this is correct
				var index = sbParms.ToString().IndexOf(PARAM_MARKER);
				// Each parameter fills the first marker still left, so parameters map to markers
				// left to right. With more parameters than markers, IndexOf gives -1 and Remove
				// throws.
				sbParms.Remove(index, PARAM_MARKER.Length);

				var value = param;
				// if this parameter is an int we want to write out as an int - avoid the decorations applied
				// by Microsoft on longs (so our regression tests don't fail as frequently).
				if (value is Int64)
				{
					long longValue = (Int64)value;
					// Values outside the Int32 range, such as 5000000000, stay Int64.
					if (longValue >= Int32.MinValue && longValue <= Int32.MaxValue)
						value = (Int32)longValue;
				}

				// query options are not encoded as uri literals. We need to pass them in as is.
				int lastDollar = sbParms.ToString().LastIndexOf('$', index - 1);
				// The nearest '$' before the marker decides. In "Orders?$top=<marker>" the value
				// goes in raw as "10", while in "Orders?$filter=Name eq <marker>" it becomes a URI
				// literal. Matching is by prefix, so "$skiptoken" also counts as "$skip".
				if (lastDollar != -1)
				{
					var check = sbParms.ToString().Substring(lastDollar).ToLower();
					if (check.StartsWith("$expand") || check.StartsWith("$orderby") || check.StartsWith("$select")
							|| check.StartsWith("$skip") || check.StartsWith("$top"))
					{
						sbParms.Insert(index, value.ToString());
						continue;
					}
				}

				// A DateTime outside those five query options is rejected rather than converted.
				if (value is DateTime)
					throw new DataSourceException("DateTime is not yet fully implemented for odata v4", 1);
				sbParms.Insert(index, ODataUriUtils.ConvertToUriLiteral(value, version, model));
			}

			return sbParms.ToString();
		}

		private static String FormatUriServiceOps(IEdmModel model, String uri)
		{
			throw new InvalidOperationException(); 
		}

		/// <summary>
		/// Converts the return from the WSDL into a complex value object.
		/// </summary>
		/// <param name="rtn">The return from a WSDL function to be converted to complex data reader object.</param>
		/// <returns>The ODataResourceValue object after the type cast.</returns>
		public override Object GetAsComplexValue(Object rtn)
		{
			Trap.trap();
			return rtn as ODataResourceValue;
		}

		/// <summary>
		/// Creates and configures the ODataMessageReader object
		/// </summary>
		/// <param name="responseMessage">The object that represents the response message</param>
		/// <param name="model">The Entity Data Model (EDM)</param>
		/// <returns></returns>
		ODataMessageReader CreateMessageReader(IODataResponseMessage responseMessage, IEdmModel model)
		{
			// Responses larger than MAX_MESSAGE_SIZE fail while being read.
			var settings = new ODataMessageReaderSettings()
			{
				MessageQuotas = {MaxReceivedMessageSize = ODataUtilitiesBase.MAX_MESSAGE_SIZE}				
			};
			return new ODataMessageReader(responseMessage, settings, model);
		}

		/// <summary>
		/// The request headers are passed as connection-string properties. Full metadata makes
		/// entries carry the read, edit and navigation links that ReadEntryList uses for UriEntry.
		/// OData-Version and OData-MaxVersion are both set to version so the reply comes in that
		/// version.
		/// </summary>
		static HTTPClientResponseMessageV4 GetMessageResponse(BaseFullAccessProvider.ConnectionFull connection, String uri, ODataVersion version)
		{
			String connectionString = StringUtils.updateConnectionStringProperty(@"", "http.header.Accept",
															                          "application/json;odata.metadata=full");
			connectionString = StringUtils.updateConnectionStringProperty(connectionString, @"http.header.OData-Version",
															              ODataUtils.ODataVersionToString(version));
			connectionString = StringUtils.updateConnectionStringProperty(connectionString,
															              @"http.header.OData-MaxVersion",
															              ODataUtils.ODataVersionToString(version));
			HttpAccessProvider.ResponseHttp response;
			try
			{
				// connection.Request must return a ResponseHttp for this cast to hold.
				response = (HttpAccessProvider.ResponseHttp)connection.Request(uri, connectionString);
			}
			catch (WebException e)
			{
				// Only WebException is wrapped with the uri; other exceptions pass through
				// unchanged.
				throw new DataSourceException("The web request: " + uri + " thew an exception.", uri, e, 0);
			}
			return new HTTPClientResponseMessageV4((HttpWebResponse) response.Response);
		}

		/// <summary>
		/// Reads a list of entries from a passed in query.
		/// </summary>
		/// <param name="connection">The connection to query.</param>
		/// <param name="uri">The URI to query as a string.</param>
		/// <param name="model">The model for this query.</param>
		/// <param name="oDataVersion">The current ODataVersion</param>
		/// <returns>The list of all results.</returns>
		public override ODataUtilitiesBase.ReadListResult ReadList(BaseFullAccessProvider.ConnectionFull connection, String uri, Object model, Object oDataVersion)
		{
			var rootEntries = ReadEntryList(connection, uri, (IEdmModel)model, (ODataVersion)oDataVersion);
			return new ODataUtilitiesV4.ReadListResult(connection, (IEdmModel) model,  (ODataVersion) oDataVersion,  rootEntries, this);
		}

		/// <summary>
		/// Reads one response, one page only, into an EntryList tree in which feeds hold entries
		/// and entries hold child feeds. Next-page links are stored but not followed here.
		/// </summary>
		public override EntryList ReadEntryList(BaseFullAccessProvider.ConnectionFull connection, String uri, Object modelObj, Object oDataVersionObj)
		{
			try
			{
				var model = (IEdmModel)modelObj;
				var oDataVersion = (ODataVersion)oDataVersionObj;
				EntryList entryList = null;

				using (var responseMessage = GetMessageResponse(connection, uri, oDataVersion))
				{
					using (ODataMessageReader messageReader = CreateMessageReader(responseMessage, model))
					{
						var payloadKind = new List<ODataPayloadKindDetectionResult>(messageReader.DetectPayloadKind()); 

						// property - a single value for the 
						// function - uri/function(params)/property
						// multi-entity - uri/EntityProperty/$value
						// entity - entity/id
						ODataReader reader = null;
						Object propValue = null;
						bool psuedoFeed = false;
						// Kinds are tested in this fixed order whatever order detection reports,
						// so ResourceSet wins over Resource.
						if (KindsHas(payloadKind, ODataPayloadKind.ResourceSet))
						{
							reader = messageReader.CreateODataResourceSetReader();
						}
						else if (KindsHas(payloadKind, ODataPayloadKind.Resource))
						{
							Trap.trap();
							reader = messageReader.CreateODataResourceReader();
							psuedoFeed = true;
						}
						else if (KindsHas(payloadKind, ODataPayloadKind.Property))
						{
							propValue = messageReader.ReadProperty().Value;
						}
						else if (KindsHas(payloadKind, ODataPayloadKind.Value))
						{
							Trap.trap();
							propValue = messageReader.ReadValue(null);
						}
						else if (KindsHas(payloadKind, ODataPayloadKind.BinaryValue))
						{
							Trap.trap();
							propValue = ReadBinaryValue(responseMessage.GetStream());
						}
						else if (KindsHas(payloadKind, ODataPayloadKind.Error))
						{
							Trap.trap();
							var err = messageReader.ReadError();
							throw new DataSourceException(err.Message, 1);
						}
						else
						{
							Trap.trap();
							throw new ApplicationException(String.Format("ReadEntryList - Do not have a reader for {0}", String.Join(",", payloadKind.ConvertAll<String>(lk => lk.Format.ToString()).ToArray())));
						}
						// A property, raw or binary value becomes one entry with one property
						// named after the last path segment, with the query string and any '$'
						// part cut off. "People(1)/Name?$format=json" gives "Name". A null value
						// falls through to the "no reader or value" exception below.
						if (propValue != null)
						{
							// the way we got here is that someone is querying a service to get a value
							var queryRoot = uri;
							if (queryRoot.IndexOf('?') != -1)
								queryRoot = queryRoot.Substring(0, queryRoot.IndexOf('?'));
							if (queryRoot.IndexOf('$') != -1)
								queryRoot = queryRoot.Substring(0, queryRoot.IndexOf('$'));
							queryRoot = queryRoot.Substring(queryRoot.LastIndexOf('/') + 1).Trim();
							Trap.trap();
							ResultEntry rtnEntry = new ResultEntry(null) {Properties = new List<ResultProperty>() {new ResultProperty(queryRoot, propValue)}};
							entryList = new EntryList(null);
							entryList.Entries.Add(rtnEntry);
						}
						else
						{
							if (reader == null)
							{
								Trap.trap();
								throw new ApplicationException(String.Format("ReadEntryList - no reader or value for {0}", String.Join(",", payloadKind.ConvertAll<String>(lk => lk.Format.ToString()).ToArray())));
							}

							String lastLinkReceived = "";

							// The top of Feed is the list that new entries go into. State records
							// what each Start pushed, so the matching End pops the same thing.
							Stack<ODATA_STATE> State = new Stack<ODATA_STATE>();
							Stack<EntryList> Feed = new Stack<EntryList>();

							// A single-resource payload has no ResourceSet, so a nameless feed is
							// pushed to hold it. It is never popped and becomes the result.
							if (psuedoFeed)
							{
								entryList = new EntryList("");
								Feed.Push(entryList);
								State.Push(ODATA_STATE.PSUEDO_FEED);
							}

							ResultEntry feedableEntry = null;
							while (reader.Read())
							{
								switch (reader.State)
								{
									case ODataReaderState.NestedResourceInfoStart:
										ODataNestedResourceInfo nestedresourceinfo = (ODataNestedResourceInfo)reader.Item;
										lastLinkReceived = nestedresourceinfo.Name;
										// An entry without read or edit links takes its URIs from
										// the first navigation link with the last segment dropped.
										// "Orders(1)/Customer" gives "Orders(1)".
										if (feedableEntry != null && String.IsNullOrEmpty(feedableEntry.UriEntry))
										{
											var url = nestedresourceinfo.Url.AbsoluteUri;
											feedableEntry.UriEntry = url.Substring(0, url.LastIndexOf("/"));
										}
										if (feedableEntry != null && String.IsNullOrEmpty(feedableEntry.RootUriEntry))
										{
											var url = nestedresourceinfo.Url.AbsoluteUri;
											feedableEntry.RootUriEntry = url.Substring(0, url.LastIndexOf("/"));
										}
										break;
									case ODataReaderState.NestedResourceInfoEnd:
										if (State.Peek() == ODATA_STATE.PSUEDO_FEED) // Pseudo feed
										{
											Feed.Pop();
											State.Pop();
										}
										break;
									case ODataReaderState.ResourceSetStart:
										ODataResourceSet resourceset = (ODataResourceSet)reader.Item;

										String entityName = lastLinkReceived;
										// The first resource set becomes the result. Later ones
										// hang off the last entry of the enclosing feed, named
										// after the navigation link just read.
										if (Feed.Count == 0)
										{
											entryList = new EntryList(entityName);
											Feed.Push(entryList);
										}
										else
										{
											EntryList childFeed = new EntryList(entityName);
											Feed.Peek().Entries.Last().AddFeed(childFeed);
											Feed.Push(childFeed);
										}
										State.Push(ODATA_STATE.FEED);
										break;
									case ODataReaderState.ResourceSetEnd:
										ODataResourceSet resourcesetEnd = (ODataResourceSet)reader.Item;
										// The next-page link is kept on the feed it belongs to;
										// ReadListResult follows it.
										if (resourcesetEnd.NextPageLink != null)
											Feed.Peek().NextUri = resourcesetEnd.NextPageLink.AbsoluteUri;

										Feed.Pop();
										State.Pop();
										break;
									case ODataReaderState.ResourceStart:

										// A resource starting directly inside an entry is a
										// single-valued navigation. A child pseudo feed gives it a
										// list, and NestedResourceInfoEnd pops it.
										if (State.Peek() == ODATA_STATE.ENTRY) // Pseudo feed
										{
											EntryList childFeed = new EntryList(lastLinkReceived);
											Feed.Peek().Entries.Last().AddFeed(childFeed);
											Feed.Push(childFeed);
											State.Push(ODATA_STATE.PSUEDO_FEED);
										}

										ODataResource entry = (ODataResource)reader.Item;
										String uriEntry = entry?.ReadLink == null ? null : entry.ReadLink.AbsoluteUri;
										if (String.IsNullOrEmpty(uriEntry))
											uriEntry = entry?.EditLink == null ? "" : entry.EditLink.AbsoluteUri;
										feedableEntry = new ResultEntry(uriEntry);
										Feed.Peek().Entries.Add(feedableEntry);
										State.Push(ODATA_STATE.ENTRY);
										break;
									case ODataReaderState.ResourceEnd:
										if (State.Peek() == ODATA_STATE.PSUEDO_FEED)
										{
											Feed.Pop();
											State.Pop();
										}

										// By the end of a resource its nested feeds have been
										// popped, so the last entry of the top feed is the one
										// ending here.
										ODataResource entryEnd = (ODataResource)reader.Item;
										Feed.Peek().Entries.Last().Properties = CacheProperties(entryEnd?.Properties);
										State.Pop();
										break;
								}
							}
						}
					}
				}

				return entryList;
			}
			catch (Exception e) {
				// The error is logged with the uri and rethrown with its original stack.
				log.Error(String.Format("ReadEntryList({0}, ...)", uri), e);
				throw;
			}
		}

		/// <summary>
		/// Reads a single value from a passed in query.
		/// </summary>
		/// <param name="connection">The connection to query.</param>
		/// <param name="uri">The URI to query as a string.</param>
		/// <param name="modelObj">The model for this query.</param>
		/// <param name="oDataVersionObj">The current ODataVersion</param>
		/// <param name="forceToBinaryOutput">Set to true to force binary output</param>
		/// <returns>The object returned by the query (or null).</returns>
		public override Object ReadValue(BaseFullAccessProvider.ConnectionFull connection, String uri, Object modelObj, Object oDataVersionObj, bool forceToBinaryOutput)
		{
			var model = (IEdmModel)modelObj;
			var oDataVersion = (ODataVersion)oDataVersionObj; 

			// see if user wants the 2nd part of a complex object (i.e. $select=primaryAddress.address
			List<String> props = null;
			// Everything after the first dot in $select is a path into the returned value and is
			// removed from the request. "People?$select=primaryAddress.address&$top=1" requests
			// "People?$select=primaryAddress&$top=1" with props ["address"].
			int indSelect = uri.IndexOf("$select=");
			if (indSelect != -1)
			{
				int ampPos = uri.IndexOf('&', indSelect);
				if (ampPos == -1)
					ampPos = uri.Length;
				int dotpos = uri.IndexOf('.', indSelect);
				if (dotpos != -1 && dotpos < ampPos)
				{
					props = new List<string>();
					props.AddRange(uri.Substring(dotpos, ampPos - dotpos).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries));
					uri = uri.Substring(0, dotpos) + uri.Substring(ampPos);
				}
			}
			using (var responseMessage = GetMessageResponse(connection, uri, oDataVersion))
			{
				using (ODataMessageReader messageReader = CreateMessageReader(responseMessage, model))
				{
					var payloadKind = new List<ODataPayloadKindDetectionResult>(messageReader.DetectPayloadKind());
					// will this return a multi property, complex property or simple property?
					if (KindsHas(payloadKind, ODataPayloadKind.BinaryValue) || (forceToBinaryOutput && payloadKind.Count == 0))
					{
						return ReadBinaryValue(responseMessage.GetStream());
					}
					if (KindsHas(payloadKind, ODataPayloadKind.Property))
					{
						return messageReader.ReadProperty().Value;
					}
					if (KindsHas(payloadKind, ODataPayloadKind.ResourceSet))
					{
						var reader = messageReader.CreateODataResourceSetReader();
						return ReadFirstPropertyValue(reader, props);
					}
					if (KindsHas(payloadKind, ODataPayloadKind.Resource))
					{
						var reader = messageReader.CreateODataResourceReader();
						return ReadFirstPropertyValue(reader, props);
					}
					if (KindsHas(payloadKind, ODataPayloadKind.Value))
					{
						return messageReader.ReadValue(null);
					}
					if (KindsHas(payloadKind, ODataPayloadKind.Error))
					{
						Trap.trap();
						var err = messageReader.ReadError();
						throw new DataSourceException(err.Message, 1);
					}
					throw new ApplicationException("ReadValue - Do not have a reader for " + payloadKind[0].Format);
				}
			}
		}

		//The detection logic evaluates the reader state for the specified payload kind
		private static bool KindsHas(IEnumerable<ODataPayloadKindDetectionResult> kinds, ODataPayloadKind kindCheck)
		{
			return kinds.Any(kindOn => kindOn.PayloadKind == kindCheck);
		}

		//A custom method that performs the payload kind detection operation
		static ODataReader CreateODataReader(ODataMessageReader messageReader)
		{
			var kinds = messageReader.DetectPayloadKind();
			foreach (var kindOn in kinds) {
				switch (kindOn.PayloadKind) {
					case ODataPayloadKind.ResourceSet:
						Trap.trap();
						return messageReader.CreateODataResourceSetReader();
					case ODataPayloadKind.Resource:
						Trap.trap();
						return messageReader.CreateODataResourceReader();
				}
			}
			throw new System.ApplicationException("Do not have a reader for " + kinds);
		}

		// reads stream entries until we get a Resource, then read the only prop (return 1st entry property value).
		private static Object ReadFirstPropertyValue(ODataReader reader, List<String> props)
		{
			// Returns at the first ResourceEnd. In a feed that is the first entry, or an expanded
			// resource inside it, which ends earlier.
			while (reader.Read()) {
				switch (reader.State) {
					case ODataReaderState.ResourceEnd:
						Trap.trap();
						var resource = (ODataResource)reader.Item;
						return ReadFirstPropertyValue(resource.Properties, props);
				}
			}
			return null;
		}

		// find the 1st non-null property and process it.
		private static Object ReadFirstPropertyValue(IEnumerable<ODataProperty> properties, List<String> props)
		{
			// Select is lazy, so properties are resolved only until one gives a non-null value.
			// Each one tried still consumes segments of props.
			return properties.Select(propOn => ReadFirstValue(propOn.Value, props)).FirstOrDefault(value => value != null);
		}

		// resolve a single property
		private static Object ReadFirstValue(Object value, List<String> props)
		{
			// Each nesting level takes the head of props, so props is a path walked one segment
			// per level and emptied along the way.
			String prop;
			if (props == null || props.Count == 0)
				prop = null;
			else {
				prop = props[0];
				props.RemoveAt(0);
			}

			Trap.trap();
			var asprop = value as ODataResourceValue;
			if (asprop != null) {
				StringBuilder sb = new StringBuilder();
				foreach (var item in asprop.Properties) {
					// With a segment, only the named member is followed, and a missing one throws
					// below. Without one, all members are joined with ';' and nulls shown as
					// "{null}", so {City "Rome", Zip null} gives "Rome;{null}".
					if (prop != null) {
						if (prop != item.Name)
							continue;
						if (props.Count == 0)
							return item.Value;
						return ReadFirstValue(item.Value, props);
					}
					var o = ReadFirstValue(item.Value, props) ?? "{null}";
					sb.Append(o + ";");
				}
				if (prop != null)
				{
					Trap.trap();
					throw new DataSourceException(String.Format("Property {0} not found", prop), 1);
				}
				if (sb.Length > 0)
					sb.Remove(sb.Length - 1, 1);
				return sb.ToString();
			}

			var ascollect = value as ODataCollectionValue;
			if (ascollect != null)
			{
				Trap.trap();
				// A collection yields the first item that resolves to a non-null value.
				foreach (var item in ascollect.Items)
				{
					var rtn = ReadFirstValue(item, props);
					if (rtn != null)
						return rtn;
					Trap.trap();
				}
			}
			return value;
		}

		// takes the full property list - all appropriate data for odata 
		private static IList<ResultProperty> CacheProperties(IEnumerable<ODataProperty> properties)
		{
			// Null properties give an empty list. Complex values become ResultComplexValue and
			// collections ResultCollectionValue, keeping the OData nesting.
			List<ResultProperty> rtnProps = new List<ResultProperty>();
			if (properties != null)
				foreach (var property in properties)
				{
					var val = CachePropValue(property.Value);
					var valAsComplex = val as IList<ResultProperty>;
					if (valAsComplex != null) // add complex properties - retain odata structure
						rtnProps.Add(new ResultComplexValue(property.Name, valAsComplex));
					else
					{
						var valAsCollect = val as IList<Object>;
						if (valAsCollect != null)
						{
							Trap.trap();
							rtnProps.Add(new ResultCollectionValue(property.Name, valAsCollect));
						}
						else
							rtnProps.Add(new ResultProperty(property.Name, val));
					}
				}
			return rtnProps;
		}

		// set each property - complex properties are an List of properties - we retain their structure (odata)
		private static Object CachePropValue(Object value)
		{
			var asresult = value as ODataResourceValue;
			if (asresult != null)
				return CacheProperties(asresult.Properties);

			var ascoll = value as ODataCollectionValue;
			if (ascoll != null)
			{
				Trap.trap();
				// Each collection item is converted on its own, so complex items become nested
				// property lists.
				return ascoll.Items.Cast<object>().Select(item => CachePropValue(item)).ToList();
			}

			return value;
		}

		/// <summary>
		/// Writes an indented dump of a resource set or resource reply: each Start state indents and
		/// its End state outdents; a resource's details are written at its end, after its nested
		/// resources.
		/// </summary>
		internal override void LogResponse(System.IO.StreamWriter outputWriter, BaseFullAccessProvider.ConnectionFull connection, String url, Object modelObj, Object oDataVersionObj)
		{
			IEdmModel model = (IEdmModel)modelObj;
			ODataVersion oDataVersion = (ODataVersion)oDataVersionObj;
			IndentedTextWriter textWriter = new IndentedTextWriter(outputWriter, "  ");
			using (var responseMessage = GetMessageResponse(connection, url, oDataVersion))
			using (ODataMessageReader messageReader = CreateMessageReader(responseMessage, model))
			{
				ODataReader reader = CreateODataReader(messageReader);
				while (reader.Read())
				{
					switch (reader.State)
					{
						case ODataReaderState.ResourceSetStart:
							textWriter.WriteLine("ODataFeed:");
							textWriter.Indent++;
							break;

						case ODataReaderState.ResourceSetEnd:
							ODataResourceSet feed = (ODataResourceSet)reader.Item;
							if (feed.Count != null)
								textWriter.WriteLine("Count: " + feed.Count);
							if (feed.NextPageLink != null)
								textWriter.WriteLine("NextPageLink: " + feed.NextPageLink.AbsoluteUri);
							textWriter.Indent--;
							break;

						case ODataReaderState.ResourceStart:
							textWriter.WriteLine("ODataEntry:");
							textWriter.Indent++;
							break;

						case ODataReaderState.ResourceEnd:
							ODataResource entry = (ODataResource)reader.Item;
							if (entry != null)
							{
								textWriter.WriteLine("TypeName: " + (entry.TypeName ?? "<null>"));
								textWriter.WriteLine("Id: " + (entry.Id == null ? "<null>" : entry.Id.ToString()));
								if (entry.ReadLink != null)
									textWriter.WriteLine("ReadLink: " + entry.ReadLink.AbsoluteUri);
								if (entry.EditLink != null)
									textWriter.WriteLine("EditLink: " + entry.EditLink.AbsoluteUri);
								if (entry.MediaResource != null)
								{
									textWriter.Write("MediaResource: ");
									WriteValue(textWriter, entry.MediaResource);
								}
								WriteProperties(textWriter, entry.Properties);
							}
							textWriter.Indent--;
							break;

						case ODataReaderState.NestedResourceInfoStart:
							ODataNestedResourceInfo navigationLink1 = (ODataNestedResourceInfo)reader.Item;
							textWriter.WriteLine(navigationLink1.Name + ": ODataNavigationLink: ");
							textWriter.Indent++;
							break;

						case ODataReaderState.NestedResourceInfoEnd:
							ODataNestedResourceInfo navigationLink2 = (ODataNestedResourceInfo)reader.Item;
							textWriter.WriteLine("Url: " + (navigationLink2.Url == null ? "<null>" : navigationLink2.Url.AbsoluteUri));
							textWriter.Indent--;
							break;
					}
				}
			}
		}

		private static void WriteProperties(IndentedTextWriter writer, IEnumerable<ODataProperty> properties)
		{
			writer.WriteLine("Properties:");
			// Every Indent++ is paired with an Indent-- so recursive calls return to the caller's
			// level.
			writer.Indent++;
			foreach (ODataProperty property in properties)
			{
				writer.Write(property.Name + ": ");
				WriteValue(writer, property.Value);
			}
			writer.Indent--;
		}

		private static void WriteValue(IndentedTextWriter writer, Object value)
		{
			Trap.trap();
			var asresult = value as ODataResourceValue;
			if (asresult != null)
			{
				Trap.trap();
				writer.WriteLine("ODataComplexValue");
				writer.Indent++;
				writer.WriteLine("TypeName: " + (asresult.TypeName ?? "<null>"));
				WriteProperties(writer, asresult.Properties);
				writer.Indent--;
				return;
			}

			var ascollection = value as ODataCollectionValue;
			if (ascollection != null)
			{
				writer.WriteLine("ODataMultiValue");
				writer.Indent++;
				writer.WriteLine("TypeName: " + (ascollection.TypeName ?? "<null>"));
				writer.WriteLine("Items:");
				writer.Indent++;
				foreach (object item in ascollection.Items)
					WriteValue(writer, item);
				writer.Indent--;
				writer.Indent--;
				return;
			}

			var asref = value as ODataStreamReferenceValue;
			if (asref != null)
			{
				Trap.trap();
				writer.WriteLine("ODataStreamReferenceValue");
				writer.Indent++;
				if (asref.ReadLink != null)
					writer.WriteLine("ReadLink: " + asref.ReadLink.AbsoluteUri);
				if (asref.EditLink != null)
					writer.WriteLine("EditLink: " + asref.EditLink.AbsoluteUri);
				writer.Indent--;
				return;
			} 

			if (value == null)
			{
				Trap.trap();
				writer.WriteLine("null");
				return;
			}

			writer.WriteLine(value.ToString());
		}

		/// <summary>
		/// One State level is pushed per open feed, entry or pseudo feed, in step with the Feed
		/// stack.
		/// </summary>
		private enum ODATA_STATE
		{
			FEED,
			PSUEDO_FEED,
			ENTRY
		}

		public class ReadListResult : ODataUtilitiesBase.ReadListResult
		{
			private readonly IEdmModel model;
			private readonly ODataVersion oDataVersion;

			internal ReadListResult(BaseFullAccessProvider.ConnectionFull connection, IEdmModel model, ODataVersion version, EntryList rootEntries, ODataUtilitiesV4 utilities) : base(connection, rootEntries, utilities)
			{
				this.model = model;
				this.oDataVersion = version;
			}

			protected override void ReadNextBlock()
			{
				// Follows the deepest feed that still has a NextUri. If none is found, the tree is
				// not in the paged layout this expects.
				EntryList deepestEntry = ODataUtilitiesBase.ReadListResult.GetDeepestNextUri(rootEntries);
				if (deepestEntry == null) {
					throw new ApplicationException("Returned data is in an incorrect paged feed layout.");
				}
				EntryList newEntries = Utilities.ReadEntryList(connection, deepestEntry.NextUri, model, oDataVersion);
				deepestEntry.AssignEntriesAndNext(newEntries);
				
				// Every root entry is appended on each call, not only those from the new page.
				foreach (ResultEntry entry in rootEntries.Entries)
				{
					FlatResults.Add(entry);
				}
			}
		}
	}
}
