namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

/// <summary>
/// Adds the plug-in's selection set reactor to each document the host creates and removes it
/// before the document is destroyed; it also implements the host's document manager reactor
/// contract.
/// </summary>
internal interface ISelectionSetReactorSubscriptionApplier
{
}
