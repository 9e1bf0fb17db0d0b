/*
 * Holds one immutable label whose position and width are plain doubles and whose alignment is a
 * WPF TextAlignment; only the text is checked, and null text is rejected.
 */
using System.Windows;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// The logical placement, content, and alignment of one canvas label.
/// </summary>
internal sealed class IfcModelConstructionCanvasLabelViewModel
{
    internal IfcModelConstructionCanvasLabelViewModel(double left, double top, double width, string text, TextAlignment alignment)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        Left = left;
        Top = top;
        Width = width;
        Text = text;
        Alignment = alignment;
    }

    public double Left { get; }

    public double Top { get; }

    public double Width { get; }

    public string Text { get; }

    public TextAlignment Alignment { get; }
}
