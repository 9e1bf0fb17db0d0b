/*
 * Maps a joint-element property filter condition to and from its serializable DTO. Only two things
 * are carried: the operator and the constant held inside the condition's reference value. The
 * constant goes through the injected DtoTypedObjectConverter in both directions, so a condition
 * can carry only what that converter supports. FromDto checks the constant before building
 * anything.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoJointElementPropertyFilterConditionConverter : DtoConverter<JointElementPropertyFilterCondition, DtoJointElementPropertyFilterCondition>
{
	/// <summary>
	/// Converter for the typed constant in both directions. It is set once in the constructor and
	/// shared by ToDto and FromDto.
	/// </summary>
	private readonly DtoTypedObjectConverter _dtoTypedObjectConverter;

	public DtoJointElementPropertyFilterConditionConverter(DtoTypedObjectConverter dtoTypedObjectConverter)
	{
		ThrowIf.Argument.IsNull(dtoTypedObjectConverter);
		_dtoTypedObjectConverter = dtoTypedObjectConverter;
	}

	public override DtoJointElementPropertyFilterCondition ToDto(JointElementPropertyFilterCondition objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance);
		return new DtoJointElementPropertyFilterCondition
		{
			ConstantValue = _dtoTypedObjectConverter.ToDto(objInstance.ReferenceValue.ConstantValue),
			Operator = objInstance.Operator
		};
	}

	public override JointElementPropertyFilterCondition FromDto(DtoJointElementPropertyFilterCondition dtoObject)
	{
		ThrowIf.Argument.IsNull(dtoObject);

		// A DTO can reach here with ConstantValue null. It is reported by its property path
		// instead of being handed to the typed-object converter.
		if (dtoObject.ConstantValue == null)
		{
			throw new DtoWasNotInitException("DtoJointElementPropertyFilterCondition.ConstantValue");
		}
		return new JointElementPropertyFilterCondition
		(
			new JointElementReferenceValue(_dtoTypedObjectConverter.FromDto(dtoObject.ConstantValue)),
			dtoObject.Operator
		);
	}
}
