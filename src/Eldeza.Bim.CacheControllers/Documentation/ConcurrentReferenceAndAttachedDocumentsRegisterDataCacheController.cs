/*
 * Builds the cached data object for a reference and attached documents register instance. The
 * injected grip group controller and the content and template cache accesses go to the shared base
 * class, which supplies the grip, content and template entries to CreateRegisterData. This
 * override only packs them with the register into ReferenceAndAttachedDocumentsRegisterData.
 */
using System.Collections.Generic;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using static Guard.ThrowIf;
using Prisarix.Extensions;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

[FamilyDataCacheController]
internal sealed class ConcurrentReferenceAndAttachedDocumentsRegisterDataCacheController
    : ConcurrentDocumentationRegisterDataCacheControllerBase<IReferenceAndAttachedDocumentsRegister,
        ReferenceAndAttachedDocumentsRegisterTemplateEntries, IReferenceAndAttachedDocumentsRegisterData>
{
    public ConcurrentReferenceAndAttachedDocumentsRegisterDataCacheController(
        IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IConcurrentCacheAccess<DocumentationRegisterContent> contentCacheAccess,
        IConcurrentCacheAccess<ReferenceAndAttachedDocumentsRegisterTemplateEntries> templatesCacheAccess)
        : base(gripGroupDataCacheController, contentCacheAccess, templatesCacheAccess)
    {
        Argument.IsNull(gripGroupDataCacheController, nameof(gripGroupDataCacheController));
        Argument.IsNull(templatesCacheAccess, nameof(templatesCacheAccess));
        Argument.IsNull(contentCacheAccess, nameof(contentCacheAccess));
    }

    /// <summary>
    /// Grips and register are checked before construction, while the content and templates entries
    /// are passed on exactly as the base class provides them.
    /// </summary>
    protected override IReferenceAndAttachedDocumentsRegisterData CreateRegisterData(
        IReadOnlyList<IDataCacheEntry<GripGroup>> grips, IDataCacheEntry<DocumentationRegisterContent> content,
        IDataCacheEntry<ReferenceAndAttachedDocumentsRegisterTemplateEntries> templates,
        IReferenceAndAttachedDocumentsRegister register)
    {
        Argument.IsNull(grips, nameof(grips));
        Argument.IsNull(register, nameof(register));

        return new ReferenceAndAttachedDocumentsRegisterData(grips, content, templates, register);
    }
}
