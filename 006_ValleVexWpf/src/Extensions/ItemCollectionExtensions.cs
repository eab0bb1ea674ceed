using System.Collections.Generic;
using System.Windows.Controls;

namespace ValleVex.Wpf.Extensions
{
    public static class ItemCollectionExtensions
    {
        /// <summary>
        /// Replaces all items with the given ones.
        /// </summary>
        public static void ResetTo(this ItemCollection items, IEnumerable<object> newItems)
        {
            items.Clear();
            foreach (var item in newItems)
            {
                items.Add(item);
            }
        }
    }
}
