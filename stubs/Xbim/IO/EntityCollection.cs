// Stand-in for the Xbim toolkit's in-memory entity store (not served): entities by label.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Exceptions;

namespace Xbim.IO
{
    internal sealed class EntityCollection : IEntityCollection
    {
        private readonly IModel _model;
        private readonly Func<bool> _canWrite;
        private readonly SortedDictionary<int, IPersistEntity> _entities = new();

        public EntityCollection(IModel model, Func<bool> canWrite)
        {
            _model = model;
            _canWrite = canWrite;
        }

        public IPersistEntity? this[int label] => _entities.TryGetValue(label, out var entity) ? entity : null;

        public int Count => _entities.Count;

        public T New<T>() where T : IInstantiableEntity => (T)New(typeof(T));

        public T New<T>(Action<T> initialise) where T : IInstantiableEntity
        {
            T entity = New<T>();
            initialise(entity);
            return entity;
        }

        /// <summary>Creates an entity with the next free label; only inside a transaction.</summary>
        public IPersistEntity New(Type type)
        {
            if (!_canWrite())
            {
                throw new XbimException("Entities can only be created inside a transaction.");
            }
            return Create(type, _entities.Count == 0 ? 1 : _entities.Keys.Last() + 1);
        }

        /// <summary>Creates an entity under a given label (used while reading a file).</summary>
        internal PersistEntity Create(Type type, int label)
        {
            if (type.IsAbstract || !typeof(PersistEntity).IsAssignableFrom(type))
            {
                throw new XbimException($"{type.Name} cannot be instantiated.");
            }
            var entity = (PersistEntity)Activator.CreateInstance(type)!;
            entity.Attach(_model, label);
            _entities.Add(label, entity);
            return entity;
        }

        public IEnumerable<T> OfType<T>() => _entities.Values.OfType<T>();

        public IEnumerator<IPersistEntity> GetEnumerator() => _entities.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
