using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>Extensions for StringBuilder</summary>
internal static class StringBuilderExtension
{
    /// <summary>Creates a layer of abstraction for indentation / code block
    /// creation.</summary>
    /// <param name="builder">Builder to write the code.</param>
    public static BracePlacer PlaceBrace(this StringBuilder builder)
    {
        // Return value must be disposed to write the closing brace.
        return new BracePlacer(builder);
    }
}
