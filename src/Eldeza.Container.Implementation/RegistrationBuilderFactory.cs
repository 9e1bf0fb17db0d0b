/*
 * Adapts IRegistrationBuilderFactory to one Autofac ContainerBuilder. Each method registers with
 * Autofac immediately and returns a wrapper over the resulting Autofac builder. Closed types and
 * instances get RegistrationBuilder with the auto-activate flag, while open generic types get
 * DynamicRegistrationBuilder, which does not receive that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Builder;

namespace Eldeza.Container.Implementation;

internal sealed class RegistrationBuilderFactory : IRegistrationBuilderFactory
{
	private readonly ContainerBuilder _containerBuilder;
	private readonly bool _autoActivateSupport;

	internal RegistrationBuilderFactory(
		ContainerBuilder containerBuilder,
		bool autoActivateSupport = true)
	{
		Guard.ThrowIf.Argument.IsNull(containerBuilder);

		_containerBuilder = containerBuilder;
		_autoActivateSupport = autoActivateSupport;
	}

	public IRegistrationBuilder RegisterType(Type type)
	{
		Guard.ThrowIf.Argument.IsNull(type);

		return new RegistrationBuilder<object, ConcreteReflectionActivatorData>(
			_containerBuilder.RegisterType(type), _autoActivateSupport);
	}

	public IRegistrationBuilder RegisterType<TType>() => RegisterType(typeof(TType));

	public IRegistrationBuilder RegisterGenericType(Type type)
	{
		Guard.ThrowIf.Argument.IsNull(type);

		// Open generic types go through RegisterGeneric and the dynamic builder.
		return new DynamicRegistrationBuilder<object, ReflectionActivatorData>(
			_containerBuilder.RegisterGeneric(type));
	}

	public IRegistrationBuilder RegisterTypeWithCustomDependencies(
		Type type,
		IReadOnlyCollection<ICustomDependency> dependencies)
	{
		Guard.ThrowIf.Argument.IsNull(type);
		Guard.ThrowIf.Argument.IsNull(dependencies);

		var builder = _containerBuilder.RegisterType(type)
			.WithParameters(dependencies.Select(d => new TypedParameter(d.ImplementedInterface, d.Instance)));

		return new RegistrationBuilder<object, ConcreteReflectionActivatorData>(
			builder, _autoActivateSupport);
	}

	public IRegistrationBuilder RegisterInstance(object instance)
	{
		Guard.ThrowIf.Argument.IsNull(instance);

		return new RegistrationBuilder<object, SimpleActivatorData>(
			_containerBuilder.RegisterInstance(instance), _autoActivateSupport);
	}
}
