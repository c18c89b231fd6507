using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
// Information about this assembly is defined by the following attributes.
#if PremiumDLL
[assembly: AssemblyTitle("CyraNia Annotations Premium")]
[assembly: AssemblyDescription("CyraNia Annotations Premium for .NET")]
#elif FreeDLL
[assembly: AssemblyTitle("CyraNia Annotations Free")]
[assembly: AssemblyDescription("CyraNia Annotations Free for .NET")]
#else
[assembly: AssemblyTitle("CyraNia Annotations")]
[assembly: AssemblyDescription("CyraNia Annotations for .NET")]
#endif
[assembly: AssemblyProduct("CyraNia Annotations")]
[assembly: AssemblyVersion("4.0.5.0")]
[assembly: AssemblyFileVersion("4.0.5.0")]
[assembly: ReflectionPermission(SecurityAction.RequestMinimum, Flags = ReflectionPermissionFlag.MemberAccess)]
[assembly: SecurityPermission(SecurityAction.RequestMinimum, Flags = SecurityPermissionFlag.Execution | SecurityPermissionFlag.SerializationFormatter)]
[assembly: UIPermission(SecurityAction.RequestMinimum, Clipboard = UIPermissionClipboard.OwnClipboard)]
