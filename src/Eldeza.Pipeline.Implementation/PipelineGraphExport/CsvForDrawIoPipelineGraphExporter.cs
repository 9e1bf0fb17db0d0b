/*
 * Writes a block dependency graph to a file in the draw.io CSV import format. A generated header
 * declares one ref column per slot of the longest dependents list, plus one connect rule for each.
 * Each block then gets a row holding its order number as id, its quoted ToString name, and the
 * order numbers of its dependents. Blocks that appear only as dependents still get their own row.
 * An IOException while writing makes the method return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.Implementation.PipelineGraphExport;

internal sealed class CsvForDrawIoPipelineGraphExporter
{
    public bool TryExport(
        FileInfo fileInfo,
        IReadOnlyDictionary<IBlockController, IReadOnlyList<IBlockController>> dependentBlocksMap)
    {
        Guard.ThrowIf.Argument.IsNull(fileInfo, nameof(fileInfo));
        Guard.ThrowIf.Argument.IsNull(dependentBlocksMap, nameof(dependentBlocksMap));

        try
        {
            // Because the writer is declared inside the try block, an IOException raised while
            // flushing on dispose is also caught and turned into false.
            using var writer = new StreamWriter(fileInfo.FullName);

            writer.WriteLine(GetHeader(dependentBlocksMap));

            // Dependents are added to the keys so that leaf blocks also get a row, and the set
            // writes each block once. For example, the map {A:[B,C], B:[C]} gives rows A, B and C,
            // with C having no refs.
            var allBlocks = new HashSet<IBlockController>(dependentBlocksMap.Keys);
            allBlocks.AddRange(dependentBlocksMap.SelectMany(static pair => pair.Value));

            foreach (var block in allBlocks)
            {
                var blockName = block.ToString()!;
                var blockId = block.OrderNumber;
                if (!dependentBlocksMap.TryGetValue(block, out var dependentBlocks))
                {
                    // A block with no entry in the map gets an empty row of refs.
                    dependentBlocks = ImmutableArray<IBlockController>.Empty;
                }

                // Rows with fewer dependents than the longest list simply end early, with fewer
                // fields than the header.
                WriteControllerWithDependencies(writer, blockId, blockName, dependentBlocks.Select(static d => d.OrderNumber));
            }
            return true;
        }
        catch (IOException)
        {
            return false;
        }
    }

    private void WriteControllerWithDependencies(
        StreamWriter writer,
        int blockId,
        string blockName,
        IEnumerable<int> dependenciesIds)
    {
        writer.Write($"{blockId},\"{blockName}\"");

        foreach (var dependencyId in dependenciesIds)
        {
            writer.Write($",{dependencyId}");
        }

        writer.WriteLine();
    }

    private string GetHeader(IReadOnlyDictionary<IBlockController, IReadOnlyList<IBlockController>> dependentBlocksMap)
    {
        var sb = new StringBuilder();
        // An empty map gives 0, so no ref columns are written. For lists of sizes 1, 3 and 0 it is 3,
        // giving columns ref0 to ref2.
        int maxDependenciesCount = dependentBlocksMap.Select(static pair => pair.Value.Count).DefaultIfEmpty(0).Max();

        sb.AppendLine("## Pipeline graph");
        sb.AppendLine("# label: %name%");
        sb.AppendLine("# style: shape=rectangle;fillColor=#dae8fc;strokeColor=#6c8ebf;");
        sb.AppendLine("# namespace: csvimport-");

        for(var index = 0; index < maxDependenciesCount; ++index)
        {
            // One connect rule per ref column links the ids held in that column to the nodes whose
            // id column matches.
            sb.AppendLine("# connect: {\"from\":\"ref" + index.ToString() + "\", \"to\":\"id\", \"invert\":false, \"style\":\"curved=0;endArrow=blockThin;endFill=1;\"}");
        }

        sb.AppendLine("# width: auto");
        sb.AppendLine("# height: auto");
        sb.AppendLine("# padding: 15");
        // The id and ref columns are listed with the same loop as the header row, so both stay
        // aligned with the column count.
        sb.Append("# ignore: id");

        for(var index = 0; index < maxDependenciesCount; ++index)
        { 
            sb.Append($",ref{index}");
        }

        sb.AppendLine();
        sb.AppendLine("# nodespacing: 40");
        sb.AppendLine("# levelspacing: 100");
        sb.AppendLine("# edgespacing: 40");
        sb.AppendLine("# layout: horizontalflow");
        sb.AppendLine("## CSV starts under this line");
        // The column header must match the ref columns declared above, so it is built with the
        // same loop bound.
        sb.Append("id,name");
        for(var index = 0; index < maxDependenciesCount; ++index)
        { 
            sb.Append($",ref{index}");
        }
        sb.AppendLine();
        return sb.ToString();
    }
}
