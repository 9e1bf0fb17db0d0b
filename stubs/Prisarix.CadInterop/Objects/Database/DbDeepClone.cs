// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's deep clone (copy and paste) of entities.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// The host's paste of custom entities into the model space of a drawing.
    /// </summary>
    public static class DbDeepClone
    {
        /// <summary>
        /// Copies the custom entities into the destination's model space as the host's paste does: each copy is made
        /// with its class's constructor and takes the original's fields; the editor reactors hear the clone begin
        /// and end with the mapping of the originals to their copies.
        /// </summary>
        public static DbIdMappingCookie CloneEntities(this CadApplication application, CadDatabaseCookie original, IReadOnlyList<ObjectId> ids, CadDatabaseCookie destination)
        {
            ArgumentNullException.ThrowIfNull(application);
            ArgumentNullException.ThrowIfNull(ids);

            var mapping = new DbIdMappingCookie(original, destination);
            var environment = application.CreateEnvironment();
            foreach (var reactor in application.EditorReactorRegistrator.Reactors)
                reactor.BeginDeepClone(environment, destination, mapping);

            var database = CadDatabase.Of(destination.Id);
            var modelSpace = database.Get<DbBlockTableRecord>(database.Get<DbBlockTable>(database.BlockTableId).SpaceRecordId());
            foreach (var id in ids)
            {
                var originalEntity = CadDatabase.Of(id.DatabaseId).Get<CadDbEntityBase>(id);
                var copy = (CadDbEntityBase)Activator.CreateInstance(originalEntity.GetType(), new CopyContext())!;
                modelSpace.AppendEntity(copy);
                copy.OpenNew(application);
                originalEntity.Open(application, OpenMode.ForRead);
                copy.CopyFieldsFrom(originalEntity);
                originalEntity.Close();
                copy.Close();
                mapping.Add(id, copy.Id);
            }

            foreach (var reactor in application.EditorReactorRegistrator.Reactors)
                reactor.EndDeepClone(environment, mapping);
            return mapping;
        }

        /// <summary>
        /// The host's paste command run in the destination's document, pasting at the originals' coordinates: the command
        /// starts, the entities are deep-cloned into the destination's model space (<see cref="CloneEntities"/>), and the
        /// command ends; the editor reactors hear each step.
        /// </summary>
        public static DbIdMappingCookie PasteEntities(this CadApplication application, CadDatabaseCookie original, IReadOnlyList<ObjectId> ids, CadDocumentCookie destination)
        {
            ArgumentNullException.ThrowIfNull(application);
            ArgumentNullException.ThrowIfNull(destination);

            const string pasteCommand = "PASTEORIG";
            var environment = application.CreateEnvironment();
            foreach (var reactor in application.EditorReactorRegistrator.Reactors)
                reactor.CommandWillStart(environment, pasteCommand);
            var mapping = application.CloneEntities(original, ids, destination.Database);
            foreach (var reactor in application.EditorReactorRegistrator.Reactors)
                reactor.CommandEnded(environment, pasteCommand);
            return mapping;
        }

        private sealed class CopyContext : CadDbObjectBase.ICadContext;
    }
}
