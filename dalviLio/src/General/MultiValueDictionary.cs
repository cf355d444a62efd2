/*
 * Groups values under keys, creating each key's list on its first Add. Reading an unknown key
 * returns a fresh empty list, and Keys and Values return new collections built from the current
 * state.
 */
using System.Collections.Generic;

namespace dalviLio.General
{
    /// <summary>
    /// Slovník, kde jeden klíč nese seznam hodnot. Neznámý klíč vrací prázdný seznam.
    /// </summary>
    internal class MultiValueDictionary<TKey, TValue>
    {
        private Dictionary<TKey, List<TValue>> data = new Dictionary<TKey, List<TValue>>();

        public void Add(TKey key, TValue value)
        {
            List<TValue> list;
            // Adding the same value twice under one key appends it twice; nothing is merged.
            if (!data.TryGetValue(key, out list))
            {
                list = new List<TValue>();
                data.Add(key, list);
            }
            list.Add(value);
        }

        public void Clear()
        {
            data.Clear();
        }

        public List<TValue> this[TKey key]
        {
            get
            {
                List<TValue> list;
                // The empty list for an unknown key is not stored, so adding to it leaves the
                // dictionary unchanged. The list for a known key is the stored one, so changes to
                // it do change the dictionary.
                return data.TryGetValue(key, out list) ? list : new List<TValue>();
            }
        }

        public TKey[] Keys
        {
            // The keys are copied into a new array, so the caller can keep or enumerate it while
            // the dictionary changes.
            get { return new List<TKey>(data.Keys).ToArray(); }
        }

        /// <summary>
        /// Všechny hodnoty ze všech klíčů
        /// </summary>
        public List<TValue> Values
        {
            get
            {
                List<TValue> all = new List<TValue>();
                // Lists are joined in the dictionary's enumeration order; with a:[1,2] and b:[3],
                // enumerating a first gives [1,2,3].
                foreach (List<TValue> list in data.Values)
                    all.AddRange(list);
                return all;
            }
        }
    }
}
