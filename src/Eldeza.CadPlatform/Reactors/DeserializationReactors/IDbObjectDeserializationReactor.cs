/*
 * Two ObjectDeserialized overloads, one for CadDbObjectBase and one for CadDbEntityBase. Which one
 * is called is picked at compile time from the argument's static type.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Eldeza.CadPlatform.Reactors.DeserializationReactors
{
    [PublicAPI]
    public interface IDbObjectDeserializationReactor
    {
        void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbObjectBase cadDbObjectBase);

        void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbEntityBase cadDbEntityBase);
    }
}
