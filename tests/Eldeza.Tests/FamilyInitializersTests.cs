/*
 * Tests for predefined family initializers. Each test hands an initializer a Recorder proxy in
 * place of the property setter, then compares the recorded property names and values. The system
 * test takes its initializer from the list registered in a started application's lifetime; the
 * other tests construct their initializers directly and need no application.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Eldeza.CommonValueObjects;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.FamilyInitializers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.FamilyInitializers: the initializers Eldeza.ModelsRepository.PredefinedFamilies's registrator puts in the application lifetime (the list Eldeza.ModelsRepository.Implementation's adapter
/// provider hands a new family's initializer from), and the order and copies their defaults rest on.
/// </summary>
public sealed class FamilyInitializersTests : IDisposable
{
    /// <summary>
    /// Unique temp folder per test instance, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_new_system_family_is_highlighted_red()
    {
        using var application = new StartedApplication(_dataFolder);
        // The list registered in the application lifetime; exactly one entry must have ISystem as
        // its facade type.
        var initializers = new Factory<IReadOnlyList<IPredefinedFamilyInitializer>>().Create(application.Lifetime);
        // A proxy that implements the setter interface and records each call.
        var setter = Recorder.Of<IFamilyFacadePropertiesSetter<ISystem>>();

        ((IPredefinedFamilyInitializer<ISystem>)initializers.Single(i => i.FacadeType == typeof(ISystem))).Initialize((IFamilyFacadePropertiesSetter<ISystem>)setter);

        // The system initializer sets exactly one property, the highlight colour.
        Assert.Equal([("HighlightColor", (object?)Color.FromSRgb(0xFF, 0x00, 0x00, 0xFF, false))], setter.Calls);
    }

    [Fact]
    public void A_new_level_is_named_from_the_resources()
    {
        var setter = Recorder.Of<IFamilyFacadePropertiesSetter<ILevel>>();

        new LevelInitializer().Initialize((IFamilyFacadePropertiesSetter<ILevel>)setter);

        // The level's name comes from the resource string, and it is the only property set.
        Assert.Equal([("LevelName", (object?)ModelsRepository.BasicData.Resources.Strings.Level)], setter.Calls);
        // A null setter is refused with ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => new LevelInitializer().Initialize(null!));
    }

    [Fact]
    public void A_simple_leader_gets_the_shared_leader_defaults_before_its_own()
    {
        var setter = Recorder.Of<IFamilyFacadePropertiesSetter<ISimpleLeader>>();

        ((IPredefinedFamilyInitializer<ISimpleLeader>)new SimpleLeaderInitializer()).Initialize((IFamilyFacadePropertiesSetter<ISimpleLeader>)setter);

        // The whole ordered list is compared, so both which properties are set and their order are
        // checked.
        Assert.Equal(["TextHeight", "IndentAroundText", "HasExtensionLine", "PositionBindingKind", "HasDividingLine"], setter.Calls.ConvertAll(c => c.Name));
    }

    [Fact]
    public void Each_new_axis_gets_its_own_list_of_points()
    {
        var first = Recorder.Of<IFamilyFacadePropertiesSetter<IAxis>>();
        var second = Recorder.Of<IFamilyFacadePropertiesSetter<IAxis>>();

        new AxisInitializer().Initialize((IFamilyFacadePropertiesSetter<IAxis>)first);
        new AxisInitializer().Initialize((IFamilyFacadePropertiesSetter<IAxis>)second);

        // The second recorded call of each axis holds its point list; the two lists are equal in
        // content.
        Assert.Equal((List<Position3D>)first.Calls[1].Value!, (List<Position3D>)second.Calls[1].Value!);
        // They are different instances, so changing one axis's points does not change another's.
        Assert.NotSame(first.Calls[1].Value, second.Calls[1].Value);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Records each property a setter is given (by the accessor's member name) and returns itself.
    /// </summary>
    public class Recorder : DispatchProxy
    {
        /// <summary>
        /// Each recorded call, in call order.
        /// </summary>
        public List<(string Name, object? Value)> Calls { get; } = [];

        /// <summary>
        /// DispatchProxy.Create builds a Recorder-derived proxy that implements T; callers cast it
        /// back to T to pass it as the setter.
        /// </summary>
        public static Recorder Of<T>() => (Recorder)(object)Create<T, Recorder>()!;

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        {
            // Every intercepted call must pass a lambda whose body is a member access as its first
            // argument, and the value as its second; anything else throws an invalid cast.
            Calls.Add((((MemberExpression)((LambdaExpression)args![0]!).Body).Member.Name, args[1]));
            // Returning the proxy itself lets chained SetProperty calls keep recording.
            return this;
        }
    }
}
