/*
 * Supplies the data for a reference and attached documents register. After a null check, the
 * register is wrapped with no grip groups and default values for the two middle arguments. The
 * rest of the entry building is left to DocumentationRegisterDataCreatorBase, whose generic
 * arguments fix the register, template entry and data types.
 */
#nullable enable
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using ModelsRepository.BasicData.Documentation;
    using ModelsRepository.BasicData.Grips;
    using ModelsRepository.DataCache;
    using ModelsRepository.DataCache.Documentation;
    using Prisarix.Common.Guard;
    using System;

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ReferenceAndAttachedDocumentsRegisterDataCreator
        : DocumentationRegisterDataCreatorBase<IReferenceAndAttachedDocumentsRegister, ReferenceAndAttachedDocumentsRegisterTemplateEntries, IReferenceAndAttachedDocumentsRegisterData>
    {
        protected override IReferenceAndAttachedDocumentsRegisterData CreateData(IReferenceAndAttachedDocumentsRegister register)
        {
            ThrowIf.Argument.IsNull(register, nameof(register));
            return new ReferenceAndAttachedDocumentsRegisterData(Array.Empty<IDataCacheEntry<GripGroup>>(), default, default, register);
        }
    }
}
