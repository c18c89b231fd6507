/// <summary>
/// Computes an Adler-32 checksum, continuing from a previous value h, where the low 16 bits hold
/// sum A and the high 16 bits hold sum B; both sums are reduced modulo 65521 after each block of at
/// most 5552 bytes.
/// </summary>
internal sealed class Adler32Checksum
{
	
	internal long ComputeAdler32(long h, byte[] w, int offset, int count)
	{
		if (w == null)
			return 1L;
		long sumA = h & 0xffff;
		long sumB = (h >> 16) & 0xffff;
		while (count > 0)
		{
			int block = (count < 5552?count:5552);
			count -= block;
			while (block >= 16)
			{
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				sumA += ((w[offset++] & 255));
				sumB += sumA;
				block -= 16;
			}
			if (block != 0)
			{
				do 
				{
					sumA += ((w[offset++] & 255));
					sumB += sumA;
				}
				while (--block != 0);
			}
			sumA %= 65521L;
			sumB %= 65521L;
		}
		// For example, starting from 1 with the single byte 97, A becomes 98 and B becomes 98,
		// giving 0x00620062.
		return (sumB << 16) | sumA;
	}
}
