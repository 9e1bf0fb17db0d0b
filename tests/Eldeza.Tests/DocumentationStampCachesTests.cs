/*
 * Builds, in one transaction, a documentation sheet with its own stamp, a stamp on another
 * product's view, and two table references on the sheet, one per stamp, with two and three parts.
 * StampPartId.OfSheet is asked for the sheet's parts, and each part is turned into a family id
 * that must be recognised as a table stamp part, name the sheet, and parse back to an equal part.
 * A second test builds family ids directly with FamilyByTemplateIdProvider to show which ones
 * TryParse rejects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The stamp parts of a documentation sheet (Eldeza.ModelsRepository.BasicData's <see cref="StampPartId"/> on the table stamp part families of
/// <see cref="FamilyByTemplateIdProvider"/>), what the sheet stamp parts and stamp data caches are keyed by: a sheet's
/// parts are one a page of each table placed in one of its own stamps, and each part's family id reads back as the part.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class DocumentationStampCachesTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_sheet_s_stamp_parts_are_the_pages_of_the_tables_in_its_own_stamps_and_their_family_ids_read_back()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId sheet = default;
        FamilyId stamp = default, table = default;
        ConstantSet<StampPartId> parts = ConstantSet<StampPartId>.Empty;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var set = access.NewProduct();
            set.AddFamilyOrThrow<IDocumentationSet>();
            var view = set.NewView<IProductSpaceDwgView>();
            sheet = view.Id;
            view.AddPredefinedFamilyOrThrow<IMainSetSheet>();
            var stampFamily = view.AddPredefinedFamily<IStamp>();
            stamp = stampFamily.Id;
            // A stamp on another product's view; the table reference placed in it still sits on
            // this sheet.
            var otherSheetStamp = access.NewProduct().NewView<IProductSpaceDwgView>().AddPredefinedFamily<IStamp>().Id;
            var placed = view.AddPredefinedFamily<ITableReferenceInStamp>();
            table = placed.Id;
            // PartCount 2 for the table in the sheet's own stamp.
            placed.EditableFacade().SetProperty(t => t.StampId, stamp).SetProperty(t => t.PartCount, 2);
            var elsewhere = view.AddPredefinedFamily<ITableReferenceInStamp>();
            // PartCount 3 for the table in the other stamp; it is still handed to OfSheet below.
            elsewhere.EditableFacade().SetProperty(t => t.StampId, otherSheetStamp).SetProperty(t => t.PartCount, 3);
            // OfSheet receives only this sheet's stamp but both table references, so it has to
            // pick the tables by stamp itself.
            parts = StampPartId.OfSheet([stampFamily.Facade()], [placed.Facade(), elsewhere.Facade()], sheet);
        }, TransactionDescription.AddingProduct));

        var numbers = new List<int>();
        foreach (var part in parts)
        {
            numbers.Add(part.PartNumber);
            // Every part names the sheet's own stamp and the first table, so none comes from the
            // table placed in the other stamp.
            Assert.Equal((stamp, table, sheet), (part.StampId, part.TableId, part.ViewId));
            // Each family id must be recognised as a table stamp part, give back the sheet's view
            // id, and parse to an equal StampPartId.
            var familyId = part.ToFamilyId();
            Assert.True(FamilyByTemplateIdProvider.IsFamilyByTableStampPart(familyId));
            Assert.Equal(sheet, FamilyByTemplateIdProvider.GetCurrentViewId(familyId));
            Assert.True(StampPartId.TryParse(familyId, out var read));
            Assert.Equal(part, read);
        }

        // A PartCount of 2 gives parts numbered 2 and 3, not 1 and 2; the set's order is not
        // relied on, so the numbers are sorted before comparing.
        Assert.Equal(new[] { 2, 3 }, numbers.Order());
    }

    [Fact]
    public void A_family_id_reads_as_a_stamp_part_only_under_the_table_stamp_part_marker_and_past_the_stamp_s_own_part()
    {
        var stamp = new FamilyId(NewObjectId());
        var table = new FamilyId(NewObjectId());
        var sheet = new ViewId(NewObjectId());

        // Built exactly as a table stamp part id but with the owner stamp part number as generated
        // id, which TryParse must reject.
        var ownerPart = FamilyByTemplateIdProvider.CreateFamilyIdByTableStampPart(stamp, table.DataObjectId.WithGeneratedId((uint)StampPartId.OwnerStampPartNumber), sheet);
        // Same stamp and sheet under the leader template marker, which neither TryParse nor
        // IsFamilyByTableStampPart accepts.
        var byLeaderTemplate = FamilyByTemplateIdProvider.CreateFamilyIdByLeaderTemplate(stamp, new ProductInstanceId(NewObjectId()), sheet);

        Assert.False(StampPartId.TryParse(ownerPart, out _));
        Assert.False(StampPartId.TryParse(byLeaderTemplate, out _));
        Assert.False(StampPartId.TryParse(stamp, out _));
        Assert.False(FamilyByTemplateIdProvider.IsFamilyByTableStampPart(byLeaderTemplate));
    }

    /// <summary>
    /// Fresh GUIDs for model and object, so the ids built in one test never collide.
    /// </summary>
    private static RepositoryObjectId NewObjectId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
