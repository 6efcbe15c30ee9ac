/*
 * Adapts a byte InputStream to a Reader by turning each byte into the char of the same value, 0 to
 * 255, with no charset decoding.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	using System;
	using Reader = java.io.Reader;
	using IOException = java.io.IOException;
	using InputStream = java.io.InputStream;

	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class IdentityReader : Reader
	{
		private InputStream @in = null;

		public IdentityReader(InputStream @in) : base()
		{
			this.@in = @in;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public override void close()
        {
			@in.close();
        }

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public override int read(char[] buff, int start, int len)
		{
			// Reads one byte at a time, up to len. It returns -1 only when the stream ends before
			// any byte is read, and returns 0 when len is 0. Example: a stream holding 3 bytes
			// read with len 5 returns 3, and the next call returns -1.
			int count = 0;
			for (int i = len; i > 0; --i)
			{
				int x = @in.read();
				if (x == -1)
				{
					if (count == 0)
						return -1;
					else
						break;
				}
				buff[start + count] = (char)(x & 0xff);
				count += 1;
			}
			return count;
		}

		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
