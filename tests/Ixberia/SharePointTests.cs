using System;
using System.Data;
using System.Net;
using System.Xml.Linq;
using Ixberia.net.obteren.utils.ado.SPList.custom;
using SharePointLists;
using Xunit;

namespace Tests.Ixberia
{
    // A SharePoint list read through the ADO.NET route (SPListConnection, SPListCommand) from the Lists
    // stand-in, which answers in pages of two items.
    public class SharePointTests
    {
        internal const string ListId = "{6C2B8B84-1F0E-4B57-9F43-2A5D1E0C7A11}";

        internal static ListsService StartSite(out string url)
        {
            var site = XElement.Parse(
                "<site user='alice' password='secret' pageSize='2'>" +
                "  <list ID='" + ListId + "' Title='Tasks' Description='Things to do'>" +
                "    <field Name='ID' DisplayName='ID' Type='Counter'/>" +
                "    <field Name='Title' DisplayName='Title' Type='Text'/>" +
                "    <field Name='Status' DisplayName='State' Type='Choice'/>" +
                "    <item ID='1' Title='Write' Status='Open'/>" +
                "    <item ID='2' Title='Test' Status='Done'/>" +
                "    <item ID='3' Title='Ship' Status='Open'/>" +
                "  </list>" +
                "</site>");
            var port = new Random().Next(20000, 40000);
            url = "http://127.0.0.1:" + port;
            return new ListsService(url + "/", site);
        }

        private static IDataReader Read(string url, string password, string list, string query)
        {
            var conn = (SPListConnection)SPListProviderFactory.Instance.CreateConnection();
            conn.ConnectionString = "URL=" + url + ";LIST=" + list + ";USER=alice;PASSWORD=" + password + ";";
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = query;
            return cmd.ExecuteReader();
        }

        [Fact]
        public void ReadsAllPagesOfTheList()
        {
            using (StartSite(out var url))
            using (var reader = Read(url, "secret", ListId, "<listq><Query/><ViewFields><FieldRef Name='Title'/><FieldRef Name='Status'/></ViewFields></listq>"))
            {
                var rows = new System.Collections.Generic.List<string>();
                while (reader.Read())
                    rows.Add(reader["Title"] + "/" + reader["Status"]);
                Assert.Equal(new[] { "Write/Open", "Test/Done", "Ship/Open" }, rows);
                Assert.Equal(2, reader.FieldCount);
            }
        }

        [Fact]
        public void AnUnknownListOrAWrongPasswordFails()
        {
            using (StartSite(out var url))
            {
                var e = Assert.ThrowsAny<Exception>(() => Read(url, "secret", "{00000000-0000-0000-0000-000000000000}", "<listq><Query/></listq>"));
                Assert.Contains("List does not exist", e.Message);
                var w = Assert.Throws<WebException>(() => Read(url, "wrong", ListId, "<listq><Query/></listq>"));
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)w.Response).StatusCode);
            }
        }
    }
}
