using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

/// <summary>
/// Proxy over <see cref="IConcurrentTableDrawnHeightsStore"/> for measuring one drawn table.
/// </summary>
/// <remarks>
/// The drawn table is split into measurement units. The heights of every unit are looked up in the store, and the rows
/// of every unit whose heights are missing are appended, once per distinct unit, into one measurement structure.
/// </remarks>
internal sealed partial class TableDrawnHeightsMemory
{
    /// <summary>
    /// The concurrent store the heights are read from and saved to.
    /// </summary>
    private readonly IConcurrentTableDrawnHeightsStore _store;

    /// <summary>
    /// Initializes a new instance of <see cref="TableDrawnHeightsMemory"/>.
    /// </summary>
    /// <param name="store">The concurrent store of the measurement unit heights.</param>
    public TableDrawnHeightsMemory(IConcurrentTableDrawnHeightsStore store)
    {
        // The store is used for every lookup and save of the planned measurements, so a missing
        // store fails here rather than on the first draw.
        Guard.ThrowIf.Argument.IsNull(store, nameof(store));

        _store = store;
    }

    /// <summary>
    /// Plans the measurement of the <paramref name="structure"/> being drawn: looks the heights of its units up in the
    /// store and collects the units whose heights are missing into the measurement structure.
    /// </summary>
    /// <param name="structure">The structure of the table to be drawn.</param>
    /// <returns>
    /// The measurement of the drawn table from the <paramref name="structure"/> being drawn.
    /// </returns>
    public Measurement PlanMeasurement(TableRenderStructure structure)
    {
        Guard.ThrowIf.Argument.IsNull(structure, nameof(structure));

        // The context key drops the sections, so tables that differ only in their rows share
        // stored heights when their columns, styles and separators match.
        var context = new TableMeasureContextKey(structure);

        // Data row ranges come first and the other sections follow, so the unit order is fixed for
        // a given list of sections.
        ConstantList<TableMeasureUnit> units = SplitIntoUnits(structure.Sections);

        // Only the units found in the store appear here; a unit whose key is absent still has to
        // be measured.
        ConstantDictionary<TableMeasureUnitKey, ConstantList<Distance>> knownHeights =
             _store.Find(context, KeysOf(units));

        // Maps each missing unit key to the index of its first row in the measurement structure,
        // which is where its measured heights are later read from.
        var unitOffsetsInStructureToMeasure = ConstantDictionary.CreateBuilder<TableMeasureUnitKey, int>(
            capacity: 0);

        ConstantList<TableRenderRow>.Builder measureRows = ConstantList.CreateBuilder<TableRenderRow>(
            capacity: 0);
        ConstantList<TableRenderMergedRegion>.Builder measureMergedRegions = ConstantList.CreateBuilder<TableRenderMergedRegion>(
            capacity: 0);

        foreach (TableMeasureUnit unit in units)
        {
            // A unit repeated in the table is measured once: the second occurrence of an equal key
            // is skipped because its offset is already recorded.
            if (knownHeights.TryGetValue(unit.Key, out _)
                 || unitOffsetsInStructureToMeasure.ContainsKey(unit.Key))
            {
                continue;
            }

            // The offset must be taken before the rows are appended. For example, after a first
            // missing unit of three rows the next one starts at offset 3.
            unitOffsetsInStructureToMeasure.Add(unit.Key, measureRows.Count);

            AddUnitRows(unit.Key, measureRows, measureMergedRegions);
        }

        // The null-forgiving operator hides that the result is null when every unit is known;
        // Measurement.StructureToMeasure stays null in that case.
        TableRenderStructure structureToMeasure = NewStructureToMeasure(structure, measureRows.MoveToConstant(),
             measureMergedRegions.MoveToConstant())!;

        return new Measurement(_store, context, structure, units, knownHeights, unitOffsetsInStructureToMeasure.MoveToConstant(),
             structureToMeasure);
    }

    /// <summary>
    /// Collects the measurement keys of the every unit to look their heights up in the store.
    /// </summary>
    /// <param name="units">The units of the drawn table.</param>
    /// <returns>The keys of the <paramref name="units"/>.</returns>
    private static ConstantList<TableMeasureUnitKey> KeysOf(ConstantList<TableMeasureUnit> units)
    {
        ConstantList<TableMeasureUnitKey>.Builder keys = ConstantList.CreateBuilder<TableMeasureUnitKey>(units.Count);

        foreach (TableMeasureUnit unit in units)
        {
            keys.Add(unit.Key);
        }

        return keys.MoveToConstant();
    }

    /// <summary>
    /// Appends the <paramref name="key"/> rows and merged regions to the measurement structure.
    /// </summary>
    /// <param name="key">The key of the unit whose heights are missing.</param>
    /// <param name="rows">The measurement rows being collected.</param>
    /// <param name="mergedRegions">The measurement merged regions being collected.</param>
    /// <remarks>
    /// The merged regions of the unit are shifted by the number of rows collected before the unit.
    /// </remarks>
    private static void AddUnitRows(
        TableMeasureUnitKey key,
        ConstantList<TableRenderRow>.Builder rows,
        ConstantList<TableRenderMergedRegion>.Builder mergedRegions)
    {
        // Merged regions of the unit are numbered from its own first row, so they are moved by the
        // rows already collected. With 5 rows collected, a region on rows 0 to 1 becomes rows 5 to
        // 6.
        int shift = rows.Count;

        foreach (TableRenderRow row in key.Rows)
        {
            rows.Add(row);
        }

        foreach (TableRenderMergedRegion region in key.MergedRegions)
        {
            mergedRegions.Add(region.ShiftRows(shift));
        }
    }

    /// <summary>
    /// Builds the measurement structure from the <paramref name="sourceStructure"/> with the <paramref name="rows"/> and
    /// the <paramref name="mergedRegions"/> of the units whose heights are missing, or <see langword="null"/> when there
    /// is no such unit.
    /// </summary>
    /// <param name="sourceStructure">The structure being drawn.</param>
    /// <param name="rows">The rows of the measurement structure.</param>
    /// <param name="mergedRegions">The merged regions of the measurement structure.</param>
    /// <returns>
    /// The measurement structure or <see langword="null"/> when <paramref name="rows"/> are empty.
    /// </returns>
    /// <remarks>
    /// The measurement structure is the <paramref name="sourceStructure"/> with one data section in place of its
    /// sections.
    /// </remarks>
    private static TableRenderStructure? NewStructureToMeasure(
        TableRenderStructure sourceStructure,
        ConstantList<TableRenderRow> rows,
        ConstantList<TableRenderMergedRegion> mergedRegions)
    {
        // No rows means every unit is already stored, so there is nothing to measure.
        if (rows.Count == 0)
        {
            return null;
        }

        var section = new TableRenderSection(TableSectionKind.Data, rows, mergedRegions);

        // The with expression keeps columns, styles and other settings of the drawn table, so the
        // rows are measured in the same context the heights are stored under.
        return sourceStructure with { Sections = ConstantList.Create(section) };
    }

    /// <summary>
    /// Splits the <paramref name="sections"/> of a structure being drawn into their measurement units: one unit per
    /// data row range, and one unit per every other section holding all its rows.
    /// </summary>
    /// <param name="sections">The sections of the structure being drawn.</param>
    /// <returns>The measurement units of the <paramref name="sections"/>.</returns>
    private static ConstantList<TableMeasureUnit> SplitIntoUnits(ConstantList<TableRenderSection> sections)
    {
        ConstantList<TableMeasureUnit>.Builder units = ConstantList.CreateBuilder<TableMeasureUnit>(capacity: 0);

        // Each data row range becomes its own unit, so equal ranges in different tables or
        // sections can share stored heights.
        foreach (TableRowRange range in TableDataRowRanges.Find(sections))
        {
            units.Add(NewUnit(sections, range));
        }

        for (int sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
        {
            TableRenderSection section = sections[sectionIndex];

            // Data sections are already covered by the row ranges above; every other section is
            // one unit spanning all its rows.
            if (section.Kind is not TableSectionKind.Data)
            {
                // An empty non-data section gives a range ending at -1; its handling is left to
                // the slicer.
                units.Add(NewUnit(sections, new TableRowRange(sectionIndex, 0, section.Rows.Count - 1)));
            }
        }

        return units.MoveToConstant();
    }

    /// <summary>
    /// Creates the measurement unit of the <paramref name="rows"/> of a <paramref name="sections"/>.
    /// </summary>
    /// <param name="sections">The sections of a structure being drawn.</param>
    /// <param name="rows">The rows of the unit to make.</param>
    /// <returns>The measurement unit of the <paramref name="rows"/>.</returns>
    private static TableMeasureUnit NewUnit(ConstantList<TableRenderSection> sections, TableRowRange rows)
    {
        TableRenderSection section = sections[rows.SectionIndex];

        TableRenderSection slice = TableRenderSectionSlicer.Slice(section, rows.FirstRowIndex, rows.LastRowIndex);

        return new TableMeasureUnit(rows, new TableMeasureUnitKey(slice.Rows, slice.MergedRegions));
    }

    /// <summary>
    /// Planned measurement of one drawn table.
    /// </summary>
    public sealed partial class Measurement
    {
        /// <summary>
        /// The concurrent store the heights are read from and saved to.
        /// </summary>
        private readonly IConcurrentTableDrawnHeightsStore _store;

        /// <summary>
        /// The measurement context of the drawn table.
        /// </summary>
        private readonly TableMeasureContextKey _context;

        /// <summary>
        /// The structure being drawn.
        /// </summary>
        private readonly TableRenderStructure _sourceStructure;

        /// <summary>
        /// The units of the <see cref="_sourceStructure"/>.
        /// </summary>
        private readonly ConstantList<TableMeasureUnit> _units;

        /// <summary>
        /// The measurement unit heights found in the store.
        /// </summary>
        private readonly ConstantDictionary<TableMeasureUnitKey, ConstantList<Distance>> _knownHeights;

        /// <summary>
        /// The offsets of the first rows of the units whose heights are missing in the measurement structure.
        /// </summary>
        private readonly ConstantDictionary<TableMeasureUnitKey, int> _unitOffsetsInStructureToMeasure;

        /// <summary>
        /// Initializes a new instance of <see cref="Measurement"/>.
        /// </summary>
        /// <param name="store">The concurrent store the heights are read from and saved to.</param>
        /// <param name="context">The measurement context of the drawn table.</param>
        /// <param name="sourceStructure">The structure being drawn.</param>
        /// <param name="units">The units of the <paramref name="sourceStructure"/>.</param>
        /// <param name="knownHeights">The units of <paramref name="sourceStructure"/> with a stored height.</param>
        /// <param name="unitOffsetsInStructureToMeasure">The offsets of the missing units in the measurement structure.</param>
        /// <param name="structureToMeasure">The measurement structure.</param>
        internal Measurement(
            IConcurrentTableDrawnHeightsStore store,
            TableMeasureContextKey context,
            TableRenderStructure sourceStructure,
            ConstantList<TableMeasureUnit> units,
            ConstantDictionary<TableMeasureUnitKey, ConstantList<Distance>> knownHeights,
            ConstantDictionary<TableMeasureUnitKey, int> unitOffsetsInStructureToMeasure,
            TableRenderStructure structureToMeasure)
        {
            Guard.ThrowIf.Argument.IsNull(store, nameof(store));

            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            Guard.ThrowIf.Argument.IsNull(sourceStructure, nameof(sourceStructure));

            // The constant lists are structs, so an uninitialized default value is rejected here
            // in place of a null check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(units.IsValid, nameof(units));

            Guard.ThrowIf.Argument.IsStructNotInitialized(knownHeights.IsValid, nameof(knownHeights));

            Guard.ThrowIf.Argument.IsStructNotInitialized(unitOffsetsInStructureToMeasure.IsValid,
                 nameof(unitOffsetsInStructureToMeasure));

            _store = store;

            _context = context;

            _sourceStructure = sourceStructure;

            _units = units;

            _knownHeights = knownHeights;

            _unitOffsetsInStructureToMeasure = unitOffsetsInStructureToMeasure;

            StructureToMeasure = structureToMeasure;
        }

        /// <summary>
        /// Gets the measurement structure.
        /// </summary>
        /// <remarks>
        /// It is <see langword="null"/> when the heights of every unit of the drawn table are already stored. Otherwise
        /// it holds the rows of every distinct unit whose heights are missing.
        /// </remarks>
        public TableRenderStructure? StructureToMeasure
        {
            get;
        }

        /// <summary>
        /// Converts the measured <paramref name="heights"/> to the row heights of the sections of the drawn structure.
        /// </summary>
        /// <param name="heights">The measured heights of the every unit, one height per row.</param>
        /// <returns>The row heights of the sections of the drawn structure, one height per row.</returns>
        private ConstantList<ConstantList<Distance>> ToSectionRowHeights(
            ReadOnlyDictionary<TableMeasureUnitKey, ConstantList<Distance>> heights)
        {
            ConstantList<TableRenderSection> sections = _sourceStructure.Sections;

            // One height array per section, sized to its row count, filled from the units below.
            Distance[][] rowHeights = new Distance[sections.Count][];

            for (int sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
            {
                rowHeights[sectionIndex] = new Distance[sections[sectionIndex].Rows.Count];
            }

            foreach (TableMeasureUnit unit in _units)
            {
                // The indexer throws when a unit key is missing, so the heights passed in must
                // cover every unit, both stored and measured.
                ConstantList<Distance> heightsOfUnit = heights[unit.Key];

                for (int row = 0; row < heightsOfUnit.Count; row++)
                {
                    // Units hold heights relative to their first row, so each height is placed at
                    // the unit's first row index plus its position in the unit.
                    rowHeights[unit.Rows.SectionIndex][unit.Rows.FirstRowIndex + row] = heightsOfUnit[row];
                }
            }

            ConstantList<ConstantList<Distance>>.Builder result = ConstantList.CreateBuilder<ConstantList<Distance>>(
                 sections.Count);

            foreach (Distance[] sectionHeights in rowHeights)
            {
                result.Add(sectionHeights.ToConstantList());
            }

            return result.MoveToConstant();
        }
    }
}
