/*
 * Implements IUsualExpression without adding any members of its own.
 */
namespace Eldeza.ExpressionEvaluator.Implementation;

internal sealed class UsualExpression : IUsualExpression
{

}
