/*
 * Stores each project's branches, commits and transactions as files under a Projects folder inside
 * the server data folder, and reads them back. The branch file and the commit file each hold all
 * their values back to back and are rewritten whole on every add. Each transaction has its own
 * file, which is written once and never replaced. A single lock guards every public method, so
 * each read-modify-write of a file finishes before another request runs. Reads need the project
 * folder to exist and throw ProjectNotFoundException when it does not; writes create the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataStream;

namespace Eldeza.Collaboration.ServerDataProvider
{
    /// <summary>
    ///     Хранит совместные проекты в папке данных сервера: у каждого проекта своя папка
    ///     Projects/{проект} с файлами веток и коммитов (значения подряд в двоичном потоке данных)
    ///     и папкой Transactions, где каждая транзакция лежит в своём файле {идентификатор}.
    ///     Запросы к проектам выполняются по одному
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentProjectsProvider : IConcurrentProjectsProvider
    {
        public ConcurrentProjectsProvider(
            IDataFolderManager dataFolderManager,
            IConcurrentBinaryDataStreamFactory dataStreamFactory,
            IBranchesSerializer branchesSerializer,
            ICommitsSerializer commitsSerializer,
            ITransactionsSerializer transactionsSerializer)
        {
            Guard.ThrowIf.Argument.IsNull(dataFolderManager, nameof(dataFolderManager));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));
            Guard.ThrowIf.Argument.IsNull(branchesSerializer, nameof(branchesSerializer));
            Guard.ThrowIf.Argument.IsNull(commitsSerializer, nameof(commitsSerializer));
            Guard.ThrowIf.Argument.IsNull(transactionsSerializer, nameof(transactionsSerializer));

            // Only the projects folder path is fixed here; the folders beneath it are created by
            // the add methods when first needed.
            _projectsFolderPath = Path.Combine(dataFolderManager.DataFolderPath, ProjectsFolderName);
            _dataStreamFactory = dataStreamFactory;
            _branchesSerializer = branchesSerializer;
            _commitsSerializer = commitsSerializer;
            _transactionsSerializer = transactionsSerializer;
        }

        public IReadOnlyList<Branch> GetBranches(string project)
        {
            lock (_lock)
            {
                return ReadAll(Path.Combine(GetExistingProjectFolder(project), BranchesFileName), _branchesSerializer.Deserialize);
            }
        }

        public IReadOnlyList<Commit> GetCommits(string project)
        {
            lock (_lock)
            {
                return ReadAll(Path.Combine(GetExistingProjectFolder(project), CommitsFileName), _commitsSerializer.Deserialize);
            }
        }

        public IReadOnlyList<Transaction> GetTransactions(string project, IEnumerable<TransactionId> transactionIds)
        {
            Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));

            lock (_lock)
            {
                var projectFolder = GetExistingProjectFolder(project);
                // Results follow the order of the ids, and a repeated id returns its transaction
                // twice. An id with no file reads as an empty list, so Single throws and the whole
                // request fails.
                return transactionIds
                    .Select(id => ReadAll(GetTransactionFilePath(projectFolder, id), _transactionsSerializer.Deserialize).Single())
                    .ToList();
            }
        }

        public IReadOnlyList<long> GetTransactionSizes(string project, IEnumerable<TransactionId> transactionIds)
        {
            Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));

            lock (_lock)
            {
                var projectFolder = GetExistingProjectFolder(project);
                // Sizes come from the file length, without deserializing anything. FileInfo.Length
                // throws FileNotFoundException for an id that has no stored file.
                return transactionIds.Select(id => new FileInfo(GetTransactionFilePath(projectFolder, id)).Length).ToList();
            }
        }

        public void AddBranches(string project, IEnumerable<Branch> branches)
        {
            Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));

            lock (_lock)
            {
                var filePath = Path.Combine(GetProjectFolder(project), BranchesFileName);
                var added = branches.ToList();
                // Posted branches replace stored branches with the same id and are moved to the
                // end. For example, stored [A1, B2] plus posted [A1'] gives [B2, A1'].
                var kept = ReadAll(filePath, _branchesSerializer.Deserialize).Where(branch => added.All(b => !b.Id.Equals(branch.Id)));
                WriteAll(filePath, kept.Concat(added), _branchesSerializer.Serialize);
            }
        }

        public void AddCommits(string project, IEnumerable<Commit> commits)
        {
            Guard.ThrowIf.Argument.IsNull(commits, nameof(commits));

            lock (_lock)
            {
                var filePath = Path.Combine(GetProjectFolder(project), CommitsFileName);
                var existing = ReadAll(filePath, _commitsSerializer.Deserialize);
                // Unlike branches, a stored commit wins: posted commits whose id is already stored
                // are dropped. For example, stored [C1, C2] plus posted [C2', C3] gives [C1, C2,
                // C3].
                var added = commits.Where(commit => existing.All(c => !c.Id.Equals(commit.Id)));
                WriteAll(filePath, existing.Concat(added).ToList(), _commitsSerializer.Serialize);
            }
        }

        public void AddTransactions(string project, IEnumerable<Transaction> transactions)
        {
            Guard.ThrowIf.Argument.IsNull(transactions, nameof(transactions));

            lock (_lock)
            {
                var projectFolder = GetProjectFolder(project);
                // The Transactions folder must exist before any transaction file is created in it.
                // CreateDirectory does nothing when the folder is already there.
                Directory.CreateDirectory(Path.Combine(projectFolder, TransactionsFolderName));
                foreach (var transaction in transactions)
                {
                    var filePath = GetTransactionFilePath(projectFolder, transaction.Id);
                    // A transaction that is already stored is left untouched, so posting the same
                    // ids again changes nothing and the first stored content is kept.
                    if (!File.Exists(filePath))
                    {
                        WriteAll(filePath, new[] { transaction }, _transactionsSerializer.Serialize);
                    }
                }
            }
        }

        /// <summary>
        ///     Папка проекта; создаётся, если её нет
        /// </summary>
        private string GetProjectFolder(string project)
        {
            var projectFolder = GetProjectFolderPath(project);
            Directory.CreateDirectory(projectFolder);
            return projectFolder;
        }

        private string GetExistingProjectFolder(string project)
        {
            var projectFolder = GetProjectFolderPath(project);
            if (!Directory.Exists(projectFolder))
            {
                throw new ProjectNotFoundException(project);
            }

            return projectFolder;
        }

        /// <summary>
        ///     Путь к папке проекта: имя проекта — имя папки
        /// </summary>
        private string GetProjectFolderPath(string project)
        {
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));
            // The name must be a single, non-empty folder name. Invalid file name characters
            // (which include '/') and the names "." and ".." are rejected, so the path always sits
            // one level below the projects folder.
            if (project.Length == 0 || project.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || project is "." or "..")
            {
                throw new ArgumentException($"'{project}' is not a project name", nameof(project));
            }

            return Path.Combine(_projectsFolderPath, project);
        }

        private static string GetTransactionFilePath(string projectFolder, TransactionId transactionId) =>
            Path.Combine(projectFolder, TransactionsFolderName, transactionId.Value.ToString("N"));

        private List<T> ReadAll<T>(string filePath, Func<IDataStream, T> read)
        {
            var result = new List<T>();
            if (!File.Exists(filePath))
            {
                return result;
            }

            using var dataStream = _dataStreamFactory.CreateDataStream(filePath, true);
            // Values are read back to back until the stream ends. A missing file reads as an empty
            // list, so the first add to a new project starts from nothing.
            while (dataStream.Position != dataStream.Length)
            {
                result.Add(read(dataStream));
            }

            return result;
        }

        private void WriteAll<T>(string filePath, IEnumerable<T> values, Action<IDataStream, T> write)
        {
            using var dataStream = _dataStreamFactory.CreateDataStream(filePath, false);
            // Writing starts at the beginning of the existing file. The trim below then removes
            // any old bytes past the last value written, for the case where the new content is
            // shorter than the old.
            dataStream.SeekToBegin();
            foreach (var value in values)
            {
                write(dataStream, value);
            }

            dataStream.TrimLengthToCurrentPosition();
            dataStream.Flush();
        }

        private const string ProjectsFolderName = "Projects";
        private const string BranchesFileName = "branches";
        private const string CommitsFileName = "commits";
        private const string TransactionsFolderName = "Transactions";

        /// <summary>
        /// This one lock is shared by all public methods. Because the provider is registered once
        /// per application scope, it makes requests from every project wait for each other.
        /// </summary>
        private readonly object _lock = new();
        private readonly string _projectsFolderPath;
        private readonly IConcurrentBinaryDataStreamFactory _dataStreamFactory;
        private readonly IBranchesSerializer _branchesSerializer;
        private readonly ICommitsSerializer _commitsSerializer;
        private readonly ITransactionsSerializer _transactionsSerializer;
    }
}
