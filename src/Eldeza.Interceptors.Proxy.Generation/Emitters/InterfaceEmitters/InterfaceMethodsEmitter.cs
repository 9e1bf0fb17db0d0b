using Eldeza.Interceptors.Proxy.Generation.Utils;
using Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;
using Microsoft.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Text;
using static Eldeza.Interceptors.Proxy.Generation.Utils.SymbolUtils;
using Prisarix.Common.Guard;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.InterfaceEmitters
{
    /// <summary>
    /// Представляет эмиттер, генерирующий перехваты методов интерфейсов класса.
    /// </summary>
    [Localizable(false)]
    internal sealed class InterfaceMethodsEmitter : IMethodsEmitter
    {
        /// <inheritdoc />
        public void EmitMethods(StringBuilder source, INamedTypeSymbol interceptableClass,
            ImmutableArray<INamedTypeSymbol> interfaces, IProxyBodyEmitter bodyEmitter)
        {
            // The proxy forwards only interface methods, so a public method declared on the class
            // that implements no interface method would be left out of the proxy; this fails
            // generation instead.
            Guard.ThrowIf.Precondition
                .Failed(
                    !interceptableClass.GetSymbols<IMethodSymbol>(IsNonInterfacePublicMethod)
                    .Any(),
                interceptableClass.Name + " contains non-interface public methods");

            // The methods are split into implicit and explicit implementations, and each pair is
            // given an index that selects the target field through GetTargetFieldByIndex.
            var interfaceMethods = interceptableClass
                .GetSymbols<IMethodSymbol>(interfaces,
                (classMethod, interfaceMethod) =>
                    IsRewritableMethod(interfaceMethod) && !IsExplicitMethod(classMethod, interfaceMethod));

            // Генерация методов с явной реализацией интрефейса
            var explicitInterfaceMethods = interceptableClass
                .GetSymbols<IMethodSymbol>(interfaces,
                    (classMethod, interfaceMethod) =>
                        IsRewritableMethod(interfaceMethod) && IsExplicitMethod(classMethod, interfaceMethod));
            foreach (var (ifaceMethod, index) in explicitInterfaceMethods)
            {
                var parent = ifaceMethod.ContainingType.GetNameWithGenericArguments();
                var originalMethod = interceptableClass.FindImplementationForInterfaceMember(ifaceMethod) as IMethodSymbol;
                // Each interface method taken here must have an implementation in the class; a
                // null means the symbol lookup and the class disagree, and generation stops.
                Guard.ThrowIf.Variable.IsNull(originalMethod, nameof(originalMethod));
                var target = EmittersUtils.GetTargetFieldByIndex(index);
                EmitExplicitInterfaceMethod(source, ifaceMethod, originalMethod,
                    interceptableClass, parent, target, bodyEmitter);
            }

            // Генерация методов без явной реализации интерфейса
            foreach (var (ifaceMethod, index) in interfaceMethods)
            {
                var originalMethod = interceptableClass.FindImplementationForInterfaceMember(ifaceMethod) as IMethodSymbol;
                Guard.ThrowIf.Variable.IsNull(originalMethod, nameof(originalMethod));
                // The call goes to the target field by the interface method name plus its type
                // arguments, for example "field.Run<T>", so generic methods keep their type
                // arguments when forwarded.
                var proceedName = $"{EmittersUtils.GetTargetFieldByIndex(index)}.{ifaceMethod.Name}{ifaceMethod.GetGenericParameters()}";
                // The async modifier follows the class implementation, not the interface
                // declaration, because only the implementation says whether the method is async.
                EmitImplicitMethod(source, ifaceMethod, originalMethod.IsAsyncValueTaskMethod(),
                    interceptableClass, proceedName, bodyEmitter);
            }
        }

        /// <summary>
        /// Производит эмиттинг неявно объявленного метода интерфейса.
        /// </summary>
        /// <param name="source">Текст класса-перехватчика.</param>
        /// <param name="method">Метод интерфейса.</param>
        /// <param name="needAsyncModifier">Указывает, что необходимо сгенерировать ключевое слово <code>async</code> для метода.</param>
        /// <param name="interceptableClass">Перехватываемый класс.</param>
        /// <param name="proceedName">Имя вызываемого метода цели.</param>
        /// <param name="bodyEmitter">Генератор тела метода.</param>
        private static void EmitImplicitMethod(StringBuilder source, IMethodSymbol method,
            bool needAsyncModifier, INamedTypeSymbol interceptableClass, string proceedName, IProxyBodyEmitter bodyEmitter)
        {
            var typeArguments = method.GetGenericParameters();
            var parameters = ParameterSymbolUtils.ToString(method.Parameters);
            var proceedSignature = proceedName + "({0})";
            var asyncModifier = needAsyncModifier ? "async " : string.Empty;
            source.AppendLine($"{method.GetAccessModifier("public")} "
                + $"{asyncModifier}{method.GetReturnValueModifiers()} {method.ReturnType} "
                + $"{method.Name}{typeArguments}({parameters})");
            // Constraints are repeated on an implicit implementation because it is a new generic
            // method that must restate them; explicit implementations are handled separately.
            source.AppendLine(method.TypeParameters.GetConstraints());
            using (source.PlaceBrace())
            {
                bodyEmitter.EmitMethodBody(source, method, interceptableClass, proceedSignature, default);
            }
        }

        /// <summary>
        /// Производит эмиттинг явно объявленного метода интерфейса.
        /// </summary>
        /// <param name="source">Текст класса-перехватчика.</param>
        /// <param name="method">Метод интерфейса.</param>
        /// <param name="originalMethod">Перехватываемый метод.</param>
        /// <param name="interceptableClass">Перехватываемый класс.</param>
        /// <param name="parent">Имя интерфейса.</param>
        /// <param name="target">Имя поля-цели.</param>
        /// <param name="bodyEmitter">Генератор тела метода.</param>
        private static void EmitExplicitInterfaceMethod(StringBuilder source, IMethodSymbol method,
            IMethodSymbol originalMethod, INamedTypeSymbol interceptableClass, string parent, string target,
            IProxyBodyEmitter bodyEmitter)
        {
            var methodName = $"{parent}.{method.Name}";
            var typeArguments = method.GetGenericParameters();
            var parameters = ParameterSymbolUtils.ToString(method.Parameters);
            // The explicit method is reached through the target field, which is indexed per
            // interface so that the call binds to that interface's member.
            var proceedSignature = $"{target}.{method.Name}{typeArguments}" + "({0})";
            var asyncModifier = originalMethod.IsAsyncValueTaskMethod() ? "async " : string.Empty;
            source.AppendLine($"{asyncModifier}{method.GetReturnValueModifiers()} {method.ReturnType} "
                + $"{methodName}{typeArguments}({parameters})");
            // Explicit implementations take no ordinary constraints; only "where T: default" is
            // allowed, and it is needed so that T? on an unconstrained type parameter of the
            // method compiles.
            SetNullableConstraints(source, method);
            using (source.PlaceBrace())
            {
                bodyEmitter.EmitMethodBody(source, method, interceptableClass, proceedSignature, default);
            }
        }

        /// <summary>
        /// Производит эмиттинг null-идентификаторов, если пралемера или тип
        /// возвращаемого значения метода является nullable типом.
        /// </summary>
        /// <param name="source">Текст класса-перехватчика.</param>
        /// <param name="method">Метод.</param>
        private static void SetNullableConstraints(StringBuilder source, IMethodSymbol method)
        {
            var nullableTypes = method.Parameters
                .Select(parameter => parameter.Type)
                .Append(method.ReturnType);
            var emittedNames = new HashSet<string>();

            foreach (var nullableType in nullableTypes)
            {
                if (nullableType is {
                    NullableAnnotation: NullableAnnotation.Annotated,
                    TypeKind: TypeKind.TypeParameter })
                {
                    // Only type parameters owned by this method get the clause; a T? from the
                    // containing interface or type cannot be constrained here.
                    if (nullableType.ContainingSymbol.Equals(method, SymbolEqualityComparer.Default)
                        && emittedNames.Add(nullableType.Name))
                    {
                        // The clause is emitted once per type parameter, even when its T? occurs
                        // both in a parameter and in the return type.
                        source.AppendLine($"where {nullableType.Name}: default");
                    }
                }
            }
        }

        /// <summary>
        /// Определяет, является ли метод методом, который можно перехватить.
        /// </summary>
        /// <param name="methodSymbol">Метод.</param>
        /// <returns>
        /// <see langword="true" />, если метод можно перехватить,
        /// иначе - <see langword="false" />.
        /// </returns>
        private static bool IsRewritableMethod(IMethodSymbol methodSymbol) =>
            methodSymbol.MethodKind == MethodKind.Ordinary &&
            methodSymbol.DeclaredAccessibility == Accessibility.Public &&
            !methodSymbol.IsStatic;

        /// <summary>
        /// Определяет, является ли метод явно объявленным.
        /// </summary>
        /// <param name="classMethod">Исходный метод.</param>
        /// <param name="interfaceMethod">Метод интерфейса.</param>
        /// <returns>
        /// <see langword="true" />, если метод объявлен явно,
        /// иначе - <see langword="false" />.
        /// </returns>
        private static bool IsExplicitMethod(IMethodSymbol classMethod, IMethodSymbol interfaceMethod) =>
            classMethod.ExplicitInterfaceImplementations.Contains(interfaceMethod);

        /// <summary>
        /// Определяет, является ли метод объявленным только в данном классе, примерым
        /// и не приватным.
        /// </summary>
        /// <param name="methodSymbol">Метод.</param>
        /// <param name="classSymbol">Класс.</param>
        /// <returns>
        /// <see langword="true" />, если метод объявлен только в данном классе,
        /// примерым и не приватным, иначе - <see langword="false" />.
        /// </returns>
        private static bool IsNonInterfacePublicMethod(IMethodSymbol methodSymbol, INamedTypeSymbol classSymbol)
        {
            // Implicitly declared methods such as default constructors, and static methods, are
            // excluded, so they never trip the precondition.
            var isNonInterfacePublicMethod =
                methodSymbol.MethodKind == MethodKind.Ordinary &&
                methodSymbol.DeclaredAccessibility == Accessibility.Public &&
                !methodSymbol.IsImplicitlyDeclared &&
                !methodSymbol.IsStatic;
            var isDeclaredInClass =
                SymbolEqualityComparer.Default.Equals(methodSymbol.ContainingType, classSymbol);

            if (!isNonInterfacePublicMethod || !isDeclaredInClass)
            {
                return false;
            }

            // Each interface member of the class is resolved to its implementation; the method is
            // treated as interface-backed if it is that implementation or overrides it.
            var allMethod = classSymbol.AllInterfaces.SelectMany(i => i.GetMembers().OfType<IMethodSymbol>());
            return !allMethod.Any(ifaceMethod =>
            {
                var classInterfaceMethod = classSymbol.FindImplementationForInterfaceMember(ifaceMethod) as IMethodSymbol;
                var isMethodOverride = SymbolEqualityComparer.Default.Equals(methodSymbol.OverriddenMethod, classInterfaceMethod);
                // An interface member with no implementation in the class gives null and is
                // ignored, so it cannot be matched against a method with a null OverriddenMethod.
                return classInterfaceMethod is not null &&
                    (SymbolEqualityComparer.Default.Equals(classInterfaceMethod, methodSymbol) || isMethodOverride);
            });
        }
    }
}
