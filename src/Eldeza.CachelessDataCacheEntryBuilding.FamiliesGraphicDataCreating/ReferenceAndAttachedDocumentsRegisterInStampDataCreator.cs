/*
 * Specialises the in-stamp documentation register creator for reference and attached documents
 * registers. The stamp value sources, the table template builder and the field id provider are
 * passed unchanged to DocumentationRegisterInStampDataCreatorBase. The only work done here is
 * wrapping the entries passed to CreateRegisterInStampData into
 * ReferenceAndAttachedDocumentsRegisterInStampData.
 */
#nullable enable
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using Documentation.StampValueSources;
    using ModelsRepository.BasicData.Documentation;
    using ModelsRepository.DataCache.Documentation;
    using ModelsRepository.Services;
    using Prisarix.Common.Guard;
    using TableView.ProfileDataBuilding;

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ReferenceAndAttachedDocumentsRegisterInStampDataCreator
        : DocumentationRegisterInStampDataCreatorBase<
            IReferenceAndAttachedDocumentsRegisterInStamp, ReferenceAndAttachedDocumentsRegisterTemplateEntries,
            IReferenceAndAttachedDocumentsRegisterInStampData>
    {
        public ReferenceAndAttachedDocumentsRegisterInStampDataCreator(
            IConcurrentStampValueSources valueSources,
            IConcurrentTableTemplateBuilder templateBuilder,
            IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
            : base(
                valueSources,
                templateBuilder,
                fieldIdProvider)
        {
            // These checks run after the base constructor has already received the same arguments,
            // so a null argument is rejected by this type even though the base has already been
            // given it.
            ThrowIf.Argument.IsNull(valueSources, nameof(valueSources));
            ThrowIf.Argument.IsNull(templateBuilder, nameof(templateBuilder));
            ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        }

        /// <summary>
        /// Wraps the entries as given, with no filtering or reordering; a null entries object
        /// throws instead of producing empty data.
        /// </summary>
        protected override IReferenceAndAttachedDocumentsRegisterInStampData CreateRegisterInStampData(
            DocumentationRegisterInStampEntries<IReferenceAndAttachedDocumentsRegisterInStamp,
                ReferenceAndAttachedDocumentsRegisterTemplateEntries> entries)
        {
            ThrowIf.Argument.IsNull(entries, nameof(entries));
            return new ReferenceAndAttachedDocumentsRegisterInStampData(entries);
        }
    }
}
