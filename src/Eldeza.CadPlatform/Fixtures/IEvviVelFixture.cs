namespace Eldeza.CadPlatform.Fixtures;

/// <summary>
/// The fixture of the EvviVel host: components that require it are registered only inside it.
/// </summary>
public interface IEvviVelFixture;
