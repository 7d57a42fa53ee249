/*
 * Distinguishes events raised for a table from events raised for a column.
 */
namespace CCDB
{
    public enum EventType
    {
        TableEvent,
        ColumnEvent
    }
}
