/*
 * Reads the per-version IFC standard definitions from the JSON snapshot and converts each DTO
 * through the injected converter. Both steps run together on the first GetStandardDefinitions
 * call. The result is then served by version from one write-protected dictionary for the
 * application lifetime scope.
 */
using System;
using System.Collections.Generic;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

using Eldeza.ModelsRepository.DataProvider;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.IfcMapping.StandardDefinitions;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class	ConcurrentIfcStandardDefinitionsSchema : IConcurrentIfcStandardDefinitionsSchema
{
	private readonly Lazy<Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<IfcVersion, IfcStandardDefinitions>>	_standardDefinitions;

	public	ConcurrentIfcStandardDefinitionsSchema (IIfcStandardDefinitionsDtoConverter dtoConverter)
	{
		Guard.ThrowIf.Argument.IsNull(dtoConverter);

		// The default Lazy mode is thread safe: concurrent first callers share one load, and an
		// exception from the read or the conversion is cached and rethrown on every later access.
		this._standardDefinitions =
				new Lazy<Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<IfcVersion, IfcStandardDefinitions>>
						(() =>
						{
							Dictionary<IfcVersion, IfcStandardDefinitionsDto>	dtos =
									IfcSchemaSnapshotFiles.ReadStandardDefinitions();

							return dtos.ToConstantDictionary(pair => pair.Key, pair => dtoConverter.FromDto(pair.Value));
						});
	}

	public	IfcStandardDefinitions	GetStandardDefinitions (IfcVersion schemaVersion)
	{
		// Reading Value here is what triggers the snapshot load on first use.
		return this._standardDefinitions.Value[schemaVersion];
	}
}
