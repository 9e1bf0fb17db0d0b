/*
 * Value record pairing the leaders created by a template recreation with the ids of leaders left
 * unchanged. Empty is a shared instance with both collections empty, and IsEmpty is true only when
 * neither collection holds anything.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Leaders;

// ReSharper disable once CheckNamespace
namespace Eldeza.ModelsRepository.FamiliesByTemplate;

public readonly record struct LeadersByTemplateRecreationStatus(
    ConstantList<ILeaderBase> CreatedLeaders, 
    ConstantSet<FamilyId> NotChangedLeaders)
{
    public static readonly LeadersByTemplateRecreationStatus Empty = new(ConstantList<ILeaderBase>.Empty, ConstantSet<FamilyId>.Empty);

    public bool IsEmpty => CreatedLeaders.IsEmpty && NotChangedLeaders.IsEmpty;
}
