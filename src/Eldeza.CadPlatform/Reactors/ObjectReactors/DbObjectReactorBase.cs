/*
 * Base for reactors that observe database objects of TObservedType. Every callback is implemented
 * as an empty virtual method, so a subclass overrides only the events it needs, and the rest do
 * nothing. Each callback receives the CAD environment alongside the object it concerns.
 */
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
	/// <summary>
	/// TObservedType is restricted to reference types implementing ICadDbObjectReadOnly, matching
	/// what IDbObjectReactor is instantiated with.
	/// </summary>
	public abstract class
		DbObjectReactorBase<TObservedType> : IDbObjectReactor<TObservedType>
		where TObservedType : class, ICadDbObjectReadOnly
	{
		public virtual void ThisReactorWasAddedForExistingObject(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void ThisReactorWasAddedForCreatedObject(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void ThisReactorWasRemovedForObject(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void Cancelled(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		/// <summary>
		/// Receives both the source object and the newly made copy, both of the observed type.
		/// </summary>
		public virtual void Copied(CadEnvironment cadEnvironment, TObservedType dbObject, TObservedType newObject)
		{
		}

		/// <summary>
		/// The erased flag is passed in as a separate bool; the base ignores it like every other
		/// argument.
		/// </summary>
		public virtual void Erased(CadEnvironment cadEnvironment, TObservedType dbObject, bool erased)
		{
		}

		public virtual void Goodbye(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void OpenedForModify(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void Modified(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void SubObjModified(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void ModifyUndone(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void ModifiedXData(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void Unappended(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		public virtual void Reappended(CadEnvironment cadEnvironment, TObservedType dbObject)
		{
		}

		/// <summary>
		/// Unlike the other callbacks, this one gets only the ObjectId, not the observed object.
		/// </summary>
		public virtual void ObjectClosed(CadEnvironment cadEnvironment, ObjectId id)
		{
		}
	}
}
