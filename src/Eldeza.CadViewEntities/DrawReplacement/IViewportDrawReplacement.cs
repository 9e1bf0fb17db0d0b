namespace Eldeza.CadViewEntities.DrawReplacement;

/// <summary>
/// A replacement of an instance's viewport draw; the viewport draw replacement registrator registers
/// each class marked <see cref="ViewportReplacementAttribute"/> as one.
/// </summary>
public interface IViewportDrawReplacement : IDrawReplacement<IGiViewportDraw>;
