/*
 * Answers which leader templates can be attached to given product instances in a product view,
 * using one read connection for the whole request. The view and the instances are resolved first.
 * A missing view, or no resolvable instance, makes the command fail, while partly missing
 * instances only add a warning message. With no selected template, matching info for all templates
 * comes from ILeaderTemplateMatchingInfoProvider; otherwise only the selected template is
 * evaluated.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using RepositoryCommandResources = Eldeza.RepositoryCommands.Base.Resources;
using Strings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetLeaderTemplatesWithMatchingInfoCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<LeaderTemplatesMatchingInfo>, GetLeaderTemplatesWithMatchingInfoCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly ILeaderTemplateMatchingInfoProvider _leaderTemplateMatchingInfoProvider;

    public ConcurrentGetLeaderTemplatesWithMatchingInfoCommandHandler(
        IConcurrentRepository repository,
        ILeaderTemplateMatchingInfoProvider leaderTemplateMatchingInfoProvider)
    {
        Guard.ThrowIf.Argument.IsNull(leaderTemplateMatchingInfoProvider);
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
        _leaderTemplateMatchingInfoProvider = leaderTemplateMatchingInfoProvider;
    }

    public bool TryHandle(GetLeaderTemplatesWithMatchingInfoCommand input, out IFallibleCommandOutput<LeaderTemplatesMatchingInfo> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // The read connection lives until TryHandle returns, and every lookup and provider call
        // below uses it.
        using var readAccess = _repository.ReadConnection();
        if (!readAccess.TryGetProductView(input.ViewId, out var modelView))
        {
            // Failures are reported inside the output; TryHandle returns true on every path.
            output = FallibleCommandOutput.Fail<LeaderTemplatesMatchingInfo>(Strings.CannotAccessProductView);
            return true;
        }

        var messages = new List<string>();

        // Partial failure still goes on. Example: ids [a, b] with only a found continue with [a]
        // plus a warning, while neither found makes the command fail. An empty id list counts as
        // all found and continues with no instances.
        if (!TryGetProductInstances(readAccess, input.ProductInstancesToAttachLeader, out var productInstances))
        {
            if (productInstances.IsEmpty)
            {
                output = FallibleCommandOutput.Fail<LeaderTemplatesMatchingInfo>(Strings.CannotAccessProductInstance);
                return true;
            }

            messages.Add(Strings.CannotAccessProductInstance);
        }

        var possibleOwnersOfNewLeader = new PossibleOwnersOfNewLeader(modelView, productInstances);

        // Without a selected template, info is collected for every available leader template
        // product.
        if (input.SelectedLeaderTemplateId == null)
        {
            output = FallibleCommandOutput.Success(_leaderTemplateMatchingInfoProvider.CollectLeaderTemplatesMatchingInfo(readAccess, possibleOwnersOfNewLeader), messages);
            return true;
        }

        // A missing selected template fails, and the output carries any earlier instance warning
        // along with its own message.
        if (!readAccess.TryGetProduct(input.SelectedLeaderTemplateId.Value, out var selectedLeaderTemplate))
        {
            messages.Add(RepositoryCommandResources.Strings.CannotAccessProduct);
            output = FallibleCommandOutput.Fail<LeaderTemplatesMatchingInfo>(messages);
            return true;
        }

        // A template that is not one view with one leader still gives success, but with an empty
        // list rather than a failure.
        if (!_leaderTemplateMatchingInfoProvider.TryGetLeaderTemplateMatchingInfo(readAccess, selectedLeaderTemplate, possibleOwnersOfNewLeader, out var leaderTemplateMatchingInfoInstances))
        {
            output = FallibleCommandOutput.Success(new LeaderTemplatesMatchingInfo(ConstantList<LeaderTemplateMatchingInfo>.Empty), messages);
            return true;
        }

        var leaderTemplatesMatchingResult = new LeaderTemplatesMatchingInfo(
            ConstantList.Create(leaderTemplateMatchingInfoInstances));

        output = FallibleCommandOutput.Success(leaderTemplatesMatchingResult, messages);
        return true;
    }

    /// <summary>
    /// Collects each instance that resolves and skips the rest. Returns false if any id was
    /// missing, and true for an empty id list.
    /// </summary>
    private bool TryGetProductInstances(
        IRepositoryReadConnection readAccess,
        ConstantList<ProductInstanceId> productInstanceIds,
        out ConstantList<IReadOnlyProductInstance> productInstances)
    {
        var instances = ConstantList.CreateBuilder<IReadOnlyProductInstance>();
        var allFound = true;

        foreach (var productInstanceId in productInstanceIds)
        {
            if (!readAccess.TryGetProductInstance(productInstanceId, out var productInstance))
            {
                allFound = false;
                continue;
            }

            instances.Add(productInstance);
        }

        productInstances = instances.MoveToConstant();
        return allFound;
    }
}
