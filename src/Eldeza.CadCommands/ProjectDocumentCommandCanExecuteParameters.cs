/*
 * Carries the cached product entry that execution validators inspect before a project document
 * command runs.
 */
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.CadCommands
{
    public readonly record struct ProjectDocumentCommandCanExecuteParameters(
        IDataCacheEntry<IProductData> ProductDataEntry);
}
