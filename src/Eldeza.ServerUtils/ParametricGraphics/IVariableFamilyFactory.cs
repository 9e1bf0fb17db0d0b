using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ServerUtils.ParametricGraphics;

/// <summary>
/// Фабрика создания <see cref="IPredefinedFamily"/> для <see cref="ParametricGraphicVariable"/>.
/// </summary>
public interface IVariableFamilyFactory
{
    /// <summary>
    /// Создать прототип <see cref="IPredefinedFamily"/> для <see cref="ParametricGraphicVariable"/>.
    /// </summary>
    ICustomFamilyDescription CreateVariableFamily(ParametricGraphicVariable variable);
}
