namespace Eldeza.CadPlatform.Implementation.Reactors.ViewReactors;

/// <summary>
/// The plug-in's view reactor that the host calls: it implements the host's view reactor contract
/// and passes each event on to the plug-in's view listeners.
/// </summary>
internal interface ICadViewReactor
{
}
