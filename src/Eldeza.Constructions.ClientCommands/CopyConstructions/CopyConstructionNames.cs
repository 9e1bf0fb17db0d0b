/*
 * Resolves display names for the copy dialog's groups. The constructor walks the model's mapping
 * and binding choices once. It gathers the source construction path of each group that has one,
 * plus the candidate construction paths without repeats, and passes both lists to the base class.
 * A group is then named by its source path through the base lookup, or by its first instance's
 * name when it has none. GetGroupName joins that source name with a product name, which is
 * non-empty only when a source construction path exists.
 */
using System.Collections.Generic;
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions
{
    /// <summary>
    /// The names of the objects of a copy dialog: the constructions of the chosen group and the product of its source.
    /// </summary>
    internal sealed class CopyConstructionNames : ConstructionNames
    {
        internal CopyConstructionNames(CopyConstructionsModel model)
            : this(CollectPaths(model))
        {
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        }

        /// <summary>
        /// Takes the pair built by CollectPaths, so the model is walked only once and both lists
        /// reach the base constructor together.
        /// </summary>
        private CopyConstructionNames((ConstantList<ConstructionPath> SourcePaths, ConstantList<ConstructionPath> DestinationPaths) paths)
            : base(paths.SourcePaths, paths.DestinationPaths)
        {
        }

        /// <summary>
        /// When the group has no source construction path, the name comes from its first instance,
        /// so such a group needs at least one instance; that name is passed through
        /// ObjectNames.OrUntitled.
        /// </summary>
        internal string GetSourceName(CopyMappingGroupChoice choice)
        {
            Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));
            return choice.Group.TryGetSourceConstructionPath(out var path)
                ? GetSourceName(path)
                : ObjectNames.OrUntitled(choice.Instances[0].Name);
        }

        internal static string GetSourceFullPath(CopyMappingGroupChoice choice)
        {
            Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));

            return choice.Group.TryGetSourceConstructionPath(out var path) ? path.Text : ObjectNames.OrUntitled(choice.Instances[0].Name);
        }

        internal static string GetProductName(CopyMappingGroupChoice choice)
        {
            Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));
            // The empty string marks a group without a source construction path; GetGroupName
            // relies on it to leave out the product suffix.
            return choice.Group.TryGetSourceConstructionPath(out _) ? GetDisplayedProductName(choice) : string.Empty;
        }

        internal static string GetDisplayedProductName(CopyMappingGroupChoice choice)
        {
            Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));
            return ObjectNames.OrUntitled(choice.Group.ProductName);
        }

        internal string GetGroupName(CopyMappingGroupChoice choice)
        {
            Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));
            string sourceName = GetSourceName(choice);
            string productName = GetProductName(choice);

            // For source name A and product name P, the result is A followed by
            // Strings.ProductNameSuffix formatted with P; with an empty product name it is just A.
            return productName.Length > 0 ? $"{sourceName}{string.Format(Strings.ProductNameSuffix, productName)}" : sourceName;
        }

        private static (ConstantList<ConstructionPath> SourcePaths, ConstantList<ConstructionPath> DestinationPaths) CollectPaths(CopyConstructionsModel model)
        {
            var sourcePaths = ConstantList.CreateBuilder<ConstructionPath>(0);
            var destinationPaths = ConstantList.CreateBuilder<ConstructionPath>(0);
            // Shared by both loops, so a construction offered as a candidate by several mapping or
            // binding groups adds its path only once, from the first candidate met; source paths
            // are not deduplicated.
            var addedConstructions = new HashSet<ProductInstanceId>();

            foreach (var choice in model.MappingChoices)
            {
                if (choice.Group.TryGetSourceConstructionPath(out var path))
                {
                    sourcePaths.Add(path);
                }

                AddDestinationPaths(choice.Candidates, destinationPaths, addedConstructions);
            }

            foreach (var choice in model.BindingChoices)
            {
                if (choice.TryGetSourceConstructionPath(out var path))
                {
                    sourcePaths.Add(path);
                }

                AddDestinationPaths(choice.Candidates, destinationPaths, addedConstructions);
            }

            return (sourcePaths.MoveToConstant(), destinationPaths.MoveToConstant());
        }

        private static void AddDestinationPaths(IReadOnlyList<ConstructionCandidate> candidates, ConstantList<ConstructionPath>.Builder destinationPaths, HashSet<ProductInstanceId> addedConstructions)
        {
            foreach (var candidate in candidates)
            {
                if (addedConstructions.Add(candidate.ConstructionId))
                {
                    destinationPaths.Add(candidate.Path);
                }
            }
        }
    }
}
