using System.Collections.Generic;
using System.Collections;

namespace dalviLio.Data
{
	/// <summary>
	/// Trida, ktera v siti metod funguje jako vstupni parametr.
	/// Slovnik, ktery pro nazev parametru pouziva string.
	/// </summary>
	public class Parameters
	{
        /// <summary>
        /// Insertion order of names is relied on by callers that use numbered placeholders {0}, {1}
        /// in the same order.
        /// </summary>
        private Dictionary<string, object> parameters;

		public Parameters()
		{
            parameters = new Dictionary<string, object>();
		}

        /// <summary>
        /// Specialni konstruktor, ktery umoznuje inicilaizaci 
        /// parametry v jedne radce, napr.: new Parameters("a", 25);
        /// </summary>
        public Parameters(string name, object value) : this()
		{
            parameters.Add(name, value);
		}

        /// <summary>
        /// Specialni konstruktor, ktery umoznuje inicilaizaci 
        /// parametry v jedne radce, napr.: 
        /// new Parameters(new Parameter("A", 25), new Parameter("B", 26));
        /// </summary>
        public Parameters(params Parameter[] parameters) : this()
        {
            // Parameters are added in array order, which sets their placeholder positions.
            foreach (Parameter p in parameters)
                this.Add(p.Name, p.Value);
        }

        public void Add(string name, object value)
        {
            // A duplicate name throws ArgumentException, as Dictionary.Add does.
            parameters.Add(name, value);
        }

        public class Parameter
		{
			string _name;
			object _value;
            public Parameter(string name, object value)
			{
				this._name = name;
				this._value = value;
			}
            public string Name { get { return _name; } }
            public object Value { get { return _value; } }
        }


        /// <summary>
        /// Exposes the live dictionary, so changes through it affect this instance.
        /// </summary>
        public IDictionary Collection
        {
            get
        {
            return parameters;
            }
        }
	}
}
