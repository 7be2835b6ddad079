/*
 * Sends each list request to the service as a SOAP document call and returns the DataSet it
 * answers with. Every public method passes its string arguments, in order, to one private helper,
 * which invokes the named operation and casts its result. The service address is read from the
 * settings once per instance, when the proxy is built.
 */
namespace ArgisAcc.Argis
{
    using System.Data;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Proxy of the WS_Argis SOAP web service at the URL of the setting ArgisAcc_Argis_WS_Argis: the methods that
    /// ArgisCon calls, each sending its parameters in order and returning the service's DataSet.
    /// </summary>
    [WebServiceBinding(Name = "WS_ArgisSoap", Namespace = "http://tempuri.org/")]
    public partial class WS_Argis : SoapHttpClientProtocol
    {
        public WS_Argis()
        {
            // The string is copied into Url here, so later changes to the setting affect only
            // proxies constructed afterwards.
            this.Url = global::ArgisAcc.Properties.Settings.Default.ArgisAcc_Argis_WS_Argis;
        }

        private DataSet GetList(string methodName, params object[] parameters)
        {
            // Invoke returns the operation's results as an object array whose element 0 is the
            // return value; if the response holds anything other than a DataSet or null, the cast
            // throws InvalidCastException.
            return (DataSet)this.Invoke(methodName, parameters)[0];
        }

        /// <summary>
        /// The name given to GetList must equal the name of the C# method that carries the
        /// attribute, because Invoke looks that method's SOAP description up by name.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetDNDList")]
        public DataSet GetDNDList(string p0, string p1, string p2) { return GetList("GetDNDList", p0, p1, p2); }

        [SoapDocumentMethod("http://tempuri.org/GetNDList")]
        public DataSet GetNDList(string p0) { return GetList("GetNDList", p0); }

        [SoapDocumentMethod("http://tempuri.org/GetPoSUList")]
        public DataSet GetPoSUList(string p0) { return GetList("GetPoSUList", p0); }

        [SoapDocumentMethod("http://tempuri.org/GetPoDNDList")]
        public DataSet GetPoDNDList(string p0) { return GetList("GetPoDNDList", p0); }

        [SoapDocumentMethod("http://tempuri.org/GetSHRList")]
        public DataSet GetSHRList(string p0, string p1) { return GetList("GetSHRList", p0, p1); }

        [SoapDocumentMethod("http://tempuri.org/GetObjList")]
        public DataSet GetObjList(string p0, string p1, string p2, string p3) { return GetList("GetObjList", p0, p1, p2, p3); }

        [SoapDocumentMethod("http://tempuri.org/GetObjEList")]
        public DataSet GetObjEList(string p0, string p1, string p2) { return GetList("GetObjEList", p0, p1, p2); }

        [SoapDocumentMethod("http://tempuri.org/GetOsbList")]
        public DataSet GetOsbList(string p0) { return GetList("GetOsbList", p0); }

        [SoapDocumentMethod("http://tempuri.org/GetCNDList")]
        public DataSet GetCNDList(string p0) { return GetList("GetCNDList", p0); }

        [SoapDocumentMethod("http://tempuri.org/GetCSHRList")]
        public DataSet GetCSHRList(string p0) { return GetList("GetCSHRList", p0); }

        /// <summary>
        /// With no arguments, GetList passes an empty array, so the request element has no
        /// parameter children.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetSUList")]
        public DataSet GetSUList() { return GetList("GetSUList"); }

        [SoapDocumentMethod("http://tempuri.org/GetCZNACEList")]
        public DataSet GetCZNACEList() { return GetList("GetCZNACEList"); }

        [SoapDocumentMethod("http://tempuri.org/GetMJList")]
        public DataSet GetMJList() { return GetList("GetMJList"); }

        [SoapDocumentMethod("http://tempuri.org/GetUSUList")]
        public DataSet GetUSUList() { return GetList("GetUSUList"); }
    }
}
