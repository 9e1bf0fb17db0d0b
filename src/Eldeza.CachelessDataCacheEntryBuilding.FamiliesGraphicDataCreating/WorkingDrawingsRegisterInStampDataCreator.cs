/*
 * Specialises the documentation register-in-stamp creator base for working drawings registers. The
 * three services go to the base class, and the override turns prepared entries into working
 * drawings register-in-stamp data.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Documentation.StampValueSources;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.Services;
using Eldeza.TableView.ProfileDataBuilding;
using Guard;
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class WorkingDrawingsRegisterInStampDataCreator
    : DocumentationRegisterInStampDataCreatorBase<IWorkingDrawingsRegisterInStamp, WorkingDrawingsRegisterTemplateEntries
        , IWorkingDrawingsRegisterInStampData> {
    /// <summary>
    /// The base constructor runs before this body, so the base receives the three services before
    /// these null checks run.
    /// </summary>
    public WorkingDrawingsRegisterInStampDataCreator(IConcurrentStampValueSources valueSources,
        IConcurrentTableTemplateBuilder templateBuilder, IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
        : base(valueSources, templateBuilder, fieldIdProvider) {
        ThrowIf.Argument.IsNull(valueSources, nameof(valueSources));
        ThrowIf.Argument.IsNull(templateBuilder, nameof(templateBuilder));
        ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
    }

    /// <summary>
    /// A null entries object is rejected. Otherwise the whole entries object is wrapped without
    /// being read here.
    /// </summary>
    protected override
        IWorkingDrawingsRegisterInStampData CreateRegisterInStampData(
            DocumentationRegisterInStampEntries<IWorkingDrawingsRegisterInStamp,
                WorkingDrawingsRegisterTemplateEntries> entries) {
        ThrowIf.Argument.IsNull(entries, nameof(entries));
        return new WorkingDrawingsRegisterInStampData(entries);
    }
}
