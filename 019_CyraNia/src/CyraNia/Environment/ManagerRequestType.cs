/*
 * Kinds of manager request; None is the zero default value.
 */
using System;

namespace CyraNia.Environment
{
	public enum ManagerRequestType
	{
		None,
		Activate,
		LocalLicense,
		Deactivate
	}
}
