using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Xml.Linq;
using global::Ixberia.net.obteren.utils.ado.SPList.custom;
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
            url = Tests.DataSources.Sources.FreePrefix("").TrimEnd('/');
            return new ListsService(url + "/", site);
        }

        // url, password, list, query: the "Title/Status" of each row read.
        private static string[] Read(string[] args)
        {
            var conn = (SPListConnection)SPListProviderFactory.Instance.CreateConnection();
            conn.ConnectionString = "URL=" + args[0] + ";LIST=" + args[2] + ";USER=alice;PASSWORD=" + args[1] + ";";
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = args[3];
            var rows = new List<string>();
            using (IDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                    rows.Add(reader.FieldCount + ":" + reader["Title"] + "/" + reader["Status"]);
            return rows.ToArray();
        }

        // url, then the values (null for DBNull) given in turn to the one <param /> of one command: the titles of each run.
        private static string[] ReadEach(string[] args)
        {
            var conn = (SPListConnection)SPListProviderFactory.Instance.CreateConnection();
            conn.ConnectionString = "URL=" + args[0] + ";LIST=" + ListId + ";USER=alice;PASSWORD=secret;";
            conn.Open();
            var cmd = conn.CreateCommand();
            cmd.CommandText = "<listq><Query><Where><Eq><FieldRef Name='Status'/><Value Type='Choice'><param /></Value></Eq></Where></Query></listq>";
            var p = cmd.CreateParameter();
            cmd.Parameters.Add(p);
            var runs = new List<string>();
            for (int i = 1; i < args.Length; i++)
            {
                p.Value = args[i] ?? (object)DBNull.Value;
                var titles = new List<string>();
                using (IDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                        titles.Add((string)reader["Title"]);
                runs.Add(string.Join(",", titles));
            }
            return runs.ToArray();
        }

        // url: the titles read by a command made from its text alone, naming the list, before it has a connection.
        private static string[] ReadNamedList(string[] args)
        {
            var conn = (SPListConnection)SPListProviderFactory.Instance.CreateConnection();
            conn.ConnectionString = "URL=" + args[0] + ";LIST={00000000-0000-0000-0000-000000000000};USER=alice;PASSWORD=secret;";
            conn.Open();
            var cmd = new SPListCommand("<listq><Query/><list><guid>" + ListId + "</guid></list></listq>");
            cmd.Connection = conn;
            var titles = new List<string>();
            using (IDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                    titles.Add((string)reader["Title"]);
            return titles.ToArray();
        }

        // The same arguments: how reading fails ("HTTP status" for an HTTP error, else the message).
        private static string Failure(string[] args)
        {
            try
            {
                Read(args);
                return null;
            }
            catch (WebException e) when (e.Response is HttpWebResponse response)
            {
                return "HTTP " + (int)response.StatusCode;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        [Fact]
        public void ReadsAllPagesOfTheList()
        {
            using (StartSite(out var url))
                Assert.Equal(new[] { "2:Write/Open", "2:Test/Done", "2:Ship/Open" },
                    OwnAppDomain.Run(Read, url, "secret", ListId, "<listq><Query/><ViewFields><FieldRef Name='Title'/><FieldRef Name='Status'/></ViewFields></listq>"));
        }

        [Fact]
        public void ReadsWithASpaceAfterTheUrl()
        {
            // The connection string's documented form: "URL=http://localhost/sites/listdemoweb ;LIST=...".
            using (StartSite(out var url))
                Assert.Equal(3, OwnAppDomain.Run(Read, url + " ", "secret", ListId, "<listq><Query/></listq>").Length);
        }

        [Fact]
        public void ANullParameterMatchesNoItem()
        {
            using (StartSite(out var url))
                Assert.Equal(new[] { "" }, OwnAppDomain.Run(ReadEach, url, null));
        }

        [Fact]
        public void ACommandRunAgainTakesItsNewParameterValue()
        {
            using (StartSite(out var url))
                Assert.Equal(new[] { "Write,Ship", "Test" }, OwnAppDomain.Run(ReadEach, url, "Open", "Done"));
        }

        [Fact]
        public void ACommandMadeFromItsTextReadsTheListItNames()
        {
            using (StartSite(out var url))
                Assert.Equal(new[] { "Write", "Test", "Ship" }, OwnAppDomain.Run(ReadNamedList, url));
        }

        [Fact]
        public void AnUnknownListOrAWrongPasswordFails()
        {
            using (StartSite(out var url))
            {
                Assert.Contains("List does not exist", OwnAppDomain.Run(Failure, url, "secret", "{00000000-0000-0000-0000-000000000000}", "<listq><Query/></listq>"));
                Assert.Equal("HTTP 401", OwnAppDomain.Run(Failure, url, "wrong", ListId, "<listq><Query/></listq>"));
            }
        }
    }
}
