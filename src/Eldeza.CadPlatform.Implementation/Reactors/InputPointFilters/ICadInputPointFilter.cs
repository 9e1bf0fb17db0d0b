namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;

/// <summary>
/// The plug-in's input point filter that the host calls for each document: it asks the plug-in's filter listener.
/// </summary>
internal interface ICadInputPointFilter : Prisarix.CadInterop.Reactors.InputPointFiltering.IInputPointFilter
{
}
