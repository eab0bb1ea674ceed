/*
 * Gives writable properties whose type passes IsSubclassOfGenericType against
 * SuperEnumGenericBase<,> a SuperEnumUserType built for that concrete type and its id type.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.AcceptanceCriteria;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;

namespace ValleVex.Database.Conventions
{
    public class SuperEnumConvention : IUserTypeConvention
    {
        public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            criteria.Expect(x => x.Property.PropertyType.IsSubclassOfGenericType(typeof(Utils.SuperEnumGenericBase<,>)) &&
                                 x.Property.CanWrite);
        }

        public void Apply(IPropertyInstance instance)
        {
            // Walks up the base types until it reaches the closed SuperEnumGenericBase<T, TId>,
            // whose arguments reveal the id type. For a type Color deriving from
            // SuperEnumGenericBase<Color, int>, the result is SuperEnumUserType<Color, int>. The
            // walk relies on Accept having matched such a base.
            var foundOnBaseClass = instance.Property.PropertyType;
            while (!foundOnBaseClass.IsGenericType ||
                    (foundOnBaseClass.IsGenericType && foundOnBaseClass.GetGenericTypeDefinition() != typeof(Utils.SuperEnumGenericBase<,>)))
            {
                foundOnBaseClass = foundOnBaseClass.BaseType;
            }

            var genericTypes = foundOnBaseClass.GetGenericArguments();
            instance.CustomType(typeof(SuperEnumUserType<,>).MakeGenericType(instance.Property.PropertyType, genericTypes[1]));
        }
    }
}
