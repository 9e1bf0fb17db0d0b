/*
 * Keeps a project's current commit id in one file, read and written through a data stream. The
 * constructor creates the folder for a new project and opens the stream. After that, either
 * OpenExistingData reads the stored id or InitializeBlankData writes the empty one, and each later
 * set of CurrentCommitId rewrites the file. Disposing frees the stream.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class WorkingCopyProjectDataProvider : Disposable, 
        IProjectDataProvider, IWorkingCopyProjectDataProvider
    {
        private readonly IDataStream _dataStream;
        private readonly string _projectFilePath;
        /// <summary>
        /// Holds the empty id until OpenExistingData reads the stored one or the setter writes a
        /// new one.
        /// </summary>
        private CommitId _currentCommitId;

        public WorkingCopyProjectDataProvider(IProjectConfiguration projectConfiguration,
            IConcurrentBinaryDataStreamFactory dataStreamFactory)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));

            // A new project's folder may not exist yet; its file is the first one the project opens.
            if (!projectConfiguration.OpenExisting)
            {
                System.IO.Directory.CreateDirectory(projectConfiguration.ProjectLocation.Directory);
            }

            _projectFilePath = projectConfiguration.ProjectLocation.FullPath;
            _dataStream = dataStreamFactory.CreateDataStream(_projectFilePath,
                projectConfiguration.IsReadOnly);
            _currentCommitId = CommitId.EmptyId;
        }

        #region IDataProvider implementation

        public CommitId CurrentCommitId
        {
            get
            {
                ThrowIfDisposed();
                return _currentCommitId;
            }
            set
            {
                ThrowIfDisposed();
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                // Writes from the start and trims afterwards, so no bytes of a longer previous id
                // stay behind; the field changes only if the write and flush have not thrown.
                _dataStream.SeekToBegin();
                _dataStream.SerializeCommitId(value);
                _dataStream.TrimLengthToCurrentPosition();
                _dataStream.Flush();

                _currentCommitId = value;
            }
        }

        public void OpenExistingData()
        {
            ThrowIfDisposed();
            try
            {
                _currentCommitId = _dataStream.DeserializeCommitId();
            }
            catch (System.IO.EndOfStreamException e)
            {
                // A file without the current commit is no project.
                throw new CannotDeserializeException($"'{_projectFilePath}' holds no project", e);
            }
        }

        public void InitializeBlankData()
        {
            ThrowIfDisposed();
            // Unlike OpenExistingData, this leaves _currentCommitId untouched; it still holds the
            // empty id from the constructor unless the setter has run.
            _dataStream.SerializeCommitId(CommitId.EmptyId);
            _dataStream.TrimLengthToCurrentPosition();
            _dataStream.Flush();
        }

        #endregion

        #region Disposable implementation

        protected override void FreeManagedResources()
        {
            _dataStream.Dispose();
        }

        #endregion
    }
}
