/*
 * Pairs a read-only product view with a constant list of product instances, compared by value as a
 * record struct.
 */
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

internal readonly record struct PossibleOwnersOfNewLeader(
    IReadOnlyProductView View,
    ConstantList<IReadOnlyProductInstance> ProductInstances);
