namespace Eldeza.WPF.Controls;

/// <summary>
/// An item that shows a tooltip.
/// </summary>
public interface ITooltipProvider
{
    string Tooltip { get; }
}
