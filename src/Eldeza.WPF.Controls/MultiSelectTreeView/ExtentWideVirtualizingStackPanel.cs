/*
 * Vertical stack panel that, when hosted in a scroll viewer, arranges its children at least as
 * wide as the scroll extent while reporting the size it was given.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

public sealed class ExtentWideVirtualizingStackPanel : VirtualizingStackPanel
{
    protected override Size ArrangeOverride(Size arrangeSize)
    {
        if (ScrollOwner is null || Orientation != Orientation.Vertical)
        {
            return base.ArrangeOverride(arrangeSize);
        }

        // For example, given 300 wide with an extent of 450, children are arranged at 450 and the
        // parent still sees 300.
        var actualWidthSize = arrangeSize with { Width = Math.Max(arrangeSize.Width, ExtentWidth) };
        _ = base.ArrangeOverride(actualWidthSize);
        return arrangeSize;
    }
}
