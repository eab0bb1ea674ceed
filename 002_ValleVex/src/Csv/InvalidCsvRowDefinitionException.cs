/*
 * Thrown when a row's value count differs from the first row's.
 */
using System;

namespace ValleVex.Csv
{
    public class InvalidCsvRowDefinitionException : Exception
    {
        public int Row { get; set; }

        public InvalidCsvRowDefinitionException(int row)
        {
            this.Row = row;
        }
    }
}
