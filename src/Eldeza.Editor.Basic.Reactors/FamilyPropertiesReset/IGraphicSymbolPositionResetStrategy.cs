using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets only a graphic symbol's position.
/// </summary>
public interface IGraphicSymbolPositionResetStrategy : IFamilyPropertiesResetStrategy<IGraphicSymbol>
{
}
