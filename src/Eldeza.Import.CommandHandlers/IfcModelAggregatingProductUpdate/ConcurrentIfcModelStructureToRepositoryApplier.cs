/*
 * Turns an imported IFC project into repository aggregating products. The model is checked for
 * instances, an optional mapping profile is resolved, the structure is built and the project id is
 * read. The updater then creates or updates the products. Any failing early step returns false
 * with an empty product list. Errors from every step go into one collector, which is returned as
 * errorMessages on both success and failure.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.Import.CommandHandlers.Resources;
using Eldeza.IfcMapping.DataBuilding;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcModelStructureToRepositoryApplier : IConcurrentIfcModelStructureToRepositoryApplier
{
	private readonly IConcurrentIfcStructureBuilder _ifcStructureBuilder;
	private readonly IConcurrentIfcModelAggregatingProductsUpdater _modelAggregatingProductsUpdater;
	private readonly IIfcMappingProfileProvider? _mappingProfileProvider;

	public ConcurrentIfcModelStructureToRepositoryApplier(IConcurrentIfcStructureBuilder ifcStructureBuilder,
		IConcurrentIfcModelAggregatingProductsUpdater modelAggregatingProductsUpdater, IIfcMappingProfileProvider? mappingProfileProvider = null)
	{
		Guard.ThrowIf.Argument.IsNull(modelAggregatingProductsUpdater);
		Guard.ThrowIf.Argument.IsNull(ifcStructureBuilder);

		_ifcStructureBuilder = ifcStructureBuilder;
		_modelAggregatingProductsUpdater = modelAggregatingProductsUpdater;
		_mappingProfileProvider = mappingProfileProvider;
	}

	public bool UpdateOrCreateAggregatingProducts(ImportIfcModelInfo importIfcModelInfo, RepositoryWriteAccess writeAccess,
		Optional<IfcModelConstructionRootSource> ifcModelConstructionRootSource, out IReadOnlyList<string> errorMessages,
		out ConstantList<IProduct> ifcAggregatingProducts)
	{
		Guard.ThrowIf.Argument.IsNull(importIfcModelInfo);

		// An empty model stops before any repository access and reports a single message.
		if (!importIfcModelInfo.IfcProjectDto.ObjectInstances.Any())
		{
			errorMessages = new[] { Strings.NoInstancesInIFCModel };
			ifcAggregatingProducts = ConstantList<IProduct>.Empty;

			return false;
		}

		UniqueErrorsCollector errorsCollector = new UniqueErrorsCollector();
		IIfcMappingProfile? ifcMappingProfile = null;
		Optional<ProductId> mappingProfileId = importIfcModelInfo.ImportParameters.MappingProfileId;

		// A mapping profile is only looked up when an id is given. Without an id the structure is
		// built with a null profile.
		// The profile provider (Eldeza.IfcMapping.DataBuilding's) is not in every build: without it no profile is found.
		if (mappingProfileId.HasValue && (_mappingProfileProvider is null ||
		    !_mappingProfileProvider.TryGetMappingProfileForImport(writeAccess.ReadAccess, mappingProfileId.Value,
			    importIfcModelInfo.IfcProjectDto.IfcVersion, errorsCollector, out ifcMappingProfile)))
		{
			// Only a missing provider adds a message here. A failed lookup already received
			// errorsCollector, so it can report through that.
			if (_mappingProfileProvider is null)
				errorsCollector.Add(Strings.MappingProfileNotFound);
			errorMessages = errorsCollector.GetAll();
			ifcAggregatingProducts = ConstantList<IProduct>.Empty;

			return false;
		}

		string modelName = GetModelNameFromPath(importIfcModelInfo.IfcModelFilePath);
		// The structure is built with every IFC property, and ExcludedTypes taken from the import
		// parameters filters which types are included.
		IfcModelStructure structure =
			_ifcStructureBuilder.BuildStructure(writeAccess, importIfcModelInfo.IfcProjectDto, importIfcModelInfo.ImportParameters.ExcludedTypes,
				IfcPropertiesImportMode.AllIfcProperties, errorsCollector, ifcMappingProfile);

		// The structure holds the model's levels and buildings, no tree of constructions: a root
		// source asked for yields no constructions.
		if (ifcModelConstructionRootSource.HasValue)
		{
			errorMessages = new[] { Strings.ConstructionsNotCreated };
			ifcAggregatingProducts = ConstantList<IProduct>.Empty;

			return false;
		}

		// A missing or unreadable project GUID does not stop the import. A fresh id is generated
		// and a warning is collected, so the products are created under a new project id.
		if (!IfcModelAggregatingProducts.TryGetIfcProjectId(importIfcModelInfo, out ImportedIfcProjectId ifcProjectId))
		{
			ifcProjectId = new ImportedIfcProjectId(IfcGuid.NewIfcGuid());
			errorsCollector.Add(Strings.InvalidIfcProjectGuid);
		}

		bool updated =
			_modelAggregatingProductsUpdater.TryUpdateOrCreateAggregatingProductsByIfcProjectId(writeAccess, modelName, ifcProjectId,
				structure, errorsCollector, out ifcAggregatingProducts);

		// The messages are read after the update, so they include anything the updater added, even
		// when updated is true.
		errorMessages = errorsCollector.GetAll();

		return updated;
	}

	private static string GetModelNameFromPath(IfcModelFilePath filePath)
	{
		// Only the file name without its extension is kept; for example, "models/site.ifc" gives
		// "site".
		return Path.GetFileNameWithoutExtension(filePath.FullPath);
	}
}
