using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.TableView.DataProvider
{
    /// <summary>Constant values referenced to mask implementation.</summary>
    public static class TableViewMaskConstants
    {
        /// <summary>Property mask placeholder prefix.</summary>
        public const char PropertyPrefix = 'p';

        /// <summary>Counter placeholder prefix.</summary>
        public const char CounterPrefix = 'c';

        /// <summary>Sumation placeholder prefix.</summary>
        public const char SumPrefix = 's';

        /// <summary>Nested property placeholder prefix.</summary>
        public const char NestedPropertyPrefix = 'n';

        /// <summary>New line placeholder prefix.</summary>
        public const char NewLinePrefix = 'l';

        /// <summary>Collection of valid placeholder prefixes.</summary>
        public static readonly ConstantSet<char> PlaceholderPrefixes =
            ConstantSet.Create(PropertyPrefix, NestedPropertyPrefix, CounterPrefix, SumPrefix, NewLinePrefix);
    }
}
