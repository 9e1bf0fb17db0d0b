// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an object kept in a drawing database.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ObjectReactors;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// An object of an in-memory database. Opening it for write tells its reactors it is opened for
    /// modify; closing it after that tells them it is modified; every close tells them it is closed.
    /// </summary>
    public class CadDbObject : ICadDbObject
    {
        private readonly List<ICadDbObjectReactor> _reactors = new();
        private CadDatabase? _database;
        private CadApplication? _application;
        private bool _openForWrite;
        private int _openCount;

        public ObjectId Id { get; private set; }

        public ObjectId OwnerId { get; private set; }

        public bool IsErased { get; private set; }

        internal CadApplication? Application => _application;

        public CadDatabase Database => _database ?? throw new InvalidOperationException("The object is not in a database.");

        internal void SetId(CadDatabase database, ObjectId id, ObjectId ownerId)
        {
            _database = database;
            Id = id;
            OwnerId = ownerId;
        }

        internal void Open(CadApplication application, OpenMode openMode)
        {
            _openCount++;
            _application = application;
            if (openMode != OpenMode.ForWrite)
            {
                return;
            }

            _openForWrite = true;
            Notify(application, (environment, reactor) => reactor.OpenedForModify(environment, this));
        }

        public void Close()
        {
            if (_openCount == 0)
            {
                throw new InvalidOperationException("The object is not open.");
            }

            _openCount--;
            if (_openForWrite)
            {
                _openForWrite = false;
                Notify(_application, (environment, reactor) => reactor.Modified(environment, this));
            }

            var id = Id;
            Notify(_application, (environment, reactor) => reactor.ObjectClosed(environment, id));
        }

        /// <summary>
        /// Erases (or with false un-erases) the object, which must be open for write.
        /// </summary>
        public void Erase(bool erasing = true)
        {
            if (!_openForWrite)
            {
                throw new InvalidOperationException("The object is not open for write.");
            }

            if (!OnErasing(erasing))
            {
                return;
            }

            IsErased = erasing;
            Notify(_application, (environment, reactor) => reactor.Erased(environment, this, erasing));
        }

        /// <summary>
        /// Asked before the object is erased or un-erased; false leaves it as it is.
        /// </summary>
        private protected virtual bool OnErasing(bool erasing) => true;

        public bool IsReadEnabled => _openCount > 0;

        public bool IsWriteEnabled => _openForWrite;

        bool ICadDbObject.IsErased() => IsErased;

        CadDatabaseCookie ICadDbObjectReadOnly.GetDatabase() => new(Database.Id);

        internal void AddReactor(ICadDbObjectReactor reactor) => _reactors.Add(reactor);

        internal void RemoveReactor(ICadDbObjectReactor reactor) => _reactors.Remove(reactor);

        private void Notify(CadApplication? application, Action<CadEnvironment, ICadDbObjectReactor> notification)
        {
            if (application is null)
            {
                return;
            }

            var environment = application.CreateEnvironment();
            foreach (var reactor in _reactors.ToArray())
            {
                notification(environment, reactor);
            }
        }
    }
}
