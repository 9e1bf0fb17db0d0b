/*
 * Converts a formula value for any item type to DTO form and back. ToDto copies the dependencies
 * and expression across, and FromDto checks that both are present before it rebuilds the value.
 */
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Преобразователь типа <see cref="FormulaValue{TItem}"/> в нативное для JSON-сериализации представление и обратно.
/// </summary>
[Internal]
internal sealed class FormulaValueDtoConverter<TItem> : DtoConverter<FormulaValue<TItem>, DtoFormulaValue>
{
	/// <inheritdoc />
	public override DtoFormulaValue ToDto(FormulaValue<TItem> objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
		// The dependencies are passed to the DTO as they are, so their conversion is left to the
		// DtoFormulaValue constructor.
		return new DtoFormulaValue(objInstance.Dependencies, objInstance.Expression);
	}

	/// <inheritdoc />
	public override FormulaValue<TItem> FromDto(DtoFormulaValue dtoObject)
	{
		ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
		// A null id list or expression means the DTO was not fully deserialized, so a
		// DtoWasNotInitException naming the missing member is thrown rather than a value built
		// with gaps.
		if (dtoObject.DtoInstanceFieldIds == null)
			throw new DtoWasNotInitException($"{nameof(DtoFormulaValue)}.{nameof(DtoFormulaValue.DtoInstanceFieldIds)}");
		if (dtoObject.Expression == null)
			throw new DtoWasNotInitException($"{nameof(DtoFormulaValue)}.{nameof(DtoFormulaValue.Expression)}");
		// Each DTO field id is converted back into a constant list, and the result keeps the order
		// of the DTO.
		return new FormulaValue<TItem>(dtoObject.DtoInstanceFieldIds.ToConstantList(static item => item.FromDto()), dtoObject.Expression);
	}
}
