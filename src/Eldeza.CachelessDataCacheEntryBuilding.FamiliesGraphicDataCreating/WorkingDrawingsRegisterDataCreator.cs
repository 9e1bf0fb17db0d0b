/*
 * Supplies working drawings register data for the documentation register creator base. Given a
 * register, it returns data that wraps that register with an empty grip group list and both
 * remaining values null.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Guard;
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class WorkingDrawingsRegisterDataCreator
    : DocumentationRegisterDataCreatorBase<IWorkingDrawingsRegister, WorkingDrawingsRegisterTemplateEntries,
        IWorkingDrawingsRegisterData> {
    /// <summary>
    /// A null register is rejected before any data is built.
    /// </summary>
    protected override IWorkingDrawingsRegisterData CreateData(IWorkingDrawingsRegister register) {
        ThrowIf.Argument.IsNull(register, nameof(register));
        return new WorkingDrawingsRegisterData(Array.Empty<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>>(), null, null, register);
    }
}
