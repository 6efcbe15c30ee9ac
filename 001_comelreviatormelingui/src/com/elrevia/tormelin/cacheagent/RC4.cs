/*
 * Implements the RC4 stream cipher: Key runs the key schedule into a 256-entry permutation, and
 * rc4 XORs bytes in place with the keystream. rc4 stores x and y back into the Key, so later calls
 * carry on the same stream. Encrypting and decrypting are the same call, which main shows by
 * running a fresh Key twice over one buffer.
 */
namespace com.elrevia.tormelin.cacheagent
{
	using System;

	public class RC4
	{
		public RC4()
		{
		}

		/// <summary>
		/// off + len must lie within buffer; a len of zero or less changes nothing, including the
		/// Key.
		/// </summary>
		public static void  rc4(SByte[] buffer, int off, int len, Key key)
		{
			int x = key.x;
			int y = key.y;
			int[] state = key.state;

			while (len-- > 0)
			{
				x = (x + 1) % 256;
				y = (state[x] + y) % 256;
				swap_byte(state, x, y);
				int xorIndex = (state[x] + state[y]) % 256;
				buffer[off] = (SByte) (buffer[off] ^ state[xorIndex]);
				off++;
			}

			key.x = x;
			key.y = y;
		}

		private static void  swap_byte(int[] source, int a, int b)
		{
			int t = source[a];
			source[a] = source[b];
			source[b] = t;
		}

		public static void  main(System.String[] args)
		{
			// placeholder key
			SByte[] keydata = new SByte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
			SByte[] buffer = new SByte[] { 1, 35, 69, 103, -119, -85, -51, -17 };

			java.lang.System.@out.println("ORIG:");
			for (int i = 0; i < buffer.Length; i++)
				java.lang.System.@out.print(" 0x" + java.lang.Integer.toHexString(buffer[i] & 0xFF));

			rc4(buffer, 0, buffer.Length, new Key(keydata));

			java.lang.System.@out.println("\nENC:");
			for (int i = 0; i < buffer.Length; i++)
				java.lang.System.@out.print(" 0x" + java.lang.Integer.toHexString(buffer[i] & 0xFF));

			java.lang.System.@out.println("\nDECRYPT:");
			// Each call gets a new Key, so this second pass restarts the keystream and restores
			// the original bytes.
			rc4(buffer, 0, buffer.Length, new Key(keydata));
			for (int i = 0; i < buffer.Length; i++)
				java.lang.System.@out.print(" 0x" + java.lang.Integer.toHexString(buffer[i] & 0xFF));
		}

		public class Key
		{
			public Key(SByte[] keydata)
			{
				this.state = new int[256];

				// keydata must hold at least one byte; the schedule below cycles through it, so an
				// 8-byte key is used 32 times.
				int count = keydata.Length;
				for (int i = 0; i < 256; i++)
					state[i] = i;

				x = 0;
				y = 0;

				int keyidx = 0;
				int index_2 = 0;
				int index_1 = 0;

				for (index_1 = 0; index_1 < 256; ++index_1)
				{
					// Add the key byte and the current state item to index_2.
					index_2 = (keydata[keyidx] & 0xFF) + state[index_1] + index_2;
					index_2 %= 256;

					// Swap state[index_1] with state[index_2]
					swap_byte(state, index_1, index_2);

					// Move to the next character in the key
					keyidx = (keyidx+1) % count;
				}
			}

			public int[] state;
			public int x;
			public int y;
		}
	}
}
