namespace Gallanix
{
    /// <summary>
    /// Integer grid coordinate. A struct, so a copy (lastChunk = currentChunk) keeps its values when
    /// the original changes.
    /// </summary>
    [System.Serializable]
    public struct IntVector3
    {
        public int x, y, z;

        public IntVector3(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static bool operator ==(IntVector3 a, IntVector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(IntVector3 a, IntVector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is IntVector3 && this == (IntVector3)obj;
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(x, y, z);
        }
    }
}
