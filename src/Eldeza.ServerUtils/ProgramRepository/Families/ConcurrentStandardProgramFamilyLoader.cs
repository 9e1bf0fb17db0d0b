/*
 * Loads from the repository named StandardProgramOptions. It reuses all of the base class loading
 * logic and stores what it loads in the read-write standard family provider it is given. Like that
 * provider, it is tied to the project lifetime scope.
 */
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.ServerUtils.ProgramRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentStandardProgramFamilyLoader : ConcurrentProgramFamilyLoaderBase
{
    /// <summary>
    /// This name is what IConcurrentRepositoryLoader exposes as the repository this loader handles.
    /// </summary>
    public override string RepositoryName => "StandardProgramOptions";

    public ConcurrentStandardProgramFamilyLoader(
        IConcurrentImportToProjectRepositoryHelper importHelper,
        IConcurrentFamilyFacadeDataCreator familyFacadeDataCreator,
        IConcurrentReadWriteStandardFamilyDataProvider programFamilyProvider)
        : base(importHelper, familyFacadeDataCreator, programFamilyProvider)
    {
        // These checks run after the base constructor, which already applies the same null checks
        // to all three arguments.
        Guard.ThrowIf.Argument.IsNull(programFamilyProvider, nameof(programFamilyProvider));
        Guard.ThrowIf.Argument.IsNull(familyFacadeDataCreator, nameof(familyFacadeDataCreator));
        Guard.ThrowIf.Argument.IsNull(importHelper, nameof(importHelper));
    }
}
