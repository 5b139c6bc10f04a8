/*
 * XORs each byte in place with a fixed key byte; running it twice restores the data.
 */
using UnityEngine.Networking;

public class FileUtility
{

private const byte m_key = 157;

public static void Encypt(ref byte[] targetData)
{
int num = targetData.Length;
for (int i = 0; i < num; i++)
{
targetData[i] ^= 157;
}
}
}
