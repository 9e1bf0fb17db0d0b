namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;

/// <summary>
/// Sets the plug-in's input point filter on each document the host creates, and removes it before the document is destroyed.
/// </summary>
internal interface IInputPointFilterDocumentReactor : Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor
{
}
