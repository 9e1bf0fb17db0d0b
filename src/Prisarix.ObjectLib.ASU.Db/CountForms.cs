namespace Prisarix.ObjectLib.ASU.Db
{
    /// <summary>
    /// Выбор склоняемой формы слова по числительному.
    /// </summary>
    /// <remarks>
    /// <para>Разделяет одно слово на форму для одного, для нескольких и для многих.</para>
    /// <para>Возвращает основу, а не слово со счётом: счёт подставляет вызывающий.</para>
    /// </remarks>
    public static class CountForms
    {
        /// <summary>
        /// Форма для <paramref name="count"/>.
        /// </summary>
        public static T Of<T>(int count, T one, T few, T many)
        {
            // Teens take the "many" form whatever their last digit, so 11–14 are caught before the
            // last-digit switch: 112 gives rest 12 and returns many, while 122 falls through to
            // few. A negative count leaves negative remainders and so lands on many.
            var rest = count % 100;
            if (rest >= 11 && rest <= 14)
                return many;

            // Only the last digit decides once teens are excluded: 21 and 101 give one, 22–24 give
            // few, and 0 or 5–9 give many.
            switch (count % 10)
            {
                case 1: return one;
                case 2:
                case 3:
                case 4: return few;
                default: return many;
            }
        }
    }
}
