using System.Runtime.InteropServices;

namespace LC
{
/// <summary>
/// Eight bytes seen as one double, or as two 4-byte halves (low at 0, high at 4).
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct LCUnion
{
	[FieldOffset(0)] public float unionFloat;
	[FieldOffset(0)] public int unionInt;
	[FieldOffset(0)] public uint unionUInt;
	[FieldOffset(0)] public double unionDouble;

	[FieldOffset(4)] public float unionFloat2;
	[FieldOffset(4)] public uint unionUInt2;
}
}
