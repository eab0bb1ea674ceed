/*
 * Combines two tables into one, with the spacing that JoinSeparator chooses.
 */
namespace ValleVex.Reporting.DataStructures.Tabular
{
    public interface ITableJoiner
    {
        Table Join(Table firstTable, Table secondTable, JoinSeparator joinSeparator);
    }
}
