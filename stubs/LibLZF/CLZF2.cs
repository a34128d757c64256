// Stand-in for the LibLZF C# port (class CLZF2): only Decompress, which ResourceFactory.LoadTables uses to
// unpack the table archive. Written from the LZF data format:
//   control byte < 32          -> a literal run of (control + 1) bytes follows;
//   control byte >= 32         -> a back reference: length = (control >> 5) + 2, where a length field of 7
//                                 means one more byte follows and is added to the length;
//                                 offset = ((control & 31) << 8) + next byte + 1, counted back from the end
//                                 of the output written so far.
using System;

namespace LibLZF
{
	public static class CLZF2
	{
		public static byte[] Decompress(byte[] input)
		{
			byte[] output = new byte[Math.Max(input.Length * 2, 64)];
			int in_pos = 0;
			int out_pos = 0;

			while (in_pos < input.Length)
			{
				int ctrl = input[in_pos++];

				if (ctrl < 32)
				{
					int run = ctrl + 1;
					output = Grow(output, out_pos + run);
					Buffer.BlockCopy(input, in_pos, output, out_pos, run);
					in_pos += run;
					out_pos += run;
				}
				else
				{
					int len = ctrl >> 5;
					if (len == 7)
						len += input[in_pos++];
					len += 2;
					int back = ((ctrl & 31) << 8) + input[in_pos++] + 1;
					int from = out_pos - back;
					output = Grow(output, out_pos + len);
					// byte by byte: the source may overlap the bytes being written
					for (int i = 0; i < len; ++i)
						output[out_pos++] = output[from++];
				}
			}

			byte[] result = new byte[out_pos];
			Buffer.BlockCopy(output, 0, result, 0, out_pos);
			return result;
		}

		static byte[] Grow(byte[] buffer, int needed)
		{
			if (needed <= buffer.Length)
				return buffer;
			byte[] bigger = new byte[Math.Max(needed, buffer.Length * 2)];
			Buffer.BlockCopy(buffer, 0, bigger, 0, buffer.Length);
			return bigger;
		}
	}
}
