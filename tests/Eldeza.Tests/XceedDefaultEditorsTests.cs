/*
 * Checks the enum check combo box helpers: sorting checked texts by the enum's member order,
 * turning each member into an item shown by its name, and raising property change when an item is
 * checked.
 */
using System.Linq;
using Eldeza.Xceed.DefaultEditors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Xceed.DefaultEditors: the enum check combo box's items and the order of its checked texts (the parts that touch no WPF type).
/// </summary>
public sealed class XceedDefaultEditorsTests
{
    /// <summary>
    /// The members' declaration order, Left, Top, Right, is the order the sorter and item list
    /// follow.
    /// </summary>
    public enum Side
    {
        Left,
        Top,
        Right
    }

    [Fact]
    public void CheckedTextsFollowTheMemberOrderAndUnknownTextsComeLast()
    {
        var texts = ConstantList.CreateBuilder<object>(new object[] { "Right", "Other", "Left" }).MoveToConstant();

        // "Right", "Other", "Left" sort to Left and Right by member order, with "Other", which
        // names no member, last.
        Assert.Equal(new object[] { "Left", "Right", "Other" }, new EnumValueSorter<Side>().SortItems(texts).ToArray());
    }

    [Fact]
    public void EachMemberBecomesOneItemShownByItsNameWithoutLocalization()
    {
        var items = EnumHelper.ToEnumValues<Side>();

        Assert.Equal(new[] { Side.Left, Side.Top, Side.Right }, items.Select(i => i.Value));
        Assert.Equal(new[] { "Left", "Top", "Right" }, items.Select(i => i.DisplayName));
    }

    [Fact]
    public void CheckingAnItemNotifiesWithTheNewSelection()
    {
        var item = EnumHelper.ToEnumValues<Side>()[0];
        bool? seen = null;
        // The handler reads IsSelected at notification time, so seen being true shows the new
        // value was set before the event fired.
        item.PropertyChanged += (_, _) => seen = item.IsSelected;

        item.IsSelected = true;

        Assert.True(seen);
    }
}
