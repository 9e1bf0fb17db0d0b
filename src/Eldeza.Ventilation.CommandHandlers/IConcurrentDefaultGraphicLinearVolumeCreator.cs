namespace Eldeza.Ventilation.CommandHandlers;

/// <summary>
/// The creator used when no other <see cref="IConcurrentGraphicLinearVolumeCreator"/> supports the command.
/// </summary>
public interface IConcurrentDefaultGraphicLinearVolumeCreator : IConcurrentGraphicLinearVolumeCreator;
