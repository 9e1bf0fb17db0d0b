/*
 * Immutable result of a specification query. It holds the element contents, an order map from
 * InstanceId to int, the specification type, and an ordering list of equipment type values.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class SpecificationContent
    {
        /// <summary>
        /// The keys of order are not checked against the elements, and type is not validated. Only
        /// the list's initialization and the two reference arguments are checked.
        /// </summary>
        public SpecificationContent(ConstantList<SpecificationElementContent> elements, IReadOnlyDictionary<InstanceId, int> order, SpecificationType type, IReadOnlyList<CustomEnumValue> equipmentTypesOrder)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(elements.IsValid, nameof(elements));
            Guard.ThrowIf.Argument.IsNull(order, nameof(order));
            Guard.ThrowIf.Argument.IsNull(equipmentTypesOrder, nameof(equipmentTypesOrder));

            Elements = elements;
            Order = order;
            Type = type;
            EquipmentTypesOrder = equipmentTypesOrder;
        }

        public ConstantList<SpecificationElementContent> Elements
        {
            get;
        }

        public IReadOnlyDictionary<InstanceId, int> Order
        {
            get;
        }

        public SpecificationType Type
        {
            get;
        }

        public IReadOnlyList<CustomEnumValue> EquipmentTypesOrder
        {
            get;
        }
    }
}
