/*
 * Builds a Table from hand-made cache entries and checks its chapters and rows for a list by
 * equipment. Build hands the same entries to the content as its elements and, through Cache, to
 * the equipment-type chapter strategy, which reads each element's chapter from its Content. The
 * content's chapter list is Grilles then Fans, and the first test expects chapters in that order.
 * The second test passes a user order that changes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Specification;
using Eldeza.Specification.ChapterStrategy;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// A specification table (Eldeza.Specification) built from the cached content of a list by equipment.
/// </summary>
public sealed class SpecificationTests
{
    [Fact]
    public void A_list_by_equipment_has_a_numbered_chapter_per_equipment_type_with_like_items_in_one_row()
    {
        var fan1 = Element("Fans", "Fan");
        var grille = Element("Grilles", "Grille");
        var fan2 = Element("Fans", "Fan");

        // An empty order dictionary, so the table is expected to report the default order.
        var table = Build(new Dictionary<InstanceId, int>(), fan1, grille, fan2);

        Assert.True(table.IsDefaultOrder);
        // Chapters follow the list given in Build, not the element order, in which a fan came
        // first.
        Assert.Equal(new[] { "Grilles", "Fans" }, table.Chapters.Select(c => c.Id));
        var fans = table.Chapters[1].Rows;
        // The Fans chapter opens with a heading row numbered 2, followed by one row numbered 2.1
        // that holds both fans, since they share a description.
        Assert.Equal(new[] { "2. Fans", "2.1 Fan" }, fans.Select(r => r.Fields["DESC"].Value));
        // The heading row holds no objects.
        Assert.Empty(fans[0].ObjectIds);
        Assert.Equal(new[] { fan1.Id, fan2.Id }, fans[1].ObjectIds);
        // Both fans are counted in that one row.
        Assert.Equal("2", fans[1].Fields["COUNT"].Value);
    }

    [Fact]
    public void A_user_order_puts_the_chapters_in_the_order_of_their_first_element()
    {
        var grille = Element("Grilles", "Grille");
        var fan = Element("Fans", "Fan");

        // The user order puts the fan at 0 and the grille at 1, so the chapters are expected in
        // reverse of the default and IsDefaultOrder becomes false.
        var table = Build(new Dictionary<InstanceId, int> { [fan.Id] = 0, [grille.Id] = 1 }, grille, fan);

        Assert.False(table.IsDefaultOrder);
        Assert.Equal(new[] { "Fans", "Grilles" }, table.Chapters.Select(c => c.Id));
    }

    private static Eldeza.Specification.SpecificationData.ITable Build(IReadOnlyDictionary<InstanceId, int> order, params Entry[] elements)
    {
        var content = new SpecificationContent(elements, order, SpecificationType.ByEquipment, new[] { new CustomEnumValue("Grilles"), new CustomEnumValue("Fans") });
        // Only the Name and Count columns, so the rows carry the DESC and COUNT fields read above.
        return new Table(new[] { SpecificationColumns.Name, SpecificationColumns.Count }, content, new EquipmentTypeChapterStrategy(new Cache(elements)));
    }

    private static Entry Element(string chapter, string description) =>
        new(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), new Content(new CustomEnumValue(chapter), description));

    /// <summary>
    /// Each entry acts both as a content element and as a cache entry that returns its Content.
    /// </summary>
    private sealed record Entry(InstanceId Id, ISpecificationElementContent Data) : IDataCacheEntry<ISpecificationElementContent>
    {
        public Type DataIfaceId => typeof(ISpecificationElementContent);
        public ISpecificationElementContent GetData() => Data;
    }

    private sealed class Cache(IEnumerable<Entry> entries) : IConcurrentDataCache<ISpecificationElementContent>
    {
        /// <summary>
        /// Keyed by id, so ToDictionary would throw on a repeated id; every Element call draws new
        /// Guids.
        /// </summary>
        private readonly Dictionary<InstanceId, Entry> _entries = entries.ToDictionary(e => e.Id);
        public Type DataId => typeof(ISpecificationElementContent);
        public bool ContainsDataEntry(InstanceId instanceId) => _entries.ContainsKey(instanceId);
        public IDataCacheEntry<ISpecificationElementContent>? GetCacheEntryOrNull(InstanceId instanceId) => _entries.GetValueOrDefault(instanceId);
    }

    private sealed record Content(CustomEnumValue SpecificationChapter, string SpecificationDescription) : ISpecificationElementContent
    {
        public IProductManufacturer? SpecificationProductManufacturer => null;
        /// <summary>
        /// Each Content gets its own Project with a fresh FamilyId.
        /// </summary>
        public ISpecificationProject? SpecificationProject { get; } = new Project();
        public IProductInformation? ProductInformation => null;
        public ElementProportion Proportion => ElementProportion.WholeElement;
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
    }

    private sealed class Project : ISpecificationProject
    {
        public FamilyId FamilyId { get; } = new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        public bool IncludeInSpecification => true;
        public string? Comment => null;
    }
}
