using System.Collections.Immutable;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Преобразователь типа <see cref="ParametricGraphicState"/> в нативное для JSON-сериализации представление и обратно.
/// </summary>
[Internal]
internal sealed class ParametricGraphicStateConverter : DtoConverter<ParametricGraphicState, object>
{
	/// <inheritdoc />
	public override object ToDto(ParametricGraphicState objInstance)
	{
		// No state is written: every graphic state serializes to the same empty object whatever
		// its contents.
		return new object();
	}

	/// <inheritdoc />
	public override ParametricGraphicState FromDto(object dtoObject)
	{
		// The input is ignored, and reading always yields no connection points and the default
		// area.
		return new ParametricGraphicState(ImmutableDictionary<string, ConnectionPointInfo>.Empty, Area.Default);
	}
}
