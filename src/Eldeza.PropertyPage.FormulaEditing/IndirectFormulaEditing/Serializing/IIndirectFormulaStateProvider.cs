/*
 * Serialization context that also supplies family facade data and the optional dependency instance
 * id used when indirect formula substrings are restored.
 */
using Eldeza.Clipboard;
using Eldeza.Functional;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing;

public interface IIndirectFormulaStateProvider : ISerializationContext
{
    IActualFamilyFacadesData GetActualFamilyFacadesData();
    Optional<ProductInstanceId> GetDependencyInstanceId();
}
