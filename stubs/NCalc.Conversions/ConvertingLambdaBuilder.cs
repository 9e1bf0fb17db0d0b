// Stands in for the lambda compilation of the NCalc build the expression evaluator was written against,
// which reads the expression's custom conversion table; CoreCLR-NCalc's ToLambda reads no table.
using System;
using System.Linq;
using System.Reflection;
using NCalc.Domain;
using L = System.Linq.Expressions;

namespace NCalc
{
    /// <summary>
    /// Builds the body of a lambda over a context object from a parsed expression, as NCalc's ToLambda
    /// does, and besides turns the result into the lambda's type through the conversion table, widens a
    /// number to double where an operator of a value type takes a double, and joins strings with +.
    /// Function arguments are matched as NCalc matches them: the same type or a widened number.
    /// </summary>
    internal sealed class ConvertingLambdaBuilder
    {
        /// <summary>
        /// NCalc's order of the number types: an operation on two numbers takes the earlier one's type.
        /// </summary>
        private static readonly Type[] NumberTypes =
        {
            typeof(decimal), typeof(double), typeof(float), typeof(ulong), typeof(long), typeof(uint), typeof(int),
            typeof(ushort), typeof(short), typeof(byte), typeof(sbyte)
        };

        private static readonly MethodInfo Concat = typeof(string).GetMethod(nameof(string.Concat), new[] { typeof(object), typeof(object) })!;
        private static readonly MethodInfo CompareOrdinal = typeof(string).GetMethod(nameof(string.CompareOrdinal), new[] { typeof(string), typeof(string) })!;

        private readonly L.ParameterExpression _context;
        private readonly ICustomConversionTable _conversionTable;

        public ConvertingLambdaBuilder(L.ParameterExpression context, ICustomConversionTable conversionTable)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _conversionTable = conversionTable ?? throw new ArgumentNullException(nameof(conversionTable));
        }

        /// <summary>
        /// The expression's value as <paramref name="resultType"/>: a table conversion where the table
        /// has the pair, else a plain conversion, which throws where the types have none.
        /// </summary>
        public L.Expression BuildResult(LogicalExpression expression, Type resultType)
        {
            var body = Build(expression);
            if (body.Type == resultType)
            {
                return body;
            }

            return WidenTo(body, resultType) ??
                (_conversionTable.TryGetConversionMethod(body.Type, resultType, _context.Type, out var conversion)
                    ? L.Expression.Call(_context, conversion, body)
                    : L.Expression.Convert(body, resultType));
        }

        private L.Expression Build(LogicalExpression expression) => expression switch
        {
            ValueExpression value => L.Expression.Constant(value.Value),
            Identifier identifier => L.Expression.PropertyOrField(_context, identifier.Name),
            UnaryExpression unary => BuildUnary(unary),
            BinaryExpression binary => BuildBinary(binary),
            TernaryExpression ternary => BuildCondition(Build(ternary.LeftExpression), Build(ternary.MiddleExpression), Build(ternary.RightExpression)),
            Function function => BuildFunction(function),
            _ => throw new ArgumentOutOfRangeException(nameof(expression), expression.GetType(), null)
        };

        private L.Expression BuildUnary(UnaryExpression unary)
        {
            var operand = Build(unary.Expression);
            return unary.Type switch
            {
                UnaryExpressionType.Not or UnaryExpressionType.BitwiseNot => L.Expression.Not(operand),
                UnaryExpressionType.Negate => L.Expression.Negate(operand),
                _ => throw new ArgumentOutOfRangeException(nameof(unary), unary.Type, null)
            };
        }

        private L.Expression BuildBinary(BinaryExpression binary)
        {
            var left = Build(binary.LeftExpression);
            var right = Build(binary.RightExpression);
            return binary.Type switch
            {
                BinaryExpressionType.And => L.Expression.AndAlso(left, right),
                BinaryExpressionType.Or => L.Expression.OrElse(left, right),
                BinaryExpressionType.BitwiseAnd => L.Expression.And(left, right),
                BinaryExpressionType.BitwiseOr => L.Expression.Or(left, right),
                BinaryExpressionType.BitwiseXOr => L.Expression.ExclusiveOr(left, right),
                BinaryExpressionType.LeftShift => L.Expression.LeftShift(left, right),
                BinaryExpressionType.RightShift => L.Expression.RightShift(left, right),
                BinaryExpressionType.Equal => Operate(L.ExpressionType.Equal, left, right),
                BinaryExpressionType.NotEqual => Operate(L.ExpressionType.NotEqual, left, right),
                BinaryExpressionType.Lesser => Operate(L.ExpressionType.LessThan, left, right),
                BinaryExpressionType.LesserOrEqual => Operate(L.ExpressionType.LessThanOrEqual, left, right),
                BinaryExpressionType.Greater => Operate(L.ExpressionType.GreaterThan, left, right),
                BinaryExpressionType.GreaterOrEqual => Operate(L.ExpressionType.GreaterThanOrEqual, left, right),
                BinaryExpressionType.Plus => Operate(L.ExpressionType.Add, left, right),
                BinaryExpressionType.Minus => Operate(L.ExpressionType.Subtract, left, right),
                BinaryExpressionType.Times => Operate(L.ExpressionType.Multiply, left, right),
                BinaryExpressionType.Div => Operate(L.ExpressionType.Divide, left, right),
                BinaryExpressionType.Modulo => Operate(L.ExpressionType.Modulo, left, right),
                _ => throw new ArgumentOutOfRangeException(nameof(binary), binary.Type, null)
            };
        }

        /// <summary>
        /// Two numbers meet in the earlier of NCalc's number types; strings are joined by + and compared
        /// ordinally; other operands take their types' operator, a number widened to double where the
        /// operator takes a double ("4 * (Area(...) / Perimeter(...))" multiplies a length by an int).
        /// </summary>
        private static L.Expression Operate(L.ExpressionType operation, L.Expression left, L.Expression right)
        {
            int leftIndex = Array.IndexOf(NumberTypes, left.Type);
            int rightIndex = Array.IndexOf(NumberTypes, right.Type);
            if (leftIndex >= 0 && rightIndex >= 0)
            {
                var type = NumberTypes[Math.Min(leftIndex, rightIndex)];
                return L.Expression.MakeBinary(operation, Widen(left, type), Widen(right, type));
            }

            if (left.Type == typeof(string) || right.Type == typeof(string))
            {
                if (operation == L.ExpressionType.Add)
                {
                    return L.Expression.Call(Concat, L.Expression.Convert(left, typeof(object)), L.Expression.Convert(right, typeof(object)));
                }

                return L.Expression.MakeBinary(operation, L.Expression.Call(CompareOrdinal, left, right), L.Expression.Constant(0));
            }

            var attempts = new[]
            {
                (left, right),
                (leftIndex >= 0 ? Widen(left, typeof(double)) : left, right),
                (left, rightIndex >= 0 ? Widen(right, typeof(double)) : right)
            }.Distinct().ToArray();
            for (int i = 0; ; i++)
            {
                try
                {
                    return L.Expression.MakeBinary(operation, attempts[i].Item1, attempts[i].Item2);
                }
                catch (InvalidOperationException) when (i < attempts.Length - 1)
                {
                    // The types have no such operator: the next attempt widens a number.
                }
            }
        }

        private static L.Expression BuildCondition(L.Expression test, L.Expression ifTrue, L.Expression ifFalse)
        {
            if (ifTrue.Type != ifFalse.Type)
            {
                int trueIndex = Array.IndexOf(NumberTypes, ifTrue.Type);
                int falseIndex = Array.IndexOf(NumberTypes, ifFalse.Type);
                if (trueIndex >= 0 && falseIndex >= 0)
                {
                    var type = NumberTypes[Math.Min(trueIndex, falseIndex)];
                    (ifTrue, ifFalse) = (Widen(ifTrue, type), Widen(ifFalse, type));
                }
            }

            return L.Expression.Condition(test, ifTrue, ifFalse);
        }

        /// <summary>
        /// "if" as NCalc's; else the context's public method of the name (any case) whose parameters
        /// take the arguments as they are or widened, the fewest widened.
        /// </summary>
        private L.Expression BuildFunction(Function function)
        {
            var arguments = function.Expressions.Select(Build).ToArray();
            if (string.Equals(function.Identifier.Name, "if", StringComparison.OrdinalIgnoreCase) && arguments.Length == 3)
            {
                return BuildCondition(arguments[0], arguments[1], arguments[2]);
            }

            var call = _context.Type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(method => string.Equals(method.Name, function.Identifier.Name, StringComparison.OrdinalIgnoreCase) &&
                    !method.IsGenericMethodDefinition && method.GetParameters().Length == arguments.Length)
                .Select(method => (Method: method, Arguments: PrepareArguments(method.GetParameters(), arguments)))
                .Where(candidate => candidate.Arguments is not null)
                .OrderBy(candidate => candidate.Arguments!.Count(pair => pair.Widened))
                .FirstOrDefault();
            if (call.Method is null)
            {
                throw new MissingMethodException(_context.Type.Name, function.Identifier.Name);
            }

            return L.Expression.Call(_context, call.Method, call.Arguments!.Select(pair => pair.Argument));
        }

        private static (L.Expression Argument, bool Widened)[]? PrepareArguments(ParameterInfo[] parameters, L.Expression[] arguments)
        {
            var prepared = new (L.Expression, bool)[arguments.Length];
            for (int i = 0; i < arguments.Length; i++)
            {
                var parameterType = parameters[i].ParameterType;
                if (arguments[i].Type == parameterType)
                {
                    prepared[i] = (arguments[i], false);
                    continue;
                }

                var converted = WidenTo(arguments[i], parameterType);
                if (converted is null)
                {
                    return null;
                }

                prepared[i] = (converted, true);
            }

            return prepared;
        }

        /// <summary>
        /// A number widened to a number type earlier in NCalc's order; null for other types.
        /// </summary>
        private static L.Expression? WidenTo(L.Expression value, Type type)
        {
            int valueIndex = Array.IndexOf(NumberTypes, value.Type);
            int typeIndex = Array.IndexOf(NumberTypes, type);
            return valueIndex >= 0 && typeIndex >= 0 && typeIndex < valueIndex ? Widen(value, type) : null;
        }

        private static L.Expression Widen(L.Expression value, Type type) => value.Type == type ? value : L.Expression.Convert(value, type);
    }
}
