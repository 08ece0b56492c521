using System.Linq;
using global::Ixberia.net.obteren.utils;
using global::Ixberia.net.obteren.utils.ado.SPList.custom;
using global::net.obteren.utils.ado;
using Xunit;

namespace Tests.Ixberia.Ado
{
    // The lists of a site and their fields, through the SharePoint vendor of the SOAP route.
    public class SharePointMetadataTests
    {
        // url: the name of the one database, the description of its table, then "column=field" per column.
        private static string[] Load(string[] args)
        {
            var vendor = new WrSPListVendor2();
            var login = new WrCredentials("alice", "secret");
            IWrDatabase db = vendor.CreateServer(args[0]).GetDatabases(login).Single();
            db.LoadMetadata(vendor.ConnectionString(args[0], db.Name, login, true), WrVendor.ELEM_OWNER.USER, null);
            WrTable table = db.Tables.Single();
            return new[] { db.Name, table.Description }.Concat(table.Columns.Select(c => c.Name + "=" + ((WrSPListColumn)c).FieldName)).ToArray();
        }

        [Fact]
        public void ListsAndFieldsOfTheSite()
        {
            using (SharePointTests.StartSite(out var url))
                Assert.Equal(new[] { "Tasks," + SharePointTests.ListId, "Things to do", "ID (ID)=ID", "Title (Title)=Title", "State (Status)=Status" },
                    OwnAppDomain.Run(Load, url));
        }
    }
}
