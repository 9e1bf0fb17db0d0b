/*
 * Records which data fields of existing-level families received a value, so that later code can
 * ask whether a given family field has an insertion value. The constructor fixes the set of
 * families from the given insertions. RegisterValue then adds fields to a second set, and
 * HasInsertionValue queries that set. Values registered for families outside the fixed set are
 * dropped.
 */
namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.DataProvider;

/// <summary>Collects insertion fields of existing old levels (families whose product is an existing level).</summary>
internal sealed class ExistingLevelFieldsWithInsertionValues
{
	private readonly HashSet<RepositoryObjectId> _existingLevelFamilies = new HashSet<RepositoryObjectId>();
	private readonly HashSet< (RepositoryObjectId, DataValueFieldId) > _fieldsWithInsertionValues
		= new HashSet<(RepositoryObjectId, DataValueFieldId)>();


	internal ExistingLevelFieldsWithInsertionValues(ConstantList<ConvertedConstructions.InsertedLevel> insertionsOfExistingLevels)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(
			insertionsOfExistingLevels.IsValid,
			nameof(insertionsOfExistingLevels));

		foreach (var insertion in insertionsOfExistingLevels)
		{
			foreach (ProductFamily productFamily in insertion.Insertion.Product.Families)
			{
				// Only the DataObjectId part of each family id is stored, and RegisterValue and
				// HasInsertionValue compare by that same part.
				_existingLevelFamilies.Add(productFamily.Id.DataObjectId);
			}
		}
	}


	internal void RegisterValue(InstanceFieldId fieldId)
	{
		RepositoryObjectId productFamily = fieldId.FamilyId.DataObjectId;
		// Fields of other families are ignored, and registering the same field twice leaves one
		// entry.
		if (_existingLevelFamilies.Contains(productFamily))
		{
			_fieldsWithInsertionValues.Add((productFamily, fieldId.DataFieldId));
		}
	}


	internal bool HasInsertionValue(FamilyId productFamily, DataValueFieldId field)
	{
		Guard.ThrowIf.Argument.IsNull<DataValueFieldId>(field, nameof(field));
		return _fieldsWithInsertionValues.Contains((productFamily.DataObjectId, field));
	}
}
