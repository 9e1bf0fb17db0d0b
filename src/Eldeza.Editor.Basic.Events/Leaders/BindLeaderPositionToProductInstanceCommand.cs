/*
 * Immutable fallible request to bind the position of an existing leader to a product instance. The
 * leader is identified by a FamilyId. The command carries both identifiers and a display name, and
 * it produces no output.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Leaders
{
    public sealed class BindLeaderPositionToProductInstanceCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        public FamilyId LeaderId { get; }
        public ProductInstanceId ProductInstanceId { get; }

        public BindLeaderPositionToProductInstanceCommand(
            FamilyId leaderId,
            ProductInstanceId productInstanceId
        )
        {
            this.LeaderId = leaderId;
            this.ProductInstanceId = productInstanceId;
        }


        public string Name => Strings.BindLeaderPositionToProductInstance;
    }
}
