/*
 * Wraps keyed test rows in ItemViewModels and checks KeyedRows. Expand opens rows by their default
 * unless their key is in the given set, and Toggled collects the keys whose state differs from the
 * default, so a rebuilt tree can get back the user's opened and closed rows. Rows without a key
 * are left alone. Find searches the rows for a key and returns the outer match first.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Studio.Tree;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// ASU object library (Prisarix.ObjectLib.ASU.Db): the signals tree keeps the rows the user opened when it is rebuilt,
    /// and finds a row by its key.
    /// </summary>
    public sealed class AsuSignalsTreeTests
    {
        [Fact]
        public void RebuiltTreeKeepsTheRowsTheUserOpenedAndClosed()
        {
            var before = Views(Tree());
            // With an empty set, each row opens by its default.
            KeyedRows.Expand(before, ImmutableHashSet<int>.Empty);
            Assert.True(before[0].IsExpanded);           // rows 1 and 4 open by default
            before[0].IsExpanded = false;                // the user closed row 1
            before[0].Children[0].IsExpanded = true;     // and opened row 2 inside it

            // Row 1 now differs from its default (closed, default open) and row 2 differs too
            // (open, default closed), so both keys are recorded.
            ImmutableHashSet<int> toggled = KeyedRows.Toggled<int>(before);
            var after = Views(Tree());
            // Applying the recorded keys to a freshly built tree gives back the user's states.
            KeyedRows.Expand(after, toggled);

            Assert.Equal(new[] { 1, 2 }, toggled.OrderBy(key => key));
            Assert.False(after[0].IsExpanded);
            Assert.True(after[0].Children[0].IsExpanded);
            // Row 3 was never toggled and keeps its default, closed.
            Assert.False(after[0].Children[0].Children[0].IsExpanded);
            Assert.True(after[1].IsExpanded);            // row 4 opens by default, never toggled
        }

        [Fact]
        public void RowsWithoutAKeyKeepTheirStateAndAreNotRecorded()
        {
            // An Item has no key, so KeyedRows cannot record its state.
            var rows = Views(new Item { Text = "без ключа" });
            rows[0].IsExpanded = true;

            Assert.Empty(KeyedRows.Toggled<int>(rows));
            KeyedRows.Expand(rows, ImmutableHashSet<int>.Empty);
            Assert.True(rows[0].IsExpanded);
        }

        [Fact]
        public void FindTakesTheOuterRowFirstAndGivesNullForAnUnknownKey()
        {
            var outer = new KeyRow(5);
            var inner = new KeyRow(5);
            var deep = new KeyRow(7);
            outer.Children.Add(inner);
            inner.Children.Add(deep);

            // Outer and inner share key 5, and the outer row is returned; key 7 is found two
            // levels down, and key 9 matches nothing.
            Assert.Same(outer, KeyedRows.Find(new IItem[] { outer }, 5));
            Assert.Same(deep, KeyedRows.Find(new IItem[] { outer }, 7));
            Assert.Null(KeyedRows.Find(new IItem[] { outer }, 9));
        }

        /// <summary>
        /// Rows 1 and 4 open by default; row 2 sits under row 1 and row 3 under row 2.
        /// </summary>
        private static IItem[] Tree()
        {
            var first = new KeyRow(1, true);
            var second = new KeyRow(2);
            second.Children.Add(new KeyRow(3));
            first.Children.Add(second);
            return new IItem[] { first, new KeyRow(4, true) };
        }

        /// <summary>
        /// Each top row gets its own ItemViewModel, which the assertions reach into through
        /// Children.
        /// </summary>
        private static ItemViewModel[] Views(params IItem[] items) =>
            items.Select(item => new ItemViewModel(item)).ToArray();

        /// <summary>
        /// A test row with an int key and an expanded-by-default flag that is set once at
        /// construction.
        /// </summary>
        private sealed class KeyRow : ItemComposite, IKeyedRow<int>
        {
            public KeyRow(int key, bool expandedByDefault = false)
            {
                this.Key = key;
                this.ExpandedByDefault = expandedByDefault;
            }

            public int Key { get; }

            public bool ExpandedByDefault { get; }
        }
    }
}
