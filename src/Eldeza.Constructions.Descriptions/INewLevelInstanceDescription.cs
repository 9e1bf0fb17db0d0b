/*
 * Describes a new level instance by two Presence members, the new-level family and its global
 * transformation matrix; unlike the old level descriptions it declares no Absence members.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Экземпляр нового уровня с его матрицей глобального преобразования.
/// </summary>
[ProductInstanceDescription]
public interface INewLevelInstanceDescription : IProductInstanceDescription
{
    Presence<INewLevel> LevelPresence { get; }

    Presence<IGlobalTransformationMatrix> GlobalTransformationMatrix { get; }
}
