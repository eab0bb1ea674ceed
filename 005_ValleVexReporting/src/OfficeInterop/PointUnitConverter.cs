/*
 * Converts between typographic points and millimetres, using 72 points and 25.4 mm per inch.
 */
namespace ValleVex.Reporting.OfficeInterop
{
    public class PointUnitConverter
    {
        public double ToMillimeter(double valueInPoints)
        {
            return valueInPoints * 25.4 / 72.0;
        }

        public double FromMillimeter(double valueInMillimeter)
        {
            return valueInMillimeter * 72.0 / 25.4;
        }
    }
}
