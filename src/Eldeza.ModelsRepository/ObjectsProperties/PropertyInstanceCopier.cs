using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.ObjectsProperties
{
    public static class PropertyInstanceCopier
    {
        /// <summary>
        /// Kopiuje wartość właściwości do innej właściwości.
        /// </summary>
        /// <param name="copyFrom">Właściwość, z której kopiowana jest wartość.</param>
        /// <param name="copyTo">Właściwość, do której kopiowana jest wartość.</param>
        /// <returns>true, jeżeli kopiowanie właściwości powiodło się, w przeciwnym przypadku false.</returns>
        public static bool TryCopyValue(IReadOnlyPropertyInstance copyFrom, IPropertyInstance copyTo)
        {
            Guard.ThrowIf.Argument.IsNull(copyFrom, nameof(copyFrom));
            Guard.ThrowIf.Argument.IsNull(copyTo, nameof(copyTo));

            // A non-editable target returns false before the source is evaluated, so the source's
            // evaluation is skipped.
            if (!copyTo.IsEditable)
            {
                return false;
            }
            var valueToCopy = copyFrom.Evaluate();
            switch (valueToCopy.EvaluationState)
            {
                // Plain values are copied untyped. Type checking is left to the target's setter.
                case PropertyEvaluationState.Constant:
                {
                    copyTo.SetUntypedValue(valueToCopy.Value);
                    break;
                }

                // The formula is copied rather than its current result, so the target keeps
                // recomputing from the same dependencies. Indirect dependencies are preferred. If
                // there are none, direct ones must exist or the call throws.
                case PropertyEvaluationState.Function:
                {
                    var dependencies = valueToCopy.EvaluationDependencies;
                    // In this state missing dependency data is treated as a broken invariant, not
                    // as a false result.
                    Guard.ThrowIf.Variable.IsNull(dependencies, nameof(dependencies));
                        
                    if (dependencies.ActualDependencies.TryGetIndirectDependencies(out var indirectDependencies))
                    {
                        copyTo.SetValueIndirectFormula(indirectDependencies, dependencies.Expression);
                    }
                    else
                    {
                        var directDependencies = dependencies.ActualDependencies.GetDirectDependenciesOrThrow(allowConvertedFromIndirect: false);
                        copyTo.SetValueFormula(directDependencies, dependencies.Expression);
                    }
                    break;
                }

                // Every state without a value or formula to carry over returns false and leaves
                // the target unchanged.
                case PropertyEvaluationState.ConstantInherit:
                case PropertyEvaluationState.FunctionInherit:
                case PropertyEvaluationState.TransientlyCalculated:
                case PropertyEvaluationState.CyclicDependency:
                case PropertyEvaluationState.CalculationError:
                case PropertyEvaluationState.DependenciesMissing:
                case PropertyEvaluationState.IndirectDependenciesMissing:
                {
                    return false;
                }

                // Any evaluation state added later must be given a case here, or copying will
                // throw.
                default:
                    throw new ArgumentOutOfRangeException(nameof(valueToCopy.EvaluationState), valueToCopy.Value, null);
            }
            return true;
        }


        /// <summary>
        /// Kopiuje wartość właściwości do innej właściwości.
        /// </summary>
        /// <param name="copyTo">Właściwość, do której kopiowana jest wartość.</param>
        /// <param name="value">Kopiowana wartość.</param>
        /// <returns>true, jeżeli kopiowanie właściwości powiodło się, w przeciwnym przypadku false.</returns>
        public static bool TrySetValue<TValue>(IPropertyInstance<TValue> copyTo, TValue value)
        {
            // A null value throws rather than returning false. Only a non-editable target gives
            // false.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(copyTo, nameof(copyTo));

            if (!copyTo.IsEditable)
            {
                return false;
            }
            copyTo.SetUntypedValue(value);
            return true;

        }


        /// <summary>
        /// Copies the source's unlock flag. The target's IsUnlockEditable, not IsEditable, decides
        /// whether this is allowed. The source is never evaluated.
        /// </summary>
        public static bool TryCopyLockState(IReadOnlyPropertyInstance copyFrom, IPropertyInstance copyTo)
        {
            Guard.ThrowIf.Argument.IsNull(copyFrom, nameof(copyFrom));
            Guard.ThrowIf.Argument.IsNull(copyTo, nameof(copyTo));

            if (!copyTo.IsUnlockEditable)
            {
                return false;
            }
            copyTo.SetUnlock(copyFrom.IsUnlocked);
            return true;
        }


        /// <summary>
        /// Ustawia stan zablokowania właściwości.
        /// </summary>
        /// <param name="copyTo">Właściwość, do której kopiowana jest wartość.</param>
        /// <param name="lockState">Stan zablokowania właściwości.</param>
        /// <returns>true, jeżeli kopiowanie właściwości powiodło się, w przeciwnym przypadku false.</returns>
        public static bool TrySetLockState(IPropertyInstance copyTo, bool lockState)
        {
            Guard.ThrowIf.Argument.IsNull(copyTo, nameof(copyTo));

            if (!copyTo.IsUnlockEditable)
            {
                return false;
            }
            // The flag is passed straight to SetUnlock, the same call that TryCopyLockState feeds
            // with IsUnlocked.
            copyTo.SetUnlock(lockState);
            return true;
        }
    }
}
