using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ValleVex.Wpf.Extensions
{
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// True when neither the object nor any element in its logical tree has a validation error.
        /// </summary>
        public static bool IsValid(this DependencyObject dependencyObject)
        {
            return !System.Windows.Controls.Validation.GetHasError(dependencyObject) &&
                   LogicalTreeHelper.GetChildren(dependencyObject).OfType<DependencyObject>().All(IsValid);
        }

        /// <summary>
        /// The window that hosts the object, or null.
        /// </summary>
        public static Window GetParentWindow(this DependencyObject dependencyObject)
        {
            return Window.GetWindow(dependencyObject);
        }

        /// <summary>
        /// True when some visual (or, for content elements, logical) parent is a T.
        /// </summary>
        public static bool HasVisualParentOfType<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            var parent = GetParent(dependencyObject);
            while (parent != null)
            {
                if (parent is T)
                {
                    return true;
                }

                parent = GetParent(parent);
            }

            return false;
        }

        private static DependencyObject GetParent(DependencyObject dependencyObject)
        {
            return dependencyObject is Visual || dependencyObject is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(dependencyObject)
                : LogicalTreeHelper.GetParent(dependencyObject);
        }
    }
}
