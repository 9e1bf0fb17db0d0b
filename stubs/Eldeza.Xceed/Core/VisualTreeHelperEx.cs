// Stands in for VisualTreeHelperEx of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows;
using System.Windows.Media;

namespace Eldeza.Xceed.Wpf.Toolkit.Core.Utilities
{
    /// <summary>
    /// Searches the visual tree.
    /// </summary>
    public static class VisualTreeHelperEx
    {
        /// <summary>
        /// The first descendant of <paramref name="element"/> of type <typeparamref name="T"/>, breadth first, or null.
        /// </summary>
        public static T? FindDescendantByType<T>(Visual? element) where T : Visual
        {
            if (element == null)
                return null;

            var pending = new System.Collections.Generic.Queue<DependencyObject>();
            pending.Enqueue(element);
            while (pending.Count > 0)
            {
                var current = pending.Dequeue();
                var count = VisualTreeHelper.GetChildrenCount(current);
                for (var i = 0; i < count; i++)
                {
                    var child = VisualTreeHelper.GetChild(current, i);
                    if (child is T found)
                        return found;
                    pending.Enqueue(child);
                }
            }

            return null;
        }
    }
}
