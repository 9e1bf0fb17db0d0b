using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors.DeserializationReactors
{
    /// <summary>
    /// The plug-in's deserialization reactor that the host calls: it passes each object read on to
    /// the plug-in's deserialization listeners.
    /// </summary>
    [PublicAPI]
    public interface ICadDbObjectDeserializationReactor : Prisarix.CadInterop.Reactors.ObjectReactors.IDbObjectDeserializationReactor
    {
    }
}
