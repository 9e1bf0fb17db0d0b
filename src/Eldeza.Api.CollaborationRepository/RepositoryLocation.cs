using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository;

/// <summary>
/// Represents location of a repository on a server.
/// </summary>
public sealed record RepositoryLocation
{
	/// <summary>
	/// Creates new instance of <see cref="RepositoryLocation"/>.
	/// </summary>
	/// <param name="serverUrl"><inheritdoc cref="ServerUrl" path="//value"/></param>
	/// <param name="projectName"><inheritdoc cref="ProjectName" path="//value"/></param>
	/// <param name="branchName"><inheritdoc cref="BranchName" path="//value"/></param>
	public RepositoryLocation(string serverUrl, string projectName, string branchName)
	{
		// Empty strings are rejected as well as null, so every stored part of a location is
		// non-empty.
		Guard.ThrowIf.Argument.IsNullOrEmpty(serverUrl);
		Guard.ThrowIf.Argument.IsNullOrEmpty(projectName);
		Guard.ThrowIf.Argument.IsNullOrEmpty(branchName);

		ServerUrl = serverUrl;
		ProjectName = projectName;
		BranchName = branchName;
	}

	/// <summary>
	/// Repository server address.
	/// </summary>
	public string ServerUrl { get; }

	/// <summary>
	/// Name of the project.
	/// </summary>
	public string ProjectName { get; }

	/// <summary>
	/// Name of the repository branch.
	/// </summary>
	public string BranchName { get; }
}
