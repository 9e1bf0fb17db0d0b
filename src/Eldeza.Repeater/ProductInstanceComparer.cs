/*
 * Decides whether two product instances are equivalent. They must share a product id, and neither
 * may carry current-context values other than its transformation and target length. After those
 * two fields are dropped, their sets of current-context opened fields must also be equal. The two
 * excluded field ids are resolved once in the constructor. For each instance, an id is applied
 * only if that instance contains the matching predefined family.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Repeater;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ProductInstanceComparer : IProductInstanceComparer
{
	/// <summary>
	/// Static and shared by all comparers. SetEquals on the left HashSet uses this comparer, so it
	/// also governs how the right instance's ids are matched.
	/// </summary>
	private static readonly InstanceFieldIdWithoutTopObjectComparer InstanceFieldIdWithoutTopObjectComparer = 
		new InstanceFieldIdWithoutTopObjectComparer();
	
	[NotNull]
	private readonly DataValueFieldId _transformationFieldId;

	[NotNull]
	private readonly DataValueFieldId _targetLengthFieldId;

	public ProductInstanceComparer([NotNull]IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider)
	{
		Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
			
		_transformationFieldId = familyFacadeFieldIdProvider
			.FromPredefinedFacade<ISpaceGraphicModel, TransformationMatrix>(facade => facade.Transformation);
		_targetLengthFieldId = familyFacadeFieldIdProvider
			.FromPredefinedFacade<ILinearVolume, Distance>(facade => facade.TargetLength);
	}

	public bool AreProductInstancesEqual(
		[NotNull]IProductInstance leftProductInstance, 
		[NotNull]IProductInstance rightProductInstance)
	{
		Guard.ThrowIf.Argument.IsNull(rightProductInstance);
		Guard.ThrowIf.Argument.IsNull(leftProductInstance);

		if ( !leftProductInstance.Product.ProductId.Equals(rightProductInstance.Product.ProductId) )
			return false;

		// Each instance gets its own exclusions, so a family present on only one side excludes
		// that field on that side only.
		var (transformationId, targetLengthId) = GetExcludedFieldIds(leftProductInstance);
		// Any value stored in the current context, apart from the excluded fields, makes the
		// instances unequal. For example, 3 values of which one is the transformation gives 2, so
		// false is returned.
		if ( GetCurrentContextFieldCount(leftProductInstance, transformationId, targetLengthId) != 0 )
			return false;
		var (rightfromationId, rightargetLengthId) = GetExcludedFieldIds(rightProductInstance);
		if ( GetCurrentContextFieldCount(rightProductInstance, rightfromationId, rightargetLengthId) != 0 )
			return false;
		
		return AreCurrentContextOpenedFieldsEqual(
			GetCurrentContextOpenedFields(leftProductInstance, transformationId, targetLengthId), 
			rightProductInstance, rightfromationId, rightargetLengthId);
	}

	private (DataValueFieldId transformationFieldId, DataValueFieldId targetLengthFieldId) GetExcludedFieldIds(
		[NotNull]IProductInstance productInstance)
	{
		var transformationId = productInstance.ContainsPredefinedFamilies<ISpaceGraphicModel>() 
			? _transformationFieldId 
			: null;

		var targetLengthId = productInstance.ContainsPredefinedFamilies<ILinearVolume>() 
			? _targetLengthFieldId 
			: null;

		return (transformationId, targetLengthId);
	}

	private static int GetCurrentContextFieldCount(
		[NotNull]IProductInstance productInstance,
		[CanBeNull]DataValueFieldId excludedTransformationId,
		[CanBeNull]DataValueFieldId excludedTargetLengthId)
	{
		var fields = productInstance
			.GetObjectReflection()
			.GetCurrentContextInstanceValues();
		// With nothing to exclude, every stored value counts.
		if ( excludedTransformationId == null && excludedTargetLengthId == null )
			return fields.Count;

		// Subtracts each value whose field id matches either excluded id. For example, 4 values
		// holding a transformation and a target length gives 4 − 2 = 2.
		int excludedCount = 0;
		foreach (var (id, _) in fields)
		{
			if ( id.DataFieldId.Equals(excludedTransformationId) ||
				 id.DataFieldId.Equals(excludedTargetLengthId))
				++excludedCount;
		}
		return fields.Count - excludedCount;
	}

	private static Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields(
		[NotNull]IProductInstance productInstance,
		[CanBeNull]DataValueFieldId excludedTransformationId,
		[CanBeNull]DataValueFieldId excludedTargetLengthId)
	{
		// Duplicates are collapsed under the shared comparer when the HashSet is built, so the set
		// may hold fewer ids than the source.
		var openedFields = productInstance.GetObjectReflection().GetCurrentContextOpenedFields();
		if ( excludedTransformationId == null && excludedTargetLengthId == null )
			return new HashSet<InstanceFieldId>(openedFields.AsReadOnly(), InstanceFieldIdWithoutTopObjectComparer);
		
		var fields = new HashSet<InstanceFieldId>(openedFields.AsReadOnly(), InstanceFieldIdWithoutTopObjectComparer);
		// Removes every id matching either excluded field, so what is left is the set that the
		// right side is compared against.
		fields.RemoveWhere(id =>
			id.DataFieldId.Equals(excludedTransformationId) ||
			id.DataFieldId.Equals(excludedTargetLengthId));
		return fields;
	}
	
	private static bool AreCurrentContextOpenedFieldsEqual(
		Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<InstanceFieldId> targetFields,
		[NotNull]IProductInstance productInstance,
		[CanBeNull]DataValueFieldId excludedTransformationId,
		[CanBeNull]DataValueFieldId excludedTargetLengthId)
	{
		// The right side is not put into a set. It is filtered lazily, and SetEquals on the left
		// set does the matching.
		var productInstanceOpenedFields = productInstance
			.GetObjectReflection()
			.GetCurrentContextOpenedFields()
			.AsEnumerable();
		if ( excludedTransformationId == null && excludedTargetLengthId == null )
			return targetFields.SetEquals(productInstanceOpenedFields);

		var filteredOpenedFields = ExcludeInstanceFieldIdsByDataValueFields(productInstanceOpenedFields, excludedTransformationId, excludedTargetLengthId);
		return targetFields.SetEquals(filteredOpenedFields);
	}

	private static IEnumerable<InstanceFieldId> ExcludeInstanceFieldIdsByDataValueFields(
		IEnumerable<InstanceFieldId> instanceFieldIds,
		DataValueFieldId excludedTransformationId,
		DataValueFieldId excludedTargetLengthId)
	{
		// Yields ids that match neither excluded field, in their original order, and only as
		// SetEquals enumerates them.
		foreach (var fieldId in instanceFieldIds)
		{
			if (!fieldId.DataFieldId.Equals(excludedTransformationId) &&
				 !fieldId.DataFieldId.Equals(excludedTargetLengthId))
				yield return fieldId;
		}
	}
}
