// Stand-in for SimpleAES, the small outside AES helper the game uses to encrypt its data files and saves.
using System.Security.Cryptography;

public class SimpleAES
{
	private static readonly byte[] Key = {
		84, 17, 203, 66, 151, 9, 230, 112, 45, 188, 27, 74, 160, 241, 3, 99,
		128, 56, 219, 14, 177, 92, 35, 250, 71, 136, 6, 205, 43, 118, 164, 81 };
	private static readonly byte[] Vector = { 19, 240, 77, 132, 58, 201, 11, 166, 93, 37, 214, 120, 5, 183, 62, 147 };

	public byte[] EncryptBytes(byte[] bytes)
	{
		using (Aes aes = Aes.Create())
		using (ICryptoTransform encryptor = aes.CreateEncryptor(Key, Vector))
		{
			return encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
		}
	}

	public byte[] DecryptBytes(byte[] bytes)
	{
		using (Aes aes = Aes.Create())
		using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, Vector))
		{
			return decryptor.TransformFinalBlock(bytes, 0, bytes.Length);
		}
	}

	// Bytes written as three decimal digits each ("012255007...").
	public byte[] StrToByteArray(string str)
	{
		byte[] bytes = new byte[str.Length / 3];
		for (int i = 0; i < bytes.Length; i++)
			bytes[i] = byte.Parse(str.Substring(i * 3, 3));
		return bytes;
	}
}
