/*
 * Maps one model change description to a sequence of additional change descriptions.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal interface IAdditionalModelEventsProvider
{
    IEnumerable<ModelChangeDescription> ProcessChange( ModelChangeDescription description );
}
