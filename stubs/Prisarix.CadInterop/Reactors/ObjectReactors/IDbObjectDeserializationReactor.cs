// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's deserialization reactor contract.
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Prisarix.CadInterop.Reactors.ObjectReactors
{
    /// <summary>
    /// Told of each custom object and entity the host reads from a file.
    /// </summary>
    public interface IDbObjectDeserializationReactor
    {
        void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbObjectBase cadDbObjectBase);

        void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbEntityBase cadDbEntityBase);
    }
}
