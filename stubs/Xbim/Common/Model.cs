// Stand-in for Xbim.Common (Xbim toolkit, not served): the model interfaces the IFC helper (Eldeza.IfcImportTool.Xbim5) calls.
using System;
using System.Collections.Generic;
using Xbim.Common.Geometry;
using Xbim.Common.Metadata;
using Xbim.Common.Step21;

namespace Xbim.Common
{
    /// <summary>An IFC model: its entities, schema, units and geometry.</summary>
    public interface IModel
    {
        IEntityCollection Instances { get; }

        XbimSchemaVersion SchemaVersion { get; }

        ExpressMetaData Metadata { get; }

        IModelFactors ModelFactors { get; }

        /// <summary>A view on the model's geometry; disposing the view leaves the geometry in place.</summary>
        IGeometryStore GeometryStore { get; }

        ITransaction BeginTransaction(string name);
    }

    /// <summary>Unit factors of a model.</summary>
    public interface IModelFactors
    {
        double LengthToMetresConversionFactor { get; }
    }

    /// <summary>The entities of a model.</summary>
    public interface IEntityCollection : IEnumerable<IPersistEntity>
    {
        IPersistEntity? this[int label] { get; }

        int Count { get; }

        T New<T>() where T : IInstantiableEntity;

        T New<T>(Action<T> initialise) where T : IInstantiableEntity;

        IPersistEntity New(Type type);

        IEnumerable<T> OfType<T>();
    }

    /// <summary>A change set; entities are created only inside one.</summary>
    public interface ITransaction : IDisposable
    {
        void Commit();
    }
}
