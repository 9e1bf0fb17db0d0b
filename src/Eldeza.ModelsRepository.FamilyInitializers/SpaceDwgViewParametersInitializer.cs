/*
 * Fills the prototype of a new space drawing view parameters family with default sizes, taking
 * level and arrow sizes from the shared view defaults and the extension line element length from
 * the leader defaults. FacadeType reports the facade interface this initializer serves.
 */
namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DefaultFamilyParameters;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Guard;

/// <summary>
/// Представляет инициализатор семейства параметров конструируемого вида чертежа.
/// </summary>
[PredefinedFamilyInitializer]
internal sealed class SpaceDwgViewParametersInitializer : IPredefinedFamilyInitializer<ISpaceDwgViewParameters>
{
    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    public void Initialize(IFamilyFacadePropertiesSetter<ISpaceDwgViewParameters> familyInitializer)
    {
        // A null setter is rejected here, before any property is assigned.
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

        // Each SetProperty call returns the setter, so the four defaults are applied as one chain
        // on the same prototype.
        familyInitializer
            .SetProperty(
                f => f.CircleLevelRadius,
                DefaultViewParameters.CircleLevelRadius)
            .SetProperty(
                f => f.LabelLevelHeight,
                DefaultViewParameters.LabelLevelHeight)
            .SetProperty(
                f => f.LeaderArrowLength,
                DefaultViewParameters.LeaderArrowLength)
            .SetProperty(
                f => f.LeaderExtensionLineElementLength,
                DefaultLeaderParameters.Length);
    }

    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public Type FacadeType => typeof(ISpaceDwgViewParameters);
}
