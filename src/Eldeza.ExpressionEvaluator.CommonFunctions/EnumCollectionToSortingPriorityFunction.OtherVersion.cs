using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    public sealed partial class EnumCollectionToSortingPriorityFunction<TCollection, TEnum> : ICustomFunction<TCollection, string>
        where TCollection : IReadOnlyCollection<TEnum>
        where TEnum : struct, Enum
    {
        #region ICustomFunction

        /// <summary>
        /// Builds the masked priority from the enum members that are in the collection.
        /// </summary>
        public string Name => "ToSortingPriority";

        public string Description => Strings.CollectionToSortingPriorityDescription;

        public string Evaluate(ExpressionEvaluationContext evaluationContext, TCollection collection)
        {
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));

            // The members the collection holds are passed to the converter, so the mask marks
            // present members.
            return EnumCollectionToMaskedPriorityConverter.ToSoringPriority(
                                            GetCollectionInEnumOrder(collection), _enumValues);
        }

        /// <summary>
        /// Keeps the declaration order of the enum members, which fixes the order of the mask.
        /// </summary>
        private ReadOnlyList<TEnum> GetCollectionInEnumOrder(TCollection collection)
        {
            var collectionInEnumOrder = new List<TEnum>();
            foreach (var value in _enumValues)
            {
                // Members that are in the collection are kept; duplicates in the
                // collection have no effect.
                if (collection.Contains(value))
                {
                    collectionInEnumOrder.Add(value);
                }
            }

            return collectionInEnumOrder.ToReadOnly();
        }

        #endregion

        public EnumCollectionToSortingPriorityFunction() : base()
        {
            // Enum values are read once per instance in declaration order; aliased members with
            // equal values appear more than once.
            _enumValues = ((TEnum[])typeof(TEnum).GetEnumValues()).ToConstantList();
        }
    }
}
