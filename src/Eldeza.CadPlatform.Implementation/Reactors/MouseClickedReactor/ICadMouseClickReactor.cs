namespace Eldeza.CadPlatform.Implementation.Reactors.MouseClickedReactor;

/// <summary>
/// The plug-in's mouse click reactor that the host calls: it passes each click on to the plug-in's
/// mouse click listeners.
/// </summary>
internal interface ICadMouseClickReactor : Prisarix.CadInterop.Reactors.MouseClickReactor.IMouseClickReactor
{
}
