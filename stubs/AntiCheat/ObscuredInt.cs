// Stand-in for the AntiCheat plug-in (not the real plug-in): an int kept in memory masked with a
// random key, read back as a plain int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private static readonly Random s_Random = new Random();

        private int m_Key;
        private int m_Hidden;

        private ObscuredInt(int value)
        {
            m_Key = s_Random.Next();
            m_Hidden = value ^ m_Key;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.m_Hidden ^ value.m_Key;
        }

        public bool Equals(ObscuredInt other)
        {
            return (int)this == (int)other;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt && Equals((ObscuredInt)obj);
        }

        public override int GetHashCode()
        {
            return ((int)this).GetHashCode();
        }

        public override string ToString()
        {
            return ((int)this).ToString();
        }
    }
}
