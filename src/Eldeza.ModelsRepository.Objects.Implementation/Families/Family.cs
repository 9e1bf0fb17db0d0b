/*
 * Serves as the abstract base for repository family objects, answering owner and property queries
 * through the connection data access it shares with its base class. Subclasses supply the family
 * description, which Initialize hands them through SetFamilyDescription and which lists the
 * properties the family has. Property instances are built lazily, one per field, and cached so
 * repeated lookups share one object. The read-only interface is implemented explicitly by wrapping
 * the writable results with ToReadOnly.
 */
using System.Collections.Generic;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

[ClassImplementationStatus(ImplementationStatus.Functional)]
public abstract partial class Family<TFamilyData, TFamilyDescription> : RepositoryObject<TFamilyData>, IFamily, IReadOnlyFamily
	where TFamilyData : FamilyData, new()
	where TFamilyDescription : IFamilyDescription
{
	/// <summary>
	/// Property instances built so far, by field; created on the first GetProperty.
	/// </summary>
	private Dictionary<DataValueFieldId, IPropertyInstance>? _propertyInstances;

	protected Family(
		InstanceId id,
		IRepositoryConnectionDataAccess connectionDataAccess,
		IDataDescriptor<Family<TFamilyData, TFamilyDescription>, TFamilyData, IFamily, IReadOnlyFamily> dataDescriptor)
		: base(id, connectionDataAccess, dataDescriptor)
	{
		// These checks run only after the base constructor has already received the same
		// arguments.
		connectionDataAccess.ThrowIfArgumentIsNull();
		dataDescriptor.ThrowIfArgumentIsNull();
	}

	/// <summary>
	/// Each access wraps the base instance id in a new FamilyId, so owner and value lookups use the
	/// family-typed id.
	/// </summary>
	public FamilyId Id => new FamilyId(base.Id);

	public void Initialize(TFamilyDescription familyDescription)
	{
		familyDescription.ThrowIfArgumentIsNull();
		SetFamilyDescription(familyDescription);
	}

	public bool TryGetFamilyOwnerKind(out FamilyOwnerKind familyOwnerKind)
	{
		return ConnectionDataAccess.TryGetFamilyOwnerKind(Id, out familyOwnerKind);
	}

	public bool TryGetFamilyOwner(out OneOfFamilyOwners familyOwner)
	{
		return ConnectionDataAccess.TryGetFamilyOwner(Id, out familyOwner);
	}

	public bool TryGetReadOnlyFamilyOwner(out OneOfReadOnlyFamilyOwners familyOwner)
	{
		// The owner is converted to read-only form whether or not the lookup succeeded; the
		// returned flag is what reports success.
		bool result = ConnectionDataAccess.TryGetFamilyOwner(Id, out OneOfFamilyOwners oneOf);
		familyOwner = oneOf.AsReadOnly();
		return result;
	}

	public bool ContainsProperty(DataValueFieldId fieldId)
	{
		fieldId.ThrowIfArgumentIsNull();
		// Only asks the description whether the field exists; no property instance is created or
		// cached.
		bool result = FamilyDescription.TryGetPropertyDescription(fieldId,
			out IPropertyDescription? _);
		return result;
	}

	IEnumerable<IPropertyInstance> IFamily.GetProperties()
	{
		foreach (
			IPropertyDescription property in FamilyDescription.Properties)
		{
			// Runs lazily as the caller enumerates, and each step goes through GetProperty, so a
			// full enumeration caches an instance for every described property.
			yield return GetProperty(property.PropertyId);
		}
	}

	IEnumerable<IReadOnlyPropertyInstance> IReadOnlyFamily.GetProperties()
	{
		foreach (IPropertyDescription property
			in FamilyDescription.Properties)
		{
			yield return GetProperty(property.PropertyId).ToReadOnly();
		}
	}

	public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
	{
		fieldId.ThrowIfArgumentIsNull();
		return GetProperty(fieldId).AsProperty<T>();
	}

	public T EvaluateProperty<T>(DataValueFieldId fieldId)
	{
		fieldId.ThrowIfArgumentIsNull();
		// A cached instance is preferred so evaluation matches any instance callers already hold;
		// a miss here does not create one.
		if (
			_propertyInstances != null
			&& _propertyInstances.TryGetValue(fieldId, out IPropertyInstance? readerProperty))
		{
			return readerProperty.AsProperty<T>().Evaluate().Value;
		}

		// A field the description lacks yields the schema's default for T instead of an exception,
		// e.g. whatever default the schema defines for int.
		if (
			!FamilyDescription.TryGetPropertyDescription(
				fieldId,
				out IPropertyDescription? propertyDescription))
		{
			var typeDefinition = ConnectionDataAccess.TypeDefinitionSchema.GetTypeDefinition(typeof (T));
			// The default comes back as object, so it is cast through object to return it as T.
			return (T)(object)typeDefinition.GetDefaultValue();
		}

		// The uncached path reads the value directly and leaves the cache unchanged.
		T result = ConnectionDataAccess.EvaluatePropertyValue<T>(Id, propertyDescription);
		return result;
	}

	IReadOnlyPropertyInstance<T> IReadOnlyFamily.GetProperty<T>(DataValueFieldId fieldId)
	{
		fieldId.ThrowIfArgumentIsNull();
		return GetProperty<T>(fieldId).ToReadOnly();
	}

	IReadOnlyPropertyInstance IReadOnlyFamily.GetProperty(DataValueFieldId fieldId)
	{
		fieldId.ThrowIfArgumentIsNull();
		return GetProperty(fieldId).ToReadOnly();
	}

	public IPropertyInstance GetProperty(DataValueFieldId fieldId)
	{
		fieldId.ThrowIfArgumentIsNull();

		if (_propertyInstances == null)
		{
			_propertyInstances =
				new Dictionary<DataValueFieldId, IPropertyInstance>();
		}

		if (_propertyInstances.TryGetValue(fieldId, out IPropertyInstance? result))
		{
			return result;
		}

		// Built once per field; later calls return this same instance from the cache.
		result = GetPropertyInstance(Id,
			FamilyDescription.GetPropertyDescription(fieldId));

		_propertyInstances.Add(fieldId, result);
		return result;
	}

	public void ClearTransientValue(DataValueFieldId fieldId)
	{
		fieldId.ThrowIfArgumentIsNull();
		// Clears only the transient value keyed by this family's id and the field; cached
		// instances are not touched.
		ConnectionDataAccess.TransientWriteAccess().ClearInstanceValue(
			new(Id, fieldId));
	}

	public IReadOnlyFamily AsReadOnly()
	{
		// Returns the same object, not a wrapper, so a caller can cast it back to the writable
		// type.
		return this;
	}

	/// <summary>
	/// The description of the family's properties.
	/// </summary>
	public abstract IFamilyDescription FamilyDescription { get; }

	/// <summary>
	/// The position of each property in the family's ordering.
	/// </summary>
	public abstract IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder { get; set; }

	/// <summary>
	/// Stores what the family keeps of its description.
	/// </summary>
	protected abstract void SetFamilyDescription(TFamilyDescription familyDescription);

	/// <summary>
	/// The family's facade of the given type.
	/// </summary>
	public abstract TFacade As<TFacade>() where TFacade : class;
}
