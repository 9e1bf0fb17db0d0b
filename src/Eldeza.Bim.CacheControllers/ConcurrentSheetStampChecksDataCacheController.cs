/*
 * Checks the stamps on documentation sheets. The router takes each sheet view of a documentation
 * set and fetches the family facades of its stamp parts. ToStampsSummary condenses the sheet into
 * forms in page order plus the stamps that hold tables, and a filter keeps only sheets with a
 * violation or no role to place. CreateData then runs SheetStampRules on each summary again,
 * collecting one violation per kind. It also collects the ids of sheets that have no role to
 * place.
 */
using System.Collections.Generic;
using System.Linq;

using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers
{
    [ProductDataCacheController]
    internal sealed class ConcurrentSheetStampChecksDataCacheController
        : IConcurrentProductCacheController<IReadOnlyCollection<SheetStampsSummary>, SheetStampChecksData>
    {
        public SheetStampChecksData CreateData(IReadOnlyCollection<SheetStampsSummary> sheets)
        {
            Guard.ThrowIf.Argument.IsNull(sheets, nameof(sheets));

            // Starts with capacity zero because a sheet can yield any number of violations,
            // including none.
            var violations = ConstantList.CreateBuilder<SheetStampViolation>(0);
            // The sheet count is an upper bound, since each sheet adds at most its own id.
            var sheetsWithoutStamps = Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet.CreateBuilder<ViewId>(sheets.Count);

            foreach (var sheet in sheets)
            {
                var forms = sheet.StampForms.Forms;
                // The same rule inputs are used by the router filter, so every sheet reaching here
                // has been through this check once.
                var kinds = SheetStampRules.GetViolations(sheet.Subtype, forms, sheet.StampsWithTables);

                foreach (var kind in kinds)
                {
                    violations.Add(new SheetStampViolation(sheet.Id, sheet.Name, sheet.Subtype, kind));
                }

                // A sheet goes into the set when no role to place can be found for its forms, even
                // if it has no violations.
                if (!SheetStampRules.TryGetRoleToPlace(sheet.Subtype, forms, out _))
                {
                    sheetsWithoutStamps.Add(sheet.Id);
                }
            }

            return new SheetStampChecksData(violations.MoveToConstant(), sheetsWithoutStamps.MoveToConstant());
        }

        public IProductDescriptionRouter<IReadOnlyCollection<SheetStampsSummary>> ConfigureRouter(
            IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // Only sheets passing HasViolationOrIsFullyStamped reach CreateData, and Item1 drops
            // the rest of the routed tuple.
            return router
                .ForProducts<IDocumentationSetDescription>()
                .With(
                    selector => selector
                        .SelectViews<ISheetWithStampsDescription>()
                        .WithFamilyFacades(
                            sheet => StampPartId.FamilyIdsOfSheet(sheet.Stamps, sheet.TablesInStamps, sheet.Id),
                            ToStampsSummary)
                        .WhereLightweight(HasViolationOrIsFullyStamped))
                .SelectLightweight(data => data.Item1);
        }

        /// <summary>
        /// True when the rules report at least one violation or TryGetRoleToPlace fails, so sheets
        /// with no violation and a free role are filtered out.
        /// </summary>
        private static bool HasViolationOrIsFullyStamped(SheetStampsSummary sheet)
        {
            var forms = sheet.StampForms.Forms;

            return SheetStampRules.GetViolations(sheet.Subtype, forms, sheet.StampsWithTables).Count > 0
                || !SheetStampRules.TryGetRoleToPlace(sheet.Subtype, forms, out _);
        }

        private static SheetStampsSummary ToStampsSummary(
            ISheetWithStampsDescription sheet,
            IReadOnlyDictionary<FamilyId, IFamilyFacadeBase> partFacades)
        {
            // Forms are read from the page facades in page order, one form per page.
            var pages = SheetStampPages.CollectInPageOrder(sheet.Stamps, sheet.TablesInStamps, sheet.Id, partFacades);
            var formsBuilder = ConstantList.CreateBuilder<StampTitleBlockForm>(pages.Count);

            foreach (var page in pages)
            {
                formsBuilder.Add(page.Facade.TitleBlockForm);
            }

            return new SheetStampsSummary(
                sheet.Id,
                sheet.Path.ViewName,
                DocumentationSubtypes.FromFamilyType(sheet.DocumentationSheetPresence.ActualFamilyType),
                new UnorderedStampForms(formsBuilder.MoveToConstant().AsReadOnly()),
                ToStampsWithTables(sheet));
        }

        /// <summary>
        /// Pairs each stamp with the tables whose StampId equals its FamilyId and drops stamps with
        /// no tables. For example, a stamp with two matching tables, one of which overflows its
        /// frame, gives a count of 2 and overflow true.
        /// </summary>
        private static ConstantList<StampWithTables> ToStampsWithTables(ISheetWithStampsDescription sheet)
        {
            // With no tables, no stamp can match, so the stamp loop is skipped.
            if (sheet.TablesInStamps.Count == 0)
            {
                return ConstantList<StampWithTables>.Empty;
            }

            var pairs = ConstantList.CreateBuilder<StampWithTables>(sheet.Stamps.Count);

            foreach (var stamp in sheet.Stamps)
            {
                var referencesCount = 0;
                var overflowsFrame = false;

                foreach (var table in sheet.TablesInStamps)
                {
                    if (table.StampId == stamp.FamilyId)
                    {
                        referencesCount++;
                        // One overflowing table is enough to mark the whole stamp as overflowing.
                        overflowsFrame |= table.OverflowsFrame;
                    }
                }

                if (referencesCount > 0)
                {
                    pairs.Add(new StampWithTables(stamp.TitleBlockForm, referencesCount, overflowsFrame));
                }
            }

            return pairs.MoveToConstant();
        }
    }
}
