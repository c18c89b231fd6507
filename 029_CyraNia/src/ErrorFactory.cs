/*
 * Provides small helpers for a newline string read once when the type initializes, for creating
 * NotImplementedException, and for reading environment variables.
 */
using System;

internal sealed class ErrorFactory
{
	internal static readonly System.String NewLineText = GetNewLine();
	
	internal static System.Exception CreateNotImplemented(System.String h)
	{
		System.String w = h;
		return new System.NotImplementedException(w);
	}
	internal static System.String GetEnvironmentVariableOrNull(System.String h)
	{
		try
		{
			return System.Environment.GetEnvironmentVariable(h);
		}
		catch (System.Security.SecurityException)
		{
			// Null covers both an unset variable and denied access.
			return null;
		}
	}
	private static System.String GetNewLine()
	{
		return System.Environment.NewLine;
	}
}
