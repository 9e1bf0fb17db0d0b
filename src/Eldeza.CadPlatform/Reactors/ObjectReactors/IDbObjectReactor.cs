/*
 * Per-object reactor for database objects of TObservedType, limited to classes implementing
 * ICadDbObjectReadOnly. Separate callbacks tell whether the reactor was attached to an existing
 * object or a created one, and when it was removed. Change, erase, undo, xdata and append events
 * each pass the environment and the observed object.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
    /// <summary>
    /// Contravariant in TObservedType, so a reactor written for a base object type can serve a
    /// derived one.
    /// </summary>
    [PublicAPI]
    public interface IDbObjectReactor<in TObservedType> where TObservedType : class, ICadDbObjectReadOnly
    {
        void ThisReactorWasAddedForExistingObject(CadEnvironment cadEnvironment, TObservedType dbObject);

        void ThisReactorWasAddedForCreatedObject(CadEnvironment cadEnvironment, TObservedType dbObject);

        void ThisReactorWasRemovedForObject(CadEnvironment cadEnvironment, TObservedType dbObject);

        void Cancelled(CadEnvironment cadEnvironment, TObservedType dbObject);

        /// <summary>
        /// Receives both the source object and the new copy.
        /// </summary>
        void Copied(CadEnvironment cadEnvironment, TObservedType dbObject, TObservedType newObject);

        void Erased(CadEnvironment cadEnvironment, TObservedType dbObject, bool erased);

        void Goodbye(CadEnvironment cadEnvironment, TObservedType dbObject);

        void OpenedForModify(CadEnvironment cadEnvironment, TObservedType dbObject);

        void Modified(CadEnvironment cadEnvironment, TObservedType dbObject);

        void SubObjModified(CadEnvironment cadEnvironment, TObservedType dbObject);

        void ModifyUndone(CadEnvironment cadEnvironment, TObservedType dbObject);

        void ModifiedXData(CadEnvironment cadEnvironment, TObservedType dbObject);

        void Unappended(CadEnvironment cadEnvironment, TObservedType dbObject);

        void Reappended(CadEnvironment cadEnvironment, TObservedType dbObject);

        /// <summary>
        /// The only callback given an ObjectId instead of the observed object.
        /// </summary>
        void ObjectClosed(CadEnvironment cadEnvironment, ObjectId id);
    }
}
