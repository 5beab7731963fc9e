// Stand-in for CodeStage Anti-Cheat Toolkit: ObscuredInt, an int kept hidden in memory. Here a plain int
// wrapper with the conversions the project's files use; no hiding.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int m_value;
        ObscuredInt(int value) { m_value = value; }
        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.m_value;
        public override string ToString() => m_value.ToString();
    }
}
