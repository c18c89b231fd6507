using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Reflection;
using System.IO;
using System.Diagnostics;

namespace CyraNia.Utilities.Reflection
{
    public class Helper
    {
        #region Attribute
        /// <summary>
        /// Every handler attached through AddEventHandler is recorded here so it can be removed
        /// later; the list is static and shared by all callers.
        /// </summary>
        private static List<AttachedEventHandlers> _handlers = new List<AttachedEventHandlers>();
        #region string LastError
        /// <summary>
        /// Set to an empty string on success and to the exception message on failure by most
        /// members here, so read it right after the call.
        /// </summary>
        private static string _lastError;
        public static string LastError
        {
            get { return _lastError; }
            set { _lastError = value; }
        }
        #endregion
        /// <summary>
        /// Looks for AssemblyName plus ".DLL" in the folder of StartupPath, so StartupPath is
        /// expected to be a file path, not a folder; returns null when the file is absent.
        /// </summary>
        public static object LoadAssembly(string StartupPath, string AssemblyName, string TypeName)
        {
            string FullFilename = AssemblyName + ".dll";
            string DirectoryPath = Path.GetDirectoryName(StartupPath);
            string SearchFile = Path.Combine(DirectoryPath, FullFilename);
            if (File.Exists(SearchFile))
            {
                return LoadAssemblyType(Assembly.LoadFile(SearchFile), TypeName, null);
            }
            return null;
        }

        /// <summary>
        /// The assembly itself, for callers that create its types later with LoadAssemblyType.
        /// </summary>
        public static object LoadAssembly(string StartupPath, string AssemblyName)
        {
            return LoadAssembly(StartupPath, AssemblyName, null);
        }

        public static object LoadAssembly(byte[] stream, string TypeName)
        {
            return LoadAssemblyType(Assembly.Load(stream), TypeName, null);
        }

        /// <summary>
        /// A type name not found in the assembly makes GetType return null, and CreateInstance then
        /// throws; a null args array selects the parameterless constructor.
        /// </summary>
        public static object LoadAssemblyType(Assembly asm, string TypeName, object[] args)
        {
            if (asm != null)
            {
                if (string.IsNullOrEmpty(TypeName))
                    return asm;
                Type type = asm.GetType(TypeName);
                return Activator.CreateInstance(type, args);
            }
            return null;
        }


        /// <summary>
        /// Public instance properties only; any failure, including a missing property or a null
        /// obj, returns null and records the message in LastError.
        /// </summary>
        public static object GetPropertyValue(object obj, string Name)
        {
            try
            {
                Type type = obj.GetType();
                PropertyInfo prop = FindProperty(type, Name);
                object value = prop.GetValue(obj, null);
                _lastError = "";
                return value;
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                Debug.Print("Reflection: GetPropertyValue('" + Name + "') Exception = " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Like GetPropertyValue; with a type given, the value is converted to it (an enum from
        /// its number, a nullable to its underlying type).
        /// </summary>
        public static object GetProperty(object obj, string Name)
        {
            return GetProperty(obj, Name, null);
        }

        public static object GetProperty(object obj, string Name, Type type)
        {
            return ConvertValue(GetPropertyValue(obj, Name), type);
        }

        /// <summary>
        /// Like SetPropertyValue; the value is first converted to the property's own type, so an
        /// enum can be written to an int property and back.
        /// </summary>
        public static void SetProperty(object obj, string Name, object Value)
        {
            try
            {
                PropertyInfo prop = FindProperty(obj.GetType(), Name);
                prop.SetValue(obj, ConvertValue(Value, prop.PropertyType), null);
                _lastError = "";
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                Debug.Print("Reflection: SetProperty('" + Name + "') Exception = " + ex.Message);
            }
        }

        /// <summary>
        /// The declared type of a public property; null when obj has no such property.
        /// </summary>
        public static Type GetType(object obj, string Name)
        {
            PropertyInfo prop = FindProperty(obj.GetType(), Name);
            return prop == null ? null : prop.PropertyType;
        }

        /// <summary>
        /// The public instance property of that name nearest to the object's own type, so that a
        /// property hidden with "new" (DbCommand.Parameters in the ADO.NET drivers) is no
        /// ambiguous match.
        /// </summary>
        private static PropertyInfo FindProperty(Type type, string Name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo prop = t.GetProperty(Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (prop != null)
                    return prop;
            }
            return null;
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null || type == null || type.IsInstanceOfType(value))
                return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
                return Enum.ToObject(target, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return Convert.ChangeType(value, target);
            return value;
        }

        public static void SetPropertyValue(object obj, string Name, object Value)
        {
            try
            {
                Type type = obj.GetType();
                PropertyInfo prop = FindProperty(type, Name);
                prop.SetValue(obj, Value, null);
                _lastError = "";
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                Debug.Print("Reflection: SetPropertyValue('" + Name + "') Exception = " + ex.Message);
            }
        }

        /// <summary>
        /// Wraps the single argument in a one-element array.
        /// </summary>
        public static object InvokeMember(object obj, string Name, object param)
        {
            return InvokeMember(obj, Name, new object[] { param });
        }

        public static object InvokeMember(object obj, string Name, object[] param)
        {
            try
            {
                Type type = obj.GetType();
                // The binder picks the overload that fits the arguments (GetMethod(Name) alone
                // fails on overloaded methods such as ExecuteScalar()/ExecuteScalar(behavior)).
                object value = null;
                value = type.InvokeMember(Name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, obj, param);
                _lastError = "";
                return value;
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                Debug.Print("Reflection: InvokeMember('" + Name + "') Exception = " + ex.Message);
            }
            return null;
        }

        public static object InvokeStaticMember(System.Type type, string Name, object[] param)
        {
            try
            {
                // Finds only non-public static methods.
                MethodInfo method = type.GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Static);
                object value = null;
                value = method.Invoke(type, param);
                _lastError = "";
                return value;
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                Debug.Print("Reflection: InvokeStaticMember('" + Name + "') Exception = " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Leaves LastError null whether or not the call succeeds.
        /// </summary>
        public static object InvokeMemberNoEx(object obj, string Name, object[] param)
        {
            try
            {
                Type type = obj.GetType();
                MethodInfo method = type.GetMethod(Name);
                return method.Invoke(obj, param);
            }
            catch (Exception ex)
            {
                Debug.Print("Reflection: InvokeMemberNoEx('" + Name + "') Exception = " + ex.Message);
            }
            _lastError = null;
            return null;
        }

        public static void AddEventHandler(object parentObj, string eventName, object childObj, string callbackMember)
        {
            try
            {
                // The callback is bound by name to an instance method of childObj and must match
                // the event's delegate signature.
                Delegate myDelegate = Delegate.CreateDelegate(parentObj.GetType().GetEvent(eventName).EventHandlerType, childObj, callbackMember);
                MethodInfo addHandler = parentObj.GetType().GetEvent(eventName).GetAddMethod();
                Object[] addHandlerArgs = { myDelegate };
                addHandler.Invoke(parentObj, addHandlerArgs);
                _lastError = "";

                // Record the exact delegate, because removing a handler needs that same delegate
                // instance.
                AttachedEventHandlers ehList = new AttachedEventHandlers();
                ehList.ParentObject = parentObj;
                ehList.ObjectEvent = parentObj.GetType().GetEvent(eventName);
                ehList.ObjectDelegate = myDelegate;
                _handlers.Add(ehList);
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                Debug.Print("Reflection: AddEventHandler(" + eventName + ") Exception = " + ex.Message);
            }
        }

        /// <summary>
        /// Matches by the parent instance, not just its type, and removes only the first matching
        /// record; leaving the loop right after Remove keeps the enumerator from being used after
        /// the list changes.
        /// </summary>
        public static void RemoveEventHandler(object parentObj, string eventName)
        {
            try
            {
                foreach (AttachedEventHandlers ehnd in _handlers)
                {
                    if (ehnd.ParentObject == parentObj && ehnd.ObjectEvent.Name == eventName)
                    {
                        EventInfo eventinfo = ehnd.ParentObject.GetType().GetEvent(eventName);
                        MethodInfo removeHandler = eventinfo.GetRemoveMethod();
                        Object[] removeHandlerArgs = { ehnd.ObjectDelegate };
                        removeHandler.Invoke(ehnd.ParentObject, removeHandlerArgs);
                        _handlers.Remove(ehnd);
                        break;
                    }
                }
                _lastError = "";
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                Debug.Print("Reflection: RemoveEventHandler(" + eventName + ") Exception = " + ex.Message);
            }
        }

        /// <summary>
        /// Records to drop are collected first and removed after the loop, since removing while
        /// enumerating would throw.
        /// </summary>
        public static void RemoveEventHandlers(object parentObj)
        {
            try
            {
                List<AttachedEventHandlers> rQueue = new List<AttachedEventHandlers>();
                foreach (AttachedEventHandlers ehnd in _handlers)
                {
                    if (ehnd.ParentObject == parentObj)
                    {
                        EventInfo eventinfo = ehnd.ParentObject.GetType().GetEvent(ehnd.ObjectEvent.Name);
                        MethodInfo removeHandler = eventinfo.GetRemoveMethod();
                        Object[] removeHandlerArgs = { ehnd.ObjectDelegate };
                        removeHandler.Invoke(ehnd.ParentObject, removeHandlerArgs);
                        rQueue.Add(ehnd);
                    }
                }
                foreach (AttachedEventHandlers ehnd in rQueue)
                    _handlers.Remove(ehnd);
                rQueue.Clear();
                _lastError = "";
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                Debug.Print("Reflection: RemoveEventHandlers() Exception = " + ex.Message);
            }
        }

        /// <summary>
        /// Copies child (the first argument, the source) into parent. Copies only properties declared
        /// on the child's own type, not inherited ones, and of those only the ones parent has (a
        /// response copied into its base-typed request); skips indexers and properties without
        /// both a getter and a setter; value types and strings, also when held in an object-typed
        /// property, are assigned directly.
        /// </summary>
        public static void CopyObject(object child, object parent)
        {
            PropertyInfo[] pi = child.GetType().GetProperties();
            foreach (PropertyInfo p in pi)
            {
                if (p.DeclaringType == child.GetType() && p.DeclaringType.IsInstanceOfType(parent) && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    object value = p.GetValue(child, null);
                    Type valType = p.PropertyType;
                    if (valType.IsValueType || valType == typeof(string) || value is ValueType || value is string)
                    {
                        p.SetValue(parent, value, null);
                        continue;
                    }
                    // Reference-typed properties get a fresh instance and are copied recursively,
                    // so the property type needs a parameterless constructor.
                    object copyValue = Activator.CreateInstance(valType);
                    if (value != null)
                        CopyObject(value, copyValue);
                    p.SetValue(parent, copyValue, null);
                }
            }
        }

        /// <summary>
        /// Refills parent (the second argument, the caller's list) in place with copies of the items
        /// of child (the first argument, the source). Each copy has its source item's type, which
        /// needs a parameterless constructor and must fit parent's item type.
        /// </summary>
        public static void CopyListObject(object child, object parent)
        {
            IList pCopy = (IList)parent;
            pCopy.Clear();
            int indx = 0;
            // First pass makes a blank item of each source item's type at the same index.
            foreach (object item in (IEnumerable<object>)child)
            {
                pCopy.Insert(indx,Activator.CreateInstance(item.GetType()));
                ++indx;
            }
            indx = 0;
            // Second pass fills each blank item from the source item at that index.
            foreach (object item in (IEnumerable<object>)child)
            {
                object child2 = pCopy[indx];
                // The blank item has the source item's type, so this is CopyObject's copy.
                CopyObject(item, child2);
                ++indx;
            }
        }
        #endregion
    }

    public class AttachedEventHandlers
    {
        private object _parentObject;
        public object ParentObject
        {
            get { return _parentObject; }
            set { _parentObject = value; }
        }
        private EventInfo _childEvent;
        public EventInfo ObjectEvent
        {
            get { return _childEvent; }
            set { _childEvent = value; }
        }
        private Delegate _childDelegate;
        public Delegate ObjectDelegate
        {
            get { return _childDelegate; }
            set { _childDelegate = value; }
        }
    }
}
