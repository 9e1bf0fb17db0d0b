/*
 * Register kind for reference and attached documents that fixes the register, data and template
 * entry types. All of its behaviour comes from the documentation register base, and a new instance
 * is created per request.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ReferenceAndAttachedDocumentsRegisterInStampKind
    : DocumentationRegisterInStampKindBase<
        IReferenceAndAttachedDocumentsRegisterInStamp,
        IReferenceAndAttachedDocumentsRegisterInStampData,
        ReferenceAndAttachedDocumentsRegisterTemplateEntries
      > { }
