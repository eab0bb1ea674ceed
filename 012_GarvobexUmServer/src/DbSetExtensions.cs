/*
 * Wraps FirstOrDefaultAsync so that a query with no matching row gives an empty Maybe rather than
 * null.
 */
using ValleVex;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Garvobex.Um.Server
{
    public static class DbSetExtensions
    {
        public static async Task<Maybe<T>> FirstOrNothingAsync<T>(this DbSet<T> set,
      Expression<System.Func<T, bool>> predicate) where T : class => (await set.FirstOrDefaultAsync(predicate)).ToMaybe();

    }
}
