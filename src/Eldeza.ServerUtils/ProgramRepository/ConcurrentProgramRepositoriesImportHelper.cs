/*
 * Maps program repository files to the family facade ids and product model ids they contain, then
 * imports single families or products from those files into a project through a cloning access.
 * The constructor finds *.repository files under the application's local data folder, matches each
 * loader's RepositoryName to a file name, and lets that loader report the ids in its file. Each id
 * is mapped to the file's path. A missing folder or repository only publishes an error
 * notification, leaving the maps empty or partial. Each Try method looks up the id, returns false
 * when it is unknown, and otherwise calls the import helper with a selector that picks that single
 * root object.
 */
using Eldeza.Application;
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.Notification;
using Eldeza.ServerUtils.ImportToProject;
using Eldeza.ServerUtils.ProgramRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static Eldeza.ModelsRepository.Cloning.CloningParametersExtensions;

namespace Eldeza.ServerUtils.ProgramRepository;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProgramRepositoriesImportHelper : IConcurrentProgramRepositoriesImportHelper
{
    private readonly IConcurrentImportToProjectRepositoryHelper _importHelper;

    /// <summary>
    /// Used as a Directory.GetFiles search pattern; the extension is later stripped to get the
    /// repository name.
    /// </summary>
    private const string RepositoryExtension = "*.repository";

    /// <summary>
    /// Starts empty so that, when the folder is missing, every lookup fails and the Try methods
    /// return false instead of throwing.
    /// </summary>
    private readonly IReadOnlyDictionary<FamilyFacadeId, string> _familyToRepositoryPaths = new Dictionary<FamilyFacadeId, string>();
    private readonly IReadOnlyDictionary<ModelId, string> _productToRepositoryPaths = new Dictionary<ModelId, string>();

    public ConcurrentProgramRepositoriesImportHelper(IConcurrentImportToProjectRepositoryHelper importHelper, IApplicationInformation applicationInformation, IProjectLocation projectLocation, IConcurrentEventPublisher eventPublisher, IReadOnlyList<IConcurrentRepositoryLoader> programRepositoryLoaders)
    {
        Guard.ThrowIf.Argument.IsNull(programRepositoryLoaders);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        Guard.ThrowIf.Argument.IsNull(importHelper);
        Guard.ThrowIf.Argument.IsNull(projectLocation);

        _importHelper = importHelper;
        // Repositories are looked up under <LocalAppDataFolder>/common/ProgramOptions, including
        // its subfolders.
        var programRepositoryFolderPath = Path.Combine(applicationInformation.LocalAppDataFolder, "common", "ProgramOptions");

        if (TryGetRepositories(programRepositoryFolderPath, projectLocation, out var repositories))
        {
            // Loaders are processed in list order, and each contributes only the ids found in its
            // own repository file.
            LoadProgramRepositoriesData(repositories, eventPublisher, programRepositoryLoaders.ToReadOnly(), out var productsMap, out var familyMap);
            _productToRepositoryPaths = productsMap;
            _familyToRepositoryPaths = familyMap;
        }
        else
        {
            // A missing folder is reported only as a notification; construction still succeeds
            // with empty maps.
            eventPublisher.PublishNotification(Resources.Strings.CouldntFindTheDirectory(programRepositoryFolderPath), NotificationLevel.Error);
        }
    }

    private static void LoadProgramRepositoriesData(IReadOnlyDictionary<string, string> repositories, IConcurrentEventPublisher eventPublisher, ReadOnlyList<IConcurrentRepositoryLoader> programRepositoryLoaders, out Dictionary<ModelId, string> productToRepositoryPaths, out Dictionary<FamilyFacadeId, string> familyToRepositoryPaths)
    {
        productToRepositoryPaths = new Dictionary<ModelId, string>();
        familyToRepositoryPaths = new Dictionary<FamilyFacadeId, string>();

        foreach (var programRepositoryLoader in programRepositoryLoaders)
        {
            // Repository names are matched ignoring case, because TryGetRepositories builds its
            // dictionary with OrdinalIgnoreCase. For example, a loader named "2DViewTemplates"
            // finds "2dviewtemplates.repository".
            if (repositories.TryGetValue(programRepositoryLoader.RepositoryName, out var repositoryPath))
            {
                var data = programRepositoryLoader.LoadData(repositoryPath);
                // The tuple is passed as state so both lambdas can be static. Dictionary.Add
                // throws on a duplicate key, so an id reported twice, by one loader or by two,
                // makes the constructor throw.
                data.ApplyForAllData(static (facadeId, ctx) => ctx.familyToRepositoryPaths.Add(facadeId, ctx.repositoryPath), static (productId, ctx) => ctx.productToRepositoryPaths.Add(productId, ctx.repositoryPath), (familyToRepositoryPaths, productToRepositoryPaths, repositoryPath));
            }
            else
            {
                eventPublisher.PublishNotification(Resources.Strings.CouldntFindTheRepository(programRepositoryLoader.RepositoryName), NotificationLevel.Error);
            }
        }
    }

    public bool TryImportProgramFamily(FamilyFacadeId facadeId, ICloningRepositoryAccess cloningAccess)
    {
        Guard.ThrowIf.Argument.IsNull(cloningAccess);
        Guard.ThrowIf.Argument.IsNull(facadeId);

        // An unknown facade id returns false and imports nothing.
        if (_familyToRepositoryPaths.TryGetValue(facadeId, out var repositoryPath))
        {
            var reimportStrategyMap = new ReimportStrategyMap();
            // The result of ImportFrom is not examined, so true only means the facade id had a
            // repository path. SkipObjectIfExist is passed as the import strategy.
            _importHelper.ImportFrom(repositoryPath, GenerateImportFamilySelector(facadeId), cloningAccess,
                                     new CloningParameters().WithReimportStrategyMap(reimportStrategyMap), ImportStrategy.SkipObjectIfExist);
            return true;
        }

        return false;
    }

    public bool TryCreateProductFromTemplate(ModelId modelId, ICloningRepositoryAccess cloningAccess)
    {
        Guard.ThrowIf.Argument.IsNull(cloningAccess);

        if (_productToRepositoryPaths.TryGetValue(modelId, out var repositoryPath))
        {
            var reimportStrategyMap = new ReimportStrategyMap();
            // Unlike the other import paths, this one passes ForceCloneObject. As with families,
            // true means only that the model id was mapped.
            _importHelper.ImportFrom(repositoryPath, GenerateImportProductSelector(modelId), cloningAccess, new CloningParameters().WithReimportStrategyMap(reimportStrategyMap), ImportStrategy.ForceCloneObject);

            return true;
        }

        return false;
    }

    public bool TryGetOrImportProgramProduct(ModelId modelId, ICloningRepositoryAccess cloningAccess, [MaybeNullWhen(false)] out IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(cloningAccess);

        // A product already present as a root object in the project is returned without opening
        // any repository.
        if(cloningAccess.TryGetRootObject(modelId, out product))
        {
            return true;
        }

        var reimportStrategyMap = new ReimportStrategyMap();

        return TryImportProgramProduct(modelId, cloningAccess, reimportStrategyMap, out product);
    }

    private bool TryImportProgramProduct(ModelId modelId, ICloningRepositoryAccess cloningAccess, ReimportStrategyMap reimportStrategyMap, [MaybeNullWhen(false)] out IProduct importedProductInstance)
    {
        // TryImportFrom runs only when the model id is mapped; its selected objects are what the
        // selector returned.
        if (_productToRepositoryPaths.TryGetValue(modelId, out var repositoryPath) &&
            _importHelper.TryImportFrom(repositoryPath, GenerateImportProductSelector(modelId), cloningAccess, new CloningParameters().WithReimportStrategyMap(reimportStrategyMap), ImportStrategy.SkipObjectIfExist, out var selectedObjects))
        {
            // The selector yields at most one object, so the first one is the requested product.
            var rootObject = selectedObjects.FirstOrDefault();

            if (rootObject is not null)
            {
                // The product is read back from the cloning access by the imported object's
                // ModelId, so the out value is the project's instance.
                if (cloningAccess.TryGetRootObject<IProduct>(rootObject.Id.DataObjectId.ModelId, out importedProductInstance))
                {
                    return true;
                }
            }
        }

        // Every failure path reaches here, so the out product is null whenever the result is
        // false.
        importedProductInstance = null;

        return false;
    }

    private static bool TryGetRepositories(string repositoryFolderPath, IProjectLocation projectLocation, [MaybeNullWhen(false)] out IReadOnlyDictionary<string, string> repositoryPathByName)
    {
        if (!Directory.Exists(repositoryFolderPath))
        {
            repositoryPathByName = null;
            return false;
        }
        // Subfolders are searched too, so files with the same name in different folders collide
        // below.
        var repositoryPaths = Directory.GetFiles(repositoryFolderPath, RepositoryExtension, SearchOption.AllDirectories);
        var fullProjectPath = Path.GetFullPath(projectLocation.FullPath);
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var repositoryPath in repositoryPaths)
        {
            // Full paths are compared ignoring case so that the project's own file is skipped when
            // the project lives inside this folder.
            if (!Path.GetFullPath(repositoryPath).Equals(fullProjectPath, StringComparison.OrdinalIgnoreCase))
            {
                // The key is the file name without extension. A second file with the same name,
                // ignoring case, makes Add throw.
                result.Add(Path.GetFileNameWithoutExtension(repositoryPath), repositoryPath);
            }
        }
        repositoryPathByName = result;
        return true;
    }

    private static Func<ICloningRepositoryReadAccess,IReadOnlyList<IReadOnlyRepositoryRootObject>> GenerateImportProductSelector(ModelId modelId)
    {
        return connection =>
               {
                   // The selector picks the first product whose ProductId equals modelId and
                   // returns it as a one-element array, or an empty array when none matches.
                   var d = connection.GetRootObjects<IReadOnlyProduct>().FirstOrDefault(d => d.ProductId.Equals(modelId));
                   return d is not null ? new[]{ d } : Array.Empty<IReadOnlyRepositoryRootObject>();
               };
    }

    private static Func<ICloningRepositoryReadAccess, IReadOnlyList<IReadOnlyRepositoryRootObject>> GenerateImportFamilySelector(FamilyFacadeId facadeId)
    {
        return connection =>
               {
                   var d = connection.GetRootObjects<IReadOnlyCustomFamilyDescription>().FirstOrDefault(d => d.FacadeId.Equals(facadeId));
                   return d is not null ? new[]{ d } : Array.Empty<IReadOnlyRepositoryRootObject>();
               };
    }
}
