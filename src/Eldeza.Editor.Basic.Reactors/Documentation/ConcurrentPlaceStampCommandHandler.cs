/*
 * Places a stamp on a documentation sheet view. It first checks that the view is reachable, is a
 * documentation sheet, and that its model's product can be opened with shareable access. It then
 * gathers the sheet's stamps and tables-in-stamp, orders them into pages, and asks SheetStampRules
 * whether the next stamp is an initial or a continuation stamp, given the sheet subtype and the
 * title block forms already present. An initial stamp is added with defaults. A continuation stamp
 * copies its settings from the last page's stamp.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPlaceStampCommandHandler : //
        ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, PlaceStampCommand>
    {
        /// <summary>
        /// The transaction is labelled with TransactionDescription.PlaceSubjectSheetInSet.
        /// </summary>
        public ConcurrentPlaceStampCommandHandler(IConcurrentRepository repository) //
            : base(repository, TransactionDescription.PlaceSubjectSheetInSet)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        protected override bool TryExecute(PlaceStampCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output,
            [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));

            output = default;

            if (writeAccess.TryGetProductView(command.ViewId, out IProductView? sheet) == false)
            {
                errorMessages = new[] { Strings.CannotAccessProductView };
                return false;
            }

            if (DocumentationSubtypeReader.TryRead<IDocumentationSheet>(sheet.AsReadOnly(), out DocumentationSubtype? sheetSubtype) == false)
            {
                errorMessages = new[] { Strings.StampCanBePlacedOnlyOnDocumentationSheet };
                return false;
            }

            // The documentation set is opened with ObjectAccessStrategy.Shareable. Here it is only
            // handed on to stamp creation for defaults and numbering formulas.
            if (writeAccess.TryGetProduct(command.ViewId.ModelId, out IProduct? documentationSet,
                ObjectAccessStrategy.Shareable) == false)
            {
                errorMessages = new[] { RepositoryCommands.Base.Resources.Strings.CannotAccessProduct };
                return false;
            }

            // Both facade sequences are copied to lists because each is passed to page collection
            // and to part-id collection.
            List<IStamp> stampFacades = sheet.GetPredefinedFacades<IStamp>().ToList();
            List<ITableInStamp> tableInStampFacades = sheet.GetPredefinedFacades<ITableInStamp>().ToList();

            // Pages come back in page order, built from the stamps, the tables-in-stamp, and a map
            // from stamp part family ids to their facades.
            ConstantList<SheetStampPage> pagesInOrder = SheetStampPages.CollectInPageOrder(stampFacades, tableInStampFacades, sheet.Id, //
                PartFacadesOf(writeAccess, stampFacades, tableInStampFacades, sheet.Id));

            // The title block forms, one per existing page, decide the role. A refusal is reported
            // as the sheet being allowed only one format.
            if (SheetStampRules.TryGetRoleToPlace(sheetSubtype, ToTitleBlockForms(pagesInOrder), out StampRole role) == false)
            {
                errorMessages = new[] { Strings.MainSetOrGenericSheetCanHaveOnlyOneFormat };
                return false;
            }

            switch (role)
            {
                case StampRole.Initial:
                    sheet.AddDefaultStamp(documentationSet, command.Transformation);
                    break;

                case StampRole.Continuation:
                    // ^1 takes the facade of the final page, so this branch relies on pagesInOrder
                    // holding at least one page.
                    AddContinuationStamp(sheet, documentationSet, pagesInOrder[^1].Facade, command.Transformation);
                    break;

                // A StampRole value not handled above throws instead of returning an error.
                default:
                    throw new ArgumentOutOfRangeException(nameof(role), role, null);
            }

            errorMessages = null;

            return true;
        }

        /// <summary>
        /// Builds a lookup from each stamp part's family id to its facade, viewed as IStamp. Part
        /// ids whose predefined family cannot be fetched are skipped, so the map may hold fewer
        /// entries than its preset capacity. Dictionary.Add throws if two part ids map to the same
        /// family id.
        /// </summary>
        private static Dictionary<FamilyId, IFamilyFacadeBase> PartFacadesOf(RepositoryWriteAccess writeAccess, //
            IReadOnlyList<IStamp> stamps, IReadOnlyList<ITableInStamp> tables, ViewId sheetId)
        {
            var stampPartIds = StampPartId.OfSheet(stamps, tables, sheetId);

            var partFacades = new Dictionary<FamilyId, IFamilyFacadeBase>(stampPartIds.Count);

            foreach (StampPartId partId in stampPartIds)
            {
                var partFamilyId = partId.ToFamilyId();

                if (writeAccess.TryGetPredefinedFamily(partFamilyId, out IPredefinedFamily? predefinedFamily))
                {
                    partFacades.Add(partFamilyId, predefinedFamily.As<IStamp>());
                }
            }

            return partFacades;
        }

        /// <summary>
        /// Projects each page to its facade's TitleBlockForm, keeping page order. The builder is
        /// sized to the page count before being frozen.
        /// </summary>
        private static ConstantList<StampTitleBlockForm> ToTitleBlockForms(ConstantList<SheetStampPage> pages)
        {
            ConstantList<StampTitleBlockForm>.Builder titleBlockForms = ConstantList.CreateBuilder<StampTitleBlockForm>(pages.Count);

            foreach (SheetStampPage page in pages)
            {
                titleBlockForms.Add(page.Facade.TitleBlockForm);
            }

            return titleBlockForms.MoveToConstant();
        }

        /// <summary>
        /// The new stamp takes FrameFormat and the inventory, approval and page-numbering stamp
        /// settings from the last page's stamp. It forces TitleBlockForm to Continuation, applies
        /// the command's transformation, and then sets numbering formulas from the documentation
        /// set.
        /// </summary>
        private static void AddContinuationStamp(IProductView sheet, IProduct documentationSet, IStamp lastPageStamp, //
            TransformationMatrix transformation)
        {
            sheet.AddPredefinedFamily<IStamp>().EditableFacade()
                .SetProperty(stamp => stamp.FrameFormat, lastPageStamp.FrameFormat)
                .SetProperty(stamp => stamp.TitleBlockForm, StampTitleBlockForm.Continuation)
                .SetProperty(stamp => stamp.InventoryStamp, lastPageStamp.InventoryStamp)
                .SetProperty(stamp => stamp.ApprovalStamp, lastPageStamp.ApprovalStamp)
                .SetProperty(stamp => stamp.PageNumberingStamp, lastPageStamp.PageNumberingStamp)
                .SetProperty(stamp => stamp.Transformation, transformation)
                .SetNumberingFormulas(documentationSet);
        }
    }
}
