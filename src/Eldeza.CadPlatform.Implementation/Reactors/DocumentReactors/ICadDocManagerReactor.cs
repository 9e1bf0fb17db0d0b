namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors
{
    /// <summary>
    /// The plug-in's document manager reactor that the host calls: it passes each document event
    /// on to the plug-in's document listeners.
    /// </summary>
    internal interface ICadDocManagerReactor : Prisarix.CadInterop.Reactors.ApplicationReactors.IDocManagerReactor
    {
    }
}
