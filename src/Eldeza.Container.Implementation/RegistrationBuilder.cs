/*
 * Wraps one Autofac registration builder behind the program's IRegistrationBuilder. At
 * construction the Autofac registration is marked externally owned, and CustomLifetimeControl is
 * installed with a callback that reads IsExternallyOwned. As a result, disposal tracking is
 * decided at resolve time by the flag, not by Autofac. Calling AutoActivate throws when the
 * factory disabled auto-activate support.
 */
using System;
using Autofac;
using Autofac.Builder;

namespace Eldeza.Container.Implementation;

internal sealed class RegistrationBuilder<TObject, TActivatorData> : IRegistrationBuilderInternal
	where TActivatorData : IConcreteActivatorData
{
	private readonly IRegistrationBuilder<TObject, TActivatorData, SingleRegistrationStyle> _builder;
	private readonly bool _autoActivateSupport;

	internal RegistrationBuilder(
		IRegistrationBuilder<TObject, TActivatorData, SingleRegistrationStyle> builder,
		bool autoActivateSupport)
	{
		Guard.ThrowIf.Argument.IsNull(builder);

		_builder = builder;
		_autoActivateSupport = autoActivateSupport;

		_builder.ExternallyOwned();

		// The lambda reads the property on every resolve, so ExternallyOwned() called after
		// construction still takes effect.
		_ = _builder.CustomLifetimeControl(() => IsExternallyOwned);
	}

	/// <summary>
	/// Set only by AsSelf and not read in this class.
	/// </summary>
	public bool IsAsSelf { get; private set; }
	public bool IsExternallyOwned { get; private set; }

	public IRegistrationBuilder AsImplementedInterfaces()
	{
		_builder.AsImplementedInterfaces();

		return this;
	}

	public IRegistrationBuilder AsSelf()
	{
		_builder.AsSelf();
		IsAsSelf = true;

		return this;
	}

	public IRegistrationBuilder SingleInstance()
	{
		_builder.SingleInstance();

		return this;
	}

	public IRegistrationBuilder AutoActivate()
	{
		if (!_autoActivateSupport)
			throw new NotSupportedException("AutoActivate is not supported for this registration builder");

		_builder.AutoActivate();

		return this;
	}

	public IRegistrationBuilder ExternallyOwned()
	{
		// Only the flag changes; the Autofac registration is already externally owned from the
		// constructor, and the flag controls whether resolved instances are tracked for disposal.
		IsExternallyOwned = true;

		return this;
	}

	public IRegistrationBuilder AddResolveHandler(Type type)
	{
		Guard.ThrowIf.Argument.IsNull(type);

		ResolveReactorHelper.AddResolveHandler(_builder, type);

		return this;
	}

	public IRegistrationBuilderInternal EnableInterfaceInterceptors(bool enableLoggingInterceptors)
	{
		_builder.EnableEldezaInterfaceInterceptors(enableLoggingInterceptors);

		return this;
	}
}
