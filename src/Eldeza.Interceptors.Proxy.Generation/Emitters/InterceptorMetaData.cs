/*
 * Carries an interceptor's name, the fields its generated proxy declares and the namespaces the
 * proxy imports, handed together to BaseInterceptor's constructor.
 */
using Eldeza.Interceptors.Proxy.Generation.Interceptors;

using System.Collections.Immutable;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters;

internal sealed class InterceptorMetaData
{
    public readonly string Name;
    public ImmutableArray<FieldInfo> Fields;
    public ImmutableArray<string> UsingDirectives;

    public InterceptorMetaData(string name,
        ImmutableArray<FieldInfo> fields,
        ImmutableArray<string> usingDirectives)
    {
        Name = name;
        Fields = fields;
        UsingDirectives = usingDirectives;
    }
}
