/*
 * Whether joined tables are placed directly together or with a blank row between them.
 */
namespace ValleVex.Reporting.DataStructures.Tabular
{
    public enum JoinSeparator
    {
        None,
        BlankRow
    }
}
