namespace Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors;

/// <summary>
/// Adds the plug-in's input context reactor to each document the host creates, and removes it before the document is destroyed.
/// </summary>
internal interface IInputContextDocumentReactor : Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor
{
}
