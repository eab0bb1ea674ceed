/*
 * Collects the direct child elements of a WPF element by reading the child property of known
 * container types (items, content, children, a popup or decorator child, toolbars), keeping only
 * children that are FrameworkElements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ValleVex.Wpf.Controls
{
    public static class ChildElementsRetriever
    {
        /// <summary>
        /// Keyed by base type; each accessor reads its member through dynamic, so the property is
        /// resolved at runtime on the actual element.
        /// </summary>
        private static readonly Dictionary<Type, Func<dynamic, IEnumerable>> _childAccessorByType = new Dictionary<Type, Func<dynamic, IEnumerable>>
        {
            { typeof(ItemsControl), e => (IEnumerable)e.Items},
            { typeof(ContentControl), e => new[]{ e.Content } },
            { typeof(Panel), e => (IEnumerable)e.Children },
            { typeof(Popup), e => new[]{ e.Child } },
            { typeof(ToolBarTray), e => (IEnumerable)e.ToolBars },
            { typeof(Decorator), e => new[]{ e.Child } }
        };

        public static List<FrameworkElement> GetChildElements(FrameworkElement frameworkElement)
        {
            var children = new List<FrameworkElement>();

            foreach (var typeAccessor in _childAccessorByType)
            {
                // Every matching entry contributes, appended in dictionary enumeration order.
                if (!typeAccessor.Key.IsInstanceOfType(frameworkElement)) continue;
                // Non-element items such as data objects, strings or a null Content are dropped
                // here.
                var addedChildren = from child in typeAccessor.Value(frameworkElement).Cast<object>()
                    where child is FrameworkElement
                    select (FrameworkElement)child;

                children.AddRange(addedChildren);
            }

            return children;
        }
    }
}
