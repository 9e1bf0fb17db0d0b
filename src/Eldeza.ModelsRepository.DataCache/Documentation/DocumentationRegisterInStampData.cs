/*
 * Abstract base for a documentation register placed in a stamp. It unpacks a
 * DocumentationRegisterInStampEntries bundle, passing the family, stamp, sheet-source and part
 * entries to TableInStampData. It keeps content and templates itself.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.InStamps;
using Eldeza.ModelsRepository.DataCache.Drawings;
using Eldeza.ModelsRepository.DataCache.InStamps;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public abstract class DocumentationRegisterInStampData<TRegisterInStamp, TTemplates> :
    TableInStampData<TRegisterInStamp>,
    IDocumentationRegisterInStampData<TRegisterInStamp, TTemplates>
    where TRegisterInStamp : class, IDocumentationRegisterInStamp
    where TTemplates : class
{
    protected DocumentationRegisterInStampData(DocumentationRegisterInStampEntries<TRegisterInStamp, TTemplates> entries)
        : base(entries.FamilyCache, entries.StampData, entries.SheetSources, entries.Parts)
    {
        Guard.ThrowIf.Argument.IsNull(entries);
        Content = entries.Content;
        Templates = entries.Templates;
    }

    public IDataCacheEntry<DocumentationRegisterContent> Content { get; }

    public IDataCacheEntry<TTemplates> Templates { get; }

    protected override IEnumerable<IDataCacheEntry<object>> SourceEntries
    {
        get
        {
            // This override yields only content and then templates, the two entries this class
            // keeps beyond those given to the base constructor.
            yield return Content;
            yield return Templates;
        }
    }
}
