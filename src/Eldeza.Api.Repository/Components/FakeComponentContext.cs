/*
 * An empty component context with no members of its own, used as a placeholder argument.
 */
using Eldeza.Container;

namespace Eldeza.Api.Repository.Components;

internal sealed class FakeComponentContext : IComponentContext;
