/*
 * Holds the project model ID of a documentation set, fixed at construction.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed class DocumentationSetData
{
    public DocumentationSetData(ModelId projectModelId) => ProjectModelId = projectModelId;

    public ModelId ProjectModelId { get; }
}
