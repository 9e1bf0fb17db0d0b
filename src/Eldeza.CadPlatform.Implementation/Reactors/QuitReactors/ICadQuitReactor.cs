namespace Eldeza.CadPlatform.Implementation.Reactors.QuitReactors;

/// <summary>
/// The plug-in's quit reactor that the host calls when it begins to quit: it vetoes the quit while a quit listener does not allow it.
/// </summary>
internal interface ICadQuitReactor : Prisarix.CadInterop.Reactors.ApplicationReactors.IQuitReactor
{
}
