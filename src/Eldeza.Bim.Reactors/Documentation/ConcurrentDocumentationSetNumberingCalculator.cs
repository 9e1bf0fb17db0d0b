/*
 * Computes document-set numbering for each documentation set product and attaches the result to
 * documentation project instances. Five kinds of views are reduced to lightweight items: generic
 * sheets and attached documents, main-set sheets and documents, and sheets with their stamps.
 * DocumentationSetNumbering.CreateNumbers combines these items, and its result is copied onto an
 * IDocumentationSetNumbering. Every non-stamp item is keyed by its view's set position together
 * with its data object id.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Core.Instances.InstancesOperations;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Bim;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using static Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyListStatic;
using static System.Linq.Enumerable;

namespace Eldeza.Bim.Reactors.Documentation
{
    /// <summary>
    /// Each lifetime scope tagged with IProjectLifetimeTag gets its own instance of this
    /// subscriber.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDocumentationSetNumberingCalculator : IConcurrentRepositoryDescriptionRouterSubscriber
    {
        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // Main-set sheets and main-set documents go in as two separate MainSetNumberingItem
            // inputs. The Select unwraps the nested tuple built by the five With calls and hands
            // all five to CreateNumbers, with the stamp data (data.Item1) passed last. After
            // EnsureAttached, the six numbering properties are copied from the CreateNumbers
            // result one by one.
            router
                .ForProducts<IDocumentationSetDescription>()
                .With<ViewNumberingItem>(selector => selector.SelectViews<IGenericDocumentationSheetViewDescription>().SelectLightweight(ToNumberingItem))
                .With<MainSetNumberingItem>(selector => selector.SelectViews<IMainSetSheetViewDescription>().SelectLightweight(ToNumberingItem))
                .With<MainSetNumberingItem>(selector => selector.SelectViews<IMainSetDocumentViewDescription>().SelectLightweight(ToNumberingItem))
                .With<ViewNumberingItem>(selector => selector.SelectViews<IAttachedDocumentViewDescription>().SelectLightweight(ToNumberingItem))
                .With<ViewStampsInPageOrder>(selector => selector.SelectViews<ISheetWithStampsDescription>().SelectLightweight(ToStampsInPageOrder))
                .Select(data => DocumentationSetNumbering.CreateNumbers(data.Item2.Item2.Item2.Item2.Item1, data.Item2.Item2.Item2.Item1, data.Item2.Item2.Item1, data.Item2.Item1, data.Item1))
                .ForInstances<IDocumentationProjectInstanceDescription>()
                .Attach<IDocumentationSetNumbering>((data, attachable) =>
                    attachable.EnsureAttached()
                        .SetProperty(numbering => numbering.MainSetSheetOrDocumentCount, data.Item1.MainSetSheetOrDocumentCount)
                        .SetProperty(numbering => numbering.MainSetSheetOrDocumentAutoNumbers, data.Item1.MainSetSheetOrDocumentAutoNumbers)
                        .SetProperty(numbering => numbering.StampSheetNumbers, data.Item1.StampSheetNumbers)
                        .SetProperty(numbering => numbering.WholeSetPageNumbers, data.Item1.WholeSetPageNumbers)
                        .SetProperty(numbering => numbering.StampSheetCounts, data.Item1.StampSheetCounts)
                        .SetProperty(numbering => numbering.WholeSetPageCount, data.Item1.WholeSetPageCount));
        }

        private static ViewNumberingItem ToNumberingItem(IGenericDocumentationSheetViewDescription genericSheet)
        {
            // The item's order key pairs the set position with the view's data object id. The id
            // separates views that share a position.
            return new ViewNumberingItem(
                DocumentationSetOrderKey.Create(genericSheet.DocumentationSetViewPosition, genericSheet.Id.DataObjectId.Id),
                genericSheet.GenericDocumentationSheet.FamilyId.AsUntyped());
        }

        private static MainSetNumberingItem ToNumberingItem(IMainSetSheetViewDescription mainSetSheet)
        {
            // Main-set sheets carry their own page-number override in addition to the sheet-number
            // override.
            return CreateNumberingItem(mainSetSheet.DocumentationSetViewPosition, mainSetSheet.Id, mainSetSheet.MainSetSheet, new NumberOverride(mainSetSheet.MainSetSheet.PageNumberOverride));
        }

        private static MainSetNumberingItem ToNumberingItem(IMainSetDocumentViewDescription mainSetDocument)
        {
            // Main-set documents have no page-number override, so their page number is always
            // automatic.
            return CreateNumberingItem(mainSetDocument.DocumentationSetViewPosition, mainSetDocument.Id, mainSetDocument.MainSetDocument, NumberOverride.Auto);
        }

        private static ViewNumberingItem ToNumberingItem(IAttachedDocumentViewDescription attachedDocument)
        {
            // This builds the same key and family shape as generic sheets, so attached documents
            // go into the same ViewNumberingItem stream.
            return new ViewNumberingItem(
                DocumentationSetOrderKey.Create(attachedDocument.DocumentationSetViewPosition, attachedDocument.Id.DataObjectId.Id),
                attachedDocument.AttachedDocument.FamilyId.AsUntyped());
        }

        private static ViewStampsInPageOrder ToStampsInPageOrder(ISheetWithStampsDescription view)
        {
            // Stamps are sorted into page order before conversion, so each item's position in the
            // list follows the page order StampPageOrder defines.
            ReadOnlyList<IStamp> orderedStamps = StampPageOrder.Sort(new ReadOnlyList<IStamp>(view.Stamps)).ToReadOnly();

            // The builder is sized to the stamp count, since exactly one item is added per stamp.
            ConstantList<StampNumberingItem>.Builder builder = ConstantList.CreateBuilder<StampNumberingItem>(orderedStamps.Count);

            foreach (IStamp stamp in orderedStamps)
            {
                // Each stamp keeps its own sheet-number and page-number overrides along with its
                // title-block role.
                builder.Add(new StampNumberingItem(stamp.FamilyId.AsUntyped(), stamp.TitleBlockForm.GetRole(), new NumberOverride(stamp.SheetNumberOverride), new NumberOverride(stamp.PageNumberOverride)));
            }

            // The stamp items are tied to their view by its data object id rather than by a
            // set-position order key.
            return new ViewStampsInPageOrder(view.Id.DataObjectId.Id, builder.MoveToConstant());
        }

        /// <summary>
        /// This is shared by main-set sheets and documents. The caller chooses the page override,
        /// while the number override always comes from the facade.
        /// </summary>
        private static MainSetNumberingItem CreateNumberingItem(IDocumentationSetViewPosition position, ViewId viewId, INumberedDocumentationSheetBase facade, NumberOverride pageNumberOverride)
        {
            return new MainSetNumberingItem(DocumentationSetOrderKey.Create(position, viewId.DataObjectId.Id), facade.FamilyId.AsUntyped(), new NumberOverride(facade.NumberOverride), pageNumberOverride);
        }
    }
}
