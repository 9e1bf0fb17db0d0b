/*
 * Empty, class-only, non-inherited marker attribute; TypeDefinitionRegistrator collects classes
 * carrying it and checks that they implement ITypeDefinition.
 */
using System;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
[ReflectionCollectedContract("EldezaApi")]
public sealed class TypeDefinitionAttribute :  Attribute
{
    
}
