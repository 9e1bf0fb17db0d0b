/*
 * Adapts an Autofac reflection-based builder with DynamicRegistrationStyle to the internal
 * registration builder interface. The Autofac registration is marked externally owned at
 * construction, and ownership is left to a callback that reads IsExternallyOwned, so
 * ExternallyOwned here only sets that flag. AsSelf likewise records its use in IsAsSelf.
 */
using Autofac;
using Autofac.Builder;

namespace Eldeza.Container.Implementation;

#pragma warning disable CA1062
internal sealed class DynamicRegistrationBuilder<TObject, TActivatorData> : IRegistrationBuilderInternal
    where TActivatorData : ReflectionActivatorData
{
    internal DynamicRegistrationBuilder(IRegistrationBuilder<TObject, TActivatorData, DynamicRegistrationStyle> builder)
    {
        Guard.ThrowIf.Argument.IsNull(builder);

        _builder = builder;
        _builder.ExternallyOwned();

        // A lambda is passed so the flag is read whenever the callback runs, not once when this
        // builder is created.
        _builder.CustomLifetimeControl(() => IsExternallyOwned);
    }

    public bool IsAsSelf { get; private set; }

    public bool IsExternallyOwned { get; private set; }

    public IRegistrationBuilder AsImplementedInterfaces()
    {
        // Only generic interfaces are registered as services; a non-generic interface the type
        // implements is left out.
        var interfaces = _builder.ActivatorData.ImplementationType
            .GetInterfaces()
            .Where(i => i.IsGenericType)
            .ToArray();
        
        _builder.As(interfaces);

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
        // Always throws, for every registration built through this class.
        throw new NotSupportedException("AutoActivate not supported for generic types");
    }

    public IRegistrationBuilder ExternallyOwned()
    {
        IsExternallyOwned = true;

        return this;
    }

    public IRegistrationBuilder AddResolveHandler(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        _builder.AddResolveHandler(type);

        return this;
    }

    public IRegistrationBuilderInternal EnableInterfaceInterceptors(bool enableLoggingInterceptors)
    {
        _builder.EnableEldezaInterfaceInterceptors(enableLoggingInterceptors);
        return this;
    }

    private readonly IRegistrationBuilder<TObject, TActivatorData, DynamicRegistrationStyle> _builder;
}
