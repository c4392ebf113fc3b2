// Stands in for the Android.Runtime types of Mono.Android that the 008 binding uses ([Register], JNIEnv, JValue,
// JavaDictionary, ...), only the members it calls, on the Java side stand-in (JavaSide.cs). JavaDictionary hands out a
// copy of the Java map, not a live view of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Java.Interop;
using JavaStandIn;

namespace Android.Runtime
{
    /// <summary>
    /// Binds a managed type or member to a Java one: (JNI name) or (name, signature, connector).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        /// <summary>Binds to a Java class, interface or field.</summary>
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        /// <summary>Binds to a Java method; the connector names the method that gives the Java-to-managed delegate.</summary>
        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        /// <summary>The Java name.</summary>
        public string Name { get; }

        /// <summary>The JNI signature.</summary>
        public string Signature { get; }

        /// <summary>The connector ("handler" or "handler:type, assembly"); for an interface, its invoker type.</summary>
        public string Connector { get; }

        /// <summary>The type binds an existing Java class (no callable wrapper is made for it).</summary>
        public bool DoNotGenerateAcw { get; set; }
    }

    /// <summary>
    /// Marks an int bound as an enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// What happens to a handle handed over.
    /// </summary>
    public enum JniHandleOwnership
    {
        /// <summary>The handle stays the caller's.</summary>
        DoNotTransfer = 0,

        /// <summary>The local reference is released after use.</summary>
        TransferLocalRef = 1,

        /// <summary>The global reference is taken over.</summary>
        TransferGlobalRef = 2,
    }

    /// <summary>
    /// An object with a Java peer.
    /// </summary>
    public interface IJavaObject : IDisposable
    {
        /// <summary>The peer's reference.</summary>
        IntPtr Handle { get; }
    }

    /// <summary>
    /// A JNI argument (same layout as JniArgumentValue).
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] private JniArgumentValue _value;

        /// <summary>A Java boolean.</summary>
        public JValue(bool value)
        {
            _value = new JniArgumentValue(value);
        }

        /// <summary>A Java long.</summary>
        public JValue(long value)
        {
            _value = default;
            _value.J = value;
        }

        /// <summary>A Java reference.</summary>
        public JValue(IntPtr value)
        {
            _value = new JniArgumentValue(value);
        }
    }

    /// <summary>
    /// The member table of a class bound by Mono.Android.
    /// </summary>
    public class XAPeerMembers : JniPeerMembers
    {
        /// <summary>The members of that Java class.</summary>
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    /// <summary>
    /// Makes the delegates Java calls managed code through.
    /// </summary>
    public static class JNINativeWrapper
    {
        /// <summary>The delegate itself: an exception thrown by managed code reaches the Java side's caller.</summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    /// <summary>
    /// A Java map as a dictionary (non-generic).
    /// </summary>
    public class JavaDictionary : Hashtable
    {
        /// <summary>A copy of the Java map; null for a null reference.</summary>
        public static IDictionary FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var map = Jvm.Map(handle, transfer);
            if (map == null)
            {
                return null;
            }

            var dictionary = new JavaDictionary();
            foreach (var entry in map)
            {
                dictionary[entry.Key] = entry.Value;
            }

            return dictionary;
        }

        /// <summary>A new Java map with the entries, as a local reference; zero for null.</summary>
        public static IntPtr ToLocalJniHandle(IDictionary dictionary)
        {
            return dictionary == null ? IntPtr.Zero : Jvm.NewMap(dictionary.Keys.Cast<object>().ToDictionary(k => k, k => dictionary[k]));
        }
    }

    /// <summary>
    /// A Java map as a dictionary.
    /// </summary>
    public class JavaDictionary<K, V> : Dictionary<K, V>
    {
        /// <summary>A copy of the Java map; null for a null reference.</summary>
        public static JavaDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var map = Jvm.Map(handle, transfer);
            if (map == null)
            {
                return null;
            }

            var dictionary = new JavaDictionary<K, V>();
            foreach (var entry in map)
            {
                dictionary[(K)entry.Key] = (V)entry.Value;
            }

            return dictionary;
        }

        /// <summary>A new Java map with the entries, as a local reference; zero for null.</summary>
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary)
        {
            return dictionary == null ? IntPtr.Zero : Jvm.NewMap(dictionary.ToDictionary(e => (object)e.Key, e => (object)e.Value));
        }
    }

    /// <summary>
    /// The JNI functions.
    /// </summary>
    public static class JNIEnv
    {
        /// <summary>The text of a Java string; null for a null reference.</summary>
        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var text = (string)Jvm.Target(value)?.Value;
            Jvm.Release(value, transfer);
            return text;
        }

        /// <summary>A new Java string as a local reference; zero for null.</summary>
        public static IntPtr NewString(string text)
        {
            return text == null ? IntPtr.Zero : Jvm.NewRef(Jvm.String(text), false);
        }

        /// <summary>Releases a local reference.</summary>
        public static void DeleteLocalRef(IntPtr handle)
        {
            Jvm.Delete(handle, false);
        }

        /// <summary>A new global reference to the object.</summary>
        public static IntPtr NewGlobalRef(IntPtr handle)
        {
            return Jvm.NewRef(Jvm.Target(handle), true);
        }

        /// <summary>Releases a global reference.</summary>
        public static void DeleteGlobalRef(IntPtr handle)
        {
            Jvm.Delete(handle, true);
        }

        /// <summary>A new local reference to the peer; zero for null.</summary>
        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : Jvm.NewRef(Jvm.Target(value.Handle), false);
        }

        /// <summary>The class of that JNI name, as a global reference kept in the cache.</summary>
        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
            {
                cachedJniClassHandle = Jvm.NewRef(Jvm.Class(classname).Object, true);
            }

            return cachedJniClassHandle;
        }

        /// <summary>The id of a method of the class.</summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            return Jvm.MethodId((JavaClass)Jvm.Target(kls).Value, name, signature);
        }

        /// <summary>Makes the Java object of a managed type (its callable wrapper, or its bound class).</summary>
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] parameters)
        {
            return Jvm.NewRef(new JavaObject(Jvm.ClassFor(type), null), false);
        }

        /// <summary>Makes a Java object of the class.</summary>
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] parameters)
        {
            return Jvm.NewRef(new JavaObject((JavaClass)Jvm.Target(jclass).Value, null), false);
        }

        /// <summary>Ends the construction (the constructors of the Java side set nothing).</summary>
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] parameters)
        {
        }

        /// <summary>Ends the construction (the constructors of the Java side set nothing).</summary>
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] parameters)
        {
        }

        /// <summary>Calls a void method without arguments, virtually.</summary>
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
            CallVoidMethod(jobject, jmethod, null);
        }

        /// <summary>Calls a void method, virtually.</summary>
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            var (name, signature) = Jvm.Method(jmethod);
            Jvm.Invoke(Jvm.Target(jobject), null, name, signature, Jvm.Arguments(signature, (JniArgumentValue*)parms));
        }

        /// <summary>A managed copy of a Java array; null for a null reference.</summary>
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            var elements = (JavaObject[])Jvm.Target(array_ptr)?.Value;
            if (elements == null)
            {
                return null;
            }

            var array = Array.CreateInstance(element_type, elements.Length);
            for (var i = 0; i < elements.Length; i++)
            {
                array.SetValue(element_type == typeof(string) ? elements[i]?.Value : Jvm.PeerOf(Jvm.NewRef(elements[i], false), JniHandleOwnership.TransferLocalRef, element_type), i);
            }

            Jvm.Release(array_ptr, transfer);
            return array;
        }

        /// <summary>A new Java String[] as a local reference; zero for null.</summary>
        public static IntPtr NewArray(string[] array)
        {
            return array == null ? IntPtr.Zero : Jvm.NewRef(new JavaObject(Jvm.Class("[Ljava/lang/String;"), array.Select(Jvm.String).ToArray()), false);
        }

        /// <summary>Copies a Java String[] into the managed array.</summary>
        public static void CopyArray(IntPtr src, string[] dest)
        {
            var elements = (JavaObject[])Jvm.Target(src).Value;
            for (var i = 0; i < dest.Length; i++)
            {
                dest[i] = (string)elements[i]?.Value;
            }
        }

        /// <summary>The object is of the class (or implements it).</summary>
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
        {
            return Jvm.Target(obj).Class.Is(((JavaClass)Jvm.Target(clazz).Value).Name);
        }

        /// <summary>The object's class as a local reference.</summary>
        public static IntPtr GetObjectClass(IntPtr jobject)
        {
            return Jvm.NewRef(Jvm.Target(jobject).Class.Object, false);
        }

        /// <summary>The Java name of the object's class.</summary>
        public static string GetClassNameFromInstance(IntPtr jobject)
        {
            return Jvm.Target(jobject).Class.Name.Replace('/', '.');
        }
    }
}
