/*
 * Holds the Left and Right commit lists together as one read-only value, compared by value.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Collaboration.VCS;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.Commits;

internal readonly record struct CommitPathsFromCommonAncestor(ConstantList<Commit> Left, ConstantList<Commit> Right);
