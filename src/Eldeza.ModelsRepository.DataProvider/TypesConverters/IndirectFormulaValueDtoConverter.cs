/*
 * Converts an indirect formula value to DTO form and back, in the same way as the direct formula
 * converter but with parameter ids in place of field ids. FromDto requires both the id list and
 * the expression to be present.
 */
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Преобразователь типа <see cref="IndirectFormulaValue{TItem}"/> в нативное для JSON-сериализации представление и обратно.
/// </summary>
[Internal]
internal sealed class IndirectFormulaValueDtoConverter<TItem> : DtoConverter<IndirectFormulaValue<TItem>, DtoIndirectFormulaValue>
{
	/// <inheritdoc />
	public override DtoIndirectFormulaValue ToDto(IndirectFormulaValue<TItem> objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
		// Parameters go into the DTO unconverted, so their mapping to DTO ids is done by the
		// DtoIndirectFormulaValue constructor.
		return new DtoIndirectFormulaValue(objInstance.Parameters, objInstance.Expression);
	}

	/// <inheritdoc />
	public override IndirectFormulaValue<TItem> FromDto(DtoIndirectFormulaValue dtoObject)
	{
		ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
		// Missing ids or a missing expression raise DtoWasNotInitException with the name of the
		// member, so an incomplete DTO never becomes a value.
		if (dtoObject.DtoInstanceIds == null)
			throw new DtoWasNotInitException($"{nameof(DtoIndirectFormulaValue)}.{nameof(DtoIndirectFormulaValue.DtoInstanceIds)}");
		if (dtoObject.Expression == null)
			throw new DtoWasNotInitException($"{nameof(DtoIndirectFormulaValue)}.{nameof(DtoIndirectFormulaValue.Expression)}");
		// The static lambda turns each DTO id back into an id and keeps the order of the DTO.
		return new IndirectFormulaValue<TItem>(dtoObject.DtoInstanceIds.ToConstantList(static dto => dto.FromDto()), dtoObject.Expression);
	}
}
