/*
 * Decodes a byte buffer with HashUtil.rnk, wraps the result with anj.nkn or ani.njz, and takes one
 * ResourceName from it. Any failure is rethrown as BuildException or DecodeException, keeping the
 * original as inner exception.
 */
using System;

internal sealed class ResultParser
{
	public static ResourceName ReadPrimary(BufferSegment segment)
	{
		ResourceName require = null;

		try
		{
			require = anj.nkn(HashUtil.rnk(segment.__ne6f68e998745cd5cb0304a58())).xuf();
		}
		catch (Exception e)
		{
			throw new BuildException(StringTable.fvc(-1510400154), e);
		}

		return require;
	}

	public static ResourceName ReadSecondary(BufferSegment segment)
	{
		ResourceName require = null;

		try
		{
			// Same as ReadPrimary except it reads xul.
			require = anj.nkn(HashUtil.rnk(segment.__ne6f68e998745cd5cb0304a58())).xul();
		}
		catch (Exception e)
		{
			throw new BuildException(StringTable.fvc(-1510400383), e);
		}

		return require;
	}

	public static ResourceName ReadTertiary(CertificateHolder holder)
	{			
		ResourceName require = null;
	
		try
		{
			require = ani.njz(HashUtil.rnk(holder.__n98745e1b9a127db78cfc816d())).xty();
		}
		catch (Exception e)
		{
			throw new DecodeException(StringTable.fvc(-1510400154), e);
		}

		return require;
	}
}
