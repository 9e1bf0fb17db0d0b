/*
 * Declares a loader returning loaded data for a repository path, with a non-localizable repository
 * name.
 */
using System.ComponentModel;

namespace Eldeza.ServerUtils.ProgramRepository;

interface IConcurrentRepositoryLoader
{
    [Localizable(false)]
    string RepositoryName { get; }

    Families.LoadedData LoadData(string repositoryPath);
}
