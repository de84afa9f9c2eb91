/*
 * Pairs a string name with a value of any type T. Both are set by the constructor and can be
 * replaced afterwards through the properties.
 */
using System.Reflection;

namespace CalroVel.Domain
{
    /// <summary>
    /// Obfuscation:(Feature = renaming, ApplyToMembers = true)
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class NTProperty<T>
    {
        private string name;
        private T tValue;

        public NTProperty(string name, T value)
        {
            this.name = name;
            // The value is stored as given, so for a reference type T the pair and the caller
            // share the same object.
            this.tValue = value;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public T Value
        {
            get { return tValue; }
            set { tValue = value; }
        }
    }
}
