/*
 * Kinds of database server; DaoTests maps the connection type "sqlsrv" to SQL.
 */
namespace Shareable.domain.Enums
{
    public enum DatabaseType
    {
        SQL,
        MSACCESS,
        MYSQL,
        ORACLE,
        SQLITE,
        ODBC,
        UNKNOWN
    }
}
