/*
 * Wraps a SOAP client for the Argis service in a class with a dual COM interface that returns
 * plain strings and string arrays. A caller supplies credentials through the constructor or the
 * setters, then calls GetWSData with a method code and parameters, which fills the shared _result
 * DataSet. ResultTabsNames, RowsLeft, ResultSchema and GetNextRow then read that DataSet, so
 * GetWSData must succeed first. GetNextRow removes each row it returns, which lowers RowsLeft with
 * every read.
 */
using System;

using System.Data;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace ArgisAcc
{
    /// <summary>
    /// Shrnuti:
    ///     Trida obsahujici metody pro praci s webovou sluzbou WS_Argis
    ///     na Argis-I.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ArgisCon
    {
        /// <summary>
        /// Result of the latest GetWSData call, shared by every reader below. It is cleared at the
        /// start of each call.
        /// </summary>
        private DataSet _result;
        /// <summary>
        /// Last row handed out by GetNextRow. It is replaced on every successful read.
        /// </summary>
        private string[] _retrow;
        private string _uzivatel;
        private string _heslo;

        /// <summary>
        /// Leaves both credential fields null until UserName and UserPass are assigned.
        /// </summary>
        public ArgisCon()
        {
        }

        public ArgisCon(string uzivatel, string heslo)
        {
            _uzivatel = uzivatel;
            _heslo = heslo;
        }

        /// <summary>
        /// Obsluha globalni promenne _uzivatel pro praci s webovou sluzbou
        /// </summary>
        public string UserName { set { _uzivatel = value; } }

        /// <summary>
        /// Obsluha globalni promenne _heslo pro praci s webovou sluzbou
        /// </summary>
        public string UserPass { set { _heslo = value; } }

        /// <summary>
        /// Lists table names in the DataSet's own order. It throws if GetWSData has not filled
        /// _result.
        /// </summary>
        public string[] ResultTabsNames
        {
            get
            {
                string[] result = new string[_result.Tables.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = _result.Tables[i].TableName;
                }
                return result;
            }
        }

        /// <summary>
        /// Counts rows not yet consumed. For a table of 5 rows, two GetNextRow calls leave 3. An
        /// unknown name yields a null table and throws.
        /// </summary>
        public int RowsLeft(string restabname)
        {
            return _result.Tables[restabname].Rows.Count;
        }

        /// <summary>
        /// Returns the number of tables received. Each code needs a minimum number of parameters;
        /// for example, OBJ needs at least 4. With fewer parameters or an unmatched code, no
        /// service call is made, _result stays null and the return line throws.
        /// </summary>
        public int GetWSData(string ws, ref string[] parameters)
        {
            _result = null;
            //for validation of HTTPS
            System.Net.ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            Argis.WS_Argis wsa = new Argis.WS_Argis();
            // An empty user name skips explicit credentials, so the request goes out without a
            // NetworkCredential.
            if (_uzivatel != "")
                wsa.Credentials = new NetworkCredential(_uzivatel, _heslo);
            // Upper-casing makes the codes case-insensitive, so "dnd" matches DND.
            switch (ws.ToUpper())
            {
                case "DND":

                    if (parameters.Length > 2)
                        _result = wsa.GetDNDList(parameters[0], parameters[1], parameters[2]);
                    break;
                case "ND":
                    if (parameters.Length > 0)
                        _result = wsa.GetNDList(parameters[0]);
                    break;
                case "POSU":
                    if (parameters.Length > 0)
                        _result = wsa.GetPoSUList(parameters[0]);
                    break;
                case "PODND":
                    if (parameters.Length > 0)
                        _result = wsa.GetPoDNDList(parameters[0]);
                    break;
                case "SHR":
                    if (parameters.Length > 1)
                        _result = wsa.GetSHRList(parameters[0], parameters[1]);
                    break;
                case "OBJ":
                    if (parameters.Length > 3)
                        _result = wsa.GetObjList(parameters[0], parameters[1], parameters[2], parameters[3]);
                    break;
                case "OBJE":
                    if (parameters.Length > 2)
                        _result = wsa.GetObjEList(parameters[0], parameters[1], parameters[2]);
                    break;
                case "OSB":
                    if (parameters.Length > 0)
                        _result = wsa.GetOsbList(parameters[0]);
                    break;
                case "CND":
                    if (parameters.Length > 0)
                        _result = wsa.GetCNDList(parameters[0]);
                    break;
                case "CSHR":
                    if (parameters.Length > 0)
                        _result = wsa.GetCSHRList(parameters[0]);
                    break;
                case "SU":
                    _result = wsa.GetSUList();
                    break;
                case "CZNACE":
                    _result = wsa.GetCZNACEList();
                    break;
                case "MJ":
                    _result = wsa.GetMJList();
                    break;
                case "USU":
                    _result = wsa.GetUSUList();
                    break;
            }
            return _result.Tables.Count;
        }

        /// <summary>
        /// Reads the first remaining row as strings, with DBNull becoming an empty string. Delete
        /// only marks the row; AcceptChanges then removes it so the next call sees the following
        /// row. It returns an empty array when the table is exhausted, unknown or any error occurs.
        /// </summary>
        public string[] GetNextRow(string tabname)
        {
            try
            {
                DataTable dt = _result.Tables[tabname];
                if (dt.Rows.Count > 0)
                {
                    DataRow r = dt.Rows[0];
                    _retrow = new string[dt.Columns.Count];
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        _retrow[i] = r[i].ToString();
                    }
                    dt.Rows[0].Delete();
                    dt.AcceptChanges();
                    return _retrow;
                }
                else
                {
                    return new string[] { };
                }
            }
            catch
            {
                return new string[] { };
            }
        }

        /// <summary>
        /// Builds "column,type;" pairs. For example, columns Id of type Int32 and Name of type
        /// String give "Id,Number;Name,Text;". Types not listed map to Text, and errors are
        /// swallowed, returning whatever was built so far.
        /// </summary>
        public string ResultSchema(string restabname)
        {
            string result = "";
            try
            {
                DataTable dt = _result.Tables[restabname];
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    string col_data_tp = "Text";
                    switch (dt.Columns[i].DataType.Name)
                    {
                        case "Byte":
                        case "Decimal":
                        case "Double":
                        case "Int16":
                        case "Int32":
                        case "Int64":
                        case "SByte":
                        case "Single":
                        case "UInt16":
                        case "UInt32":
                        case "UInt64": col_data_tp = "Number"; break;
                        case "Boolean": col_data_tp = "Yes/No"; break;
                        case "DateTime": col_data_tp = "DateTime"; break;
                        default: break;
                    }
                    result += String.Format("{0},{1};", dt.Columns[i].ColumnName, col_data_tp);
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Accepts a server certificate only when the chain and name checks report no SSL policy
        /// errors.
        /// </summary>
        public static bool ValidateServerCertificate(
                object sender,
                X509Certificate certificate,
                X509Chain chain,
                SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

    }

    /// <summary>
    /// Legacy certificate policy that accepts a certificate only when the reported problem code is
    /// zero.
    /// </summary>
    public class TrustAllCertificatePolicy : System.Net.ICertificatePolicy
    {
        public bool CheckValidationResult(System.Net.ServicePoint sp, X509Certificate cert,
                                          System.Net.WebRequest req, int problem) { return problem == 0; }
    }



}
