/*
 * Builds lookup tables once, in the constructor, over the predefined and custom family facade
 * descriptions that the description provider supplies, and then answers read-only queries against
 * them. Predefined descriptions are indexed by facade id and by interface type, and custom ones by
 * interface type. One more table maps each facade id to a CLR type, and another maps each
 * interface type, and every interface it inherits, to the facade ids filed under it. Nothing
 * writes to these tables after the constructor, and transient family ids are delegated to the
 * injected transient id provider.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;


namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(
    typeof (Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyFacadeSchema : IConcurrentFamilyFacadeSchema
{
    public ConcurrentFamilyFacadeSchema(IConcurrentFamilyFacadeDescriptionProvider familyFacadeDescriptionProvider,
        IConcurrentPredefinedTransientFamilyIdProvider predefinedTransientFamilyIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(predefinedTransientFamilyIdProvider,
            nameof(predefinedTransientFamilyIdProvider));
        Guard.ThrowIf.Argument.IsNull(familyFacadeDescriptionProvider, nameof(familyFacadeDescriptionProvider));

        PredefinedFamilyDescriptions = familyFacadeDescriptionProvider.PredefinedFamilyDescriptions;
        FamilyFacadeDescriptionsById =
            PredefinedFamilyDescriptions.ToConstantDictionary(x => x.FacadeId);
        FamilyFacadeDescriptionsByIfaceType =
            PredefinedFamilyDescriptions.ToConstantDictionary(x => x.IfaceType);
        CustomFamilyDescriptions = familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions;
        CustomFamilyInformationByIfaceType =
            familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions.ToConstantDictionary(x => x.IfaceType);
        _predefinedTransientFamilyIdProvider = predefinedTransientFamilyIdProvider;

        // Both helpers read the provider's lists again rather than the properties set above.
        // FillTypeByFamilyId uses Dictionary.Add, so a facade id that appears twice across the
        // predefined and custom descriptions makes the constructor throw ArgumentException.
        _familyIdsByBaseType = CreateFamilyIdsByBaseType(familyFacadeDescriptionProvider);
        FillTypeByFamilyId(familyFacadeDescriptionProvider);
    }

    public ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions { get; }

    internal ConstantList<IFamilyFacadeInformationProvider> CustomFamilyDescriptions { get; }

    private ConstantDictionary<FamilyFacadeId, IPredefinedFamilyDescription> FamilyFacadeDescriptionsById { get; }

    private ConstantDictionary<Type, IPredefinedFamilyDescription> FamilyFacadeDescriptionsByIfaceType { get; }

    private ConstantDictionary<Type, IFamilyFacadeInformationProvider> CustomFamilyInformationByIfaceType { get; }

    public IPredefinedFamilyDescription GetPredefinedFamilyDescription(Type ifaceType)
    {
        Guard.ThrowIf.Argument.IsNull(ifaceType, nameof(ifaceType));

        // A missing interface type throws here, unlike the facade id overload below, which answers
        // an unknown id with a placeholder description.
        return FamilyFacadeDescriptionsByIfaceType.TryGetValue(ifaceType, out var familyDescription)
            ? familyDescription
            : throw new KeyNotFoundException(
                $"There is no entry of family description with {nameof(ifaceType)} = {ifaceType} in {nameof(PredefinedFamilyDescriptions)}");
    }

    public IPredefinedFamilyDescription GetPredefinedFamilyDescription(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        // An id with no predefined description yields an UnknownFamilyDescription that wraps that
        // id, so callers get an object rather than an exception.
        return FamilyFacadeDescriptionsById.TryGetValue(facadeId, out var familyDescription)
            ? familyDescription
            : new UnknownFamilyDescription(facadeId);
    }

    public IFamilyFacadeInformationProvider GetCustomFamilyDescription(Type ifaceType)
    {
        Guard.ThrowIf.Argument.IsNull(ifaceType, nameof(ifaceType));

        return CustomFamilyInformationByIfaceType.TryGetValue(ifaceType, out var familyDescription)
            ? familyDescription
            : throw new KeyNotFoundException(
                $"There is no entry of family description with {nameof(ifaceType)} = {ifaceType} in {nameof(CustomFamilyDescriptions)}");
    }

    public FamilyFacadeId GetCustomFamilyDescriptionId(Type ifaceType)
    {
        Guard.ThrowIf.Argument.IsNull(ifaceType, nameof(ifaceType));

        // This uses the indexer instead of TryGetValue, so an unregistered type fails with
        // whatever the constant dictionary raises and without the descriptive message that
        // GetCustomFamilyDescription builds.
        return CustomFamilyInformationByIfaceType[ifaceType].FacadeId;
    }

    private readonly ConstantDictionary<Type, ConstantList<FamilyFacadeId>> _familyIdsByBaseType;

    /// <summary>
    /// Only FillTypeByFamilyId writes to this, during construction; later accesses only read it.
    /// </summary>
    private readonly Dictionary<FamilyFacadeId, Type> _typeByFamilyId = new ();

    private readonly IConcurrentPredefinedTransientFamilyIdProvider _predefinedTransientFamilyIdProvider;


    public Type GetTypeByFamilyId(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        // An unknown id falls back to the type registered for the user-defined custom facade id,
        // so custom families without an entry of their own resolve to that facade's type. If that
        // id was never registered, the indexer throws KeyNotFoundException.
        return _typeByFamilyId.TryGetValue(facadeId, out var type)
            ? type
            : _typeByFamilyId[IUserDefinedCustomFamilyFacade.FacadeId];
    }

    public ConstantList<FamilyFacadeId> GetFacadeIdsByBaseType(Type baseType)
    {
        Guard.ThrowIf.Argument.IsNull(baseType, nameof(baseType));

        // A type under which nothing was filed returns the empty constant list, never null.
        return _familyIdsByBaseType.TryGetValue(baseType, out var facadeIds)
            ? facadeIds
            : ConstantList<FamilyFacadeId>.Empty;
    }

    public RepositoryObjectId GetPredefinedTransientFamilyId(IPredefinedFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));
        return _predefinedTransientFamilyIdProvider.GetObjectId(familyDescription);
    }

    private static ConstantDictionary<Type, ConstantList<FamilyFacadeId>> CreateFamilyIdsByBaseType(
        IConcurrentFamilyFacadeDescriptionProvider familyFacadeDescriptionProvider)
    {
        var dictionary = new Dictionary<Type, ConstantList<FamilyFacadeId>.Builder>();

        // Predefined descriptions are viewed as information providers so that one fill routine
        // handles both lists. Because they are filled first, predefined ids come before custom ids
        // in every list.
        FillFamilyIdsByBaseType(dictionary,
            ((IReadOnlyList<IFamilyFacadeInformationProvider>) familyFacadeDescriptionProvider.PredefinedFamilyDescriptions.AsReadOnly()).ToReadOnly());
        FillFamilyIdsByBaseType(dictionary, familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions);

        // Each builder becomes its constant list only after both lists have been filled.
        return dictionary.ToConstantDictionary(item => item.Key, item => item.Value.MoveToConstant());
    }

    private static void FillFamilyIdsByBaseType(Dictionary<Type, ConstantList<FamilyFacadeId>.Builder> dictionary,
        ReadOnlyList<IFamilyFacadeInformationProvider> facadeInformationProviders)
    {
        foreach (var interfaceInformation in facadeInformationProviders)
        {
            dictionary.GetOrAdd(interfaceInformation.IfaceType, () => ConstantList.CreateBuilder<FamilyFacadeId>(0))
                .Add(interfaceInformation.FacadeId);

            // GetInterfaces returns every interface the type implements, including inherited ones.
            // A facade whose IfaceType is IA, where IA extends IB, is therefore listed under both
            // IA and IB.
            foreach (var type in interfaceInformation.IfaceType.GetInterfaces())
                dictionary.GetOrAdd(type, () => ConstantList.CreateBuilder<FamilyFacadeId>(0))
                    .Add(interfaceInformation.FacadeId);
        }
    }

    private void FillTypeByFamilyId(IConcurrentFamilyFacadeDescriptionProvider familyFacadeDescriptionProvider)
    {
        // Predefined entries map to FamilyType while custom entries map to IfaceType, so the type
        // returned for a predefined id is its family type rather than its interface.
        foreach (var facadeDescription in familyFacadeDescriptionProvider.PredefinedFamilyDescriptions)
            _typeByFamilyId.Add(facadeDescription.FacadeId, facadeDescription.FamilyType);

        foreach (var facadeInformation in familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions)
            _typeByFamilyId.Add(facadeInformation.FacadeId, facadeInformation.IfaceType);
    }
}
