using System.Linq;
using Eldeza.CustomOption.Editor.Resources;
using Eldeza.CustomOption.Editor.ViewModels;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 022: editing a custom enum's possible values and the error its list shows.
/// </summary>
public sealed class CustomOptionEditorTests
{
    [Fact]
    public void EditingTheValuesTellsEmptyBeforeDuplicatedOnes()
    {
        var a = new CustomEnumNewValue("A");
        var viewModel = new EditCustomEnumViewModel(new[] { a, new CustomEnumNewValue("a") });
        Assert.Equal(string.Empty, viewModel.ErrorText);

        viewModel.AddNewCustomEnumValue.Execute(null);
        Assert.Equal(Strings.EnumEmptyFieldError, viewModel.ErrorText);

        viewModel.RangeValidValues[2].Value = "A";
        Assert.Equal(Strings.EnumFieldsUniqueError, viewModel.ErrorText);

        viewModel.MoveDownCurrentCustomEnumValue.Execute(a);
        viewModel.RemoveCurrentCustomEnumValue.Execute(a);
        Assert.Equal(new[] { "a", "A" }, viewModel.RangeValidValues.Select(v => v.Value));
        Assert.Equal(string.Empty, viewModel.ErrorText);
    }
}
