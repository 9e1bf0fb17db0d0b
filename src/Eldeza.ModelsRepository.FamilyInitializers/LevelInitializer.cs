namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Guard;

/// <summary>
/// Представляет инициализатор семейства уровней абсолютной отметки.
/// </summary>
[PredefinedFamilyInitializer]
public sealed class LevelInitializer : IPredefinedFamilyInitializer<ILevel>
{
    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    public void Initialize(IFamilyFacadePropertiesSetter<ILevel> familyInitializer)
    {
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

        // The default level name comes from the Strings resource, not a literal, so it follows
        // whatever that resource provides.
        familyInitializer.SetProperty(
            s => s.LevelName,
            BasicData.Resources.Strings.Level);
    }

    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public Type FacadeType => typeof(ILevel);
}
