/*
 * Flattens a two-dimensional array lazily in row-major order, giving one selector result per
 * element; a 2×3 array is read [0,0], [0,1], [0,2], [1,0], [1,1], [1,2].
 */
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Server
{
    public static class ArrayExtensions
    {
        public static IEnumerable<TOut> SelectMany<T, TOut>(this T[,] array, Func<T, TOut> selector)
        {
            int dimOne = array.GetLength(0);
            int dimTwo = array.GetLength(1);

            for (int i = 0; i < dimOne; ++i)
            {
                for (int j = 0; j < dimTwo; ++j)
                {
                    yield return selector(array[i, j]);
                }
            }
        }
    }
}
