/*
 * A mutable pair of values: First and Second can both be reassigned after construction.
 */
namespace dalviLio.Internal
{
    /// <summary>
    /// Dvojice hodnot
    /// </summary>
    internal class Tuple<T1, T2>
    {
        public Tuple(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; set; }
        public T2 Second { get; set; }
    }
}
