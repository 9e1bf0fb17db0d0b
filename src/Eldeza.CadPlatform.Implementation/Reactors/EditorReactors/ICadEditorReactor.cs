namespace Eldeza.CadPlatform.Implementation.Reactors.EditorReactors;

/// <summary>
/// The plug-in's editor reactor that the host calls: it passes each event on to the plug-in's
/// editor listeners.
/// </summary>
internal interface ICadEditorReactor : Prisarix.CadInterop.Reactors.ApplicationReactors.IEditorReactor
{
}
