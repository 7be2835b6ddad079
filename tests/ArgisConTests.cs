using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Security;
using Xunit;

namespace ArgisAcc.Tests
{
    // Starts the stand-in of the web service on data written here (for each method a table named after it and an empty
    // one) and points the URL setting at it.
    public sealed class Service : IDisposable
    {
        /// <summary>
        /// Expected row values are built with Od.ToString(), so they follow the current culture, as
        /// the strings returned by GetNextRow are expected to.
        /// </summary>
        public static readonly DateTime Od = new DateTime(2020, 5, 1);
        /// <summary>
        /// A new folder per fixture keeps runs from sharing data files, and Dispose deletes it.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly HttpListener _listener;

        public Service()
        {
            Directory.CreateDirectory(_folder);
            foreach (string method in "DND ND PoSU PoDND SHR Obj ObjE Osb CND CSHR SU CZNACE MJ USU".Split())
            {
                var data = new DataSet();
                DataTable table = data.Tables.Add("Get" + method + "List");
                table.Columns.Add("Id", typeof(int));
                table.Columns.Add("Platny", typeof(bool));
                table.Columns.Add("Od", typeof(DateTime));
                table.Columns.Add("Nazev");
                table.Rows.Add(1, true, Od, "první");
                table.Rows.Add(2, false, Od, "druhý");
                // This second table has a column but no rows; it checks the order of table names
                // and the schema of an empty table.
                data.Tables.Add("Druha").Columns.Add("Kod", typeof(decimal));
                data.WriteXml(Path.Combine(_folder, table.TableName + ".xml"), XmlWriteMode.WriteSchema);
            }
            // The fixed port and the user jan with password heslo must match the address below and
            // the logins in the tests.
            _listener = ArgisService.Program.Start("http://localhost:8124/", _folder, "jan", "heslo");
            // This writes the setting in memory for this run only, so proxies built afterwards
            // call the local listener.
            Properties.Settings.Default["ArgisAcc_Argis_WS_Argis"] = "http://localhost:8124/ArgisWebService.asmx";
        }

        public void Dispose()
        {
            _listener.Close();
            Directory.Delete(_folder, true);
        }
    }

    public class ArgisConTests : IClassFixture<Service>
    {
        [Fact]
        public void FetchesDescribesAndReadsTheTablesOfAList()
        {
            var con = new ArgisCon("jan", "heslo");
            string[] parameters = { "a", "b", "c", "d" };
            Assert.Equal(2, con.GetWSData("OBJ", ref parameters));
            Assert.Equal(new[] { "GetObjList", "Druha" }, con.ResultTabsNames);
            // Each column appears as name,type followed by a semicolon. For example, int maps to
            // Number, bool to Yes/No, string to Text, and decimal in Druha also to Number.
            Assert.Equal("Id,Number;Platny,Yes/No;Od,DateTime;Nazev,Text;", con.ResultSchema("GetObjList"));
            Assert.Equal("Kod,Number;", con.ResultSchema("Druha"));
            // Rows come back as strings in column order, with true as "True".
            Assert.Equal(new[] { "1", "True", Service.Od.ToString(), "první" }, con.GetNextRow("GetObjList"));
            Assert.Equal(1, con.RowsLeft("GetObjList"));
            Assert.Equal(new[] { "2", "False", Service.Od.ToString(), "druhý" }, con.GetNextRow("GetObjList"));
            Assert.Equal(0, con.RowsLeft("GetObjList"));
            // Past the last row, and for an unknown table such as Nic, the results are an empty
            // array or an empty string instead of an exception.
            Assert.Empty(con.GetNextRow("GetObjList"));
            Assert.Empty(con.GetNextRow("Nic"));
            Assert.Equal("", con.ResultSchema("Nic"));
        }

        /// <summary>
        /// List types match regardless of case, and count is the number of parameters the operation
        /// takes.
        /// </summary>
        [Theory]
        [InlineData("DND", "GetDNDList", 3)]
        [InlineData("nd", "GetNDList", 1)]
        [InlineData("POSU", "GetPoSUList", 1)]
        [InlineData("PODND", "GetPoDNDList", 1)]
        [InlineData("shr", "GetSHRList", 2)]
        [InlineData("OBJ", "GetObjList", 4)]
        [InlineData("OBJE", "GetObjEList", 3)]
        [InlineData("osb", "GetOsbList", 1)]
        [InlineData("CND", "GetCNDList", 1)]
        [InlineData("CSHR", "GetCSHRList", 1)]
        [InlineData("SU", "GetSUList", 0)]
        [InlineData("cznace", "GetCZNACEList", 0)]
        [InlineData("MJ", "GetMJList", 0)]
        [InlineData("USU", "GetUSUList", 0)]
        public void EachListTypeCallsItsOwnMethod(string listType, string method, int count)
        {
            var con = new ArgisCon("jan", "heslo");
            string[] parameters = new string[count];
            con.GetWSData(listType, ref parameters);
            Assert.Equal(method, con.ResultTabsNames[0]);
        }

        [Fact]
        public void LogsInWithUserNameAndUserPassAndIsRefusedAWrongPassword()
        {
            var con = new ArgisCon { UserName = "jan", UserPass = "heslo" };
            string[] parameters = { };
            // The count 2 is the operation's table plus Druha.
            Assert.Equal(2, con.GetWSData("MJ", ref parameters));
            con.UserPass = "spatne";
            Assert.Throws<WebException>(() => con.GetWSData("MJ", ref parameters));
        }

        [Fact]
        public void TooFewParametersThrowAndDropThePreviousTables()
        {
            var con = new ArgisCon("jan", "heslo");
            string[] parameters = { "a" };
            con.GetWSData("ND", ref parameters);
            // SHR takes two parameters but is given one, so the call throws, and the tables from
            // the ND call are gone afterwards.
            Assert.ThrowsAny<Exception>(() => con.GetWSData("SHR", ref parameters));
            Assert.Empty(con.GetNextRow("GetNDList"));
        }

        [Fact]
        public void CertificatesAreAcceptedOnlyWithoutErrors()
        {
            // Null sender, certificate and chain are accepted here, because only the policy errors
            // decide the result.
            Assert.True(ArgisCon.ValidateServerCertificate(null, null, null, SslPolicyErrors.None));
            Assert.False(ArgisCon.ValidateServerCertificate(null, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
            Assert.True(new TrustAllCertificatePolicy().CheckValidationResult(null, null, null, 0));
            // Only a problem code of 0 passes.
            Assert.False(new TrustAllCertificatePolicy().CheckValidationResult(null, null, null, -2146762487));
        }
    }
}
