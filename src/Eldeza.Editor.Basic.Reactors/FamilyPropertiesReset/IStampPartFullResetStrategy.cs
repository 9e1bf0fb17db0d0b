using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets every stored value of a stamp part but its manual sheet and page numbers.
/// </summary>
public interface IStampPartFullResetStrategy : IFamilyPropertiesResetStrategy<IStamp>
{
}
