/*
 * Keeps the project's branches in a list in memory and mirrors them to a side file named after the
 * project's path plus an extension. OpenExistingData fills the list from that file, and
 * InitializeBlankData writes an empty file instead; one of the two is expected before the branch
 * methods are used. Every edit changes the list first and then rewrites the whole file through
 * Save, so after each successful edit the file holds exactly the list. After disposal the stream
 * is closed and Save throws.
 */
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.BranchesProvider
{
    /// <summary>
    /// The project's branches, kept in the file beside the project's one; every change writes the file anew.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class BranchesProjectDataProvider : Disposable, IProjectDataProvider, IEditableBranchesProvider
    {
        /// <summary>
        /// Appended to the project's full path to name the side file, so a project at path P is
        /// kept beside P.branches.
        /// </summary>
        private const string FileExtension = ".branches";

        /// <summary>
        /// Opened once in the constructor and shared by every read and write until
        /// FreeManagedResources disposes it.
        /// </summary>
        private readonly IDataStream _dataStream;
        private readonly IBranchesSerializer _serializer;
        /// <summary>
        /// Holds the branches in load order followed by additions; PutBranches moves a replaced
        /// branch to the end.
        /// </summary>
        private readonly List<Branch> _branches = new();

        public BranchesProjectDataProvider(IProjectConfiguration projectConfiguration,
            IConcurrentBinaryDataStreamFactory dataStreamFactory, IBranchesSerializer serializer)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));

            _serializer = serializer;
            _dataStream = ProjectDataFiles.Open(dataStreamFactory, projectConfiguration, FileExtension);
        }

        /// <summary>
        /// Single throws when no branch or more than one branch has the id, so an unknown id fails
        /// here instead of returning null.
        /// </summary>
        public Branch GetBranch(BranchId id) => _branches.Single(branch => branch.Id.Equals(id));

        /// <summary>
        /// Returns a copy, so callers neither see later edits nor change the list.
        /// </summary>
        public IReadOnlyList<Branch> GetAllBranches() => _branches.ToList();

        public BranchId CreateBranch(string branchName)
        {
            Guard.ThrowIf.Argument.IsNull(branchName, nameof(branchName));
            // Each new branch gets a fresh id, and names are not checked, so two branches may
            // share a name.
            var branch = new Branch(new BranchId(), branchName);
            _branches.Add(branch);
            Save();
            return branch.Id;
        }

        public void RenameBranch(BranchId id, string newName)
        {
            Guard.ThrowIf.Argument.IsNull(newName, nameof(newName));
            // The branch is replaced in place rather than changed, and keeps its position; an
            // unknown id throws in GetBranch before anything is saved.
            _branches[_branches.IndexOf(GetBranch(id))] = new Branch(id, newName);
            Save();
        }

        public void RemoveBranches(IReadOnlyCollection<BranchId> ids)
        {
            Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
            // Ids that are not present are ignored, and the file is rewritten even when nothing
            // was removed.
            _branches.RemoveAll(branch => ids.Contains(branch.Id));
            Save();
        }

        public void PutBranches(IEnumerable<Branch> branches)
        {
            Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));
            foreach (var branch in branches)
            {
                // Dropping any branch with the same id before adding it lets a pulled branch
                // replace a known one and keeps ids unique; the replaced branch ends up at the end
                // of the list.
                _branches.RemoveAll(known => known.Id.Equals(branch.Id));
                _branches.Add(branch);
            }

            // The file is rewritten once for the whole batch, not once per branch.
            Save();
        }

        public void OpenExistingData()
        {
            ThrowIfDisposed();
            // Appends to the list rather than replacing it, so a second call would duplicate every
            // branch; reading stops when the stream position reaches its length.
            _branches.AddRange(_dataStream.ReadAll(_serializer.Deserialize));
        }

        /// <summary>
        /// Writing the empty list truncates whatever the file held to zero length.
        /// </summary>
        public void InitializeBlankData() => Save();

        protected override void FreeManagedResources()
        {
            _dataStream.Dispose();
        }

        /// <summary>
        /// Every edit goes through here: seek to the start, write each branch, trim the rest of the
        /// file, then flush.
        /// </summary>
        private void Save()
        {
            ThrowIfDisposed();
            _dataStream.WriteAll(_branches, _serializer.Serialize);
        }
    }
}
