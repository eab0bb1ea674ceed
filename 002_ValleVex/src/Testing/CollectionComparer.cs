using System.Collections.Generic;
using System.Linq;
using ValleVex.Logic.Generics;

namespace ValleVex.Testing
{
    public class CollectionComparer
    {
        /// <summary>
        /// Compares the generic lists. Checks if y contains all the id:s in x
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public bool DoesContainTheExactSameIdsIgnoringOrder<T>(IEnumerable<T> x, IEnumerable<T> y) where T : IIdentifiable
        {
            // If they are not of same lenght we definatley can not be sure that both x and y contains the same ids
            if (x.Count() != y.Count()) return false;
            
            // Duplicates are not counted: ids {1,1,2} against {1,2,2} pass, because each id of x
            // appears somewhere in y.
            return DoesEveryIdInXExistInY(x, y);
        }

        /// <summary>
        /// Asserts x and y have the same length and contains the same element in the same order
        /// </summary>
        /// <typeparam name="T">Type of lists</typeparam>
        /// <param name="x">First list</param>
        /// <param name="y">Second list</param>
        public bool DoesContainTheExactSameIds<T>(IEnumerable<T> x, IEnumerable<T> y) where T : IIdentifiable
        {
            if (x.Count() != y.Count())
                return false;

            // ElementAt re-walks non-list sequences for each index, making this quadratic for lazy
            // enumerables.
            for (var i = 0; i < x.Count(); i++)
            {
                if (x.ElementAt(i).Id != y.ElementAt(i).Id)
                    return false;
            }
            return true;
        }

        private bool DoesEveryIdInXExistInY<T>(IEnumerable<T> x, IEnumerable<T> y) where T : IIdentifiable
        {
            foreach (var item in x)
            {
                if (!y.Any(otherItem => otherItem.Id == item.Id))
                {
                    return false;
                }
            }

            return true;
        }
        
        public bool DoesContainTheExactSameInstances<T>(IEnumerable<T> x, IEnumerable<T> y)
        {
            // If they are not of same length we definitely can not be sure that both x and y contains the same instaces
            if (x.Count() != y.Count()) return false;

            for (var i = 0; i < x.Count(); i++)
            {
                // Uses the items' Equals; a null element in x throws.
                if (!x.ElementAt(i).Equals(y.ElementAt(i)))
                    return false;
            }
            return true;
        }

        public bool DoesContainTheExactSameInstancesIgnoringOrder<T>(IEnumerable<T> x, IEnumerable<T> y)
        {
            // If they are not of same length we definitely can not be sure that both x and y contains the same instaces
            if (x.Count() != y.Count()) return false;

            foreach (var itemInX in x)
            {
                // Counts occurrences per value, so multiplicity matters: {a,a,b} against {a,b,b}
                // fails, because a appears 2 times versus 1.
                var itemsInXWithSameValue = x.Count(i => i.Equals(itemInX));
                var itemsInYWithSameValue = y.Count(i => i.Equals(itemInX));

                if (itemsInXWithSameValue != itemsInYWithSameValue) return false;
            }

            return true;
        }
    }
}
