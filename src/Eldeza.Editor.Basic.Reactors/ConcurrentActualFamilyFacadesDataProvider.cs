/*
 * Builds a read-only dictionary of family facade data keyed by facade id from two sources: facades
 * created from the repository's family descriptions, and the standard family data. Repository
 * families go in first and standard families after them, so when both share a facade id the
 * repository family's data is kept. The two public methods differ only in whether hidden families
 * are included.
 */
using System;

using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils;
using Eldeza.ServerUtils.ProgramRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Reactors;

/// <summary>
/// One instance is shared within each lifetime scope tagged as a project scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentActualFamilyFacadesDataProvider : IConcurrentActualFamilyFacadesDataProvider
{
    // Data provider of standard family data
    private readonly IConcurrentStandardFamilyDataProvider _standardFamilyDataProvider;

    // Creates facade data of the requested family
    private readonly IConcurrentFamilyFacadeDataCreator _facadeDataCreator;


    #region constructors

    public ConcurrentActualFamilyFacadesDataProvider(IConcurrentStandardFamilyDataProvider standardFamilyDataProvider,
        IConcurrentFamilyFacadeDataCreator facadeDataCreator)
    {
        Guard.ThrowIf.Argument.IsNull(standardFamilyDataProvider, nameof(standardFamilyDataProvider));
        Guard.ThrowIf.Argument.IsNull(facadeDataCreator, nameof(facadeDataCreator));

        _standardFamilyDataProvider = standardFamilyDataProvider;
        _facadeDataCreator = facadeDataCreator;
    }
    #endregion

    #region IConcurrentActualFamilyFacadesDataProvider Members

    /// <inheritdoc />
    public ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> GatherFacades(IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        // Hidden repository families are left out here; standard families are added either way.
        return Gather(readAccess, includeHidden: false);
    }

    /// <inheritdoc />
    public ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> GatherFacadesIncludingHidden(IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        return Gather(readAccess, includeHidden: true);
    }
    #endregion

    #region auxiliary methods

    private ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> Gather(IRepositoryReadAccess readAccess, Boolean includeHidden)
    {
        var result = ConstantDictionary.CreateBuilder<FamilyFacadeId, IFamilyFacadeData>();

        foreach (IFamilyDescription familyDescription in readAccess.FamilyDescriptions)
        {
            // Without includeHidden, only families whose accessibility is not Hidden get facade
            // data created.
            if (includeHidden || familyDescription.Accessibility != FamilyAccessibility.Hidden)
            {
                result.Add(familyDescription.FacadeId, _facadeDataCreator.CreateFamilyData(familyDescription));
            }
        }

        // TryAdd skips a standard family whose facade id a repository family already added. An id
        // taken by a repository family named "Wall" keeps that family's data, not the standard
        // one.
        foreach ((_, IFamilyFacadeData familyData) in _standardFamilyDataProvider.GetFamilies())
        {
            result.TryAdd(familyData.FacadeId, familyData);
        }

        // The builder is turned into the constant dictionary that the caller receives.
        return result.MoveToConstant();
    }
    #endregion
}
