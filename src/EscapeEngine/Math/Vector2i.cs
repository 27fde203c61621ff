using System;

namespace EscapeEngine.Math
{
    /// <summary>
    /// Represents a two dimensionnal integer vector.
    /// </summary>
    [Serializable]
    public struct Vector2i
    {
        /// <summary>
        /// Public mutable fields: copies of the struct do not share changes.
        /// </summary>
        public int x;
        public int y;

        /// <summary>
        /// Creates a 2D vector with x and y coordinate.
        /// </summary>
        /// <param name="x">The x coordinate for the vector.</param>
        /// <param name="y">The y coordinate for the vector.</param>
        public Vector2i(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Returns the good display for this object in a string.
        /// </summary>
        /// <returns>A string representing the object.</returns>
        public override string ToString()
        {
            // For example, (3, -2) prints as [3,-2].
            return string.Format("[{0},{1}]", x, y);
        }

        /// <summary>
        /// Tests if this object equals a Vector2i
        /// </summary>
        /// <param name="obj">Vector2i object to test equality with this</param>
        /// <returns>True is object is valid Vector2i and equals this, false otherwise</returns>
        public bool Equals(Vector2i obj)
        {
            // Exact componentwise integer comparison, the same as operator ==.
            return this == obj;
        }

        public override bool Equals(object obj)
        {
            // The exact type check rejects null and every other type, including boxed Unity
            // vectors, before the unboxing cast.
            if (obj == null || obj.GetType() != typeof(Vector2i))
            {
                return false;
            }
            return Equals((Vector2i)obj);
        }

        // Addition operator
        public static Vector2i operator +(Vector2i v1, Vector2i v2)
        {
            // No overflow check: in the default unchecked context, int.MaxValue + 1 wraps to
            // int.MinValue.
            return new Vector2i(v1.x + v2.x, v1.y + v2.y);
        }

        // Soustraction operator
        public static Vector2i operator -(Vector2i v1, Vector2i v2)
        {
            return new Vector2i(v1.x - v2.x, v1.y - v2.y);
        }

        //Equal operator
        public static bool operator ==(Vector2i v1, Vector2i v2)
        {
            return v1.x == v2.x && v1.y == v2.y;
        }

        //Non-equal operator
        public static bool operator !=(Vector2i v1, Vector2i v2)
        {
            // This is the exact negation of ==.
            return v1.x != v2.x || v1.y != v2.y;
        }

        // Conversion operator towards Unitys Vector3
        public static implicit operator UnityEngine.Vector3(Vector2i vec)
        {
            // z is always 0, so (2, 5) becomes (2, 5, 0).
            return new UnityEngine.Vector3(vec.x, vec.y, 0);
        }

        // Conversion operator towards Unitys Vector2
        public static implicit operator UnityEngine.Vector2(Vector2i vec)
        {
            // float holds 24 bits of mantissa, so components above 16777216 can round; 16777217
            // becomes 16777216.
            return new UnityEngine.Vector2(vec.x, vec.y);
        }
    }
}
