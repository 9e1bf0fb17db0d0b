/*
 * Maps a view-template property filter condition between its domain form and a serializable DTO.
 * The DTO flattens the domain reference value into separate fields for its type, constant value,
 * formula text and formula identifiers. ToDto builds that flat shape, and FromDto rebuilds the
 * nested reference value and formula from it. Constant values pass through an injected
 * typed-object converter, while identifiers use a nested-family identifier converter that the
 * converter creates itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Eldeza.CommonValueObjects;
using Eldeza.DtoMapping;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.StructLinq;

#nullable enable

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoDwgViewTemplatePropertyFilterCondition
    {
        public DtoTypedObject ReferenceValue
        {
            get;
            init;
        }

        public ComparisonOperator ComparisonOperator
        {
            get;
            init;
        }

        public ReferenceValueType ReferenceValueType
        {
            get;
            init;
        }

        /// <summary>
        /// FromDto reads null here as an empty formula string.
        /// </summary>
        public string? ReferenceValueFormula
        {
            get;
            init;
        }

        /// <summary>
        /// FromDto reads a null list as no identifiers.
        /// </summary>
        public List<DtoNestedFamilyFieldIdentifier> ReferenceValueFormulaIdentifiers
        {
            get;
            init;
        }
    }

    internal sealed class DtoDwgViewTemplatePropertyFilterConditionConverter : DtoConverter<DwgViewTemplatePropertyFilterCondition, DtoDwgViewTemplatePropertyFilterCondition>
    {
        private readonly DtoTypedObjectConverter _dtoTypedObjectConverter;
        /// <summary>
        /// Built in the constructor rather than injected, so callers supply only the typed-object
        /// converter.
        /// </summary>
        private readonly DtoNestedFamilyFieldIdentifierConverter _nestedFamilyFieldIdentifierConverter;

        /// <summary>
        /// Throws if the typed-object converter is null.
        /// </summary>
        public DtoDwgViewTemplatePropertyFilterConditionConverter(DtoTypedObjectConverter dtoTypedObjectConverter)
        {
            Guard.ThrowIf.Argument.IsNull(dtoTypedObjectConverter);

            _dtoTypedObjectConverter = dtoTypedObjectConverter;
            _nestedFamilyFieldIdentifierConverter = new DtoNestedFamilyFieldIdentifierConverter();
        }

        /// <summary>
        /// Writes both the constant and the formula parts whatever the reference value type is.
        /// Identifiers are converted one by one, in their original order, into a new list.
        /// </summary>
        public override DtoDwgViewTemplatePropertyFilterCondition ToDto(DwgViewTemplatePropertyFilterCondition objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance);
            
            return new DtoDwgViewTemplatePropertyFilterCondition()
            {
                ReferenceValueType = objInstance.ReferenceValue.ReferenceValueType,
                ReferenceValue = _dtoTypedObjectConverter.ToDto(objInstance.ReferenceValue.ConstantValue),
                ComparisonOperator = objInstance.Operator,
                ReferenceValueFormula = objInstance.ReferenceValue.FormulaValue.Formula,
                ReferenceValueFormulaIdentifiers = objInstance.ReferenceValue.FormulaValue.PropertyIdentifiers.Select(id => _nestedFamilyFieldIdentifierConverter.ToDto(id)).ToList()
            };
        }

        public override DwgViewTemplatePropertyFilterCondition FromDto(DtoDwgViewTemplatePropertyFilterCondition dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject);
            // The constant value is the one required field, so a DTO without it fails with the
            // qualified property name rather than with a null reference inside the typed-object
            // converter.
            if (dtoObject.ReferenceValue is null)
            {
                throw new DtoWasNotInitException($"{nameof(DtoDwgViewTemplatePropertyFilterCondition)}.{nameof(DtoDwgViewTemplatePropertyFilterCondition.ReferenceValue)}");
            }

            // Missing formula data is filled with defaults: a DTO carrying only a constant yields
            // a formula with empty text and an empty identifier list.
            return new DwgViewTemplatePropertyFilterCondition(new ReferenceValue(
                    dtoObject.ReferenceValueType,
                    _dtoTypedObjectConverter.FromDto(dtoObject.ReferenceValue),
                    new ReferenceValueFormula(dtoObject.ReferenceValueFormula ?? string.Empty, dtoObject.ReferenceValueFormulaIdentifiers?.ToConstantList(id => _nestedFamilyFieldIdentifierConverter.FromDto(id)) ?? Prisarix.Collections.WriteProtected.Constant.List.ConstantList<NestedFamilyFieldIdentifier>.Empty)),
                dtoObject.ComparisonOperator);
        }
    }
}
