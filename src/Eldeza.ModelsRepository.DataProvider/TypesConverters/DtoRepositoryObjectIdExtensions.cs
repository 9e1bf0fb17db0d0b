using Eldeza.Core.Container;
using Eldeza.Utils;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет методы расширения для типа <see cref="RepositoryObjectId"/>.
/// </summary>
internal static class DtoRepositoryObjectIdExtensions
{
    /// <summary>
    /// Метод выполняет конвертацию объекта в его дто-модель.
    /// </summary>
    /// <param name="id">Конвертируемый объект.</param>
    /// <returns>Дто-модель конвертируемого объекта.</returns>
    public static DtoRepositoryObjectId ToDto(this RepositoryObjectId id)
    {
        Guard.ThrowIf.Argument.IsNull(id, nameof(id));
        // Model and object identifiers are flattened to plain Guids for storage, and GeneratedId
        // is copied unchanged.
        return new DtoRepositoryObjectId
        {
            ModelId = id.ModelId.ToGuid(),
            ObjectId = id.Id.ToGuid(),
            GeneratedId = id.GeneratedId
        };
    }

    /// <summary>
    /// Метод выполняет конвертацию дто-объекта в доменный объект.
    /// </summary>
    /// <param name="dto">Конвертируемый дто-объект.</param>
    /// <returns>Доменный объект.</returns>
    public static RepositoryObjectId FromDto(this DtoRepositoryObjectId dto)
    {
        Guard.ThrowIf.Argument.IsNull(dto, nameof(dto));
        // The argument order (model, object, generated) must match the fields written by ToDto.
        // Swapping the two Guids would still compile.
        return new RepositoryObjectId(new ModelId(dto.ModelId), new ModelObjectId(dto.ObjectId), dto.GeneratedId);
    }
}
