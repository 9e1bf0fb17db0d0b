using System.Linq;
using System.Reflection;
using Eldeza.ProjectErrorsNotification.Resources;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// 207: the project error texts, read from their resources with their named arguments filled in.
/// </summary>
public sealed class ProjectErrorsNotificationTests
{
    [Fact]
    public void Every_text_reads_its_key_and_fills_its_named_arguments()
    {
        foreach (MethodInfo text in typeof(Strings).GetMethods(BindingFlags.Public | BindingFlags.Static)
                     .Where(method => method.ReturnType == typeof(string)))
        {
            object[] arguments = text.GetParameters().Select(parameter => (object)$"<{parameter.Name}>").ToArray();
            string value = (string)text.Invoke(null, arguments)!;

            Assert.NotEmpty(value);
            Assert.DoesNotContain("{", value);
        }

        Assert.Contains("<productName>", Strings.OutdatedMeshOptionWasFound("<commandName>", 2, "<productName>"));
    }
}
