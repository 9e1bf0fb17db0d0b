/*
 * A filter expression is a format string; the generic form adds a constant list of conditions of
 * one condition type.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider;

public interface IFilterExpression
{
    string FormatString { get; }
}

public interface IFilterExpression<TFilterExpressionCondition> : IFilterExpression
    where TFilterExpressionCondition : IFilterExpressionCondition
{
    ConstantList<TFilterExpressionCondition> Conditions {get;}
}
