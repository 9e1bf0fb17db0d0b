/*
 * Gathers what a stamp on a documentation sheet draws from: the texts of the sheet, of its
 * documentation set and of the set's project, along with the set's stamp templates and the sheet
 * subtype. TryRead walks from the stamp to its owning view, from the view to the set product named
 * by its model id, and from the set to its first nested project. It returns false with a null
 * result as soon as any link is missing. Each template slot resolves a template product into a
 * built table template and a marker map, and empty entries stand in wherever that data is absent.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Documentation.StampValueSources;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.TableView.ProfileDataBuilding;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    internal static class DocumentationSheetStampSourcesReader
    {
        public static bool TryRead(
            FamilyId stampId,
            IRepositoryReadAccess readConnection,
            IConcurrentStampValueSources valueSources,
            IConcurrentTableTemplateBuilder templateBuilder,
            [MaybeNullWhen(false)] out IDataCacheEntry<DocumentationSheetStampSources> sheetSources)
        {
            Guard.ThrowIf.Argument.IsNull(readConnection);
            Guard.ThrowIf.Argument.IsNull(valueSources);
            Guard.ThrowIf.Argument.IsNull(templateBuilder);

            sheetSources = null;

            // The owner starts as the default struct and is filled in through the ref argument
            // when the lookup succeeds.
            var owner = default(OneOfReadOnlyFamilyOwners);
            if (!readConnection.TryGetFamilyOwner(stampId, ref owner))
            {
                return false;
            }

            // The owner is treated as the sheet's product view, whose model id names the set
            // product.
            var sheetView = owner.AsProductView();

            if (!TryGetDocumentationSheet(sheetView, out var sheetFamily))
            {
                return false;
            }

            if (!readConnection.TryGetProduct(sheetView.Id.ModelId, out var setProduct) ||
                !setProduct.TryGetPredefinedFacade<IDocumentationSet>(out var setFamily))
            {
                return false;
            }

            if (!TryGetFirstProject(setProduct, out var projectFamily))
            {
                return false;
            }

            var sources = new DocumentationSheetStampSources(
                ReadTexts(valueSources, sheetFamily),
                ReadTexts(valueSources, setFamily),
                ReadTexts(valueSources, projectFamily),
                ReadTemplates(readConnection, templateBuilder, setProduct),
                DocumentationSubtypes.FromFamilyType(FamilyFacadeExtensions.GetPredefinedFamilyFacadeType(sheetFamily)));

            // The whole result is keyed by the sheet view id.
            sheetSources = CachelessDataCacheEntry.FromData(sheetView.Id.AsUntyped(), sources);
            return true;
        }

        public static IDataCacheEntry<StampSourceTexts> ReadTexts(
            IConcurrentStampValueSources valueSources,
            ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade)
        {
            Guard.ThrowIf.Argument.IsNull(valueSources);
            Guard.ThrowIf.Argument.IsNull(facade);

            // Keyed by the family id of the facade whose texts are read.
            return CachelessDataCacheEntry.FromData(
                facade.FamilyId.AsUntyped(),
                new StampSourceTexts(valueSources.ReadTexts(facade)));
        }

        private static IDataCacheEntry<DocumentationSetStampTemplateEntries> ReadTemplates(
            IRepositoryReadAccess readConnection,
            IConcurrentTableTemplateBuilder templateBuilder,
            IReadOnlyProduct setProduct)
        {
            var setId = setProduct.Id.AsUntyped();

            // Without a templates facade the set still yields an entry keyed by its id, but that
            // entry's GetData returns null.
            if (!setProduct.TryGetPredefinedFacade<IDocumentationSetStampTemplates>(out var templatesFamily))
            {
                return CachelessDataCacheEntry.Empty<DocumentationSetStampTemplateEntries>(setId);
            }

            return CachelessDataCacheEntry.FromData(
                setId,
                new DocumentationSetStampTemplateEntries(
                    ReadSlot(readConnection, templateBuilder, templatesFamily.MainSetTitleTemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.DocumentTitleTemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.Form3TemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.Form5TemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.Form6TemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.InventoryTemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.ApprovalTemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.SecondApprovalTemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.ThirdApprovalTemplateId),
                    ReadSlot(readConnection, templateBuilder, templatesFamily.PageNumberingTemplateId)));
        }

        private static StampTemplateSlotEntries? ReadSlot(
            IRepositoryReadAccess readConnection,
            IConcurrentTableTemplateBuilder templateBuilder,
            RepositoryObjectId templateId)
        {
            // An unset id means the slot has no template, which is signalled by null rather than
            // by an entry.
            if (templateId == RepositoryObjectId.Empty)
            {
                return null;
            }

            // The same template id serves as the instance id of the entries and, below, as the
            // product id to look up.
            var componentId = new InstanceId(templateId);

            // A template id whose product cannot be read still yields a slot, with both entries
            // empty but keyed by that id, so a missing template stays distinguishable from an
            // unconfigured slot, which is null.
            if (!readConnection.TryGetProduct(new ProductId(templateId), out var component))
            {
                var missingTemplate = CachelessDataCacheEntry.Empty<TableTemplate>(componentId);
                var missingMarkerMap = CachelessDataCacheEntry.Empty<StampMarkerMap>(componentId);
                return new StampTemplateSlotEntries(missingTemplate, missingMarkerMap);
            }

            var template = ReadTemplate(templateBuilder, component, componentId);
            var markerMap = ReadMarkerMap(component, componentId);
            return new StampTemplateSlotEntries(template, markerMap);
        }

        private static IDataCacheEntry<TableTemplate> ReadTemplate(
            IConcurrentTableTemplateBuilder templateBuilder,
            IReadOnlyProduct component,
            InstanceId componentId)
        {
            // Only components that supply table template build input get a built template; others
            // get an empty entry.
            if (!component.TryGetTableTemplateBuildInput(out var input))
            {
                return CachelessDataCacheEntry.Empty<TableTemplate>(componentId);
            }

            return CachelessDataCacheEntry.FromData(componentId, templateBuilder.Build(input));
        }

        private static IDataCacheEntry<StampMarkerMap> ReadMarkerMap(
            IReadOnlyProduct component,
            InstanceId componentId)
        {
            // A marker map is built only for components that carry the stamp template facade; the
            // facade itself is not used beyond this check.
            if (!component.TryGetPredefinedFacade<IStampTemplate>(out _))
            {
                return CachelessDataCacheEntry.Empty<StampMarkerMap>(componentId);
            }

            return CachelessDataCacheEntry.FromData(
                componentId,
                StampMarkerMap.Create(
                    ReadFacades<ITableTemplate>(component),
                    ReadFacades<IStampTemplateMarkerCell>(component),
                    ReadFacades<IStampMarkerMapEntry>(component)));
        }

        private static ReadOnlyList<TFacade> ReadFacades<TFacade>(IReadOnlyProduct component)
            where TFacade : class, IPredefinedFamilyFacade
        {
            // The enumerated facades are copied once into a list before being exposed as a
            // read-only list.
            var facades = new List<TFacade>();

            foreach (var facade in component.GetPredefinedFacades<TFacade>())
            {
                facades.Add(facade);
            }

            return facades.ToReadOnly();
        }

        private static bool TryGetDocumentationSheet(
            IReadOnlyProductView sheetView,
            [MaybeNullWhen(false)] out IDocumentationSheet sheetFamily)
        {
            // Only the first sheet facade of the view is taken; any others are ignored.
            foreach (var facade in sheetView.GetPredefinedFacades<IDocumentationSheet>())
            {
                sheetFamily = facade;
                return true;
            }

            sheetFamily = null;
            return false;
        }

        private static bool TryGetFirstProject(
            IReadOnlyProduct setProduct,
            [MaybeNullWhen(false)] out IDocumentationProject projectFamily)
        {
            // Nested instances are scanned in order and the first one with a project facade wins;
            // projectFamily is reset to null if none has one.
            foreach (var nestedInstance in setProduct.NestedInstances)
            {
                if (nestedInstance.TryGetPredefinedFacade(out projectFamily))
                {
                    return true;
                }
            }

            projectFamily = null;
            return false;
        }
    }
}
