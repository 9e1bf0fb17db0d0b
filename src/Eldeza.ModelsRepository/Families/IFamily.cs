using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Families;

/// <summary>
/// <para>Provides a family to interact with.</para>
///  <para>All not read-only families must implement this interface.</para>
///  <para>This interface allows you to get access to facades of this family.</para>
/// </summary>
public interface IFamily : IReadWriteRepositoryObject
{
	/// <summary>
	/// Identifier of the family, separate from the Id of the underlying repository object.
	/// </summary>
	public FamilyId Id { get; }
	
	/// <summary>
	/// Description that defines the properties and the facade identifier of this family.
	/// </summary>
	public IFamilyDescription FamilyDescription { get; }
	
	/// <summary>
	/// Maps a property field to its display position; replace the whole dictionary to reorder
	/// properties.
	/// </summary>
	public IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder { get; set; }
	
	/// <returns>
	/// <para>true if this family was retrieved from a connected models repository,</para>
	/// <para>false otherwise.</para>
	/// </returns>
	public bool TryGetFamilyOwnerKind(out FamilyOwnerKind familyOwnerKind);
	
	/// <returns>
	/// <para>true if the family was retrieved from a connected models repository and its owner was successfully retrieved,</para>
	/// <para>false otherwise.</para>
	/// </returns>
	public bool TryGetFamilyOwner(out OneOfFamilyOwners familyOwner);

	/// <summary>
	/// Returns the writable property instances of this family.
	/// </summary>
	public IEnumerable<IPropertyInstance> GetProperties();
	
	/// <summary>
	/// Returns a typed property instance; the type argument must match the property value type.
	/// </summary>
	public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId);
	
	/// <summary>
	/// Returns a property instance without its value type.
	/// </summary>
	public IPropertyInstance GetProperty(DataValueFieldId fieldId);
	
	/// <summary>
	/// Provides an accessor of this family that offers only read access or returns a read-only value.
	/// </summary>
	public IReadOnlyFamily AsReadOnly();
	
	/// <summary>
	/// Provides a facade of this family.
	/// </summary>
	/// <typeparam name="TFacade">A type of facade.</typeparam>
	public TFacade As<TFacade>() where TFacade : class;
}

/// <summary>
/// <para>A family that is initialized with a description of a specified type.</para>
/// </summary>
/// <typeparam name="TDescription">A type of the family description.</typeparam>
public interface IFamily<in TDescription> : IFamily
	where TDescription : class, IFamilyDescription
{
	/// <summary>
	/// Binds the description to this family; the contravariant parameter lets a family accept more
	/// specific descriptions.
	/// </summary>
	public void Initialize(TDescription familyDescription);
}

/// <summary>
/// The family that can be retrieved only from <see cref="Connection.IRepositoryConnectionReadAccess"/>.
/// </summary>
public interface IReadOnlyFamily : IReadOnlyRepositoryObject
{
	/// <summary>
	/// Identifier of the family, separate from the Id of the underlying repository object.
	/// </summary>
	public FamilyId Id { get; }
	
	/// <returns>
	/// <para>true if this family was retrieved from a connected models repository and its owner was successfully retrieved,</para>
	/// <para>false otherwise.</para>
	/// </returns>
	public bool TryGetReadOnlyFamilyOwner(out OneOfReadOnlyFamilyOwners familyOwner);
	
	/// <summary>
	/// Description that defines the properties of this family.
	/// </summary>
	public IFamilyDescription FamilyDescription { get; }
	
	/// <summary>
	/// Display position of each property; read-only here, while the writable family allows setting
	/// it.
	/// </summary>
	public IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder { get; }
	
	/// <summary>
	/// Check this before calling GetProperty when the field may not belong to this family.
	/// </summary>
	public bool ContainsProperty(DataValueFieldId fieldId);
	
	/// <summary>
	/// Returns the property instances of this family in read-only form.
	/// </summary>
	public IEnumerable<IReadOnlyPropertyInstance> GetProperties();
	
	/// <summary>
	/// Returns a read-only property instance without its value type.
	/// </summary>
	public IReadOnlyPropertyInstance GetProperty(DataValueFieldId fieldId);
	
	/// <summary>
	/// Returns a typed read-only property instance; the type argument must match the property value
	/// type.
	/// </summary>
	public IReadOnlyPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId);
	
	/// <summary>
	/// Returns the evaluated value of the property, which may come from a formula or dependency,
	/// rather than the raw stored input.
	/// </summary>
	public T EvaluateProperty<T>(DataValueFieldId fieldId);
	
	/// <summary>
	/// Provides a facade of this family.
	/// </summary>
	/// <typeparam name="TFacade">A type of facade.</typeparam>
	public TFacade As<TFacade>() where TFacade : class;
}
