using Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;
using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using Prisarix.Common.Guard;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;


namespace Eldeza.Interceptors.Proxy.Generation.Emitters.InterfaceEmitters
{
    /// <summary>
    /// Представляет эмиттер, который производит эмиттинг не абстрактных событий класса,
    /// которые перекрывают событие интерфейса.
    /// </summary>
    [Localizable(false)]
    internal sealed class InterfaceEventsEmitter : IEventsEmitter
    {
        /// <inheritdoc />
        public void EmitEvents(StringBuilder source, INamedTypeSymbol classSymbol, IProxyBodyEmitter bodyEmitter)
        {
            // Only classSymbol is null-checked; source and bodyEmitter are used without a check,
            // so a null there fails on first use rather than here.
            Guard.ThrowIf.Argument.IsNull(classSymbol, nameof(classSymbol));
            // The proxy only forwards interface members, so a public event declared in this class
            // that implements no interface event would be lost; generation stops here instead of
            // emitting an incomplete proxy.
            Guard.ThrowIf.Precondition
            .Failed(
                !classSymbol.GetSymbols<IEventSymbol>(IsNonInterfacePublicEvent)
                    .Any(),
                classSymbol.Name + " contains non-interface public events");

            var publicAndRewritableEvents = classSymbol
                    .GetInheritedInterfaceMembers<IEventSymbol>(@event => IsRewritableEvent(@event));
            foreach (var eventSymbol in publicAndRewritableEvents)
            {
                // The same name serves as the backing field, as the target of += and -= in the
                // accessors, and as the field raised by the handler method, so all three pieces
                // must use this one value.
                var eventName = eventSymbol.GetExplicitEventName();
                EmitExplicitEvent(source, eventSymbol, classSymbol, eventName, bodyEmitter);
                EmitHandlerMethod(source, eventSymbol, eventName);
            }
        }

        /// <summary>
        /// Определяет, является ли событие доступным для перехвата.
        /// </summary>
        /// <param name="eventSymbol">Событие.</param>
        /// <returns>
        /// <see langword="true" />, если событие доступно для перехвата
        /// (т.е. его можно переопределить), иначе - <see langword="false" />.
        /// </returns>
        private static bool IsRewritableEvent(IEventSymbol eventSymbol) =>
            eventSymbol.DeclaredAccessibility == Accessibility.Public &&
            !eventSymbol.IsStatic;

        /// <summary>
        /// Производит эмиттинг переопределённого события.
        /// </summary>
        /// <param name="source">Текст класса.</param>
        /// <param name="eventSymbol">Событие.</param>
        /// <param name="classSymbol">Класс.</param>
        /// <param name="eventName">Имя события для явной реализации.</param>
        /// <param name="bodyEmitter">Генератор тела события.</param>
        private static void EmitExplicitEvent(StringBuilder source,
            IEventSymbol eventSymbol, INamedTypeSymbol classSymbol, string eventName, IProxyBodyEmitter bodyEmitter)
        {
            var targetType = eventSymbol.GetTargetType();
            // A private field-like event backs the explicit implementation, because an explicitly
            // implemented event must have add and remove accessors and cannot store handlers
            // itself.
            source.AppendLine($"private event {targetType} {eventName};");
            source.Append($"event {targetType} ");
            // The interface name carries its generic arguments so that an event of a generic
            // interface such as IFoo<T> is implemented for that exact constructed interface.
            source.AppendLine(eventSymbol.ContainingType.GetNameWithGenericArguments() + "." + eventSymbol.Name);
            using (source.PlaceBrace())
            {
                EmitAddAndRemove(source, eventSymbol, classSymbol, eventName, bodyEmitter);
            }
        }

        /// <summary>
        /// Производит эмиттинг блоков <code>add</code> и <code>remove</code>.
        /// </summary>
        /// <param name="source">Текст класса.</param>
        /// <param name="eventSymbol">Событие.</param>
        /// <param name="classSymbol">Класс.</param>
        /// <param name="eventName">Имя события.</param>
        /// <param name="bodyEmitter">Генератор тела событий.</param>
        private static void EmitAddAndRemove(StringBuilder source, IEventSymbol eventSymbol, INamedTypeSymbol classSymbol,
            string eventName, IProxyBodyEmitter bodyEmitter)
        {
            // The accessors are passed to the body emitter as the intercepted methods, so an event
            // without either accessor cannot be emitted.
            Guard.ThrowIf.Variable.IsNull(eventSymbol.AddMethod, nameof(eventSymbol.AddMethod));
            Guard.ThrowIf.Variable.IsNull(eventSymbol.RemoveMethod, nameof(eventSymbol.RemoveMethod));

            source.AppendLine("add");
            using (source.PlaceBrace())
            {
                // {0} is left as a placeholder for the body emitter to fill in; the doubled braces
                // keep it literal through string interpolation, giving for example "Name += {0}".
                bodyEmitter.EmitMethodBody(source, eventSymbol.AddMethod, classSymbol, $"{eventName} += {{0}}", default);
            }
            source.AppendLine("remove");
            using (source.PlaceBrace())
            {
                bodyEmitter.EmitMethodBody(source, eventSymbol.RemoveMethod, classSymbol, $"{eventName} -= {{0}}", default);
            }
        }

        /// <summary>
        /// Производит эмиттинг метода-событие для событий типа делегата.
        /// </summary>
        /// <param name="source">Текст класса.</param>
        /// <param name="eventSymbol">Событие.</param>
        /// <param name="eventName">Имя события.</param>
        private static void EmitHandlerMethod(StringBuilder source, IEventSymbol eventSymbol, string eventName)
        {
            // The delegate's Invoke method gives the handler signature; when the event type has no
            // Invoke, such as an event typed as a type parameter, no handler is emitted and only
            // the event is.
            var invokeMethod = eventSymbol.Type.GetMembers()
                .OfType<IMethodSymbol>()
                .FirstOrDefault(method => method.Name.Equals(nameof(Action.Invoke)));
            if (invokeMethod is null)
            {
                return;
            }

            var parameters = ParameterSymbolUtils.ToString(invokeMethod.Parameters);
            var invocationParameters = invokeMethod.GetInvocationParameters();
            source.AppendLine($"private void {eventSymbol.GetHandlerName()}({parameters})");
            using (source.PlaceBrace())
            {
                // The null-conditional call skips raising when no handler has been added to the
                // backing event.
                source.AppendLine($"{eventName}?.Invoke({string.Join(", ", invocationParameters)});");
            }
        }

        /// <summary>
        /// Определяет, является ли событие объявленным только в данном классе, примерым
        /// и не приватным.
        /// </summary>
        /// <param name="eventSymbol">Событие.</param>
        /// <param name="classSymbol">Класс.</param>
        /// <returns>
        /// <see langword="true" />, если событие объявлено только в данном классе,
        /// примерым и не приватным, иначе - <see langword="false" />.
        /// </returns>
        private static bool IsNonInterfacePublicEvent(IEventSymbol eventSymbol, INamedTypeSymbol classSymbol)
        {
            // Only non-abstract, non-virtual public events declared directly on this class are
            // checked; inherited, abstract or virtual ones never trigger the precondition.
            if (!SymbolEqualityComparer.Default.Equals(eventSymbol.ContainingType, classSymbol)
                || eventSymbol.IsAbstract
                || eventSymbol.IsVirtual
                || eventSymbol.DeclaredAccessibility != Accessibility.Public)
            {
                return false;
            }

            var allEvents = classSymbol.AllInterfaces.SelectMany(i => i.GetMembers().OfType<IEventSymbol>());
            return !allEvents.Any(ievent =>
            {
                var classInterfaceEvent = classSymbol.FindImplementationForInterfaceMember(ievent) as IEventSymbol;
                // An event that overrides the base implementation of an interface event counts as
                // implementing it, just like a direct implementation.
                var isEventOverride = SymbolEqualityComparer.Default.Equals(eventSymbol.OverriddenEvent, classInterfaceEvent);
                return classInterfaceEvent is not null &&
                    (SymbolEqualityComparer.Default.Equals(classInterfaceEvent, eventSymbol) || isEventOverride);
            });
        }
    }
}
