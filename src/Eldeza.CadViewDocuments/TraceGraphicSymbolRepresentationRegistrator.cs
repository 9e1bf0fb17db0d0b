/*
 * Registers with the container, in project lifetime scope, every type marked with
 * TraceGraphicSymbolRepresentationAttribute, each as a per-request registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewDocuments;

[CustomRegistrator]
internal sealed class TraceGraphicSymbolRepresentationRegistrator : ICustomRegistrator<IProjectLifetimeTag> {
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider) {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // Marked types are checked against ITraceGraphicSymbolRepresentation before registration.
        // The result is a list built once with ToList, and it is empty when no type carries the
        // attribute.
        return typesProvider.TypesWithAttribute<TraceGraphicSymbolRepresentationAttribute>()
            .ThrowIfNotAssignableTo<ITraceGraphicSymbolRepresentation>()
            .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
/// <summary>
/// Для аннотаций высот и подобных не характерных для DWG типовых примитивов
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
internal sealed class TraceGraphicSymbolRepresentationAttribute : Attribute { }
