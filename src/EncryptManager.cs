/*
 * Converts strings to and from a Base64 form. encode XORs each character with the repeating KEY,
 * trims the result, takes its UTF-8 bytes and Base64-encodes them. decode runs the same steps in
 * reverse order and trims again, so any leading or trailing characters that XOR to whitespace are
 * lost.
 */
using System;
using System.Text;

public class EncryptManager
{
	public const string KEY = "com.adventure.classic.jungleboy";

	private static EncryptManager instance;

	public static string decode (string text)
	{
		var utf8decoded = Convert.FromBase64String (text);
		var xordecoded = xorMessage (Encoding.UTF8.GetString (utf8decoded)).Trim ();
		return xordecoded;
	}

	public static string encode (string text)
	{
		var xorencoded = Encoding.UTF8.GetBytes (xorMessage (text).Trim ());
		var base64 = Convert.ToBase64String (xorencoded);
		return base64;
	}

	private static string xorMessage (string message)
	{
		try {
			if (message == null) {
				return null;
			}
			char[] keyArr = KEY.ToCharArray ();
			char[] messageArr = message.ToCharArray ();
			int messageLength = messageArr.Length;
			int keyLength = keyArr.Length;
			char[] newMsg = new char[messageLength];
			for (int i = 0; i < messageLength; i++) {
				// The key index wraps with i % keyLength, so a message longer than KEY reuses KEY
				// from its first character.
				newMsg [i] = (char)(messageArr [i] ^ keyArr [i % keyLength]);
			}
			messageArr = null;
			keyArr = null;
			return new string (newMsg);
		} catch (Exception) {
			return null;
		}
	}
}
