using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.ObjectsProperties;

/// <summary>
/// <para>Represents a base behavior of a model repository property.</para>
/// </summary>
public interface IPropertyInstanceBase
{
	/// <summary>
	/// <para>An identifier of the field that contains a value of this property.</para>
	/// </summary>
	public InstanceFieldId FieldId { get; }
	
	/// <summary>
	/// Runtime type of the value.
	/// </summary>
	public System.Type ValueType { get; }
	
	/// <summary>
	/// Metadata of this property.
	/// </summary>
	public IPropertyDescription PropertyDescription { get; }
	
	/// <summary>
	/// <para>true if this property is defined with either a non-null user input or a formula in a repository connection actual context, false otherwise.</para>
	/// </summary>
	public bool IsDefined { get; }
	
	/// <summary>
	/// <para>true if this property's value is undefined and will be automatically calculated by default formula, regardless dependent from another value.</para>
	/// </summary>
	public bool IsDefault { get; }
	
	/// <summary>
	/// <para>true if this property's value can be set or cleared by an owner models repository connection.</para>
	/// <para>false if in read-only mode.</para>
	/// </summary>
	public bool IsEditable { get; }
	
	/// <summary>
	/// <para>true if this property can be read-write by default in scope of an owner object it belongs to, false otherwise.</para>
	/// </summary>
	public bool IsUnlocked { get; }
	
	/// <summary>
	/// <para>true if this property can be read-write by default within any object derived from its owner predecessor object, at once.</para>
	/// </summary>
	public bool IsUnlockEditable { get; }

	/// <summary>
	/// <para>true if this property can contain a constant.</para>
	/// </summary>
	public bool IsConstantAllowed { get; }
}
