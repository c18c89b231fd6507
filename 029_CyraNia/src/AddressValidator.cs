/*
 * Validates IPv4 and IPv6 addresses and slash network notations, returning false instead of
 * throwing, because the public checks catch the parse exceptions raised by the private segment
 * scanners.
 */
using System;

internal sealed class AddressValidator
{
	public static bool  IsIpAddress(System.String h)
	{
		if (IsIPv4Address(h))
		{
			return true;
		}
		return IsIPv6Address(h);
	}
	
	public static bool  IsIpOrNetwork(System.String h)
	{
		// A bare address has no '/', so w is -1 and the w > 0 test fails.
		if (IsIPv4Network(h))
		{
			return true;
		}
		return IsIPv6Network(h);
	}
	
	public static bool  IsIPv4Address(System.String h)
	{
		try
		{
			return CheckIPv4(h);
		}
		catch (System.FormatException)
		{
		}
		catch (System.OverflowException)
		{
		}
		return false;
	}
	
	private static bool  CheckIPv4(System.String h)
	{
		if (h.Length == 0)
		{
			return false;
		}
		int parts = 0;
		// The appended '.' makes the last octet end like the others, and an empty segment, as in
		// "1..2.3", ends the loop early so start never reaches text.Length.
		System.String text = h + '.';
		int end = - 1;
		int start = 0;
		while (start < text.Length && (end = text.IndexOf('.', start)) > start)
		{
			if (parts == 4)
			{
				return false;
			}
			int octet = System.Int32.Parse(text.Substring(start, end - start));
			if (octet < 0 || octet > 255)
			{
				return false;
			}
			start = end + 1;
			parts++;
		}
		return parts == 4 && start == text.Length;
	}
	
	public static bool  IsIPv4Network(System.String h)
	{
		int w = h.IndexOf('/');
		System.String mask = h.Substring(w + 1);
		return w > 0 && IsIPv4Address(h.Substring(0, (w) - (0))) && (IsIPv4Address(mask) || IsPrefixLength(mask, 32));
	}
	
	public static bool  IsIPv6Network(System.String h)
	{
		int w = h.IndexOf('/');
		System.String mask = h.Substring(w + 1);
		return w > 0 && IsIPv6Address(h.Substring(0, (w) - (0))) && (IsIPv6Address(mask) || IsPrefixLength(mask, 128));
	}
	
	private static bool  IsPrefixLength(System.String h, int w)
	{
		try
		{
			int length = System.Int32.Parse(h);
			return length >= 0 && length <= w;
		}
		catch (System.FormatException)
		{
		}
		catch (System.OverflowException)
		{
		}
		return false;
	}
	
	public static bool  IsIPv6Address(System.String h)
	{
		try
		{
			return CheckIPv6(h);
		}
		catch (System.FormatException)
		{
		}
		catch (System.OverflowException)
		{
		}
		return false;
	}
	
	private static bool  CheckIPv6(System.String h)
	{
		if (h.Length == 0)
		{
			return false;
		}
		int groups = 0;
		// Empty segments produced by "::" are allowed here, and every segment, empty or not,
		// counts toward the limit of eight.
		System.String text = h + ':';
		int end;
		bool seenGap = false;
		int start = 0;
		while (start < text.Length && (end = text.IndexOf(':', start)) >= start)
		{
			if (groups == 8)
			{
				return false;
			}
			if (start != end)
			{
				System.String part = text.Substring(start, (end) - (start));
				// Only the last segment may be a dotted IPv4 tail, and it counts as two groups
				// because it fills two 16-bit groups.
				if ((end == (text.Length - 1)) && part.IndexOf('.') > 0)
				{
					if (!IsIPv4Address(part))
						return false;
					groups++;
				}
				else
				{
					int group = System.Int32.Parse(text.Substring(start, (end) - (start)), System.Globalization.NumberStyles.AllowHexSpecifier);
					if (group < 0 || group > 65535)
						return false;
				}
			}
			else
			{
				// A gap is allowed at a leading or trailing "::" or once in the middle, so
				// "1::2::3" fails.
				if ((end != 1) && (end != text.Length - 1) && seenGap)
					return false;
				seenGap = true;
			}
			start = end + 1;
			groups++;
		}
		// With a gap, fewer than eight groups are enough, as in "::1".
		return groups == 8 || seenGap;
	}
}
