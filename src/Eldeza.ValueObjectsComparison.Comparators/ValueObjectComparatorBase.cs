/*
 * Provides the shared evaluation path for the comparators derived from it. IsConditionTrue rejects
 * null operands, returns false for operators missing from SupportedOperators, casts both operands
 * to T and maps each operator onto one of five protected hooks. Negated operators reuse the
 * matching positive hook, and the ordering operators test the sign of CompareTo. A hook throws
 * NotSupportedException unless a subclass overrides it.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators
{
	abstract class ValueObjectComparatorBase<T> : IValueObjectComparator
	{
		public	abstract	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}



		public	Type	SupportedType	=>	typeof(T);



		public	bool	IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
		{
			ThrowIf.Argument.IsNull(rightOperand, nameof(rightOperand));

			ThrowIf.Argument.IsNull(leftOperand, nameof(leftOperand));


			// The property is read once per call and then only checked for membership.
			ConstantList<ComparisonOperator>	supportedOperators	= SupportedOperators;

			// An unsupported operator returns false before any cast or hook call, so a negated
			// operator that is missing from the list is false as well.
			if (!supportedOperators.Contains(comparisonOperator))

				return	false;


			// Unboxing must match T exactly: a boxed int passed where T is uint throws
			// InvalidCastException.
			T	left	= (T)leftOperand;

			T	right	= (T)rightOperand;


			switch (comparisonOperator)
			{
				// NotSpecified is true for any non-null operands of type T, whatever their values.
				case ComparisonOperator.NotSpecified:
				{
					return	true;
				}

				case ComparisonOperator.Equal:
				{
					return	EqualsTo(left, right);
				}

				case ComparisonOperator.NotEqual:
				{
					return	!EqualsTo(left, right);
				}

				case ComparisonOperator.Greater:
				{
					// Only the sign of CompareTo matters. With the tolerant comparators, a left
					// value within Epsilon of right gives 0, so Greater is false and
					// GreaterOrEqual is true.
					return	CompareTo(left, right) > 0;
				}

				case ComparisonOperator.Less:
				{
					return	CompareTo(left, right) < 0;
				}

				case ComparisonOperator.GreaterOrEqual:
				{
					return	CompareTo(left, right) >= 0;
				}

				case ComparisonOperator.LessOrEqual:
				{
					return	CompareTo(left, right) <= 0;
				}

				case ComparisonOperator.Contains:
				{
					return	Contains(left, right);
				}

				case ComparisonOperator.NotContains:
				{
					return	!Contains(left, right);
				}

				case ComparisonOperator.StartsWith:
				{
					return	StartsWith(left, right);
				}

				case ComparisonOperator.DoesNotStartWith:
				{
					return	!StartsWith(left, right);
				}

				case ComparisonOperator.EndsWith:
				{
					return	EndsWith(left, right);
				}

				case ComparisonOperator.DoesNotEndWith:
				{
					return	!EndsWith(left, right);
				}

				// Reached for an operator that appears in SupportedOperators but has no case here.
				default:
				{	throw new ArgumentOutOfRangeException(nameof(comparisonOperator), comparisonOperator, null);	}
			}
		}



		/// <summary>
		/// Reaching one of these default hooks means an operator was listed as supported without
		/// the matching override.
		/// </summary>
		protected virtual	bool	EqualsTo(T left, T right)
		{	throw new NotSupportedException();	}


		protected virtual	bool	Contains(T left, T right)
		{	throw new NotSupportedException();	}


		protected virtual	int	CompareTo(T left, T right)
		{	throw new NotSupportedException();	}


		protected virtual	bool	StartsWith(T left, T right)
		{	throw new NotSupportedException();	}


		protected virtual	bool	EndsWith(T left, T right)
		{	throw new NotSupportedException();	}
	}
}
