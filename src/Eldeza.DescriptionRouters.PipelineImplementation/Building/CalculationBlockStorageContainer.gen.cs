using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Pipeline;
using Eldeza.Pipeline.Building;
using Prisarix.Extensions;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
    /// <summary>
    /// Internal implementation of <see cref="ICalculationBlockStorageContainer"/>
    /// </summary>
    [GeneratedCode("T4", "unknown")]
    internal sealed class CalculationBlockStorageContainer : ICalculationBlockStorageContainer
    {
        private readonly Dictionary<IReadOnlyList<Type>, System.Collections.IDictionary> _blockStorages = new(new KeyComparer());
        
        /// <inheritdoc/>
        public Dictionary<TArgument1, IRegistration<TBlock, TInput, TOutput>> GetBlockStorage
            <TBlock, TInput, TOutput, 
            TArgument1
            >() where TBlock: IConcurrentCalculationBlock<TInput, TOutput>
        {
            var key = new[] { typeof(TBlock), typeof(
                TArgument1
            )};
            if (!_blockStorages.TryGetValue(key, out var storage))
            {
                storage = new Dictionary<TArgument1, IRegistration<TBlock, TInput, TOutput>>();
                _blockStorages.Add(key, storage);
            }

            return (Dictionary<TArgument1, IRegistration<TBlock, TInput, TOutput>>) storage;
        }
        
        /// <inheritdoc/>
        public Dictionary<(TArgument1, TArgument2), IRegistration<TBlock, TInput, TOutput>> GetBlockStorage
            <TBlock, TInput, TOutput, 
            TArgument1, TArgument2
            >() where TBlock: IConcurrentCalculationBlock<TInput, TOutput>
        {
            var key = new[] { typeof(TBlock), typeof(
                TArgument1), typeof(TArgument2
            )};
            if (!_blockStorages.TryGetValue(key, out var storage))
            {
                storage = new Dictionary<(TArgument1, TArgument2), IRegistration<TBlock, TInput, TOutput>>();
                _blockStorages.Add(key, storage);
            }

            return (Dictionary<(TArgument1, TArgument2), IRegistration<TBlock, TInput, TOutput>>) storage;
        }
        
        /// <inheritdoc/>
        public Dictionary<(TArgument1, TArgument2, TArgument3), IRegistration<TBlock, TInput, TOutput>> GetBlockStorage
            <TBlock, TInput, TOutput, 
            TArgument1, TArgument2, TArgument3
            >() where TBlock: IConcurrentCalculationBlock<TInput, TOutput>
        {
            var key = new[] { typeof(TBlock), typeof(
                TArgument1), typeof(TArgument2), typeof(TArgument3
            )};
            if (!_blockStorages.TryGetValue(key, out var storage))
            {
                storage = new Dictionary<(TArgument1, TArgument2, TArgument3), IRegistration<TBlock, TInput, TOutput>>();
                _blockStorages.Add(key, storage);
            }

            return (Dictionary<(TArgument1, TArgument2, TArgument3), IRegistration<TBlock, TInput, TOutput>>) storage;
        }
        
        /// <inheritdoc/>
        public Dictionary<(TArgument1, TArgument2, TArgument3, TArgument4), IRegistration<TBlock, TInput, TOutput>> GetBlockStorage
            <TBlock, TInput, TOutput, 
            TArgument1, TArgument2, TArgument3, TArgument4
            >() where TBlock: IConcurrentCalculationBlock<TInput, TOutput>
        {
            var key = new[] { typeof(TBlock), typeof(
                TArgument1), typeof(TArgument2), typeof(TArgument3), typeof(TArgument4
            )};
            if (!_blockStorages.TryGetValue(key, out var storage))
            {
                storage = new Dictionary<(TArgument1, TArgument2, TArgument3, TArgument4), IRegistration<TBlock, TInput, TOutput>>();
                _blockStorages.Add(key, storage);
            }

            return (Dictionary<(TArgument1, TArgument2, TArgument3, TArgument4), IRegistration<TBlock, TInput, TOutput>>) storage;
        }
        
        /// <inheritdoc/>
        public Dictionary<(TArgument1, TArgument2, TArgument3, TArgument4, TArgument5), IRegistration<TBlock, TInput, TOutput>> GetBlockStorage
            <TBlock, TInput, TOutput, 
            TArgument1, TArgument2, TArgument3, TArgument4, TArgument5
            >() where TBlock: IConcurrentCalculationBlock<TInput, TOutput>
        {
            var key = new[] { typeof(TBlock), typeof(
                TArgument1), typeof(TArgument2), typeof(TArgument3), typeof(TArgument4), typeof(TArgument5
            )};
            if (!_blockStorages.TryGetValue(key, out var storage))
            {
                storage = new Dictionary<(TArgument1, TArgument2, TArgument3, TArgument4, TArgument5), IRegistration<TBlock, TInput, TOutput>>();
                _blockStorages.Add(key, storage);
            }

            return (Dictionary<(TArgument1, TArgument2, TArgument3, TArgument4, TArgument5), IRegistration<TBlock, TInput, TOutput>>) storage;
        }

        private sealed class KeyComparer : IEqualityComparer<IReadOnlyList<Type>>
        {
            /// <inheritdoc />
            public bool Equals(IReadOnlyList<Type>? x, IReadOnlyList<Type>? y)
            {
                if (x is null && y is null) return true;
                if (x is null || y is null) return false;
                if (ReferenceEquals(x, y)) return true;
                return x.SequenceEqual(y);
            }

            /// <inheritdoc />
            public int GetHashCode(IReadOnlyList<Type> obj)
            {
                Guard.ThrowIf.Argument.IsNull(obj);
                var aggregateHash = new HashCode();
                foreach (var type in obj) aggregateHash.Add(type.GetHashCode());
                return aggregateHash.ToHashCode();
            }
        }
    }
}
