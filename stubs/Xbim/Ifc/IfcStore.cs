// Stand-in for Xbim.Ifc.IfcStore (Xbim toolkit, not served): an IFC model kept in memory, read
// from and saved to STEP (.ifc) files.
using System;
using System.IO;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Exceptions;
using Xbim.Common.Geometry;
using Xbim.Common.Metadata;
using Xbim.Common.Step21;
using Xbim.IO;
using Xbim.IO.Step21;

namespace Xbim.Ifc
{
    public sealed class IfcStore : IModel, IDisposable
    {
        private readonly EntityCollection _instances;
        private readonly XbimEditorCredentials _editor;
        private Transaction? _transaction;
        private bool _disposed;

        private IfcStore(XbimSchemaVersion schemaVersion, XbimEditorCredentials editor)
        {
            SchemaVersion = schemaVersion;
            _editor = editor;
            Metadata = ExpressMetaData.GetMetadata(SchemaNamespace(schemaVersion));
            _instances = new EntityCollection(this, () => _transaction is not null);
        }

        /// <summary>Decides how files are opened; shared by every later Open and Create.</summary>
        public static ModelProviderFactory ModelProviderFactory { get; } = new();

        public XbimSchemaVersion SchemaVersion { get; }

        public ExpressMetaData Metadata { get; }

        public IEntityCollection Instances => _instances;

        /// <summary>The model itself (the toolkit wraps its storage model here).</summary>
        public IModel Model => this;

        public IModelFactors ModelFactors => new Factors(
            _instances.OfType<IModelUnits>().FirstOrDefault()?.LengthToMetres ?? 1d);

        internal InMemoryGeometryData GeometryData { get; } = new();

        public IGeometryStore GeometryStore => GeometryData.OpenView();

        public static IfcStore Open(string path, XbimEditorCredentials editor)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"IFC file '{path}' not found.", path);
            }
            if (ModelProviderFactory.StoreTypeFor(path) != XbimStoreType.InMemoryModel)
            {
                throw new XbimException($"No model provider for '{path}'.");
            }
            // Every file is parsed as STEP text, whatever its extension, unlike Xbim, which also
            // opens .ifcxml, .ifczip and .xbim files.
            StepFile file = StepParser.Parse(File.ReadAllText(path));
            var store = new IfcStore(SchemaOf(file), editor);
            StepSerializer.Read(file, store._instances, store.Metadata);
            return store;
        }

        public static IfcStore Create(XbimEditorCredentials editor, XbimSchemaVersion schemaVersion, XbimStoreType storeType)
        {
            // Only in-memory models can be created in this stub, while Xbim can also create an
            // Esent database store.
            if (storeType != XbimStoreType.InMemoryModel)
            {
                throw new XbimException($"Store type {storeType} is not available.");
            }
            return new IfcStore(schemaVersion, editor);
        }

        public ITransaction BeginTransaction(string name)
        {
            if (_transaction is not null)
            {
                throw new XbimException($"Transaction '{_transaction.Name}' is still open.");
            }
            _transaction = new Transaction(this, name);
            return _transaction;
        }

        /// <summary>Writes the model as a STEP file.</summary>
        public void SaveAs(string path)
        {
            ObjectDisposedException.ThrowIf(_disposed, this);
            string schemaName = SchemaVersion switch
            {
                XbimSchemaVersion.Ifc2X3 => "IFC2X3",
                XbimSchemaVersion.Ifc4x1 => "IFC4X1",
                _ => "IFC4"
            };
            // Always writes STEP text whatever the extension of path, unlike Xbim, which picks
            // ifcXML or zipped output from the extension.
            File.WriteAllText(path, StepSerializer.Write(_instances, schemaName, Path.GetFileName(path),
                $"{_editor.EditorsGivenName} {_editor.EditorsFamilyName}", _editor.EditorsOrganisationName,
                $"{_editor.ApplicationFullName} {_editor.ApplicationVersion}"));
        }

        public void Dispose()
        {
            _disposed = true;
            _transaction = null;
        }

        private static XbimSchemaVersion SchemaOf(StepFile file)
        {
            string schema = file.Schemas.FirstOrDefault()?.ToUpperInvariant() ?? string.Empty;
            return schema switch
            {
                "IFC2X3" => XbimSchemaVersion.Ifc2X3,
                "IFC4" => XbimSchemaVersion.Ifc4,
                "IFC4X1" => XbimSchemaVersion.Ifc4x1,
                _ => throw new XbimException($"Schema '{schema}' is not supported.")
            };
        }

        private static string SchemaNamespace(XbimSchemaVersion schemaVersion) => schemaVersion switch
        {
            XbimSchemaVersion.Ifc2X3 => "Xbim.Ifc2x3",
            XbimSchemaVersion.Ifc4 or XbimSchemaVersion.Ifc4x1 => "Xbim.Ifc4",
            _ => throw new XbimException($"Schema {schemaVersion} is not supported.")
        };

        private sealed class Factors : IModelFactors
        {
            public Factors(double lengthToMetres)
            {
                LengthToMetresConversionFactor = lengthToMetres;
            }

            public double LengthToMetresConversionFactor { get; }
        }

        private sealed class Transaction : ITransaction
        {
            private readonly IfcStore _store;

            public Transaction(IfcStore store, string name)
            {
                _store = store;
                Name = name;
            }

            public string Name { get; }

            public void Commit() => _store._transaction = null;

            /// <summary>
            /// Neither Commit nor Dispose undoes anything here: edits made in an uncommitted
            /// transaction stay in the model, whereas Xbim rolls them back on dispose.
            /// </summary>
            public void Dispose()
            {
                if (ReferenceEquals(_store._transaction, this))
                {
                    _store._transaction = null;
                }
            }
        }
    }

    /// <summary>A unit assignment that knows the model's length unit.</summary>
    internal interface IModelUnits
    {
        double LengthToMetres { get; }
    }
}
