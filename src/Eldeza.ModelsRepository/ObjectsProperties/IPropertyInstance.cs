using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.ObjectsProperties;

/// <summary>
/// Writable property instance; every setter throws when the property is read-only.
/// </summary>
public interface IPropertyInstance : IPropertyInstanceBase
{
	/// <summary>
	/// <para>Sets a new value to this property.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void SetUntypedValue(object? value);
	
	/// <summary>
	/// <para>Sets the correct formula to this property.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void SetValueFormula(ConstantList<InstanceFieldId> variables, string expression);
	
	/// <summary>
	/// <para>Sets the correct formula to this property.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void SetValueIndirectFormula(ConstantList<IndirectInstanceFieldId> variables, string expression);
	
	/// <summary>
	/// <para>Sets the correct formula to this property.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void SetTransientValueFormula(ConstantList<InstanceFieldId> variables, string expression);
	
	/// <summary>
	/// <para>Sets the ability to automatically take the value of another property value.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void SetValueDependent(InstanceFieldId valueSource);
	
	/// <summary>
	/// <para>Sets the ability to automatically take the transient value of another property value.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void SetTransientValueDependent(InstanceFieldId valueSource);
	
	/// <summary>
	/// <para>Clears a property's value.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void ClearInstanceValue();
	
	/// <summary>
	/// <para>Clears a property's value.</para>
	/// <para>Ignores the lock that impacts ordinary clearing of instance value.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void ClearInstanceValueIgnoringLock();
	
	/// <summary>
	/// <para>Clears a property's transient value.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly,</exception>
	public void ClearTransientValue();
	
	/// <summary>
	/// <para>Sets the property's unlock state.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void SetUnlock(bool isOpened);
	
	/// <summary>
	/// <para>Makes this property implicitly unlockable.</para>
	/// </summary>
	/// <remarks>The actual instance context is defined by the models repository context that is set to owner of this property.</remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void MakeAutoUnlockable();
	
	/// <summary>
	/// <para>Makes this property unlocked and unlockable within all prior models repository contexts.</para>
	/// </summary>
	/// <remarks>
	/// The contexts are defined by the predecessor of the actual context.
	/// The actual instance context is defined by the models repository context that is set to owner of this property.
	/// </remarks>
	/// <exception cref="ModelsRepositoryException">If this property is readonly.</exception>
	public void UnlockAcrossAllPreviousContexts();
	
	#region Property type cast

	/// <summary>
	/// <para>Casts contained value type to a specified type.</para>
	/// </summary>
	public IPropertyInstance<TValue> AsProperty<TValue>();

	/// <summary>
	/// Returns a read-only view of this property.
	/// </summary>
	public IReadOnlyPropertyInstance ToReadOnly();

	/// <summary>
	/// Returns false instead of throwing when the value type does not match.
	/// </summary>
	public bool TryCast<TValue>([MaybeNullWhen(false)] out IPropertyInstance<TValue> property);

	#endregion

	/// <summary>
	/// Returns false when no instance value is stored.
	/// </summary>
	public bool TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value);
}
