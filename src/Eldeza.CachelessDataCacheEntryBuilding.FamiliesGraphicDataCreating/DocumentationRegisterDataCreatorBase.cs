/*
 * Two abstract bases for documentation register creators. The first turns a register family into
 * data through the derived CreateData and wraps it in a cacheless entry keyed by the family id.
 * The second handles registers placed in a stamp: it builds on the table-in-stamp base and reports
 * a source only when a documentation set is linked. It gives derived classes an entries bundle
 * whose register content and templates are empty entries carrying just the set id.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    internal abstract class DocumentationRegisterDataCreatorBase<TRegister, TTemplates, TData> :
        IDrawableFamilyDataCreator
        where TRegister : class, IDocumentationRegister
        where TTemplates : class
        where TData:class, IDocumentationRegisterData<TRegister, TTemplates>
    {
        /// <summary>
        /// The register interface type, which ConcurrentDrawableFamiliesDataCreator uses as the
        /// lookup key for this creator.
        /// </summary>
        public Type FamilyInterfaceType => typeof(TRegister);

        public IDataCacheEntry<IDrawableFamilyData> Create(
            IDrawable family,
            IRepositoryReadAccess readConnection)
        {
            Guard.ThrowIf.Argument.IsNull(family);
            // A family of any other type throws InvalidOperationException naming its runtime type;
            // the read connection is never used.
            if (family is not TRegister typedFamily)
            {
                throw new InvalidOperationException($"Unsupported type: {family.GetType()}");
            }
            return CachelessDataCacheEntry.FromData(
                typedFamily.FamilyId.AsUntyped(),
                CreateData(typedFamily));
        }

        protected abstract TData CreateData(TRegister register);
    }

    internal abstract class DocumentationRegisterInStampDataCreatorBase<TRegisterInStamp, TTemplates, TData> :
        TableInStampDataCreatorBase<TRegisterInStamp, TData>
        where TRegisterInStamp : class, IDocumentationRegisterInStamp
        where TTemplates : class
        where TData : class, IDocumentationRegisterInStampData<TRegisterInStamp, TTemplates>
    {
        protected DocumentationRegisterInStampDataCreatorBase(
            Documentation.StampValueSources.IConcurrentStampValueSources valueSources,
            TableView.ProfileDataBuilding.IConcurrentTableTemplateBuilder templateBuilder,
            ModelsRepository.Services.IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
            : base(valueSources, templateBuilder, fieldIdProvider)
        {
            Guard.ThrowIf.Argument.IsNull(valueSources);
            Guard.ThrowIf.Argument.IsNull(templateBuilder);
            Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
        }

        protected sealed override bool HasSource(TRegisterInStamp table)
        {
            Guard.ThrowIf.Argument.IsNull(table);
            // An empty DocumentationSetId means the register in the stamp is not linked to any
            // documentation set.
            return table.DocumentationSetId != ModelsRepository.DataProvider.RepositoryObjectId.Empty;
        }

        protected sealed override TData CreateTableInStampData(
            IDataCacheEntry<TRegisterInStamp> familyCache,
            IDataCacheEntry<IStampData> stampData,
            IDataCacheEntry<DocumentationSheetStampSources> sheetSources,
            Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IDataCacheEntry<IStampData>> parts,
            TRegisterInStamp table)
        {
            Guard.ThrowIf.Argument.IsNull(familyCache);
            Guard.ThrowIf.Argument.IsNull(stampData);
            // parts is a struct, so a default value is rejected through its IsValid flag rather
            // than a null check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(parts.IsValid, nameof(parts));
            Guard.ThrowIf.Argument.IsNull(table);

            // The set id becomes the id of both empty entries below, so their Id is set while
            // their GetData returns null.
            var setId = new ModelsRepository.DataProvider.InstanceId(table.DocumentationSetId);
            return CreateRegisterInStampData(new DocumentationRegisterInStampEntries<TRegisterInStamp, TTemplates>(
                familyCache,
                stampData,
                sheetSources,
                parts,
                CachelessDataCacheEntry.Empty<DocumentationRegisterContent>(setId),
                CachelessDataCacheEntry.Empty<TTemplates>(setId)));
        }

        protected abstract TData CreateRegisterInStampData(
            DocumentationRegisterInStampEntries<TRegisterInStamp, TTemplates> entries);
    }
}
