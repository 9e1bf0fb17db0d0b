using System;
using Eldeza.Core.Container.Implementation;
using Xunit;

namespace Eldeza.Collaboration.Server.Tests
{
    /// <summary>
    /// The types the start scans for registrators.
    /// </summary>
    public sealed class EldezaTypesProviderTests
    {
        [Fact]
        public void TypesComeFromEldezaAssembliesWithoutInterceptorProxies()
        {
            // Loads the server's assembly before the provider looks at the loaded ones.
            var fakeLifetime = typeof(FakeLifetime);

            var provider = new EldezaTypesProvider();

            Assert.All(provider.Assemblies.AsReadOnly(), a => Assert.StartsWith("Eldeza.", a.GetName().Name, StringComparison.OrdinalIgnoreCase));
            Assert.Contains(fakeLifetime, provider.Types.AsReadOnly());
            Assert.DoesNotContain(typeof(CallLoggerForFakeLifetime), provider.Types.AsReadOnly());
        }
    }
}
