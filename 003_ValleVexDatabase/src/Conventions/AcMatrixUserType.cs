/*
 * Maps a 3×3 AcMatrix onto nine double columns as an NHibernate composite user type. Cell i of the
 * flattened order sits at row i / 3, column i % 3. The property accessors, the reader, the writer,
 * Replace and the generated names all use this same mapping, so column names, read order and
 * parameter positions stay aligned. Because the type is mutable, NHibernate copies matrices
 * through DeepCopy for its snapshots and cache entries.
 */
using System;
using System.Data.Common;
using ValleVex.AcMath;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Type;
using NHibernate.UserTypes;

namespace ValleVex.Database.Conventions
{
    public class AcMatrixUserType : ICompositeUserType
    {
        public object GetPropertyValue(object component, int property)
        {
            // Property indexes run 0 to 8 row by row; for example property 5 gives row 1, column
            // 2, which matches the name Row1Col2.
            return ((AcMatrix)component)[property / 3, property % 3];
        }

        public void SetPropertyValue(object component, int property, object value)
        {
            ((AcMatrix)component)[property / 3, property % 3] = (double)value;
        }

        public bool Equals(object x, object y)
        {
            if (x == y) return true;
            if (x == null || y == null) return false;
            return x.Equals(y);
        }

        public int GetHashCode(object x)
        {
            return x.GetHashCode();
        }

        public object NullSafeGet(DbDataReader dr, string[] names, ISessionImplementor session, object owner)
        {
            if (dr == null) return null;

            // The matrix is always 3×3, so names must supply at least nine columns, read in the
            // same row-major order as PropertyNames.
            var matrix = new AcMatrix(3,3);

            for (int i = 0; i < 9; i++)
            {
                matrix[i / 3, i % 3] = (double)NHibernateUtil.Double.NullSafeGet(dr, names[i], session, owner);
            }

            return matrix;
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, bool[] settable, ISessionImplementor session)
        {
            // A null matrix has no column form, so writing one is refused.
            if (value == null)
                throw new InvalidOperationException();

            var matrix = (AcMatrix)value;

            for (int i = 0; i < 9; i++)
            {
                // The nine cells take consecutive parameters starting at index; for example index
                // 4 fills parameters 4 through 12.
                NHibernateUtil.Double.NullSafeSet(cmd, matrix[i / 3, i % 3], i + index, session);
            }
        }

        public object DeepCopy(object value)
        {
            return ((AcMatrix)value).Copy();
        }

        public object Disassemble(object value, ISessionImplementor session)
        {
            return DeepCopy(value);
        }

        public object Assemble(object cached, ISessionImplementor session, object owner)
        {
            return DeepCopy(cached);
        }

        public object Replace(object original, object target, ISessionImplementor session, object owner)
        {
            var originalAcMatrix = (AcMatrix)original;
            var targetAcMatrix = (AcMatrix)target;

            // Copies each cell into the target instead of returning original, so the target keeps
            // its identity and only its values change.
            for (int i = 0; i < 9; i++)
            {
                targetAcMatrix[i / 3, i % 3] = originalAcMatrix[i / 3, i % 3];
            }

            return targetAcMatrix;
        }

        public string[] PropertyNames
        {
            get
            {
                var names = new string[9];

                for (int i = 0; i < 9; i++)
                {
                    // Produces Row0Col0 through Row2Col2, in the same order the reader and writer
                    // walk the cells.
                    names[i] = $"Row{i / 3}Col{i % 3}";
                }

                return names;
            }
        }
        public IType[] PropertyTypes
        { 
            get
            {
                var types = new IType[9] {
                    NHibernateUtil.Double, NHibernateUtil.Double, NHibernateUtil.Double,
                    NHibernateUtil.Double, NHibernateUtil.Double, NHibernateUtil.Double,
                    NHibernateUtil.Double, NHibernateUtil.Double, NHibernateUtil.Double };

                return types;
            }
        }

        public Type ReturnedClass { get { return typeof(AcMatrix); } }
        public bool IsMutable { get { return true; } }
    }
}
