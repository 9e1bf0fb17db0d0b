namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointMonitors;

/// <summary>
/// The plug-in's input point monitor that the host calls for each document: it asks the plug-in's monitors and joins their tooltip texts.
/// </summary>
internal interface ICadInputPointMonitor : Prisarix.CadInterop.Reactors.InputPointMonitoring.IInputPointMonitor
{
}
