/*
 * Property metadata: display name, optional category and clarification, and the value type both as
 * a CLR type and as a type definition id. It also holds the edit mode, lock state, watermark,
 * valid values and referenced object type.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.ObjectsProperties;

public interface IPropertyDescription : IPropertyIdProvider
{
	public string Name { get; }

	public string? CategoryName { get; }

	public string? Clarification { get; }

	public Type ValueType { get; }

	public PropertyEditMode EditMode { get; }

	public TypeDefinitionId ValueTypeDefinitionId { get; }

	/// <summary>
	/// Returns false when no family description is available, and the out value may then be null.
	/// </summary>
	public bool TryGetFamilyDescription([MaybeNullWhen(false)] out IFamilyDescription familyDescription);

	public string? Watermark { get; }

	public LockState LockState { get; }

	public IReadOnlyList<CustomEnumValue> RangeValidValues { get; }

	public ReferencedObjectType? ReferencedObjectType { get; }
}
