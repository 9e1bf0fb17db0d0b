using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Families;

/// <summary>
/// <para>Basic interface for the description of a family type.</para>
/// </summary>
public interface IFamilyDescription : IFamilyFacadeIdProvider
{
	/// <summary>
	/// <para>A basic or deriving type of <see cref="IFamily"/>.</para>
	/// </summary>
	public System.Type FamilyType { get; }

	/// <summary>
	/// Display name of the family type.
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// Declared flag of the description; its effect is decided by the code that reads it.
	/// </summary>
	public bool IsNecessary { get; }

	/// <summary>
	/// Declared accessibility of the family type.
	/// </summary>
	public FamilyAccessibility Accessibility { get; }
	
	/// <summary>
	/// <para>Indicates whether the connection process should check for cyclic dependencies when attaching or changing instances of the family.</para>
	/// </summary>
	public bool DisallowCyclicDependenciesAtComponentLevel { get; }

	/// <summary>
	/// Marks a family type with a single instance per owner, matching the constraint used by
	/// attaching facades.
	/// </summary>
	public bool IsSingleFamily { get; }
	
	/// <summary>
	/// All property descriptions declared by this family type.
	/// </summary>
	public IEnumerable<IPropertyDescription> Properties { get; }

	/// <summary>
	/// Use TryGetPropertyDescription when the field may not be declared.
	/// </summary>
	public IPropertyDescription GetPropertyDescription(DataValueFieldId fieldId);
	
	/// <summary>
	/// Returns false, leaving the out value possibly null, when the field is not declared.
	/// </summary>
	public bool TryGetPropertyDescription(DataValueFieldId fieldId, [MaybeNullWhen(false)] out IPropertyDescription propertyDescription);

	/// <summary>
	/// Creates a family instance for a model through the given connection.
	/// </summary>
	public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, ModelId modelId);
	
	/// <summary>
	/// Creates a family instance bound to an existing repository object through the given
	/// connection.
	/// </summary>
	public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId);
}
