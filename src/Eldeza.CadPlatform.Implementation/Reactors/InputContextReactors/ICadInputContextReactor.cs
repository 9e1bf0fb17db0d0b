namespace Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors;

/// <summary>
/// The plug-in's input context reactor that the host calls for each document: it passes each event on to the plug-in's input context listeners.
/// </summary>
internal interface ICadInputContextReactor : Prisarix.CadInterop.Reactors.InputContextReactors.IInputContextReactor
{
}
