using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.Model.Serialization;

/// <summary>
/// Gives the DTO converter of a property value type, for writing values and reading them back.
/// </summary>
public interface IDtoConvertersProvider
{
    /// <summary>
    /// The converter of values of <paramref name="type"/>; throws when the type has none.
    /// </summary>
    IDtoConverter GetDtoConverter(Type type);
}
