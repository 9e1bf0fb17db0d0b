namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointMonitors;

/// <summary>
/// Adds the plug-in's input point monitor to each document the host creates, and removes it before the document is destroyed.
/// </summary>
internal interface IInputPointMonitorDocumentReactor : Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor
{
}
