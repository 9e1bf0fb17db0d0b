/*
 * Turns typed values into protobuf bytes and back. Each value type maps to a definition whose
 * converter swaps between value and DTO, and one type model built in the constructor from those
 * DTO types does the byte work. Serialize goes value, then DTO, then bytes; Deserialize runs the
 * same path in reverse. After construction, both fields are only read.
 */
using System;
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using ProtoBuf.Meta;

namespace Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;

internal sealed class ConcurrentCustomTypeSerializer : IConcurrentCustomTypeSerializer
{
	private readonly ConstantDictionary<Type, ITypeDefinition> _definitionByValueType;
	private readonly TypeModel _typeModel;

	public ConcurrentCustomTypeSerializer(IEnumerable<ITypeDefinition> typeDefinitions)
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitions);
		// Keyed by value type, so two definitions sharing a ValueType make construction throw
		// rather than one silently replacing the other.
		_definitionByValueType = typeDefinitions.ToConstantDictionary(t => t.ValueType);
		// The model is compiled from the DTO types of these definitions, not their value types.
		_typeModel = RunTimeModelFactory.GenerateRuntimeTypeModelWithDtoTypes(_definitionByValueType.Values);
	}

	public byte[] Serialize(TypedObject typedObject)
	{
		Guard.ThrowIf.Argument.IsNull(typedObject);
		var typeDefinition = _definitionByValueType[typedObject.Type];
		var dtoValue = typeDefinition.DtoConverter.ToDtoDirect(typedObject.Value);
		using var stream = new System.IO.MemoryStream();
		_typeModel.Serialize(stream, dtoValue);
		// ToArray returns just the bytes written, not the stream's spare buffer capacity.
		return stream.ToArray();
	}

	public object Deserialize(DtoTypedObject dtoTypedObject)
	{
		Guard.ThrowIf.Argument.IsNull(dtoTypedObject);
		var typeDefinition = _definitionByValueType[dtoTypedObject.ValueType];
		// The stream wraps the caller's array read-only, so decoding never alters it.
		using var stream = new System.IO.MemoryStream(dtoTypedObject.DtoValue, writable: false);
		// Passing null as the existing value makes the model create a new instance of the
		// definition's DTO type.
		var dtoValue = _typeModel.Deserialize(stream, null, typeDefinition.DtoConverter.DtoType);
		Guard.ThrowIf.Variable.IsNull(dtoValue);
		return typeDefinition.DtoConverter.FromDtoDirect(dtoValue);
	}
}
