/*
 * Supplies the data object for the reference and attached documents register on top of a shared
 * register controller base. The base receives the grip controller, the register content cache and
 * this register's template cache. CreateRegisterData is the override that combines grip entries,
 * the content entry, the templates entry and the register into the concrete
 * ReferenceAndAttachedDocumentsRegisterData type.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using static Guard.ThrowIf;
using System.Collections.Generic;

namespace Eldeza.Bim.CacheControllers.Documentation;

[FamilyDataCacheController]
internal sealed class ConcurrentReferenceAndAttachedDocumentsRegisterDataCacheController : ConcurrentDocumentationRegisterDataCacheControllerBase<IReferenceAndAttachedDocumentsRegister, ReferenceAndAttachedDocumentsRegisterTemplateEntries, IReferenceAndAttachedDocumentsRegisterData>
{
    /// <summary>
    /// The template cache is typed to this register's own template entries, while the content cache
    /// is the general DocumentationRegisterContent one.
    /// </summary>
    public ConcurrentReferenceAndAttachedDocumentsRegisterDataCacheController(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
                                                                              IConcurrentCacheAccess<DocumentationRegisterContent> contentCacheAccess,
                                                                              IConcurrentCacheAccess<ReferenceAndAttachedDocumentsRegisterTemplateEntries> templatesCacheAccess)
       : base(gripGroupDataCacheController, contentCacheAccess, templatesCacheAccess)
    {
        Argument.IsNull(gripGroupDataCacheController, nameof(gripGroupDataCacheController));
        Argument.IsNull(templatesCacheAccess, nameof(templatesCacheAccess));
        Argument.IsNull(contentCacheAccess, nameof(contentCacheAccess));
    }

    /// <summary>
    /// Combines the already resolved cache entries and the register into one
    /// ReferenceAndAttachedDocumentsRegisterData. Only the grips and the register are checked here.
    /// </summary>
    protected override IReferenceAndAttachedDocumentsRegisterData CreateRegisterData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
                                                                                     IDataCacheEntry<DocumentationRegisterContent> content,
                                                                                     IDataCacheEntry<ReferenceAndAttachedDocumentsRegisterTemplateEntries> templates,
                                                                                     IReferenceAndAttachedDocumentsRegister register)
    {
        Argument.IsNull(grips, nameof(grips));
        Argument.IsNull(register, nameof(register));

        return new ReferenceAndAttachedDocumentsRegisterData(grips, content, templates, register);
    }
}
