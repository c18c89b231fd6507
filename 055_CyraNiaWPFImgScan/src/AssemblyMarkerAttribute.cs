/*
 * Declares an internal sealed attribute that can be repeated on any target and holds one private
 * integer.
 */
using System;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
internal sealed class AssemblyMarkerAttribute : Attribute
{
	private int value;
}
