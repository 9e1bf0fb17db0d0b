/*
 * Bundles the inputs that an expression evaluation runs with: an optional generated id, an
 * optional family id, and the parameter values, types and valid ranges taken from an
 * ExpressionParameters. The constructor rejects a null parameters object and keeps its three lists
 * rather than the object itself. Empty pairs the empty parameters with no generated id.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEvaluator
{
    public sealed class ExpressionEvaluationContext
    {
        public static readonly ExpressionEvaluationContext Empty = new ExpressionEvaluationContext(ExpressionParameters.Empty, null);

        public ExpressionEvaluationContext(ExpressionParameters parameters, uint? generatedId, Optional<FamilyId> familyId = default)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
            
            GeneratedId = generatedId;
            FamilyId = familyId;
            
            // These three lists stay index-aligned, because ExpressionParameters.Builder appends
            // to all of them on every Add, so entry i of each describes the same parameter.
            ParameterValues = parameters.Values;
            ParameterTypes = parameters.Types;
            RangesValidValues = parameters.RangesValidValues;
        }

        public uint? GeneratedId { get; }

        /// <summary>
        /// The family whose property the formula is evaluated for; none when the formula is only
        /// compiled or has no owning family.
        /// </summary>
        public Optional<FamilyId> FamilyId { get; }
        
        public ConstantList<object> ParameterValues { get; }
        public ConstantList<Type> ParameterTypes { get; }
        public ConstantList<Optional<RangeValues>> RangesValidValues { get; }
    }
}
