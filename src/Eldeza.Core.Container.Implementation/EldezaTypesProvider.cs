using System.Linq;
using System;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Core.Container.Implementation;

public sealed class EldezaTypesProvider
    : EldezaTypesProviderBase
{
    public EldezaTypesProvider()
        : base(CollectAssemblies())
    {
    }

    /// <summary>
    /// Only assemblies already loaded when this runs are seen; later loads are missed.
    /// </summary>
    private static ConstantList<Assembly> CollectAssemblies()
    {
        return AppDomain.CurrentDomain.GetAssemblies()
            .Where(IsEldezaAssembly)
            .ToConstantList();
    }

    private static bool IsEldezaAssembly(Assembly assembly)
    {
        var name = assembly.GetName().Name;
        Guard.ThrowIf.Variable.IsNull(name);

        // Case-insensitive prefix match, so "eldeza.x" counts and "Eldeza" alone does not.
        // The build joins the WPF parts of the plug-in into the one assembly named "Eldeza", so it
        // counts too.
        return name.StartsWith("Eldeza.", StringComparison.OrdinalIgnoreCase)
               || string.Equals(name, "Eldeza", StringComparison.OrdinalIgnoreCase);
    }
}
