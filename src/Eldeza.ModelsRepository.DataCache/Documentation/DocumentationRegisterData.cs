/*
 * Abstract base that holds the cache entries a documentation register depends on: grip groups,
 * content and templates. It also keeps the placement values read from the register facade.
 * InnerCacheEntries flattens these dependencies into one sequence.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache.Tables;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public abstract class DocumentationRegisterData<TRegister, TTemplates> :
    IDocumentationRegisterData<TRegister, TTemplates>
    where TRegister : class, IDocumentationRegister
    where TTemplates : class
{
    protected DocumentationRegisterData(
        IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
        IDataCacheEntry<DocumentationRegisterContent> content,
        IDataCacheEntry<TTemplates> templates,
        TRegister facade)
    {
        // Only grips and facade are checked; content and templates may be null, and
        // InnerCacheEntries skips them when they are.
        Guard.ThrowIf.Argument.IsNull(grips);
        Guard.ThrowIf.Argument.IsNull(facade);

        Grips = grips;
        Content = content;
        Templates = templates;
        // Transformation and pagination are read from the facade once, here; the facade itself is
        // not stored.
        Transformation = facade.Transformation;
        Pagination = facade.ToPagination();
    }

    public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }

    public IDataCacheEntry<DocumentationRegisterContent> Content { get; }

    public IDataCacheEntry<TTemplates> Templates { get; }

    public TransformationMatrix Transformation { get; }

    public PlacedTablePagination Pagination { get; }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            // Yields every grip entry, then content, then templates; the iterator runs afresh on
            // each enumeration.
            foreach (IDataCacheEntry<GripGroup> entry in Grips)
            {
                yield return entry;
            }

            if (Content is not null)
                yield return Content;

            if (Templates is not null)
                yield return Templates;
        }
    }
}
