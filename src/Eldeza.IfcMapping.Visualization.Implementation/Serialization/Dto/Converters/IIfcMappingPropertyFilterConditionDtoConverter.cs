using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// Converts a property filter condition to its clipboard form and back.
/// </summary>
internal interface IIfcMappingPropertyFilterConditionDtoConverter
{
    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    IfcMappingPropertyFilterConditionDto ToDto(PropertyFilterCondition value);

    /// <summary>
    /// The condition of the clipboard form <paramref name="dto"/>.
    /// </summary>
    bool TryFromDto(IfcMappingPropertyFilterConditionDto dto, [NotNullWhen(true), MaybeNullWhen(false)] out PropertyFilterCondition value);
}
