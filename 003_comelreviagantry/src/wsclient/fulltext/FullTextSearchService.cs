/*
 * Defines a SOAP RPC client over HTTP for a full-text search service, plus the serializable shapes
 * it sends and receives. Every remote operation has a blocking method that calls the inherited
 * Invoke with the operation name and an argument array. Each also has a Begin/End pair that runs
 * the same call asynchronously through BeginInvoke and EndInvoke. In every case the reply's first
 * element is cast to the declared return type. The bean classes are plain public-field types; the
 * SoapInclude attributes register them so the SOAP serializer can map them to and from XML.
 */
namespace com.elrevia.gantry.wsclient.fulltext {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "FullTextSearchSoapBinding", Namespace = "  urn:FullTextSearch")]
    [System.Xml.Serialization.SoapInclude(typeof(SearchResultBean))]
    [System.Xml.Serialization.SoapInclude(typeof(SearchResultPropertyBean))]
    [System.Xml.Serialization.SoapInclude(typeof(NativeTypeBean))]
    public class FullTextSearchService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Sets no endpoint, so the inherited Url property must be assigned before any call is
        /// made.
        /// </summary>
        public FullTextSearchService() {
        }

        /// <summary>
        /// The empty string is the SOAPAction, and the return element name must match the element
        /// the server puts in its reply, or the result is not read.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "http://webservices.search.example", ResponseNamespace = "  urn:FullTextSearch")]
        [return: System.Xml.Serialization.SoapElement("searchReturn")]
        public virtual SearchResultsBean search(string query, int startIndex, int pageSize) {
            // The array must list the arguments in the same order as this method's parameters,
            // because the base class matches them to the method's parameter metadata by position.
            var o = new object[3];
            o[0] = query;
            o[1] = startIndex;
            o[2] = pageSize;
            // The name passed to Invoke must equal this C# method's name, since the base class
            // uses it to find the SOAP metadata; renaming the method without changing the string
            // breaks the call. A SOAP fault comes back as an exception thrown here.
            var obj = base.Invoke("search", o);
            // Invoke returns the return value first, followed by any out values; a reply of
            // another type throws InvalidCastException at this cast.
            return ((SearchResultsBean)(obj[0]));
        }

        /// <summary>
        /// Serializes the same three arguments but returns at once; the callback runs on
        /// completion, and asyncState is handed back unchanged through the IAsyncResult.
        /// </summary>
        public virtual System.IAsyncResult Beginsearch(string query, int startIndex, int pageSize, System.AsyncCallback callback, object asyncState) {
            var o = new object[3];
            o[0] = query;
            o[1] = startIndex;
            o[2] = pageSize;
            return base.BeginInvoke("search", o, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult from the matching Beginsearch call; it waits if the call
        /// is still running and rethrows any fault raised during it.
        /// </summary>
        public virtual SearchResultsBean Endsearch(System.IAsyncResult asyncResult) {
            object[] results = base.EndInvoke(asyncResult);
            return ((SearchResultsBean)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "http://webservices.search.example", ResponseNamespace = "  urn:FullTextSearch")]
        [return: System.Xml.Serialization.SoapElement("getItemTypesReturn")]
        public virtual string[][] getItemTypes() {
            // An empty argument array is passed because the operation takes no parameters.
            object[] obj = base.Invoke("getItemTypes", new object[0]);
            // The jagged string array is returned exactly as deserialized; its inner structure is
            // not checked here.
            return ((string[][])(obj[0]));
        }

        public virtual System.IAsyncResult BegingetItemTypes(System.AsyncCallback callback, object asyncState) {
            return base.BeginInvoke("getItemTypes", new object[0], callback, asyncState);
        }

        public virtual string[][] EndgetItemTypes(System.IAsyncResult asyncResult) {
            object[] results = base.EndInvoke(asyncResult);
            return ((string[][])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "http://webservices.search.example", ResponseNamespace = "  urn:FullTextSearch")]
        [return: System.Xml.Serialization.SoapElement("searchByIdReturn")]
        public virtual SearchResultsBean searchById(string id) {
            // The single argument is passed inline; a null id is sent as-is, since no validation
            // is done on this side.
            object[] obj = base.Invoke("searchById", new object[] {
                        id});
            return ((SearchResultsBean)(obj[0]));
        }

        public virtual System.IAsyncResult BeginsearchById(string id, System.AsyncCallback callback, object asyncState) {
            return base.BeginInvoke("searchById", new object[] {
                        id}, callback, asyncState);
        }

        public virtual SearchResultsBean EndsearchById(System.IAsyncResult asyncResult) {
            object[] results = base.EndInvoke(asyncResult);
            return ((SearchResultsBean)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "http://webservices.search.example", ResponseNamespace = "  urn:FullTextSearch")]
        [return: System.Xml.Serialization.SoapElement("listRepositoriesReturn")]
        public virtual SearchResultsBean listRepositories() {
            // Takes no arguments but returns the same SearchResultsBean shape as the search
            // operations.
            object[] obj = base.Invoke("listRepositories", new object[0]);
            return ((SearchResultsBean)(obj[0]));
        }

        public virtual System.IAsyncResult BeginlistRepositories(System.AsyncCallback callback, object asyncState) {
            return base.BeginInvoke("listRepositories", new object[0], callback, asyncState);
        }

        public virtual SearchResultsBean EndlistRepositories(System.IAsyncResult asyncResult) {
            object[] results = base.EndInvoke(asyncResult);
            return ((SearchResultsBean)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "http://webservices.search.example", ResponseNamespace = "  urn:FullTextSearch")]
        [return: System.Xml.Serialization.SoapElement("listSearchableTypesReturn")]
        public virtual NativeTypeBean[] listSearchableTypes() {
            // Returns NativeTypeBean entries, whose id values can be placed in
            // FilterBean.nativeTypes.
            object[] obj = base.Invoke("listSearchableTypes", new object[0]);
            return ((NativeTypeBean[])(obj[0]));
        }

        public virtual System.IAsyncResult BeginlistSearchableTypes(System.AsyncCallback callback, object asyncState) {
            return base.BeginInvoke("listSearchableTypes", new object[0], callback, asyncState);
        }

        public virtual NativeTypeBean[] EndlistSearchableTypes(System.IAsyncResult asyncResult) {
            object[] results = base.EndInvoke(asyncResult);
            return ((NativeTypeBean[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "http://webservices.search.example", ResponseNamespace = "  urn:FullTextSearch")]
        [return: System.Xml.Serialization.SoapElement("searchFilteredReturn")]
        public virtual SearchResultsBean searchFiltered(string query, FilterBean filter, int startIndex, int pageSize) {
            // The order here is query, filter, startIndex, pageSize, so the filter sits between
            // the query and the two ints, unlike in search. The ints are sent unchecked.
            object[] o = new object[4];
            o[0] = query;
            o[1] = filter;
            o[2] = startIndex;
            o[3] = pageSize;
            object[] obj = base.Invoke("searchFiltered", o);
            return ((SearchResultsBean)(obj[0]));
        }

        public virtual System.IAsyncResult BeginsearchFiltered(string query, FilterBean filter, int startIndex, int pageSize, System.AsyncCallback callback, object asyncState) {
            object[] o = new object[4];
            o[0] = query;
            o[1] = filter;
            o[2] = startIndex;
            o[3] = pageSize;
            return base.BeginInvoke("searchFiltered", o, callback, asyncState);
        }

        public virtual SearchResultsBean EndsearchFiltered(System.IAsyncResult asyncResult) {
            object[] results = base.EndInvoke(asyncResult);
            return ((SearchResultsBean)(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "http://webservices.search.example", ResponseNamespace = "  urn:FullTextSearch")]
        [return: System.Xml.Serialization.SoapElement("getContainerTypesReturn")]
        public virtual string[][] getContainerTypes() {
            // Has the same shape as getItemTypes, differing only in the operation name and the
            // return element.
            object[] obj = base.Invoke("getContainerTypes", new object[0]);
            return ((string[][])(obj[0]));
        }

        public virtual System.IAsyncResult BegingetContainerTypes(System.AsyncCallback callback, object asyncState) {
            return base.BeginInvoke("getContainerTypes", new object[0], callback, asyncState);
        }

        public virtual string[][] EndgetContainerTypes(System.IAsyncResult asyncResult) {
            object[] results = base.EndInvoke(asyncResult);
            return ((string[][])(results[0]));
        }

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "http://webservices.search.example", ResponseNamespace = "  urn:FullTextSearch")]
        [return: System.Xml.Serialization.SoapElement("getContainerTopicsReturn")]
        public virtual SearchResultsBean getContainerTopics(string containerId) {
            // Sends the container id as its only argument, with no check for null or empty values.
            object[] obj = base.Invoke("getContainerTopics", new object[] {
                        containerId});
            return ((SearchResultsBean)(obj[0]));
        }

        public virtual System.IAsyncResult BegingetContainerTopics(string containerId, System.AsyncCallback callback, object asyncState) {
            return base.BeginInvoke("getContainerTopics", new object[] {
                        containerId}, callback, asyncState);
        }

        public virtual SearchResultsBean EndgetContainerTopics(System.IAsyncResult asyncResult) {
            object[] results = base.EndInvoke(asyncResult);
            return ((SearchResultsBean)(results[0]));
        }
    }

    /// <summary>
    /// SoapType sets the XML type name and namespace; the public fields are what gets serialized.
    /// </summary>
    [System.Xml.Serialization.SoapType("SearchResultsBean", "http://webservices.search.example")]
    public class SearchResultsBean {
        /// <summary>
        /// The results array and totalHits arrive as separate fields, so the count in one page and
        /// the reported total are read independently.
        /// </summary>
        public SearchResultBean[] results;
        public int totalHits;

        /// <summary>
        /// The public parameterless constructor lets the XML serializer create instances during
        /// deserialization.
        /// </summary>
        public SearchResultsBean() {
        }
    }

    [System.Xml.Serialization.SoapType("SearchResultBean", "http://webservices.search.example")]
    public class SearchResultBean {
        public string description;
        public string displayName;
        public string objectId;
        public SearchResultPropertyBean[] properties;
        /// <summary>
        /// The score is carried as a double exactly as the server sends it; nothing here sorts or
        /// scales it.
        /// </summary>
        public double score;
        public string serverId;
        public string typeId;
        public string typeName;

        public SearchResultBean() {
        }
    }

    [System.Xml.Serialization.SoapType("SearchResultPropertyBean", "http://webservices.search.example")]
    public class SearchResultPropertyBean {
        public string name;
        public string value;

        public SearchResultPropertyBean() {
        }
    }

    /// <summary>
    /// The wire type name Filter differs from the class name, so renaming FilterBean does not
    /// change the XML, but changing this attribute does.
    /// </summary>
    [System.Xml.Serialization.SoapType("Filter", "http://webservices.search.example")]
    public class FilterBean {
        public string[] nativeTypes;
        public string[] servers;
        /// <summary>
        /// The default is false, so a FilterBean built without setting this field sends false.
        /// </summary>
        public bool tipsOnly;

        public FilterBean() {
        }
    }

    [System.Xml.Serialization.SoapType("NativeTypeBean", "http://webservices.search.example")]
    public class NativeTypeBean {
        /// <summary>
        /// The id is the value expected in FilterBean.nativeTypes, while name is the label shown
        /// for it.
        /// </summary>
        public string id;
        public string name;

        public NativeTypeBean() {
        }
    }
}
