/*
 * Drives AbstractDao through a subclass that exposes its protected helpers. One shared scenario
 * adds, reads, updates and clears rows and checks that failing statements throw; it runs on a
 * fresh SQLite temp file and on a MariaDB server taken from SHAREABLE_MYSQL or a local default.
 * Further checks cover id sequence, bracketed names, table copies and the mapping from connection
 * type names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Shareable.dao;
using Shareable.domain.Enums;
using Xunit;

namespace Shareable.Tests
{
    // A program's own DAO, written as a caller of the library writes one.
    class ProductDao : AbstractDao
    {
        public ProductDao(string connectionString, string connectionType)
        {
            // The type name is matched loosely: " SQLite " with spaces and capitals works, while
            // "postgres" throws right here.
            initConnection(connectionString, connectionType);
        }

        public void createTable(string sql) => executeSQL(sql);

        /// <summary>
        /// Gives back an int that on MariaDB goes up by one with each added row.
        /// </summary>
        public int addProduct(string name, int amount) =>
            addSQLRecord("product", new Dictionary<string, object> { { "name", name }, { "amount", amount } });

        public void addProducts(params string[] names) =>
            addSQLRecords("product", names.Select(name => new Dictionary<string, object> { { "name", name }, { "amount", 1 } }).ToArray());

        public string[] getNames(string sql) => getRowsBySqlString(sql).Select(row => Convert.ToString(row["name"])).ToArray();

        public string[] getAllNames(string table) => getAllRowsByTableName(table).Select(row => Convert.ToString(row["name"])).ToArray();

        /// <summary>
        /// The select statement picks the rows to change; if it matches no row, the call throws.
        /// </summary>
        public void setAmount(string selectSql, int amount) =>
            updateSqlRecordBySqlString(selectSql, new Dictionary<string, object> { { "amount", amount } });

        public int getTotalAmount() => getValueBySqlString<int>("select sum(amount) from product");

        /// <summary>
        /// Gives back the number of rows removed, 3 after the shared scenario.
        /// </summary>
        public int clear() => deleteAllRowsByTableName("product");
    }

    public class DaoTests
    {
        private const string MARIADB = "Server=localhost;Database=shareable_test;Uid=shareable;Pwd=shareable;SslMode=None";

        // Records in and out, column checks, failing statements and clearing, the same on every server.
        private static void recordsGoInAndOut(ProductDao dao)
        {
            dao.addProduct("apple", 3);
            dao.addProducts("pear", "plum");
            Assert.Equal(new[] { "apple", "pear", "plum" }, dao.getAllNames("product"));
            Assert.Equal(new[] { "pear", "plum" }, dao.getNames("select * from product where name like 'p%' order by name"));

            // Totals become apple 3 + pear 10 + plum 1 = 14.
            dao.setAmount("select * from product where name = 'pear'", 10);
            Assert.Equal(14, dao.getTotalAmount());
            Assert.True(dao.getIsColumnNameExists("product", "amount"));
            Assert.False(dao.getIsColumnNameExists("product", "price"));

            Assert.ThrowsAny<Exception>(() => dao.setAmount("select * from product where name = 'none'", 1));
            // The table already exists, so the failure shows up as an exception rather than as a
            // return value.
            Assert.ThrowsAny<Exception>(() => dao.createTable("CREATE TABLE product (id INT)"));

            Assert.Equal(3, dao.clear());
            Assert.Empty(dao.getAllNames("product"));
        }

        [Fact]
        public void OwnDaoOnSQLite()
        {
            // A new GUID file per run keeps each run's data apart.
            ProductDao dao = new ProductDao("Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"), " SQLite ");
            dao.createTable("CREATE TABLE product (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, amount INTEGER)");
            recordsGoInAndOut(dao);
        }

        [Fact]
        public void OwnDaoOnMariaDB()
        {
            ProductDao dao = new ProductDao(Environment.GetEnvironmentVariable("SHAREABLE_MYSQL") ?? MARIADB, "mysql");
            // The server keeps tables between runs, so both tables are dropped first; createTable
            // just runs whatever SQL it is given.
            dao.createTable("DROP TABLE IF EXISTS product, product_copy");
            dao.createTable("CREATE TABLE product (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(50), amount INT)");
            recordsGoInAndOut(dao);

            int first = dao.addProduct("fig", 2);
            Assert.Equal(first + 1, dao.addProduct("kiwi", 4));
            // Square-bracketed names work on the MySQL connection too.
            Assert.Equal(new[] { "fig" }, dao.getNames("select [name] from [product] where [amount] = 2"));

            Assert.True(dao.copyTable("product", "product_copy"));
            // Only fig and kiwi are left, because the shared scenario cleared the earlier rows.
            Assert.Equal(new[] { "fig", "kiwi" }, dao.getAllNames("product_copy"));
            Assert.Contains("product_copy", dao.getAllTableNames());
            Assert.True(dao.getIsTableNameExist("product"));
            Assert.False(dao.getIsTableNameExist("missing"));
        }

        [Fact]
        public void ConnectionTypeNamesTheServerAndAnUnknownOneThrows()
        {
            Assert.Equal(DatabaseType.SQL, new ProductDao("Data Source=x.db", "sqlsrv").getDatabaseType());
            Assert.ThrowsAny<Exception>(() => new ProductDao("Data Source=x.db", "postgres"));
        }
    }
}
