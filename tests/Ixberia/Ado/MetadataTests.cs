/*
 * Integration tests that create small schemas on live PostgreSQL and MariaDB servers and in a
 * temporary SQLite file. Each schema has person, task, a view v_open and a task-count routine. The
 * schemas are loaded through each vendor's server and database objects, then the reported tables,
 * column types, key joins, views and routine parameters are checked. Run sends setup SQL straight
 * through the provider factory, apart from the vendor objects under test; Load creates a database
 * and loads user-owned elements with key joins. Objects are dropped before they are created, so a
 * test can rerun on the same database.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using global::Ixberia.net.obteren.utils;
using global::net.obteren.utils.ado;
using global::net.obteren.utils.ado.MySql;
using global::net.obteren.utils.ado.ODBC;
using global::net.obteren.utils.ado.PostgreSql;
using global::net.obteren.utils.ado.Sqlite;
using Xunit;

namespace Tests.Ixberia.Ado
{
    // Tables, views, columns and stored procedures read through the vendors from the databases .ci/run
    // starts on 127.0.0.1 (database ixberia_test of the user ixberia) and from an SQLite file.
    public class MetadataTests
    {
        /// <summary>
        /// Shared credentials for every connection; the wrong-password test builds its own.
        /// </summary>
        private static readonly WrCredentials login = new WrCredentials("ixberia", "ixberia");

        /// <summary>
        /// Runs all statements in order on one connection; the first failing statement throws and
        /// stops the rest.
        /// </summary>
        private static void Run(DbProviderFactory provider, string connStr, params string[] statements)
        {
            using (DbConnection conn = provider.CreateConnection())
            {
                conn.ConnectionString = connStr;
                conn.Open();
                foreach (string sql in statements)
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
            }
        }

        /// <summary>
        /// Loads metadata from a connection string, whereas the PostgreSql test uses the overload
        /// that takes credentials.
        /// </summary>
        private static IWrDatabase Load(IWrServer server, string database, string connStr)
        {
            IWrDatabase db = server.CreateDatabase(database, login);
            db.LoadMetadata(connStr, WrVendor.ELEM_OWNER.USER | WrVendor.ELEM_OWNER.KEY_JOINS, null);
            return db;
        }

        /// <summary>
        /// Matches case-insensitively; Single throws when no column, or more than one, has the
        /// name.
        /// </summary>
        private static WrColumn Column(WrBaseTable table, string name)
        {
            return table.Columns.Single(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The view goes first, then task, which references person, then person, so no dependency
        /// blocks a drop; the function uses create or replace.
        /// </summary>
        private static void CreatePostgreSqlSchema(DbProviderFactory provider, string connStr)
        {
            Run(provider, connStr,
                "drop view if exists v_open", "drop table if exists task", "drop table if exists person",
                "create table person (id int primary key, name varchar(40))",
                "create table task (id int primary key, title text, owner_id int references person(id), due date)",
                "create view v_open as select id, title from task",
                "create or replace function task_count(p_owner int) returns int as 'select count(*)::int from task where owner_id = p_owner' language sql");
        }

        [Fact]
        public void PostgreSql()
        {
            var vendor = new WrPostgreSqlVendor();
            // The final true keeps the real password in the string so it can be used to connect.
            string connStr = vendor.ConnectionString("127.0.0.1", "ixberia_test", login, true);
            CreatePostgreSqlSchema(vendor.ProviderFactory, connStr);

            IWrServer server = vendor.CreateServer("127.0.0.1");
            Assert.Contains(server.GetDatabases(login), d => d.Name == "ixberia_test");
            IWrDatabase db = server.CreateDatabase("ixberia_test", login);
            db.LoadMetadata(login, WrVendor.ELEM_OWNER.USER | WrVendor.ELEM_OWNER.KEY_JOINS, null);

            // Tables come sorted by name, so index 1 is task; the view is listed under Views, not
            // Tables.
            Assert.Equal(new[] { "person", "task" }, db.Tables.Select(t => t.Name));
            WrTable task = db.Tables[1];
            // A foreign-key column reports the column it references as "table.column".
            Assert.Equal("person.id", Column(task, "owner_id").PrimaryKey);
            Assert.Equal(DbType.Date, Column(task, "due").DbType);
            Assert.Equal(new[] { "id", "title" }, db.Views.Single(v => v.Name == "v_open").Columns.Select(c => c.Name));
            // The SQL function appears as a stored procedure whose one int parameter maps to
            // Int32.
            WrProcParam param = db.StoredProcedures.Single(p => p.Name == "task_count").Parameters.Single();
            Assert.Equal("p_owner", param.Name);
            Assert.Equal(DbType.Int32, param.DbType);
        }

        // Columns carry the catalog's type names (bpchar), parameters those of information_schema.
        [Fact]
        public void PostgreSqlCharColumnsAndTimeParameters()
        {
            var vendor = new WrPostgreSqlVendor();
            string connStr = vendor.ConnectionString("127.0.0.1", "ixberia_test", login, true);
            Run(vendor.ProviderFactory, connStr, "drop table if exists code", "create table code (id char(3))",
                "create or replace function code_at(p_at timestamp, p_time time) returns int as 'select 1' language sql");
            try
            {
                IWrDatabase db = Load(vendor.CreateServer("127.0.0.1"), "ixberia_test", connStr);
                Assert.Equal(DbType.StringFixedLength, Column(db.Tables.Single(t => t.Name == "code"), "id").DbType);
                // timestamp maps to DateTime and time to Time, in declaration order.
                Assert.Equal(new[] { DbType.DateTime, DbType.Time }, db.StoredProcedures.Single(p => p.Name == "code_at").Parameters.Select(p => p.DbType).ToArray());
            }
            finally
            {
                // Cleanup runs in finally so the extra table and function never remain for later
                // runs.
                Run(vendor.ProviderFactory, connStr, "drop table code", "drop function code_at");
            }
        }

        [Fact]
        public void MariaDb()
        {
            var vendor = new WrMySqlVendor();
            string connStr = vendor.ConnectionString("127.0.0.1", "ixberia_test", login, true);
            // The procedure has an in and an out parameter and is dropped explicitly before being
            // recreated.
            Run(vendor.ProviderFactory, connStr,
                "drop view if exists v_open", "drop table if exists task", "drop table if exists person", "drop procedure if exists task_count",
                "create table person (id int primary key, name varchar(40))",
                "create table task (id int primary key, title varchar(80), owner_id int, due datetime, foreign key (owner_id) references person(id))",
                "create view v_open as select id, title from task",
                "create procedure task_count(in p_owner int, out p_count int) select count(*) into p_count from task where owner_id = p_owner");

            IWrServer server = vendor.CreateServer("127.0.0.1");
            Assert.Contains(server.GetDatabases(login), d => d.Name == "ixberia_test");
            IWrDatabase db = Load(server, "ixberia_test", connStr);

            // INFORMATION_SCHEMA lists the tables of every schema the user sees; each carries its schema.
            WrTable[] tables = db.Tables.Where(t => t.Schema == "ixberia_test").ToArray();
            Assert.Equal(new[] { "person", "task" }, tables.Select(t => t.Name));
            // A MariaDB datetime column maps to DbType.DateTime.
            Assert.Equal(DbType.DateTime, Column(tables[1], "due").DbType);
            Assert.Equal("person.id", Column(tables[1], "owner_id").PrimaryKey);
            Assert.Equal(new[] { "id", "title" }, db.Views.Single().Columns.Select(c => c.Name));
            WrStoredProcedure proc = db.StoredProcedures.Single();
            // Directions follow the declaration: in, then out.
            Assert.Equal(new[] { ParameterDirection.Input, ParameterDirection.Output }, proc.Parameters.Select(p => p.Direction).ToArray());
        }

        [Fact]
        public void Sqlite()
        {
            // A unique file per run, so runs never share state.
            string file = Path.Combine(Path.GetTempPath(), "ixberia-" + Guid.NewGuid() + ".db");
            try
            {
                var vendor = new WrSqliteVendor(null, null, WrSqliteVendor.FactoryClass);
                // The file path takes the server position and there is no database name.
                string connStr = vendor.ConnectionString(file, null, null, true);
                Run(vendor.ProviderFactory, connStr,
                    "create table person (id integer primary key, name varchar(40))",
                    "create table task (id integer primary key, title text, owner_id integer references person(id))",
                    "create view v_open as select id, title from task");

                // SQLite's schema is named "main", and the server is the file itself.
                IWrDatabase db = Load(vendor.CreateServer(file), "main", connStr);

                Assert.Equal(new[] { "person", "task" }, db.Tables.Select(t => t.Name));
                // Columns come in declaration order, not sorted.
                Assert.Equal(new[] { "id", "title", "owner_id" }, db.Tables[1].Columns.Select(c => c.Name));
                Assert.Equal("v_open", db.Views.Single().Name);
                // SQLite has no stored procedures, so the list is empty.
                Assert.Empty(db.StoredProcedures);
            }
            finally
            {
                // Pooled connections can keep the file open, which would make the delete fail.
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        // Mono's System.Data has no ODBC metadata (OdbcConnection.GetSchema throws), so the ODBC vendor is
        // run through its connection string and its command.
        [Fact]
        public void PostgreSqlThroughOdbc()
        {
            var pg = new WrPostgreSqlVendor();
            CreatePostgreSqlSchema(pg.ProviderFactory, pg.ConnectionString("127.0.0.1", "ixberia_test", login, true));
            // Adds two tasks owned by person 1 and one with no owner, for the ODBC query below.
            Run(pg.ProviderFactory, pg.ConnectionString("127.0.0.1", "ixberia_test", login, true),
                "insert into person values (1, 'Ann')", "insert into task values (1, 'Write', 1, null), (2, 'Ship', 1, null), (3, 'Rest', null, null)");

            // The driver name goes into the ODBC connection string.
            var vendor = new WrOdbcVendor { OdbcProvider = "PostgreSQL Unicode" };
            using (WrConnection conn = vendor.CreateConnection())
            {
                conn.ConnectionString = vendor.ConnectionString("127.0.0.1", "ixberia_test", login, true);
                conn.Open();
                using (WrCommand cmd = conn.CreateWrCommand())
                {
                    cmd.CommandText = "select title from task where owner_id = ? order by id";
                    // Binds the first "?" to 1, so only tasks owned by person 1 come back, ordered
                    // by id: Write, then Ship; the row with a null owner is excluded.
                    cmd.Set(0, 1);
                    using (IDataReader rdr = cmd.ExecuteReader())
                    {
                        // The vendor wraps the provider's reader in WrDataReader.
                        Assert.IsAssignableFrom<WrDataReader>(rdr);
                        Assert.True(rdr.Read());
                        Assert.Equal("Write", rdr.GetString(0));
                        Assert.True(rdr.Read());
                        Assert.Equal("Ship", rdr.GetString(0));
                        Assert.False(rdr.Read());
                    }
                }
            }
        }

        // A database that cannot be opened is not reported as loaded with no tables.
        [Fact]
        public void PostgreSqlMetadataOfAMissingDatabaseFails()
        {
            IWrDatabase db = new WrPostgreSqlVendor().CreateServer("127.0.0.1").CreateDatabase("no_such_db", login);
            Assert.ThrowsAny<DbException>(() => db.LoadMetadata(login, WrVendor.ELEM_OWNER.USER, null));
            // MetadataLoaded is on the concrete PostgreSQL class, hence the cast.
            Assert.False(((WrPostgreSqlDatabase)db).MetadataLoaded);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            IWrServer server = new WrPostgreSqlVendor().CreateServer("127.0.0.1");
            // ThrowsAny accepts any DbException subtype the provider raises for the refused login.
            Assert.ThrowsAny<DbException>(() => server.GetDatabases(new WrCredentials("ixberia", "wrong")));
        }
    }
}
