/*
 * Routes every mapped property whose declared type is exactly AcMatrix to AcMatrixUserType, so
 * those properties are stored as nine double columns.
 */
using ValleVex.AcMath;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.AcceptanceCriteria;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;

namespace ValleVex.Database.Conventions
{
    public class AcMatrixUserTypeConvention : IUserTypeConvention
    {
        public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            criteria.Expect(x => x.Property.PropertyType.Equals(typeof(AcMatrix)));
        }

        public void Apply(IPropertyInstance instance)
        {
            instance.CustomType(typeof(AcMatrixUserType));
        }
    }
}
