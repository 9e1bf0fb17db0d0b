namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Guard;

/// <summary>
/// Представляет инициализатор семейства систем.
/// </summary>
[PredefinedFamilyInitializer]
public sealed class SystemInitializer : IPredefinedFamilyInitializer<ISystem>
{
    /// <summary>
    /// Цвет подсветки системы "по умолчанию" (насыщенный красный).
    /// </summary>
    private readonly Color _defaultSystemColor = Color.FromSRgb(0xFF, 0x00, 0x00, 0xFF, false);

    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    public void Initialize(IFamilyFacadePropertiesSetter<ISystem> familyInitializer)
    {
        // Rejects a null setter before the colour is assigned.
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

        // Every new system starts highlighted in the red held by the instance field, built from
        // components 0xFF, 0x00, 0x00, 0xFF through Color.FromSRgb.
        familyInitializer.SetProperty(
            f => f.HighlightColor,
            _defaultSystemColor);
    }

    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public Type FacadeType => typeof(ISystem);
}
