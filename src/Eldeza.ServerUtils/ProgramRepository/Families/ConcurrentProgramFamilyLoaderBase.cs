/*
 * Loads program families from a repository. LoadData asks the import helper to open the repository
 * at the given path and run StandardFamilyFacadeSelector on its read connection, which turns every
 * custom family description into a ProgramFamilyData. When the helper reports success, the
 * families are appended to the shared provider and wrapped in a LoadedData. Otherwise nothing is
 * stored and LoadedData.Empty is returned. Subclasses supply only RepositoryName and the concrete
 * provider.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.ServerUtils.ProgramRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

/// <summary>Представляет базовый класс для загрузки программы и производных от семейств продуктов.</summary>
internal abstract class ConcurrentProgramFamilyLoaderBase : IConcurrentRepositoryLoader
{
    /// <inheritdoc/>
    public abstract string RepositoryName { get; }

    protected ConcurrentProgramFamilyLoaderBase(
        IConcurrentImportToProjectRepositoryHelper importHelper,
        IConcurrentFamilyFacadeDataCreator familyFacadeDataCreator,
        IConcurrentReadWriteProgramFamilyProvider programFamilyProvider)
    {
        Guard.ThrowIf.Argument.IsNull(programFamilyProvider, nameof(programFamilyProvider));
        Guard.ThrowIf.Argument.IsNull(familyFacadeDataCreator, nameof(familyFacadeDataCreator));
        Guard.ThrowIf.Argument.IsNull(importHelper, nameof(importHelper));

        _importHelper = importHelper;
        _familyFacadeDataCreator = familyFacadeDataCreator;
        _programFamilyProvider = programFamilyProvider;
    }

    /// <inheritdoc/>
    public LoadedData LoadData(string repositoryPath)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryPath, nameof(repositoryPath));

        // The helper calls the selector with a read connection, and result is used only when the
        // call returns true.
        if (_importHelper.TryGetObjectsFromRepository(repositoryPath,
            StandardFamilyFacadeSelector,
            out ConstantList<ProgramFamilyData> result))
        {
            // Families go into the provider before being returned, so later readers of the
            // provider see them even if the caller ignores the returned LoadedData.
            _programFamilyProvider.AddRange(result);

            return LoadedData.CreateFromFamilies(result);
        }

        return LoadedData.Empty;
    }

    private ConstantList<ProgramFamilyData> StandardFamilyFacadeSelector(
        IRepositoryReadAccess readConnection)
    {
        // The builder starts with capacity 0 and grows as descriptions are added, so a repository
        // with no descriptions yields an empty list.
        ConstantList<ProgramFamilyData>.Builder bld = ConstantList.CreateBuilder<ProgramFamilyData>(0);

        foreach (IReadOnlyCustomFamilyDescription familyDescription in readConnection.CustomFamilyDescriptions)
        {
            IFamilyFacadeData data = _familyFacadeDataCreator.CreateProgramFamilyData(familyDescription);

            // The cast requires every description to also be an IRepositoryObject; if one is not,
            // an InvalidCastException is thrown and the whole load fails.
            bld.Add(new ProgramFamilyData(((IRepositoryObject)familyDescription).Id, data));
        }

        return bld.MoveToConstant();
    }

    private readonly IConcurrentImportToProjectRepositoryHelper _importHelper;
    private readonly IConcurrentFamilyFacadeDataCreator _familyFacadeDataCreator;
    private readonly IConcurrentReadWriteProgramFamilyProvider _programFamilyProvider;
}
