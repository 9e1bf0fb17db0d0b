namespace Eldeza.DataStream
{
    /// <summary>
    /// Поток данных, в который вместе со значениями записываются метки позиций, по которым в нём можно отступать назад
    /// </summary>
    public interface ISeekableByMarkersDataStream : IDataStream
    {
        /// <summary>
        /// Записывает метку, хранящую заданную позицию, и возвращает позицию после метки
        /// </summary>
        long SerializePositionMarker(long position);

        /// <summary>
        /// Читает метку и возвращает хранимую в ней позицию
        /// </summary>
        long DeserializePositionMarker();

        /// <summary>
        /// Переходит к позиции, хранимой в метке, которая стоит перед текущей позицией, и возвращает эту позицию
        /// </summary>
        long SeekByPreviousPositionMarker();
    }
}
