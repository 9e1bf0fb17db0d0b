using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets only a stamp part's position.
/// </summary>
public interface IStampPartPositionResetStrategy : IFamilyPropertiesResetStrategy<IStamp>
{
}
