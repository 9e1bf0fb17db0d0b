/*
 * Binds the documentation register kind base to the working drawings register types and their
 * template entries. All behaviour comes from the base class.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

[InstancePerRequest<IApplicationLifetimeTag>]
internal sealed class WorkingDrawingsRegisterInStampKind : DocumentationRegisterInStampKindBase<IWorkingDrawingsRegisterInStamp, IWorkingDrawingsRegisterInStampData, WorkingDrawingsRegisterTemplateEntries>
{
}
