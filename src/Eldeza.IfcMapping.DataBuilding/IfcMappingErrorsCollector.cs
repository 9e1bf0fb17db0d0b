using System.Collections.Generic;
using Eldeza.IfcMapping.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.DataBuilding;

/// <summary>
/// Gathers the issues of one mapping data build; each schema version's collector prefixes its messages with the version.
/// </summary>
internal sealed class IfcMappingErrorsCollector
{
    private readonly UniqueErrorsCollector _errors = new();

    /// <summary>
    /// A collector whose messages are reported as the given schema version's.
    /// </summary>
    public IErrorsCollector GetCollectorPerSchemaVersion(IfcVersion schemaVersion) => new SchemaVersionErrorsCollector(this, schemaVersion);

    /// <summary>
    /// All messages gathered so far, each once.
    /// </summary>
    public ConstantList<string> GetAll() => _errors.GetAll().ToConstantList();

    private sealed class SchemaVersionErrorsCollector : IErrorsCollector
    {
        private readonly IfcMappingErrorsCollector _owner;
        private readonly IfcVersion _schemaVersion;
        private readonly List<string> _errors = new();

        public SchemaVersionErrorsCollector(IfcMappingErrorsCollector owner, IfcVersion schemaVersion)
        {
            _owner = owner;
            _schemaVersion = schemaVersion;
        }

        public void Add(string errorMessage)
        {
            Guard.ThrowIf.Argument.IsNull(errorMessage);

            _errors.Add(errorMessage);
            _owner._errors.Add(Strings.ErrorForSchemaVersion(_schemaVersion, errorMessage));
        }

        public IReadOnlyList<string> GetAll() => _errors;
    }
}
