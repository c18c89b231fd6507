/*
 * Turns a declared property or argument type plus a boxed value into an mx target expression, and
 * defines the constant target kinds that hold such values. mx.Create picks a target from two lz
 * codes, one for the type and one for the value. For each type it accepts only certain value codes
 * and throws InvalidCastException for the rest. The Empty, DateTime and DBNull codes go through
 * CreateFromValue, which first tries an enum's underlying number and otherwise stores the value as
 * a ConstantTarget. ConstantTarget and StringConstantTarget each hold one value and answer reads,
 * copying, comparison and the has-value check; a ConstantTarget that holds another mx forwards
 * reads to it. TargetStack is a list-backed stack of targets, and the file also declares two
 * overlapping-field unions and four delegate types.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
namespace m
{
    internal partial class lq
    {
        /// <summary>
        /// Represents a property or method call target expression.
        /// </summary>
        internal abstract partial class mx
        {
            /// <summary>
            /// Returns a target expression that holds <paramref name="value"/> as a value of
            /// <paramref name="type"/>.
            /// </summary>
            /// <param name="type">The expected type of the property or argument.</param>
            /// <param name="value">The value that will be used to invoke the property or method. This value can be <c>null</c>.</param>
            /// <returns>A target expression that represents the value, wrapped when <paramref name="type"/> is passed by reference.</returns>
            internal static mx Create(Type type, object @value)
            {
                // typeCode is the lz code czh returns for the declared type itself, so a by-ref
                // type is classified before the wrapping step at the end.
                lq.lz typeCode = czh(type);
                // A null value keeps the Object code. The numeric and pointer branches therefore
                // throw InvalidCastException for null, String keeps it as a null string, Boolean
                // turns it into false, and Empty, DateTime and DBNull store it in a
                // ConstantTarget.
                lq.lz valueTypeCode = lq.lz.Object;
                if (@value != null)
                {
                    valueTypeCode = czh(@value.GetType());
                }

                // result stays null for any typeCode that has no case in the switch below.
                lq.mx result = null;
                switch (typeCode)
                {
                    // A declared type whose code is Object is rejected whatever the value is, null
                    // included.
                    case lq.lz.Object:
                        throw new InvalidCastException();
                    // Char targets accept char and every integer code up to 32 bits and store the
                    // number widened to int with the ly.Char tag. Unboxing needs the exact boxed
                    // type, so each case first unboxes as the value's own type, for example 'A'
                    // stays 65. In the default unchecked context a uint of 4294967295 becomes -1.
                    case lq.lz.Char:
                        switch (valueTypeCode)
                        {
                            case lq.lz.Char:
                                result = new lq.ls((int)(char)@value, lq.ly.Char);
                                break;
                            case lq.lz.Byte:
                                result = new lq.ls((int)(byte)@value, lq.ly.Char);
                                break;
                            case lq.lz.SByte:
                                result = new lq.ls((int)(sbyte)@value, lq.ly.Char);
                                break;
                            case lq.lz.UInt16:
                                result = new lq.ls((int)(ushort)@value, lq.ly.Char);
                                break;
                            case lq.lz.Int16:
                                result = new lq.ls((int)(short)@value, lq.ly.Char);
                                break;
                            case lq.lz.UInt32:
                                result = new lq.ls((int)(uint)@value, lq.ly.Char);
                                break;
                            case lq.lz.Int32:
                                result = new lq.ls((int)@value, lq.ly.Char);
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    // Any value is accepted here. Because of the as operator, a value that is not
                    // a string becomes a null string instead of causing an exception, so an int
                    // passed for a string type yields a target holding null.
                    case lq.lz.String:
                        result = new lq.StringConstantTarget(@value as string);
                        break;
                    // Byte targets accept byte, char, bool and sbyte, and narrowing keeps the low
                    // bits: char 0x141 becomes 0x41 (65) and sbyte -1 becomes 255.
                    case lq.lz.Byte:
                        switch (valueTypeCode)
                        {
                            case lq.lz.Byte:
                                result = new lq.ls((int)(byte)@value, lq.ly.Byte);
                                break;
                            case lq.lz.Char:
                                result = new lq.ls((int)(byte)(char)@value, lq.ly.Byte);
                                break;
                            // true is stored as 1 and false as 0, and every numeric branch below
                            // that accepts bool does the same.
                            case lq.lz.Boolean:
                                if ((bool)@value)
                                {
                                    result = new lq.ls(1, lq.ly.Byte);
                                }
                                else
                                {
                                    result = new lq.ls(0, lq.ly.Byte);
                                }
                                break;
                            case lq.lz.SByte:
                                result = new lq.ls((int)(byte)(sbyte)@value, lq.ly.Byte);
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    // SByte mirrors the Byte branch with a signed result, so byte 200 becomes -56.
                    case lq.lz.SByte:
                        switch (valueTypeCode)
                        {
                            case lq.lz.SByte:
                                result = new lq.ls((int)(sbyte)@value, lq.ly.SByte);
                                break;
                            case lq.lz.Char:
                                result = new lq.ls((int)(sbyte)(char)@value, lq.ly.SByte);
                                break;
                            case lq.lz.Boolean:
                                if ((bool)@value)
                                {
                                    result = new lq.ls(1, lq.ly.SByte);
                                }
                                else
                                {
                                    result = new lq.ls(0, lq.ly.SByte);
                                }
                                break;
                            case lq.lz.Byte:
                                result = new lq.ls((int)(sbyte)(byte)@value, lq.ly.SByte);
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    // UInt16 accepts only ushort, char and bool. Any other integer width throws
                    // even when its number would fit.
                    case lq.lz.UInt16:
                        switch (valueTypeCode)
                        {
                            case lq.lz.UInt16:
                                result = new lq.ls((int)(ushort)@value, lq.ly.UInt16);
                                break;
                            case lq.lz.Char:
                                result = new lq.ls((int)(char)@value, lq.ly.UInt16);
                                break;
                            case lq.lz.Boolean:
                                if ((bool)@value)
                                {
                                    result = new lq.ls(1, lq.ly.UInt16);
                                }
                                else
                                {
                                    result = new lq.ls(0, lq.ly.UInt16);
                                }
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    case lq.lz.Int16:
                        switch (valueTypeCode)
                        {
                            case lq.lz.Int16:
                                result = new lq.ls((int)(short)@value, lq.ly.Int16);
                                break;
                            case lq.lz.Char:
                                result = new lq.ls((int)(short)(char)@value, lq.ly.Int16);
                                break;
                            case lq.lz.Boolean:
                                if ((bool)@value)
                                {
                                    result = new lq.ls(1, lq.ly.Int16);
                                }
                                else
                                {
                                    result = new lq.ls(0, lq.ly.Int16);
                                }
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    // This branch hands ls an unsigned value, including uint literals for bool,
                    // while the branches above hand it an int.
                    case lq.lz.UInt32:
                        switch (valueTypeCode)
                        {
                            case lq.lz.UInt32:
                                result = new lq.ls((uint)@value, lq.ly.UInt32);
                                break;
                            case lq.lz.Char:
                                result = new lq.ls((uint)(char)@value, lq.ly.UInt32);
                                break;
                            case lq.lz.Boolean:
                                if ((bool)@value)
                                {
                                    result = new lq.ls(1u, lq.ly.UInt32);
                                }
                                else
                                {
                                    result = new lq.ls(0u, lq.ly.UInt32);
                                }
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    // Int32 accepts int, char and bool only, so an sbyte, short or uint value
                    // throws.
                    case lq.lz.Int32:
                        switch (valueTypeCode)
                        {
                            case lq.lz.Int32:
                                result = new lq.ls((int)@value, lq.ly.Int32);
                                break;
                            case lq.lz.Char:
                                result = new lq.ls((int)(char)@value, lq.ly.Int32);
                                break;
                            case lq.lz.Boolean:
                                if ((bool)@value)
                                {
                                    result = new lq.ls(1, lq.ly.Int32);
                                }
                                else
                                {
                                    result = new lq.ls(0, lq.ly.Int32);
                                }
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    // The 64-bit branches build lu instead of ls, fed with ulong or long, and
                    // accept the same three value codes as the 32-bit branches.
                    case lq.lz.UInt64:
                        switch (valueTypeCode)
                        {
                            case lq.lz.UInt64:
                                result = new lq.lu((ulong)@value, lq.ly.UInt64);
                                break;
                            case lq.lz.Char:
                                result = new lq.lu((ulong)(char)@value, lq.ly.UInt64);
                                break;
                            case lq.lz.Boolean:
                                if ((bool)@value)
                                {
                                    result = new lq.lu(1ul, lq.ly.UInt64);
                                }
                                else
                                {
                                    result = new lq.lu(0ul, lq.ly.UInt64);
                                }
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    case lq.lz.Int64:
                        switch (valueTypeCode)
                        {
                            case lq.lz.Int64:
                                result = new lq.lu((long)@value, lq.ly.Int64);
                                break;
                            case lq.lz.Char:
                                result = new lq.lu((long)(char)@value, lq.ly.Int64);
                                break;
                            case lq.lz.Boolean:
                                if ((bool)@value)
                                {
                                    result = new lq.lu(1L, lq.ly.Int64);
                                }
                                else
                                {
                                    result = new lq.lu(0L, lq.ly.Int64);
                                }
                                break;
                            default:
                                throw new InvalidCastException();
                        }
                        break;
                    // Boolean targets treat any nonzero integer as true, for example int 5 gives
                    // true and int 0 gives false.
                    case lq.lz.Boolean:
                        switch (valueTypeCode)
                        {
                            case lq.lz.Boolean:
                                result = new lq.ls((bool)@value);
                                break;
                            // Object is the code a null value carries, so null gives false, and so
                            // does any non-null value whose code is Object.
                            case lq.lz.Object:
                                result = new lq.ls(false);
                                break;
                            case lq.lz.Byte:
                                result = new lq.ls((byte)@value != 0);
                                break;
                            case lq.lz.SByte:
                                result = new lq.ls((sbyte)@value != 0);
                                break;
                            case lq.lz.UInt16:
                                result = new lq.ls((ushort)@value != 0);
                                break;
                            case lq.lz.Int16:
                                result = new lq.ls((short)@value != 0);
                                break;
                            case lq.lz.UInt32:
                                result = new lq.ls((uint)@value != 0);
                                break;
                            case lq.lz.Int32:
                                result = new lq.ls((int)@value != 0);
                                break;
                            case lq.lz.UInt64:
                                result = new lq.ls((ulong)@value != 0UL);
                                break;
                            case lq.lz.Int64:
                                result = new lq.ls((long)@value != 0L);
                                break;
                            // Floating-point, pointer-sized, string, char and DateTime values are
                            // refused instead of being tested against zero.
                            case lq.lz.Single:
                            case lq.lz.Double:
                            case lq.lz.IntPtr:
                            case lq.lz.UIntPtr:
                            case lq.lz.String:
                            case lq.lz.Char:
                            case lq.lz.DateTime:
                                throw new InvalidCastException();
                            // Every remaining code, Empty and DBNull among them, gives true; a
                            // null value never reaches here because null always has the Object
                            // code.
                            default:
                                result = new lq.ls(@value != null);
                                break;
                        }
                        break;
                    // Pointer-sized targets need a value of exactly the same kind, so an int
                    // passed for an IntPtr type throws. nint and nuint are the same types as
                    // IntPtr and UIntPtr, so the casts are plain unboxing.
                    case lq.lz.IntPtr:
                        if (valueTypeCode == lq.lz.IntPtr)
                        {
                            result = new lq.lv((nint)@value);
                        }
                        else
                        {
                            throw new InvalidCastException();
                        }
                        break;
                    case lq.lz.UIntPtr:
                        if (valueTypeCode == lq.lz.UIntPtr)
                        {
                            result = new lq.lv((nuint)@value);
                        }
                        else
                        {
                            throw new InvalidCastException();
                        }
                        break;
                    // Single and Double go to lx and, like the pointer cases, accept only their
                    // own type, so an int passed for a double throws.
                    case lq.lz.Single:
                        if (valueTypeCode == lq.lz.Single)
                            result = new lq.lx((float)@value);
                        else
                        {
                            throw new InvalidCastException();
                        }
                        break;
                    case lq.lz.Double:
                        if (valueTypeCode == lq.lz.Double)
                            result = new lq.lx((double)@value);
                        else
                        {
                            throw new InvalidCastException();
                        }
                        break;
                    // With the Empty type code, a char value goes straight into a ConstantTarget
                    // without the enum check. Every other value, null included, goes through
                    // CreateFromValue.
                    case lq.lz.Empty:
                        if (valueTypeCode == lq.lz.Char)
                        {
                            result = new lq.ConstantTarget(@value);
                        }
                        else
                        {
                            result = lq.mx.CreateFromValue(@value);
                        }
                        break;
                    // DateTime and DBNull values are not converted; since they are not enums,
                    // CreateFromValue stores them as they are.
                    case lq.lz.DateTime:
                    case lq.lz.DBNull:
                        result = lq.mx.CreateFromValue(@value);
                        break;
                }
                // By-ref types are handled last. The target built above is wrapped in mi together
                // with the element type, for example int& is wrapped with typeof(int).
                if (type.IsByRef)
                    result = new lq.mi(result, type.GetElementType());
                return result;
            }

            /// <summary>
            /// Converts a static value other than string into a target expression
            /// </summary>
            /// <param name="value">the value to convert</param>
            /// <returns>a constant target expression</returns>
            private static mx CreateFromValue(
                object value)
            {
                // Only enum values are converted. Null and every other value go straight to the
                // ConstantTarget at the end.
                if (value != null && value.GetType().IsEnum)
                {
                    // The value is an enum, convert it to its underlying base type
                    Type enumType = Enum.GetUnderlyingType(value.GetType());
                    // Convert.ChangeType turns the enum into a boxed value of its underlying type,
                    // for example an int-based member with value 3 becomes a boxed int 3, which
                    // Create can then unbox with the exact type.
                    object possiblyUnderlyingValue = Convert.ChangeType(value, enumType);
                    // Create is called again with the underlying type, and any
                    // InvalidCastException it throws propagates. AsLiteral keeps the result only
                    // if it is, or resolves to, an lw.
                    lq.lw result = AsLiteral(Create(enumType, possiblyUnderlyingValue));

                    // When AsLiteral gives null, the enum value itself, not its number, ends up in
                    // the ConstantTarget below.
                    if (result != null)
                    {
                        // A literal was returned as expected
                        return result;
                    }
                }

                // Null values, values that are not enums, and enums without a literal form are
                // stored unchanged, with TargetType left null.
                return new lq.ConstantTarget(value);
            }

            /// <summary>
            /// Returns target as an lw when it already is one. Otherwise, when
            /// __nc5b6edc5bea1fdf7b5141f93 is true, it returns the lw that
            /// __n2841609e8c4b3282d141ce0a resolves to. In every other case it returns null.
            /// </summary>
            private static lq.lw AsLiteral(lq.mx target)
            {
                lq.lw result = target as lq.lw;
                if (result == null)
                {
                    // target must be non-null, because this call is made on it whenever the direct
                    // cast gave null.
                    if (target.__nc5b6edc5bea1fdf7b5141f93())
                    {
                        result = target.__n2841609e8c4b3282d141ce0a() as lq.lw;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Represents a target <see cref="mx"/> whose value is a static value of a primitive
        /// type other than string.
        /// </summary>
        private class ConstantTarget : lq.mx
        {
            /// <summary>
            /// Value may be any object or null. When it is itself an mx, reads, resolution and the
            /// has-value check are forwarded to it.
            /// </summary>
            public Object Value;
            /// <summary>
            /// When set, TargetType replaces the caller's expected type in reads forwarded to a
            /// held mx; when null, the caller's type is used.
            /// </summary>
            public System.Type TargetType;

            /// <summary>
            /// Chains to the one-argument constructor with null, so Value and TargetType both start
            /// out null.
            /// </summary>
            public ConstantTarget()
                : this(null)
            {
                l.lp.ctj();
            }

            /// <summary>
            /// Copies state from source. From another ConstantTarget both fields are taken as they
            /// are. From any other mx, only Value changes: it becomes the mx that source resolves
            /// to through __n2841609e8c4b3282d141ce0a, and TargetType keeps its old value.
            /// </summary>
            internal override void __nbb6b3ae019f5dec303123ff2(lq.mx source)
            {
                if (source is lq.ConstantTarget)
                {
                    this.Value = ((lq.ConstantTarget)source).Value;
                    this.TargetType = ((lq.ConstantTarget)source).TargetType;
                }
                else
                {
                    this.Value = source.__n2841609e8c4b3282d141ce0a();
                }
            }

            /// <summary>
            /// Does the same copy as __nbb6b3ae019f5dec303123ff2.
            /// </summary>
            internal override void __n7791e529aba531ea7aec27c2(lq.mx source)
            {
                this.__nbb6b3ae019f5dec303123ff2(source);
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ConstantTarget"/> class.
            /// </summary>
            /// <param name="value">The boxed value of the primitive value.</param>
            public ConstantTarget(object value)
                : base(lq.mw.Constant)
            {
                l.lp.ctj();
                this.Value = value;
                // A null TargetType means forwarded reads use the expected type the caller passes.
                this.TargetType = null;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ConstantTarget"/> class.
            /// </summary>
            /// <param name="value">The source.</param>
            /// <param name="targetType">The target type.</param>
            public ConstantTarget(object value, Type targetType)
                : base(lq.mw.Constant)
            {
                l.lp.ctj();
                this.Value = value;
                // With targetType set, a read of a held mx always asks that target for targetType,
                // ignores the caller's expected type and skips the handle conversion.
                this.TargetType = targetType;
            }

            /// <summary>
            /// Converts the value to string.
            /// </summary>
            /// <returns>A string representation of the value of this instance.</returns>
            public override string ToString()
            {
                // A null Value prints as the text of lq.nb.Null. Otherwise the value's own
                // ToString is used, which for a held mx is that target's text.
                if (this.Value != null)
                    return this.Value.ToString();
                else
                    return lq.nb.Null.ToString();
            }

            /// <summary>
            /// Gets the target object.
            /// </summary>
            /// <returns>The obtained value.</returns>
            internal override object __n34f5cb1ec8a7863be7ff0178(System.Type expectedType)
            {
                // A null Value reads as null whatever type is expected, before any by-ref
                // handling.
                if (this.Value == null)
                    return null;

                // A by-ref expected type is replaced by its element type, so int& is treated as
                // int in the comparisons below.
                if (expectedType != null && expectedType.IsByRef)
                    expectedType = expectedType.GetElementType();

                // When Value is a plain object it is returned itself and converted only if the
                // caller asks for a runtime handle.
                if (!(this.Value is lq.mx))
                {
                    object result = this.Value;

                    // If this object is not the same type as the expected type then
                    // reflection objects are converted to their runtime handles
                    if (result != null && expectedType != null && result.GetType() != expectedType)
                    {
                        // Example: a Value of typeof(string) read with expectedType
                        // RuntimeTypeHandle returns typeof(string).TypeHandle. Any other mismatch
                        // between the value and the expected type returns the value unchanged,
                        // because no general conversion is attempted.
                        if (expectedType == typeof(System.RuntimeFieldHandle) && result is FieldInfo)
                        {
                            result = ((FieldInfo)result).FieldHandle;
                        }
                        else if (expectedType == typeof(System.RuntimeTypeHandle) && result is Type)
                        {
                            result = ((Type)result).TypeHandle;
                        }
                        else if (expectedType == typeof(System.RuntimeMethodHandle) && result is MethodBase)
                        {
                            result = ((MethodBase)result).MethodHandle;
                        }
                    }
                    return result;

                }
                else if (this.TargetType != null)
                {
                    // A read forwarded with TargetType is returned as the held target gives it,
                    // without the handle conversion.
                    return ((lq.mx)(this.Value)).__n34f5cb1ec8a7863be7ff0178(this.TargetType);
                }
                else
                {
                    // A read forwarded with the caller's type gets the same handle conversion as a
                    // plain value, applied to whatever the held target returns.
                    object result = ((lq.mx)(this.Value)).__n34f5cb1ec8a7863be7ff0178(expectedType);

                    // If this object is not the same type as the expected type then
                    // reflection objects are converted to their runtime handles
                    if (result != null && expectedType != null && result.GetType() != expectedType)
                    {
                        if (expectedType == typeof(System.RuntimeFieldHandle) && result is FieldInfo)
                        {
                            result = ((FieldInfo)result).FieldHandle;
                        }
                        else if (expectedType == typeof(System.RuntimeTypeHandle) && result is Type)
                        {
                            result = ((Type)result).TypeHandle;
                        }
                        else if (expectedType == typeof(System.RuntimeMethodHandle) && result is MethodBase)
                        {
                            result = ((MethodBase)result).MethodHandle;
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Determines whether the specified <see cref="mx"/> refers to the same value
            /// as this instance.
            /// </summary>
            /// <param name="other">The source.</param>
            /// <returns>True if both refer to the same value.</returns>
            internal override bool __n485aafa8b9b9542008b4abf8(lq.mx other)
            {
                // When other answers true to __nc5b6edc5bea1fdf7b5141f93, it is cast to md and
                // decides the comparison itself with this as the argument. That cast throws
                // InvalidCastException if such an other is not an md.
                if (other.__nc5b6edc5bea1fdf7b5141f93())
                {
                    return ((lq.md)other).__n485aafa8b9b9542008b4abf8(this);
                }
                else
                {
                    // Otherwise both sides are read with no expected type, so neither the by-ref
                    // nor the handle conversion runs before the comparison.
                    object thisHashValue = this.__n34f5cb1ec8a7863be7ff0178(null);
                    object thatHashValue = other.__n34f5cb1ec8a7863be7ff0178(null);

                    return (thisHashValue == thatHashValue);
                }
            }

            /// <summary>
            /// Determines whether the specified <see cref="mx"/> refers to a different value
            /// than this instance.
            /// </summary>
            /// <param name="other">The source.</param>
            /// <returns>True if both refer to different values.</returns>
            internal override bool __n4f71ede72ce075d3839f08d6(lq.mx other)
            {
                // Inequality takes the same two paths as __n485aafa8b9b9542008b4abf8, including
                // the handoff to md.
                if (other.__nc5b6edc5bea1fdf7b5141f93())
                {
                    return ((lq.md)other).__n4f71ede72ce075d3839f08d6(this);
                }
                else
                {
                    object thisHashValue = this.__n34f5cb1ec8a7863be7ff0178(null);
                    object thatHashValue = other.__n34f5cb1ec8a7863be7ff0178(null);

                    return (thisHashValue != thatHashValue);
                }
            }


            /// <summary>
            /// Gets the descriptor instance.
            /// </summary>
            /// <returns>The described value.</returns>
            internal override lq.mx __n2841609e8c4b3282d141ce0a()
            {
                // Follows nested targets: a held mx is asked to resolve itself, so a chain of
                // ConstantTargets ends at the innermost one, or at whatever another kind of mx
                // returns. A plain value resolves to this.
                lq.mx castInstance = this.Value as lq.mx;

                if (castInstance == null)
                    return this;
                else
                    return castInstance.__n2841609e8c4b3282d141ce0a();
            }

            /// <summary>
            /// Gets a value indicating whether this expression has a value.
            /// </summary>
            /// <value>
            /// Returns <c>false</c> when the value is <c>null</c> or is a target expression
            /// that evaluates to <c>null</c>; otherwise <c>true</c>.
            /// </value>
            internal override bool __na75ad91c1effd7975ef12d94()
            {
                // A null Value gives false and a plain non-null value gives true. A held mx gives
                // true only when its read with no expected type is non-null.
                if (this.Value == null)
                    return false;
                else
                {
                    lq.mx castInstance = this.Value as lq.mx;

                    if (castInstance != null)
                    {
                        System.Object instval = castInstance.__n34f5cb1ec8a7863be7ff0178(null);

                        if (instval != null)
                            return true;
                        else
                            return false;
                    }
                    else
                        return true;
                }
            }
        }

        /// <summary>
        /// Represents a target <see cref="mx"/> whose value is a static string.
        /// </summary>
        private class StringConstantTarget : lq.mx
        {
            /// <summary>
            /// The string itself. Null is allowed, and the has-value check reports it as having no
            /// value.
            /// </summary>
            public string Value;

            /// <summary>
            /// Initializes a new instance of the <see cref="StringConstantTarget"/> class.
            /// </summary>
            /// <param name="value">the string value.</param>
            public StringConstantTarget(string value)
                : base(lq.mw.StringConstant)
            {
                l.lp.ctj();
                this.Value = value;
            }

            internal override void __nbb6b3ae019f5dec303123ff2(lq.mx source)
            {
                // Precondition: source must be a StringConstantTarget, because any other mx makes
                // this cast throw InvalidCastException.
                this.Value = ((lq.StringConstantTarget)source).Value;
            }

            internal override void __n7791e529aba531ea7aec27c2(lq.mx source)
            {
                this.__nbb6b3ae019f5dec303123ff2(source);
            }

            /// <summary>
            /// Converts the value to string.
            /// </summary>
            /// <returns>A string representation of the value of this instance.</returns>
            public override string ToString()
            {
                // A null string prints as the text of lq.nb.Null. A non-null string is framed by
                // asterisks, so abc prints as *abc*.
                if (this.Value == null)
                    return lq.nb.Null.ToString();
                else
                    return "*" + this.Value + "*";
            }

            /// <summary>
            /// Gets a value indicating whether this expression has a value.
            /// </summary>
            /// <value>
            /// Returns <c>true</c> when the value of the string is not <c>null</c>,
            /// otherwise returns false.
            /// </value>
            internal override bool __na75ad91c1effd7975ef12d94()
            {
                return this.Value != null;
            }

            /// <summary>
            /// Gets the target object.
            /// </summary>
            /// <returns>The obtained value.</returns>
            internal override object __n34f5cb1ec8a7863be7ff0178(System.Type expectedType)
            {
                // The string is returned for any expectedType, by-ref and handle types included,
                // and no conversion is attempted.
                return this.Value;
            }

            /// <summary>
            /// Determines whether the specified <see cref="mx"/> refers to the same value
            /// as this instance.
            /// </summary>
            /// <param name="other">The source.</param>
            /// <returns>True if both refer to the same value.</returns>
            internal override bool __n485aafa8b9b9542008b4abf8(lq.mx other)
            {
                // Uses the same handoff to md as ConstantTarget. Otherwise the string is compared
                // with other's read made with no expected type.
                if (other.__nc5b6edc5bea1fdf7b5141f93())
                {
                    return ((lq.md)other).__n485aafa8b9b9542008b4abf8(this);
                }
                else
                {
                    string thisHashValue = this.Value;
                    object thatHashValue = other.__n34f5cb1ec8a7863be7ff0178(null);

                    return (thisHashValue as System.Object) == thatHashValue;
                }
            }

            /// <summary>
            /// Determines whether the specified <see cref="mx"/> refers to a different value
            /// than this instance.
            /// </summary>
            /// <param name="other">The source.</param>
            /// <returns>True if both refer to different values.</returns>
            internal override bool __n4f71ede72ce075d3839f08d6(lq.mx other)
            {
                // Inequality follows the same handoff and no-expected-type read as the equality
                // method above.
                if (other.__nc5b6edc5bea1fdf7b5141f93())
                {
                    return ((lq.md)other).__n4f71ede72ce075d3839f08d6(this);
                }
                else
                {
                    string thisHashValue = this.Value;
                    object thatHashValue = other.__n34f5cb1ec8a7863be7ff0178(null);

                    return (thisHashValue as System.Object) != thatHashValue;
                }
            }

            /// <summary>
            /// Gets the descriptor instance.
            /// </summary>
            /// <returns>The described value.</returns>
            internal override lq.mx __n2841609e8c4b3282d141ce0a()
            {
                // A string target holds nothing to forward to, so it resolves to itself.
                return this;
            }
        }

        /// <summary>
        /// Provides a stack of target expressions.
        /// </summary>
        internal class TargetStack
        {
            /// <summary>
            /// Represents the underlying dynamic array used to store items placed in this collection.
            /// </summary>
            private System.Collections.Generic.List<lq.mx> items;

            /// <summary>
            /// Gets a count of how many items are currently in the collection.
            /// </summary>
            public int Count
            {
                get { return this.items.Count; }
            }

            /// <summary>
            /// Completely empties the contents of the collection.
            /// </summary>
            public void Clear()
            {
                this.items.Clear();
            }

            /// <summary>
            /// Puts an item at the top of the stack.
            /// </summary>
            /// <param name="item">The item to put at the top of the stack.</param>
            public void Push(
                lq.mx item)
            {
                // The end of the list is the top of the stack, so Push appends and Pop removes the
                // last element without shifting the others.
                this.items.Add(item);
            }

            /// <summary>
            /// Returns the value at the top of the stack, but does not remove it.
            /// </summary>
            public lq.mx Peek()
            {
                // Precondition: the stack must not be empty, because with Count 0 the index is -1
                // and List<T> throws ArgumentOutOfRangeException.
                return this.items[this.items.Count - 1];
            }

            /// <summary>
            /// Gets the value at the top of the stack, and removes it.
            /// </summary>
            public lq.mx Pop()
            {
                // Pop reads through Peek first, so it has the same non-empty precondition as Peek.
                lq.mx result = this.Peek();

                if (this.items.Count != 0)
                    this.items.RemoveAt(this.items.Count - 1);
                return result;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="TargetStack"/> class that is empty.
            /// </summary>
            public TargetStack()
            {
                l.lp.ctj();
                // The list is assigned only here, so Clear empties this same list instead of
                // replacing it.
                this.items = new System.Collections.Generic.List<lq.mx>();
            }
        }

        /// <summary>
        /// All fields share offset 0, so the struct is 4 bytes and every field views the same
        /// memory. On a little-endian machine, setting Int32Value to 0x01020304 makes ByteValue
        /// read 0x04 and UInt16Value read 0x0304.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct Int32Union
        {
            [FieldOffset(0)]
            public byte ByteValue;

            [FieldOffset(0)]
            public sbyte SByteValue;

            [FieldOffset(0)]
            public ushort UInt16Value;

            [FieldOffset(0)]
            public short Int16Value;

            [FieldOffset(0)]
            public uint UInt32Value;

            [FieldOffset(0)]
            public int Int32Value;
        }

        /// <summary>
        /// The same overlay over 8 bytes. Writing -1 to Int64Value reads back as 4294967295 in
        /// UInt32Value and -1 in SByteValue on any byte order, because all bits are set.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct Int64Union
        {
            [FieldOffset(0)]
            public byte ByteValue;

            [FieldOffset(0)]
            public sbyte SByteValue;

            [FieldOffset(0)]
            public ushort UInt16Value;

            [FieldOffset(0)]
            public short Int16Value;

            [FieldOffset(0)]
            public uint UInt32Value;

            [FieldOffset(0)]
            public int Int32Value;

            [FieldOffset(0)]
            public ulong UInt64Value;

            [FieldOffset(0)]
            public long Int64Value;
        }

        #region Delegates

        /// <summary>
        /// MethodInvoker takes a target object and an argument array and returns the call's result
        /// boxed as object.
        /// </summary>
        private delegate object MethodInvoker(object target, object[] paramters);

        private delegate object MemberGetter(object target);

        /// <summary>
        /// The memory delegates take native addresses as nint. MemorySetter takes a byte and an int
        /// count, while MemoryCopier takes an unsigned count.
        /// </summary>
        private delegate void MemorySetter(nint destination, byte value, int count);

        private delegate void MemoryCopier(nint source, nint target, uint count);

        #endregion
    }
}
