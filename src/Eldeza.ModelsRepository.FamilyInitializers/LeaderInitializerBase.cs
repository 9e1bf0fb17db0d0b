namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DefaultFamilyParameters;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Guard;

/// <summary>
/// Представляет инициализатор семейства, определяющего свойства однострочных выносок.
/// </summary>
/// <typeparam name="T">Тип выноски.</typeparam>
internal abstract class LeaderInitializerBase<T> : IPredefinedFamilyInitializer<T> where T : ILeaderBase
{
    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    void IPredefinedFamilyInitializer<T>.Initialize(IFamilyFacadePropertiesSetter<T> familyInitializer)
    {
        // Rejects a null setter before both the shared defaults and the derived step run.
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));
        
        // Defaults shared by every single-line leader: text height and indent from
        // DefaultLeaderParameters, an extension line turned on, and no position binding.
        familyInitializer
            .SetProperty(leader => leader.TextHeight, DefaultLeaderParameters.TextHeight)
            .SetProperty(leader => leader.IndentAroundText, DefaultLeaderParameters.IndentAroundText)
            .SetProperty(leader => leader.HasExtensionLine, true)
            .SetProperty(leader => leader.PositionBindingKind, LeaderPositionBindingKind.None);
        
        // Runs after the shared defaults, so a derived initializer's settings come later in the
        // chain. Because the interface method is implemented explicitly, callers going through the
        // interface always get the shared defaults first.
        Initialize(familyInitializer);
    }
    
    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public abstract Type FacadeType { get; }
    
    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    protected abstract void Initialize(IFamilyFacadePropertiesSetter<T> familyInitializer);
}
