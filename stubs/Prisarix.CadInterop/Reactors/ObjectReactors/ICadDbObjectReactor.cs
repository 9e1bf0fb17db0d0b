// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's object reactor contract.
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.ObjectReactors
{
    /// <summary>
    /// Told of what happens to the database objects it is attached to.
    /// </summary>
    public interface ICadDbObjectReactor
    {
        void Cancelled(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void Copied(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject, ICadDbObjectReadOnly newObject);

        void Erased(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject, bool erased);

        void Goodbye(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void OpenedForModify(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void Modified(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void SubObjModified(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void ModifyUndone(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void ModifiedXData(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void Unappended(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void Reappended(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject);

        void ObjectClosed(CadEnvironment cadEnvironment, ObjectId id);
    }
}
