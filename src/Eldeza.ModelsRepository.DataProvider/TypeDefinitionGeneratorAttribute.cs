/*
 * Empty, class-only, non-inherited marker attribute; TypeDefinitionGeneratorRegistrator collects
 * classes carrying it and checks them against ITypeDefinitionGenerator.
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
public sealed class TypeDefinitionGeneratorAttribute :  Attribute
{
}
