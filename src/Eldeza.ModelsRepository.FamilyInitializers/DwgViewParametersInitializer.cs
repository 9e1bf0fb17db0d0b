namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DefaultFamilyParameters;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Guard;

/// <summary>
/// Представляет инициализатор семейства параметров вида чертежа.
/// </summary>
[PredefinedFamilyInitializer]
public sealed class DwgViewParametersInitializer : IPredefinedFamilyInitializer<IDwgViewParameters>
{
    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    public void Initialize(IFamilyFacadePropertiesSetter<IDwgViewParameters> familyInitializer)
    {
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

        // DocumentScale is passed as is, while ViewScale takes a double, so DwgScale needs the
        // explicit cast. Both defaults come from DefaultViewParameters, so changing them there
        // changes every new drawing view.
        familyInitializer
            .SetProperty(
                p => p.DocumentScale,
                DefaultViewParameters.DocumentScale)
            .SetProperty(
                p => p.ViewScale,
                (double)DefaultViewParameters.DwgScale);
    }
    
    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public Type FacadeType => typeof(IDwgViewParameters);
}
