using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets every stored value of a graphic symbol.
/// </summary>
public interface IGraphicSymbolFullResetStrategy : IFamilyPropertiesResetStrategy<IGraphicSymbol>
{
}
