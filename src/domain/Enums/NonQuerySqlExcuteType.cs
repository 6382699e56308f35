/*
 * Three values naming a kind of non-query SQL execution.
 */
namespace Shareable.domain.Enums
{
    public enum NonQuerySqlExcuteType
    {
        FILLED,
        ADD,
        UPDATE
    }
}
