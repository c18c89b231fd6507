/*
 * Defines an attribute that carries one integer priority. The value can be set only through the
 * constructor because the setter is private. AllowMultiple lets several instances sit on the same
 * target, and the attribute can be applied to any kind of element.
 */
using System;
namespace Annotations {
    [AttributeUsageAttribute(AttributeTargets.All, AllowMultiple=true)]
    internal class PriorityAttribute : Attribute {
        private System.Int32 priority;
        internal System.Int32 Priority {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return priority; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { priority = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PriorityAttribute(System.Int32 priority) { Priority = priority; }
    }
}
