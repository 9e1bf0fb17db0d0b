// Stand-in for Xbim.Common (Xbim toolkit, not served): the entity base types the IFC helper (Eldeza.IfcImportTool.Xbim5) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using Xbim.Common.Metadata;

namespace Xbim.Common
{
    /// <summary>An entity stored in a model under a STEP label (#n).</summary>
    public interface IPersistEntity
    {
        int EntityLabel { get; }

        IModel Model { get; }

        ExpressType ExpressType { get; }
    }

    /// <summary>An entity class that a model can create with New.</summary>
    public interface IInstantiableEntity : IPersistEntity;

    /// <summary>A value of an EXPRESS defined type (IfcLabel, IfcLengthMeasure, ...).</summary>
    public interface IExpressValueType
    {
        object? Value { get; }
    }

    /// <summary>A member of an EXPRESS select type.</summary>
    public interface IExpressSelectType;

    /// <summary>
    /// Base of every entity class: the model and label are given when the model's instance
    /// collection creates or reads the entity.
    /// </summary>
    public abstract class PersistEntity : IInstantiableEntity
    {
        public int EntityLabel { get; private set; }

        public IModel Model { get; private set; } = null!;

        public ExpressType ExpressType => ExpressMetaData.ExpressTypeOf(GetType());

        internal void Attach(IModel model, int entityLabel)
        {
            Model = model;
            EntityLabel = entityLabel;
        }

        public override string ToString() => $"#{EntityLabel}={ExpressType.ExpressNameUpper}";
    }

    /// <summary>An ordered attribute list (EXPRESS LIST/SET) of an entity.</summary>
    public interface IItemSet<T> : IList<T>
    {
        void AddRange(IEnumerable<T> values);

        /// <summary>
        /// Returns the item at the index; asking for the index one past the end appends a new
        /// empty item (for nested lists) and returns it.
        /// </summary>
        T GetAt(int index);
    }

    /// <summary>List-backed attribute list.</summary>
    public sealed class ItemSet<T> : List<T>, IItemSet<T>, IItemSetInternal
    {
        public T GetAt(int index)
        {
            if (index == Count)
            {
                var item = (T)CreateNestedItem(typeof(T));
                Add(item);
                return item;
            }
            return this[index];
        }

        void IItemSetInternal.AddObject(object? value) => Add((T)value!);

        Type IItemSetInternal.ItemType => typeof(T);

        private static object CreateNestedItem(Type itemType)
        {
            // Only nested lists can be appended empty; the nested list type is ItemSet of the
            // inner item type.
            if (itemType.IsGenericType && itemType.GetGenericTypeDefinition() == typeof(IItemSet<>))
            {
                return Activator.CreateInstance(typeof(ItemSet<>).MakeGenericType(itemType.GetGenericArguments()))!;
            }
            throw new InvalidOperationException($"An item of type {itemType.Name} cannot be appended empty.");
        }
    }

    /// <summary>Untyped access to an attribute list, used by the STEP reader.</summary>
    internal interface IItemSetInternal : IEnumerable
    {
        void AddObject(object? value);

        Type ItemType { get; }
    }
}
