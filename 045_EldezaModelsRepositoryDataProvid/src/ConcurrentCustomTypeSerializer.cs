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
}
