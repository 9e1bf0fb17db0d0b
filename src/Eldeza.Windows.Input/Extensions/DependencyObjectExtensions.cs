using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Eldeza.Windows.Input.Extensions;

/// <summary>
/// Searches of the element tree around an element.
/// </summary>
public static class DependencyObjectExtensions
{
    /// <summary>
    /// Finds the element itself or its nearest ancestor of type <typeparamref name="T"/>, climbing the visual tree
    /// (the logical tree for content elements).
    /// </summary>
    public static bool TryGetParentOfType<T>(this DependencyObject dependencyObject, [NotNullWhen(true)] out T? parent)
        where T : DependencyObject
    {
        Guard.ThrowIf.Argument.IsNull(dependencyObject);

        for (DependencyObject? current = dependencyObject; current != null; current = GetParent(current))
        {
            if (current is T found)
            {
                parent = found;
                return true;
            }
        }

        parent = null;
        return false;
    }

    /// <summary>
    /// Finds the nearest descendant of type <typeparamref name="T"/> in the visual tree, level by level.
    /// </summary>
    public static bool TryGetChildOfType<T>(this DependencyObject dependencyObject, [NotNullWhen(true)] out T? child)
        where T : DependencyObject
    {
        Guard.ThrowIf.Argument.IsNull(dependencyObject);

        var queue = new Queue<DependencyObject>();
        queue.Enqueue(dependencyObject);
        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            for (var index = 0; index < VisualTreeHelper.GetChildrenCount(current); index++)
            {
                var visualChild = VisualTreeHelper.GetChild(current, index);
                if (visualChild is T found)
                {
                    child = found;
                    return true;
                }

                queue.Enqueue(visualChild);
            }
        }

        child = null;
        return false;
    }

    private static DependencyObject? GetParent(DependencyObject dependencyObject) =>
        dependencyObject is Visual or Visual3D
            ? VisualTreeHelper.GetParent(dependencyObject)
            : LogicalTreeHelper.GetParent(dependencyObject);
}
