/*
 * Three block kinds numbered 0 to 2, visible only inside this assembly.
 */
namespace Unity.IO.Compression
{
	internal enum BlockType
	{
		Uncompressed,
		Static,
		Dynamic
	}
}
