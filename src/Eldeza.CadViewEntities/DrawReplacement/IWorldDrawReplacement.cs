namespace Eldeza.CadViewEntities.DrawReplacement;

/// <summary>
/// A replacement of an instance's world draw; the world draw replacement registrator registers each
/// class marked <see cref="WorldDrawReplacementAttribute"/> as one.
/// </summary>
public interface IWorldDrawReplacement : IDrawReplacement<IGiWorldDraw>;
