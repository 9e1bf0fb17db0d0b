namespace Eldeza.CadPlatform.Implementation.Reactors.SelectionSetReactors;

/// <summary>
/// The plug-in's selection set reactor that the host calls for each document: it also implements
/// the host's selection set reactor contract and passes each change on to the plug-in's selection
/// listeners.
/// </summary>
internal interface ICadSelectionSetReactor
{
}
