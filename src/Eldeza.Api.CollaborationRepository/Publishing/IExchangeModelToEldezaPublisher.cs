/*
 * Contract for publishing a whole exchange model into the repository.
 */
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
	internal interface IExchangeModelToEldezaPublisher
	{
		OperationResult<Unit> Publish(IReadOnlyExchangeModel model);
	}
}
