/*
 * Builds the rows of the instances whose nested-element mapping must be recomputed.
 * SelectContestedSingleCandidatePlaces counts, over a list of analyses, which
 * product-on-construction places are the sole free candidate of more than one instance. TryCreate
 * looks up the instance to remap and its name. It then makes a read-only row for an analysis
 * error, no row when the mapping is as expected, or a row from the detected problem. In that last
 * case it preselects a construction only when the contested set passed in does not rule it out.
 */
namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Constructions.ClientCommands.MapToConstruction;
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientLogic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Resources = Eldeza.Constructions.ClientCommands.Resources.Strings;

/// <summary>Creation of the rows of the list of the instances whose mapping of the nested elements must be recomputed.</summary>
internal static class MappingFixRows
{
    /// <summary>
    /// Joins the misalignment text and the shared-construction text into one problem text; it is
    /// punctuation, so it is marked as not to be translated.
    /// </summary>
    [Localizable(false)]
    private const string ProblemsSeparator = "; ";

    /// <summary>
    /// Tries to create the row of a mapped instance; returns false when the instance is mapped as expected,
    /// so its nested elements do not have to be recomputed.
    /// </summary>
    internal static bool TryCreate(
        InstanceConstructionMappingAnalysis instanceAnalysis,
        IReadOnlyDictionary<ProductInstanceId, InstanceToRemap> instancesToRemapById,
        ILookup<ProductOnConstruction, MappedInstance> mappedInstancesByPlace,
        ConstantSet<ProductOnConstruction> contestedSingleCandidatePlaces,
        [NotNullWhen(true)] out MappingFixRowViewModel? row)
    {
        Guard.ThrowIf.Argument.IsNull(instanceAnalysis, nameof(instanceAnalysis));
        Guard.ThrowIf.Argument.IsNull(instancesToRemapById, nameof(instancesToRemapById));
        Guard.ThrowIf.Argument.IsNull(mappedInstancesByPlace, nameof(mappedInstancesByPlace));
        Guard.ThrowIf.Argument.IsStructNotInitialized(contestedSingleCandidatePlaces.IsValid,
            nameof(contestedSingleCandidatePlaces));

        // Throws when the analysed instance is missing from the dictionary, since only instances
        // to remap are expected here.
        InstanceToRemap instanceToRemap = GetInstanceToRemap(instanceAnalysis, instancesToRemapById);
        // The name read from the analysis wins, and the name of the instance to remap is the
        // fallback.
        string objectName = ReadObjectName(instanceAnalysis, instanceToRemap);

        // An analysis error still yields a row, so the instance stays listed: it has an empty
        // problem text, the error as its cannot-fix text and no options.
        if (instanceAnalysis.TryGetErrorDescription(out string errorDescription))
        {
            row = MappingFixRowViewModel.NotFixable(
                instanceAnalysis.InstanceId, objectName, problemText: string.Empty, cannotFixText: errorDescription);
            return true;
        }

        // Every analysis without an error description must carry an analysis; reaching this throw
        // means that rule was broken.
        if (!instanceAnalysis.TryGetAnalysis(out ConstructionMappingAnalysis analysis))
            throw new InvalidOperationException("An instance without an error description is analyzed");

        // False here means the instance is mapped, placed and neither misaligned nor sharing, so
        // no row is made and null is returned.
        if (!TryDetermineProblem(instanceAnalysis.InstanceId, analysis, mappedInstancesByPlace, out MappingProblem problem))
        {
            row = null;
            return false;
        }

        ConstructionCandidate? defaultConstruction =
            SelectDefaultConstruction(analysis, problem.MappedCandidate, contestedSingleCandidatePlaces);
        row = CreateRow(instanceAnalysis.InstanceId, objectName, analysis, problem, defaultConstruction);
        return true;
    }

    /// <summary>
    /// Returns the places that two or more analyses want as their single free candidate. For
    /// example, if instances A and B of one product each have only construction T as a free
    /// candidate, T's count is 2, so it is contested and neither row preselects T.
    /// </summary>
    internal static ConstantSet<ProductOnConstruction> SelectContestedSingleCandidatePlaces(
        ConstantList<InstanceConstructionMappingAnalysis> instanceAnalyses)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceAnalyses.IsValid, nameof(instanceAnalyses));

        var wantedPlacesCount = new Dictionary<ProductOnConstruction, int>();
        foreach (InstanceConstructionMappingAnalysis instanceAnalysis in instanceAnalyses)
        {
            // Analyses with an error have no analysis and are skipped, so they never make a place
            // contested.
            if (instanceAnalysis.TryGetAnalysis(out ConstructionMappingAnalysis analysis) &&
                TryGetSingleFreeCandidate(analysis, out ConstructionCandidate? singleCandidate))
            {
                var wantedPlace = new ProductOnConstruction(analysis.Product, singleCandidate.ConstructionId);
                // A place not seen yet leaves count at 0, so the first instance that wants it
                // stores 1.
                wantedPlacesCount.TryGetValue(wantedPlace, out int count);
                wantedPlacesCount[wantedPlace] = count + 1;
            }
        }

        ConstantSet<ProductOnConstruction>.Builder contestedPlaces =
            ConstantSet.CreateBuilder<ProductOnConstruction>();
        foreach ((ProductOnConstruction place, int count) in wantedPlacesCount)
        {
            // A count of 1 is not contested, so that instance may get the place preselected.
            if (count > 1)
                contestedPlaces.Add(place);
        }
        return contestedPlaces.MoveToConstant();
    }

    private static InstanceToRemap GetInstanceToRemap(
        InstanceConstructionMappingAnalysis instanceAnalysis,
        IReadOnlyDictionary<ProductInstanceId, InstanceToRemap> instancesToRemapById)
    {
        // Missing entries throw rather than produce a row without a name source.
        return instancesToRemapById.TryGetValue(instanceAnalysis.InstanceId, out InstanceToRemap? instanceToRemap)
            ? instanceToRemap
            : throw new InvalidOperationException("Only instances to remap are analyzed");
    }

    private static string ReadObjectName(
        InstanceConstructionMappingAnalysis instanceAnalysis, InstanceToRemap instanceToRemap) =>
        ObjectNames.OrUntitled(
            instanceAnalysis.TryGetInstanceName(out string? objectName)
                ? objectName
                : instanceToRemap.Name);

    private static MappingFixRowViewModel CreateRow(
        ProductInstanceId instanceId,
        string objectName,
        ConstructionMappingAnalysis analysis,
        MappingProblem problem,
        ConstructionCandidate? defaultConstruction)
    {
        // Without any candidate there is nothing to map to, so the row offers only keeping or
        // removing. Its reason names the root construction product that is missing from the tree.
        if (analysis.MappingCandidates.Count == 0)
        {
            string missingConstructionText = string.Format(
                Resources.MappingConstructionMissingInTree, analysis.RootConstructionProductName);
            return MappingFixRowViewModel.WithoutPlace(
                instanceId, objectName, problem.Text, missingConstructionText);
        }

        // Each row gets its own model, and Fixable sets that model's selected candidate to the
        // default before building the options.
        var model = new MapToConstructionModel(instanceId, analysis);
        return MappingFixRowViewModel.Fixable(
            instanceId, model, objectName, problem.Text,
            defaultConstruction, problem.MappedCandidate, problem.MappedConstructionName);
    }

    /// <summary>
    /// Prefers the current mapping unless another instance of the same product is mapped there too;
    /// in that case nothing is preselected and the user must choose. With no current mapping it
    /// preselects the single free candidate, unless that place is contested.
    /// </summary>
    private static ConstructionCandidate? SelectDefaultConstruction(
        ConstructionMappingAnalysis analysis,
        ConstructionCandidate? mappedCandidate,
        ConstantSet<ProductOnConstruction> contestedSingleCandidatePlaces)
    {
        if (mappedCandidate is not null)
        {
            return mappedCandidate.HasMappedInstanceOfSameProduct ? null : mappedCandidate;
        }

        if (!TryGetSingleFreeCandidate(analysis, out ConstructionCandidate? singleCandidate))
            return null;

        var wantedPlace = new ProductOnConstruction(analysis.Product, singleCandidate.ConstructionId);
        return contestedSingleCandidatePlaces.Contains(wantedPlace) ? null : singleCandidate;
    }

    /// <summary>
    /// True only when there is exactly one candidate and no instance of the same product is mapped
    /// to it. On false after that single candidate is found, the out value still holds it, but
    /// callers read it only on true.
    /// </summary>
    private static bool TryGetSingleFreeCandidate(
        ConstructionMappingAnalysis analysis, [NotNullWhen(true)] out ConstructionCandidate? singleCandidate)
    {
        if (analysis.MappingCandidates.Count != 1)
        {
            singleCandidate = null;
            return false;
        }
        singleCandidate = analysis.MappingCandidates[0];
        return !singleCandidate.HasMappedInstanceOfSameProduct;
    }

    /// <summary>
    /// Checks run in a fixed order: not mapped, mapped construction removed (no placement), mapped
    /// construction not among the candidates, then misalignment and sharing. The first three give a
    /// problem without a mapped candidate, so the row offers no current place.
    /// </summary>
    private static bool TryDetermineProblem(
        ProductInstanceId instanceId,
        ConstructionMappingAnalysis analysis,
        ILookup<ProductOnConstruction, MappedInstance> mappedInstancesByPlace,
        out MappingProblem problem)
    {
        if (!analysis.TryGetMappedConstruction(out CurrentConstruction mappedConstruction))
        {
            problem = MappingProblem.ToMap(Resources.MappingProblemNotMapped);
            return true;
        }

        if (!analysis.TryGetMappedConstructionPlacement(out TransformationMatrix mappedConstructionPlacement))
        {
            problem = MappingProblem.ToMap(Resources.MappingProblemConstructionRemoved);
            return true;
        }

        // A mapped construction that still has a placement is expected to have a name; otherwise
        // this throws.
        if (!mappedConstruction.TryGetExistingName(out string mappedConstructionName))
            throw new InvalidOperationException("A mapped construction with a placement has a name");

        if (!TryFindCandidate(analysis, mappedConstruction.Id, out ConstructionCandidate? mappedCandidate))
        {
            string replacedConstructionText = string.Format(
                Resources.MappingProblemRootConstructionReplaced,
                mappedConstructionName,
                analysis.RootConstructionProductName);
            problem = MappingProblem.ToMap(replacedConstructionText);
            return true;
        }

        // The misalignment text is computed first so that, for a shared construction, both reasons
        // can be joined into one text.
        string? misalignmentText = analysis.HasMisalignedPlacement
            ? PlacementChangeTexts.DescribeMisalignment(
                analysis.RootConstructionPlacementInHost, mappedConstructionPlacement, mappedConstructionName)
            : null;

        if (mappedCandidate.HasMappedInstanceOfSameProduct)
        {
            var wantedPlace = new ProductOnConstruction(analysis.Product, mappedConstruction.Id);
            // The lookup returns every instance of this product mapped to the same construction,
            // this instance included; DescribeOtherInstancesOnConstruction filters it out.
            IEnumerable<MappedInstance> instancesOnConstruction = mappedInstancesByPlace[wantedPlace];
            string sharesText = DescribeOtherInstancesOnConstruction(
                instanceId, mappedConstructionName, instancesOnConstruction);
            string text = misalignmentText is null
                ? sharesText : string.Join(ProblemsSeparator, misalignmentText, sharesText);

            // Carrying the mapped candidate and its name lets the row offer the current place and
            // describe the outcome of keeping it.
            problem = MappingProblem.ToFixOnMappedConstruction(text, mappedCandidate, mappedConstructionName);
            return true;
        }

        if (misalignmentText is not null)
        {
            problem = MappingProblem.ToFixOnMappedConstruction(misalignmentText, mappedCandidate, mappedConstructionName);
            return true;
        }

        // The default problem is never read when false is returned.
        problem = default;
        return false;
    }

    /// <summary>
    /// Describes the instances that share <paramref name="instanceId"/>'s construction, e.g.
    /// instance A shares construction T with instance B or shares construction T with instances B and C;
    /// the names of the other instances are sorted by their display names.
    /// </summary>
    [Localizable(false)]
    private static string DescribeOtherInstancesOnConstruction(
        ProductInstanceId instanceId,
        string constructionName,
        IEnumerable<MappedInstance> instancesOnConstruction)
    {
        // This instance is excluded, and the remaining names are sorted by the display-name
        // comparer so the text is stable.
        List<string> otherInstanceNames = instancesOnConstruction
            .Where(instance => instance.InstanceId != instanceId)
            .Select(instance => ObjectNames.OrUntitled(instance.InstanceName))
            .OrderBy(name => name, DisplayNameComparer.Instance)
            .ToList();
        // Exactly one other instance uses the two-instance wording with its name unquoted.
        if (otherInstanceNames.Count == 1)
        {
            return string.Format(
                Resources.MappingProblemTwoInstancesOnConstruction, constructionName, otherInstanceNames[0]);
        }

        IEnumerable<string> quotedNames =
            otherInstanceNames.Select(name => Eldeza.Constructions.ClientLogic.Resources.Strings.QuotedName(name));
        // The count includes this instance: with others B and C the text is built for 3 instances,
        // followed by the quoted names joined by commas.
        string instancesCountText = Eldeza.Constructions.ClientCommands.Resources.StringsCountedNouns.Format(
            otherInstanceNames.Count + 1, "ProductInstancesCounted");
        return string.Format(
            Resources.MappingProblemInstancesOnConstruction,
            constructionName, instancesCountText, string.Join(", ", quotedNames));
    }

    /// <summary>
    /// Linear search that returns the first candidate whose construction identifier matches.
    /// </summary>
    private static bool TryFindCandidate(
        ConstructionMappingAnalysis analysis,
        ProductInstanceId constructionId,
        [NotNullWhen(true)] out ConstructionCandidate? candidate)
    {
        foreach (ConstructionCandidate current in analysis.MappingCandidates)
        {
            if (current.ConstructionId == constructionId)
            {
                candidate = current;
                return true;
            }
        }
        candidate = null;
        return false;
    }

    /// <summary>Problem of an instance mapped to a construction; reason of the required fix.</summary>
    private readonly struct MappingProblem
    {
        /// <summary>
        /// Only the two factories call this, so their guards hold for every instance.
        /// </summary>
        private MappingProblem(string text, ConstructionCandidate? mappedCandidate, string mappedConstructionName)
        {
            Text = text;
            MappedCandidate = mappedCandidate;
            MappedConstructionName = mappedConstructionName;
        }

        public string Text { get; }

        public ConstructionCandidate? MappedCandidate { get; }

        public string MappedConstructionName { get; }

        /// <summary>
        /// A problem fixed only by mapping anew; it carries no mapped candidate and an empty
        /// construction name.
        /// </summary>
        public static MappingProblem ToMap(string text)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            return new MappingProblem(text, mappedCandidate: null, mappedConstructionName: string.Empty);
        }

        /// <summary>
        /// A problem on the current construction (misalignment, sharing or both); the candidate and
        /// name must be non-null.
        /// </summary>
        public static MappingProblem ToFixOnMappedConstruction(
            string text, ConstructionCandidate mappedCandidate, string mappedConstructionName)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            Guard.ThrowIf.Argument.IsNull(mappedCandidate, nameof(mappedCandidate));
            Guard.ThrowIf.Argument.IsNull(mappedConstructionName, nameof(mappedConstructionName));
            return new MappingProblem(text, mappedCandidate, mappedConstructionName);
        }
    }
}
