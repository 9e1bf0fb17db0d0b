using System.Windows;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// Size available to the plan canvas, in pixels: its width, the free height, and the
/// greatest height, if any.
/// </summary>
internal readonly record struct IfcModelConstructionPlanAvailableSize(double Width, double FreeHeight, double? MaxHeight);
