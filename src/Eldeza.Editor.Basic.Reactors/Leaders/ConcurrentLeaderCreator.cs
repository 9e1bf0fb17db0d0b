/*
 * Adds a new leader of a requested kind to a product view and places it. Create maps the
 * LeaderType value to the matching leader interface and hands over to one generic routine. That
 * routine adds the family, optionally names it, and then either binds its position to a product
 * instance or sets global positions through IConcurrentLeaderTransformer.
 */
using System.ComponentModel;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLeaderCreator : IConcurrentLeaderCreator
{
    private readonly IConcurrentLeaderTransformer _leaderTransformer;

    public ConcurrentLeaderCreator(IConcurrentLeaderTransformer leaderTransformer)
    {
        Guard.ThrowIf.Argument.IsNull(leaderTransformer);

        _leaderTransformer = leaderTransformer;
    }

    public void Create(
        IRepositoryReadAccess access,
        IProductView view,
        LeaderType type,
        ProductInstanceId boundProductInstanceId,
        in LeaderPositionParameters position,
        string? name = null)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        Guard.ThrowIf.Argument.IsNull(view);

        // Only Simple, Multiline and Slope are handled; any other value, including an undefined
        // cast number, throws InvalidEnumArgumentException.
        switch (type)
        {
            case LeaderType.Simple:
                AddLeaderToView<ISimpleLeader>(access, view, boundProductInstanceId, position, name);
                break;
            case LeaderType.Multiline:
                AddLeaderToView<IMultilineLeader>(access, view, boundProductInstanceId, position, name);
                break;
            case LeaderType.Slope:
                AddLeaderToView<ISlopeLeader>(access, view, boundProductInstanceId, position, name);
                break;
            default:
                throw new InvalidEnumArgumentException(nameof(type), (int)type, typeof(LeaderType));
        }
    }

    private void AddLeaderToView<TLeader>(
        IRepositoryReadAccess access,
        IProductView view,
        ProductInstanceId boundProductInstanceId,
        in LeaderPositionParameters position,
        string? name)
        where TLeader : class, ILeaderBase
    {
        // The family is added before positioning, because both transformer calls take the new
        // predefined leader.
        var predefinedLeader = view.AddPredefinedFamily<TLeader>();

        // A null name leaves the leader's name untouched.
        if (name != null)
        {
            predefinedLeader.EditableFacade().SetProperty(x => x.Name, name);
        }

        // A valid instance id binds the whole leader to that instance; otherwise global positions
        // are set.
        if (boundProductInstanceId.IsValid)
        {
            _leaderTransformer.BindLeaderPositionToProductInstance(
                access,
                predefinedLeader.AsPredefined(),
                LeaderPositionBindingKind.WholeLeader,
                boundProductInstanceId,
                in position);
            // Returning here keeps a bound leader from also receiving global positions.
            return;
        }

        _leaderTransformer.SetGlobalPositions(access, predefinedLeader.AsPredefined(), in position);
    }
}
