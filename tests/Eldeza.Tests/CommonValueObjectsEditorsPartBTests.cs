using System;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.CommonValueObjects.Editors.Resolvers;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CommonValueObjects.Editors: the enum resolver takes an enum and a nullable enum (the editor then sees the enum itself), and no other type
/// (the editors implement WPF types and do not load here).
/// </summary>
public sealed class CommonValueObjectsEditorsPartBTests
{
    [Fact]
    public void The_enum_resolver_takes_enums_and_nullable_enums_only()
    {
        var resolver = new EnumEditorResolver();

        Assert.True(resolver.IsSupport(typeof(CameraDirection)));
        Assert.True(resolver.IsSupport(typeof(CameraDirection?)));
        Assert.False(resolver.IsSupport(typeof(int?)));
        Assert.False(resolver.IsSupport(typeof(Enum)));
    }
}
