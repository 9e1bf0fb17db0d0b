/*
 * Narrows the facades managed by ConcurrentFamilyFacadeProviderBase to transient families. The
 * base gets the repository and the last-events dependency. This class adds only the ShouldHandle
 * filter, which asks the transient family identification service whether each family id is
 * transient.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Pipeline.BasicBlocks;
using Prisarix.Guard;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentAttachedFamilyFacadeProvider
	: ConcurrentFamilyFacadeProviderBase,
	IConcurrentAttachedFamilyFacadeProvider
{
	private readonly IConcurrentTransientFamilyIdentificationService _transientFamilyIdentificationService;

	public ConcurrentAttachedFamilyFacadeProvider(
		IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
		IConcurrentRepository repository,
		IConcurrentTransientFamilyIdentificationService transientFamilyIdentificationService)
		: base(repoDependency, repository)
	{
		_transientFamilyIdentificationService = transientFamilyIdentificationService;
		Guard.ThrowIf.Argument.IsNull(transientFamilyIdentificationService, nameof(transientFamilyIdentificationService));
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
		Guard.ThrowIf.Argument.IsNull(repoDependency, nameof(repoDependency));
	}

	protected override bool ShouldHandle(FamilyId id)
	{
		// A family that the service does not report as transient is not handled by this provider.
		return _transientFamilyIdentificationService.IsTransientFamily(id);
	}
}
