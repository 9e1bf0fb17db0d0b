/*
 * Generates the C# statement text for proxy members so that Dispose or DisposeAsync on the proxy
 * waits while other calls are running. EmitMethodBody sorts each interface method into one of four
 * shapes: synchronous Dispose, DisposeAsync, task-based calls whose scope must outlive the return,
 * and every other call, which is wrapped in a using block. Property accessors always take the
 * using form. Every emitted body works against a field named _disposeBlockerScopeManager that the
 * generated proxy must declare. Ordinary calls begin a scope on that field, while the Dispose
 * paths mark it disposed and wait before calling the target.
 */
#nullable enable
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;
using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using Prisarix.Common.Guard;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.GuardFromConcurrentDispose
{
    /// <summary>
    /// Тело реализации метода прокси, не допускающее вызова Dispose, пока выполняются другие вызовы.
    /// </summary>
    [Localizable(false)]
    internal sealed class GuardFromConcurrentDisposeProxyBodyEmitter : IProxyBodyEmitter
    {
        /// <summary>
        /// These names are spliced verbatim into the generated code, so they must match the members
        /// of the manager and scope types that the proxy compiles against.
        /// </summary>
        internal const    string ManagerType   = "DisposeBlockerScopeManager";
        internal const    string ManagerName   = "disposeBlockerScopeManager";
        
        internal const    string BeginDisposeBlockerScopeCall = "BeginDisposeBlockerScopeOrThrow()";

        internal const string DisposeBlockerScopeType = "DisposeBlockerScope";

        internal const string TryMarkDisposedCall = "TryMarkDisposed()";

        internal const string WaitSyncCall  = "WaitForAllScopesToComplete()";
        /// <summary>
        /// ConfigureAwait(false) in the emitted await means the rest of the generated DisposeAsync
        /// does not resume on the captured synchronization context.
        /// </summary>
        internal const string WaitAsyncCall = "WaitForAllScopesToCompleteAsync().ConfigureAwait(false)";

        /// <summary>
        /// This is the local that holds the scope in the emitted async bodies; those bodies also
        /// read __returnValue__, which the emitted proceed statement must declare.
        /// </summary>
        internal const string DisposeBlockerScopeInstanceName = "disposeBlockerScope";
        
        public void EmitMethodBody
        (
            StringBuilder                         source,
            IMethodSymbol                         interfaceMethod,
            INamedTypeSymbol                      interceptableClass,
            string                                proceedFormat,
            ImmutableArray<IParameterSymbol> skip = default)
        {
            // Classification uses the class's own implementation as well as the interface
            // declaration; if no implementation is found, the guard throws.
            var classMethod = interceptableClass.FindImplementationForInterfaceMember(interfaceMethod) as IMethodSymbol;
            Guard.ThrowIf.Argument.IsNull(classMethod, nameof(classMethod));
            
            // Dispose is tested before the async rules, so Dispose never gets a blocker scope of
            // its own. The interface-side test catches the IDisposable member itself; the
            // class-side test catches a Dispose that implements it or overrides its
            // implementation.
            if (IsExplicitDisposeInterfaceMember(interfaceMethod) || IsDisposeFromIDisposable(classMethod, interceptableClass))
            {
                EmitDisposeBody(source, interfaceMethod, classMethod, proceedFormat, skip);
                return;
            }
            
            if (IsExplicitDisposeAsyncInterfaceMember(interfaceMethod) || IsDisposeAsyncFromIAsyncDisposable(classMethod, interceptableClass))
            {
                EmitDisposeAsyncBody(source, interfaceMethod, classMethod, proceedFormat, skip);
                return;
            }
            
            var hasAwaitKeyword = classMethod.IsAsync();
            var noValueTask     = !classMethod.IsValueTaskMethod();

            // For example, an async Task method gives hasAwaitKeyword true and noValueTask true,
            // so it goes to EmitAsyncBody. A non-async method returning Task gets there through
            // IsTaskType. An async ValueTask method fails noValueTask and falls through to the
            // using block with an awaited call.
            if (noValueTask && (hasAwaitKeyword || interfaceMethod.ReturnType.MetadataName.IsTaskType()))
            {
                EmitAsyncBody(source, interfaceMethod, classMethod, proceedFormat, skip);
                return;
            }

            EmitBodyWithDisposeBlockerScope(source, interfaceMethod, classMethod, hasAwaitKeyword, proceedFormat, skip);
        }

        private static void EmitAsyncBody
        (
            StringBuilder                         source,
            IMethodSymbol                         interfaceMethod,
            IMethodSymbol                         classMethod,
            string                                proceedFormat,
            ImmutableArray<IParameterSymbol> skip = default)
        {
            // The scope is begun outside the try, so if BeginDisposeBlockerScopeOrThrow throws, no
            // scope exists and the catch is not entered.
            source.AppendLine($"var {DisposeBlockerScopeInstanceName} = _{ManagerName}.{BeginDisposeBlockerScopeCall};");
            
            // A call that throws before it returns its task gets no continuation, so the scope is
            // disposed in the catch and the exception passed on.
            source.AppendLine("try");
            using (source.PlaceBrace())
            {
                // The call is emitted without await, so the task comes back unawaited and the
                // scope can be tied to that task's completion instead of to this method's frame.
                source.AppendLine($"{interfaceMethod.GetProceedStatement(classMethod, false, proceedFormat, skip)};");

                // A void method returns nothing to attach to, so its scope ends as soon as the
                // call returns.
                if (!interfaceMethod.ReturnsVoid)
                {
                    EmitTaskAsyncBody(source, interfaceMethod);

                    source.AppendLine("return __returnValue__;");
                }
                else
                {
                    source.AppendLine($"{DisposeBlockerScopeInstanceName}.Dispose();");
                }
            }
            source.AppendLine("catch");
            using (source.PlaceBrace())
            {
                source.AppendLine($"{DisposeBlockerScopeInstanceName}.Dispose();");
                source.AppendLine("throw;");
            }
        }

        private static void EmitTaskAsyncBody(StringBuilder source, IMethodSymbol interfaceMethod)
        {
            // This throws if the interface method's return type is not a named type.
            var returnType = interfaceMethod.ReturnType as INamedTypeSymbol;
            Guard.ThrowIf.Variable.IsNull(returnType, nameof(returnType));
            
            // For a task the scope is released through the task continuation; for a return type
            // that is not a task, the scope is disposed right after the call.
            if (!returnType.MetadataName.IsTaskType())
            {
                source.AppendLine($"{DisposeBlockerScopeInstanceName}.Dispose();");
                return;
            }
            
            // A null task gets no continuation, so its scope is disposed at once in the else.
            source.AppendLine("if (__returnValue__ != null)");
            using (source.PlaceBrace())
            {
                var notNullReturnType = returnType.WithNullableAnnotation(NullableAnnotation.NotAnnotated) as INamedTypeSymbol;
                Guard.ThrowIf.Variable.IsNull(notNullReturnType, nameof(notNullReturnType));
                
                source.AppendLine($"void SubscribeOnEndOfTask({returnType} task, {DisposeBlockerScopeType} scope)");
                using (source.PlaceBrace())
                {
                    // The continuation has no OnlyOn options, so it disposes the scope whether the
                    // task completes, faults or is cancelled. CancellationToken.None keeps the
                    // continuation itself from being cancelled, and ExecuteSynchronously on
                    // TaskScheduler.Default lets it run on the completing thread where possible.
                    source.AppendLine("task.ContinueWith(");
                    source.AppendLine("completedTask =>");
                    using (source.PlaceBrace())
                    {
                        source.AppendLine("scope.Dispose();");
                    }
                    
                    source.AppendLine(",");
                    source.AppendLine("CancellationToken.None,TaskContinuationOptions.ExecuteSynchronously,TaskScheduler.Default);");
                }
                source.AppendLine($"SubscribeOnEndOfTask(__returnValue__, {DisposeBlockerScopeInstanceName});");
            }
            source.AppendLine("else");
            using (source.PlaceBrace())
            {
                source.AppendLine($"{DisposeBlockerScopeInstanceName}.Dispose();");
            }
        }
        
        private static void EmitDisposeBody
        (
            StringBuilder                         source,
            IMethodSymbol                         interfaceMethod,
            IMethodSymbol                         classMethod,
            string                                proceedFormat,
            ImmutableArray<IParameterSymbol> skip = default)
        {
            // When TryMarkDisposed yields false, the generated Dispose returns at once, without
            // waiting and without calling the target.
            source.AppendLine($"if (!_{ManagerName}.{TryMarkDisposedCall})");
            using (source.PlaceBrace())
            {
                source.AppendLine("return;");
            }
            
            // The steps run in the order mark, wait, call, so the target's Dispose runs only after
            // the wait returns.
            source.AppendLine($"_{ManagerName}.{WaitSyncCall};");

            source.AppendLine($"{interfaceMethod.GetProceedStatement(classMethod, false, proceedFormat, skip)};");
        }
        
        private static void EmitDisposeAsyncBody
        (
            StringBuilder                   source,
            IMethodSymbol                   interfaceMethod,
            IMethodSymbol                   classMethod,
            string                          proceedFormat,
            ImmutableArray<IParameterSymbol> skip = default)
        {
            source.AppendLine($"if (!_{ManagerName}.{TryMarkDisposedCall})");
            using (source.PlaceBrace())
            {
                source.AppendLine("return;");
            }
            
            // The emitted await requires the generated DisposeAsync to be an async method. The
            // wait and the target call are both awaited, in that order.
            source.AppendLine($"await _{ManagerName}.{WaitAsyncCall};");

            source.AppendLine($"{interfaceMethod.GetProceedStatement(classMethod, true, proceedFormat, skip)};");
        }

        private static void EmitBodyWithDisposeBlockerScope
        (
            StringBuilder                         source,
            IMethodSymbol                         interfaceMethod,
            IMethodSymbol                         classMethod,
            bool                                  hasAwaitKeyword,
            string                                proceedFormat,
            ImmutableArray<IParameterSymbol> skip = default)
        {
            // The using statement ends the scope on both return and exception. When
            // hasAwaitKeyword is true, the call is awaited inside the block, so the scope lasts
            // until the awaited work finishes.
            source.AppendLine($"using (_{ManagerName}.{BeginDisposeBlockerScopeCall})");
            using (source.PlaceBrace())
            {
                EmitBody(source, interfaceMethod, classMethod, hasAwaitKeyword, proceedFormat, skip);
            }
        }

        private static void EmitBody
        (
            StringBuilder                         source,
            IMethodSymbol                         interfaceMethod,
            IMethodSymbol                         classMethod,
            bool                                  hasAwaitKeyword,
            string                                proceedFormat,
            ImmutableArray<IParameterSymbol> skip = default)
        {
            source.AppendLine($"{interfaceMethod.GetProceedStatement(classMethod, hasAwaitKeyword, proceedFormat, skip)};");

            // A null from GetReturnType means there is no value to hand back, so no return
            // statement is written.
            var returnType = interfaceMethod.GetReturnType(classMethod);
            if (returnType is not null)
            {
                source.AppendLine("return __returnValue__;");
            }
        }

        public void EmitPropertyGetBody(StringBuilder source, IMethodSymbol getter, INamedTypeSymbol interceptableClass, string proceedFormat, ImmutableArray<IParameterSymbol> skip)
        {
            // An accessor symbol is passed as both the interface method and the class method, and
            // the call is never awaited.
            EmitBodyWithDisposeBlockerScope(source, getter, getter, false, proceedFormat, skip);
        }

        public void EmitPropertySetBody(StringBuilder source, IMethodSymbol setter, INamedTypeSymbol interceptableClass, string proceedFormat, ImmutableArray<IParameterSymbol> skip)
        {
            EmitBodyWithDisposeBlockerScope(source, setter, setter, false, proceedFormat, skip);
        }
        
        private static bool IsExplicitDisposeInterfaceMember(IMethodSymbol? method)
        {
            // This is true only for the member declared on IDisposable itself: named Dispose, with
            // no parameters and a void return. A null method yields false.
            return method?.ContainingType?.TypeKind == TypeKind.Interface &&
                   method.ContainingType.SpecialType == SpecialType.System_IDisposable &&
                   method.Name == nameof(IDisposable.Dispose) &&
                   method.Parameters.Length == 0 &&
                   method.ReturnsVoid;
        }
        
        private static bool IsExplicitDisposeAsyncInterfaceMember(IMethodSymbol? method)
        {
            var containingType = method?.ContainingType;
            // This is the same test for the IAsyncDisposable member, which must have no parameters
            // and return a non-generic ValueTask.
            return containingType is not null &&
                   containingType.IsIAsyncDisposableInterface() &&
                   method!.Name == "DisposeAsync" &&
                   method.Parameters.Length == 0 &&
                   IsNonGenericValueTask(method.ReturnType);
        }
        
        private static bool IsDisposeFromIDisposable(IMethodSymbol method, INamedTypeSymbol containingClass)
        {
            // The shape test comes first, so most methods return false before any interface lookup
            // is done.
            if (method.Name != "Dispose" || method.Parameters.Length != 0 || !method.ReturnsVoid)
            {
                return false;
            }

            var iDisposableInterface = containingClass.FindIDisposableInterface();
            if (iDisposableInterface is null)
            {
                return false;
            }
            
            var disposeMethodSymbol = iDisposableInterface.GetMembers("Dispose")
                .OfType<IMethodSymbol>()
                .FirstOrDefault();

            if (disposeMethodSymbol is null)
            {
                return false;
            }

            if (containingClass.FindImplementationForInterfaceMember(disposeMethodSymbol) is not IMethodSymbol classImplementation)
            {
                return false;
            }

            // For example, Base implements IDisposable with a virtual Dispose and Derived
            // overrides it. If the implementation found is Base.Dispose and method is
            // Derived.Dispose, the equality check fails, but IsOverrideOf walks from
            // Derived.Dispose to Base.Dispose and returns true.
            return SymbolEqualityComparer.Default.Equals(classImplementation, method) ||
                   IsOverrideOf(method, classImplementation);
        }

        private static bool IsNonGenericValueTask(ITypeSymbol type)
        {
            // Arity 0 rules out ValueTask<T>, so a DisposeAsync returning ValueTask<int> is not
            // treated as disposal.
            return type is INamedTypeSymbol { Arity: 0, Name: "ValueTask" } named &&
                   named.ContainingNamespace?.ToDisplayString() == "System.Threading.Tasks";
        }

        private static bool IsDisposeAsyncFromIAsyncDisposable(IMethodSymbol method, INamedTypeSymbol containingClass)
        {
            if (
                method.Name != "DisposeAsync" ||
                method.Parameters.Length != 0 ||
                !IsNonGenericValueTask(method.ReturnType))
            {
                return false;
            }

            var iAsyncDisposableInterface = containingClass.FindIAsyncDisposableInterface();
            if (iAsyncDisposableInterface is null)
            {
                return false;
            }

            var disposeAsyncMethodSymbol = iAsyncDisposableInterface
                .GetMembers("DisposeAsync")
                .OfType<IMethodSymbol>()
                .FirstOrDefault();

            if (disposeAsyncMethodSymbol is null)
            {
                return false;
            }

            if (containingClass.FindImplementationForInterfaceMember(disposeAsyncMethodSymbol) is not IMethodSymbol
                classImplementation)
            {
                return false;
            }

            return SymbolEqualityComparer.Default.Equals(classImplementation, method) ||
                   IsOverrideOf(method, classImplementation);
        }

        private static bool IsOverrideOf(IMethodSymbol method, IMethodSymbol baseMethod)
        {
            var current = method;
            // The walk starts from the first overridden method, so the method itself is never
            // compared, and a method with no override chain gives false.
            while (current.OverriddenMethod is not null)
            {
                current = current.OverriddenMethod;
                if (SymbolEqualityComparer.Default.Equals(current, baseMethod))
                {
                    return true;
                }
            }

            return false;
        }
    } 
}
