// Stands in for the Java side of the Android process that runs the 008 binding; no JVM, Android or Java SDK is here.
// - JNI references: a table of local and global handles. Using or deleting a deleted or unknown handle fails, and the
//   local references left open can be counted (JavaSide.LocalReferences): in a JNI frame they would pile up.
// - Classes: the Java classes the binding names (com/telladex/..., and the Android and Java classes it passes along),
//   and one callable-wrapper class per managed type that derives from a bound class or implements a bound interface.
// - Calls by JNI id "name.signature": a call on a callable wrapper reaches the managed override or implementation
//   through the connector of its [Register] (as the wrapper's native methods do); any other call reaches the Java
//   class's own method. A call whose result kind differs from the signature's fails.
// - The SDK's Java classes (com/telladex/...), whose code is absent: their objects keep what is set and return it by
//   name (getX/isX/hasX read field x; setX stores x, and a setter that returns an object returns its own object, as a
//   builder does); build() returns a new object of the returned class with the builder's fields; delete() sets
//   "deleted"; an enum's valueOf/values read its constants; a constructor sets nothing; any other method does nothing
//   and returns 0/false/null. The SDK's content comes from the host (JavaSide.New), as the SDK would hand it out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;
using Java.Interop;

namespace JavaStandIn
{
    /// <summary>
    /// What host code (the example, the tests) does on the Java side: hand out SDK objects and call Java methods.
    /// </summary>
    public static class JavaSide
    {
        /// <summary>
        /// The local references open now.
        /// </summary>
        public static int LocalReferences
        {
            get
            {
                return Jvm.LocalReferences;
            }
        }

        /// <summary>
        /// A new object of a Java class with these field values (strings, maps, primitives, peers, handles), as a local
        /// reference: what the SDK hands to the app.
        /// </summary>
        public static IntPtr New(string javaClass, IDictionary<string, object> fields)
        {
            var created = new JavaObject(Jvm.Class(javaClass), null);
            foreach (var field in fields)
            {
                created.Fields[field.Key] = Jvm.ToJava(field.Value);
            }

            return Jvm.NewRef(created, false);
        }

        /// <summary>
        /// Calls a method on a Java object as Java code does (virtually: a managed override runs). Strings come back
        /// as strings, other objects as new local references.
        /// </summary>
        public static object Call(IntPtr handle, string name, string signature, params object[] args)
        {
            var kinds = Jvm.Kinds(signature);
            var values = args.Select((a, i) => kinds[i] == 'L' ? Jvm.ToJava(a) : Jvm.Convert(a, kinds[i])).ToArray();
            var result = Jvm.Invoke(Jvm.Target(handle), null, name, signature, values);
            var returned = result as JavaObject;
            return returned == null ? result : returned.Value as string ?? (object)Jvm.NewRef(returned, false);
        }
    }

    /// <summary>
    /// A Java object: its class, its fields, and the value of a string, map, array or class.
    /// </summary>
    internal sealed class JavaObject
    {
        public JavaObject(JavaClass javaClass, object value)
        {
            Class = javaClass;
            Value = value;
        }

        public JavaClass Class { get; }

        public object Value { get; }

        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        public Java.Lang.Object Peer { get; set; }
    }

    /// <summary>
    /// A Java class; ManagedType is set for a callable wrapper.
    /// </summary>
    internal sealed class JavaClass
    {
        private JavaObject _object;

        public string Name { get; set; }

        public JavaClass Super { get; set; }

        public List<string> Interfaces { get; } = new List<string>();

        public Type ManagedType { get; set; }

        public Dictionary<string, object> Statics { get; } = new Dictionary<string, object>();

        public JavaObject Object
        {
            get
            {
                return _object ?? (_object = new JavaObject(Jvm.Class("java/lang/Class"), this));
            }
        }

        public bool Is(string name)
        {
            for (var c = this; c != null; c = c.Super)
            {
                if (c.Name == name || c.Interfaces.Any(i => Jvm.Class(i).Is(name)))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// The Java side: references, classes, calls, and the SDK's classes.
    /// </summary>
    internal static class Jvm
    {
        private const string Sdk = "com/telladex/androidx/";

        // "name [super [interface ...]]"; the super is java/lang/Object when not given.
        private static readonly string[] ClassTable =
        {
            "java/lang/Class", "java/lang/String", "java/lang/Enum", "java/util/HashMap", "java/util/Date", "android/os/Parcel",
            "android/content/Intent", "android/content/Context", "android/content/ContextWrapper android/content/Context",
            "android/app/Service android/content/ContextWrapper", "android/content/res/Resources", "android/graphics/Bitmap",
            "android/location/Location", "android/net/Uri",
            "com/google/android/gms/gcm/GcmListenerService android/app/Service",
            "com/google/android/gms/iid/InstanceIDListenerService android/app/Service",
            "com/telladex/android/GcmListenerService com/google/android/gms/gcm/GcmListenerService",
            "com/telladex/android/InstanceIDListenerService com/google/android/gms/iid/InstanceIDListenerService",
            Sdk + "Customer", Sdk + "Customer$Builder", Sdk + "Campaign", Sdk + "WebViewCampaign " + Sdk + "Campaign",
            Sdk + "InAppCampaign " + Sdk + "WebViewCampaign", Sdk + "InboxCampaign " + Sdk + "WebViewCampaign",
            Sdk + "InAppConfiguration", Sdk + "Region", Sdk + "CircularRegion " + Sdk + "Region", Sdk + "Region$Event java/lang/Enum",
            Sdk + "Telladex", Sdk + "Telladex$InAppMessageDismissButtonLocation java/lang/Enum", Sdk + "AnalyticsListener",
            Sdk + "CallToActionListener", Sdk + "CallToActionListenerV2 java/lang/Object " + Sdk + "CallToActionListener",
            Sdk + "LocationListener", Sdk + "InboxRefreshListener",
            Sdk + "CallToActionListenerAdapter java/lang/Object " + Sdk + "CallToActionListener",
            Sdk + "CallToActionListenerAdapterV2 " + Sdk + "CallToActionListenerAdapter " + Sdk + "CallToActionListenerV2",
        };

        private static readonly object _lock = new object();
        private static readonly Dictionary<IntPtr, (JavaObject Target, bool Global)> _refs = new Dictionary<IntPtr, (JavaObject, bool)>();
        private static readonly Dictionary<string, JavaClass> _classes = new Dictionary<string, JavaClass>();
        private static readonly List<(string Name, string Signature)> _methodIds = new List<(string, string)>();
        private static readonly Dictionary<string, List<Type>> _bound = new Dictionary<string, List<Type>>();
        private static readonly HashSet<Assembly> _scanned = new HashSet<Assembly>();
        private static long _lastHandle = 0x1000;

        static Jvm()
        {
            _classes["java/lang/Object"] = new JavaClass { Name = "java/lang/Object" };
            foreach (var parts in ClassTable.Select(line => line.Split(' ')))
            {
                _classes[parts[0]] = new JavaClass { Name = parts[0] };
            }

            foreach (var parts in ClassTable.Select(line => line.Split(' ')))
            {
                _classes[parts[0]].Super = _classes[parts.Length > 1 ? parts[1] : "java/lang/Object"];
                _classes[parts[0]].Interfaces.AddRange(parts.Skip(2));
            }

            // The constants the binding reads (Region.Event.Enter/Exit).
            var events = _classes[Sdk + "Region$Event"];
            foreach (var constant in new[] { "ENTER", "EXIT" })
            {
                events.Statics[constant] = new JavaObject(events, constant);
            }
        }

        public static int LocalReferences
        {
            get
            {
                lock (_lock)
                {
                    return _refs.Values.Count(r => !r.Global);
                }
            }
        }

        public static IntPtr NewRef(JavaObject target, bool global)
        {
            if (target == null)
            {
                return IntPtr.Zero;
            }

            lock (_lock)
            {
                var handle = (IntPtr)(++_lastHandle * 8);
                _refs[handle] = (target, global);
                return handle;
            }
        }

        public static JniObjectReference Local(object target)
        {
            return new JniObjectReference(NewRef((JavaObject)target, false));
        }

        public static JavaObject Target(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }

            lock (_lock)
            {
                if (!_refs.TryGetValue(handle, out var reference))
                {
                    throw new InvalidOperationException($"JNI: use of a deleted or unknown reference 0x{handle:x}");
                }

                return reference.Target;
            }
        }

        public static void Delete(IntPtr handle, bool global)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }

            lock (_lock)
            {
                if (!_refs.TryGetValue(handle, out var reference) || reference.Global != global)
                {
                    throw new InvalidOperationException($"JNI: delete of a deleted or unknown {(global ? "global" : "local")} reference 0x{handle:x}");
                }

                _refs.Remove(handle);
            }
        }

        public static void Release(IntPtr handle, JniHandleOwnership transfer)
        {
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                Delete(handle, transfer == JniHandleOwnership.TransferGlobalRef);
            }
        }

        public static JavaClass Class(string name)
        {
            lock (_lock)
            {
                if (!_classes.TryGetValue(name, out var javaClass))
                {
                    if (!name.StartsWith("["))
                    {
                        throw new TypeLoadException("java.lang.NoClassDefFoundError: " + name);
                    }

                    javaClass = _classes[name] = new JavaClass { Name = name, Super = _classes["java/lang/Object"] };
                }

                return javaClass;
            }
        }

        /// <summary>
        /// The Java class of a managed type: its bound class, or its callable wrapper.
        /// </summary>
        public static JavaClass ClassFor(Type type)
        {
            if (!IsManaged(type))
            {
                return Class(type.GetCustomAttribute<RegisterAttribute>(false).Name);
            }

            var name = "managed/" + type.FullName.Replace('.', '/');
            lock (_lock)
            {
                if (!_classes.TryGetValue(name, out var wrapper))
                {
                    wrapper = _classes[name] = new JavaClass { Name = name, Super = ClassFor(type.BaseType), ManagedType = type };
                    wrapper.Interfaces.AddRange(type.GetInterfaces().Select(i => i.GetCustomAttribute<RegisterAttribute>(false)?.Name).Where(i => i != null));
                }

                return wrapper;
            }
        }

        public static JavaObject String(string text)
        {
            return text == null ? null : new JavaObject(Class("java/lang/String"), text);
        }

        public static IntPtr NewMap(Dictionary<object, object> entries)
        {
            return NewRef(new JavaObject(Class("java/util/HashMap"), entries), false);
        }

        public static Dictionary<object, object> Map(IntPtr handle, JniHandleOwnership transfer)
        {
            var map = (Dictionary<object, object>)Target(handle)?.Value;
            Release(handle, transfer);
            return map;
        }

        /// <summary>
        /// A host value on the Java side (a handle or peer is the object it refers to).
        /// </summary>
        public static object ToJava(object value)
        {
            switch (value)
            {
                case string text:
                    return String(text);
                case IDictionary dictionary:
                    return new JavaObject(Class("java/util/HashMap"), dictionary.Keys.Cast<object>().ToDictionary(k => k, k => dictionary[k]));
                case IJavaObject peer:
                    return Target(peer.Handle);
                case IntPtr handle:
                    return Target(handle);
                default:
                    return value;
            }
        }

        public static IntPtr MethodId(JavaClass javaClass, string name, string signature)
        {
            lock (_lock)
            {
                _methodIds.Add((name, signature));
                return (IntPtr)_methodIds.Count;
            }
        }

        public static (string Name, string Signature) Method(IntPtr methodId)
        {
            lock (_lock)
            {
                return _methodIds[(int)methodId - 1];
            }
        }

        /// <summary>
        /// Splits "name.signature" and checks the kind of its result (or field type) against the call's.
        /// </summary>
        public static void Split(string encodedMember, char kind, out string name, out string signature)
        {
            var dot = encodedMember.IndexOf('.');
            name = encodedMember.Substring(0, dot);
            signature = encodedMember.Substring(dot + 1);
            var type = signature.Substring(signature.IndexOf(')') + 1);
            if ((type[0] == '[' ? 'L' : type[0]) != kind)
            {
                throw new InvalidOperationException($"JNI: {encodedMember} called as a '{kind}' member");
            }
        }

        /// <summary>
        /// The kinds of a signature's parameters: Z, I, J, F, D, or L for any reference.
        /// </summary>
        public static List<char> Kinds(string signature)
        {
            var kinds = new List<char>();
            for (var i = 1; signature[i] != ')'; i++)
            {
                var array = signature[i] == '[';
                while (signature[i] == '[')
                {
                    i++;
                }

                kinds.Add(array ? 'L' : signature[i]);
                if (signature[i] == 'L')
                {
                    i = signature.IndexOf(';', i);
                }
            }

            return kinds;
        }

        public static unsafe object[] Arguments(string signature, JniArgumentValue* parameters)
        {
            return Kinds(signature).Select((kind, i) =>
            {
                switch (kind)
                {
                    case 'Z': return parameters[i].Z;
                    case 'I': return parameters[i].I;
                    case 'J': return parameters[i].J;
                    case 'F': return parameters[i].F;
                    case 'D': return parameters[i].D;
                    default: return (object)Target(parameters[i].L);
                }
            }).ToArray();
        }

        /// <summary>
        /// A value as the kind of a signature or field type ('L' leaves it as it is; null is the kind's default).
        /// </summary>
        public static object Convert(object value, char kind)
        {
            switch (kind)
            {
                case 'Z': return value != null && System.Convert.ToBoolean(value);
                case 'I': return value == null ? 0 : System.Convert.ToInt32(value);
                case 'J': return value == null ? 0L : System.Convert.ToInt64(value);
                case 'F': return value == null ? 0f : System.Convert.ToSingle(value);
                case 'D': return value == null ? 0d : System.Convert.ToDouble(value);
                case 'V': return null;
                default: return value;
            }
        }

        public static object GetField(IJavaPeerable self, string encodedMember, char kind)
        {
            Target(self.PeerReference.Handle).Fields.TryGetValue(Field(encodedMember, kind), out var value);
            return Convert(value, kind);
        }

        public static void SetField(IJavaPeerable self, string encodedMember, char kind, object value)
        {
            Target(self.PeerReference.Handle).Fields[Field(encodedMember, kind)] = value;
        }

        /// <summary>
        /// The name in "name.type", the type checked against the access's kind.
        /// </summary>
        private static string Field(string encodedMember, char kind)
        {
            var dot = encodedMember.IndexOf('.');
            if ((encodedMember[dot + 1] == '[' ? 'L' : encodedMember[dot + 1]) != kind)
            {
                throw new InvalidOperationException($"JNI: field {encodedMember} accessed as '{kind}'");
            }

            return encodedMember.Substring(0, dot);
        }

        /// <summary>
        /// A call on the Java side: virtual when declared is null (self's class decides), else the declared class's
        /// own method (a non-virtual or static call).
        /// </summary>
        public static object Invoke(JavaObject self, JavaClass declared, string name, string signature, object[] args)
        {
            if (declared == null)
            {
                if (self == null)
                {
                    throw new NullReferenceException($"java.lang.NullPointerException: {name}{signature} on null");
                }

                if (self.Class.ManagedType != null && TryManaged(self, name, signature, args, out var result))
                {
                    return result;
                }

                declared = self.Class;
                while (declared.ManagedType != null)
                {
                    declared = declared.Super;
                }
            }

            return Java(self, declared, name, signature, args);
        }

        /// <summary>
        /// The managed peer of a Java object: the one it has, or a new one made by the (handle, transfer) constructor
        /// of the binding type of its class (or of the wanted interface's invoker).
        /// </summary>
        public static object PeerOf(IntPtr handle, JniHandleOwnership transfer, Type wanted)
        {
            var target = Target(handle);
            if (target == null)
            {
                return null;
            }

            if (target.Peer != null)
            {
                Release(handle, transfer);
                return target.Peer;
            }

            try
            {
                return Activator.CreateInstance(BindingType(target.Class, wanted), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static IntPtr Adopt(Java.Lang.Object peer, IntPtr handle, JniHandleOwnership transfer)
        {
            var target = Target(handle);
            if (target == null)
            {
                return IntPtr.Zero;
            }

            var global = transfer == JniHandleOwnership.TransferGlobalRef ? handle : NewRef(target, true);
            if (transfer == JniHandleOwnership.TransferLocalRef)
            {
                Delete(handle, false);
            }

            target.Peer = peer;
            return global;
        }

        public static void Forget(Java.Lang.Object peer, IntPtr handle)
        {
            var target = Target(handle);
            if (target != null && target.Peer == peer)
            {
                target.Peer = null;
            }

            Delete(handle, true);
        }

        private static bool IsManaged(Type type)
        {
            return type.GetCustomAttribute<RegisterAttribute>(false)?.DoNotGenerateAcw != true;
        }

        private static Type BindingType(JavaClass javaClass, Type wanted)
        {
            lock (_lock)
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => _scanned.Add(a)))
                {
                    if (assembly == typeof(Jvm).Assembly || assembly.GetReferencedAssemblies().Any(a => a.Name == typeof(Jvm).Assembly.GetName().Name))
                    {
                        foreach (var type in assembly.GetTypes().Where(t => !t.IsInterface && !IsManaged(t)))
                        {
                            var name = type.GetCustomAttribute<RegisterAttribute>(false).Name;
                            (_bound.TryGetValue(name, out var types) ? types : _bound[name] = new List<Type>()).Add(type);
                        }
                    }
                }
            }

            for (var c = javaClass; c != null; c = c.Super)
            {
                foreach (var name in new[] { c.Name }.Concat(c.Interfaces))
                {
                    var type = _bound.TryGetValue(name, out var types) ? types.FirstOrDefault(wanted.IsAssignableFrom) : null;
                    if (type != null)
                    {
                        return type.IsAbstract ? type.Assembly.GetType(type.FullName + "Invoker", true) : type;
                    }
                }
            }

            var invoker = wanted.IsInterface ? wanted.GetCustomAttribute<RegisterAttribute>(false)?.Connector : null;
            if (invoker != null)
            {
                return wanted.Assembly.GetType(invoker, true);
            }

            if (wanted.IsAbstract)
            {
                throw new InvalidCastException($"no binding of {javaClass.Name} is a {wanted}");
            }

            return wanted;
        }

        /// <summary>
        /// A callable wrapper's native method: the managed override or implementation of the Java method, reached
        /// through its connector, with the arguments as local references of the call's frame.
        /// </summary>
        private static bool TryManaged(JavaObject self, string name, string signature, object[] args, out object result)
        {
            result = null;
            var type = self.Class.ManagedType;
            var classes = new List<Type>();
            for (var t = type; t != null; t = t.BaseType)
            {
                classes.Add(t);
            }

            foreach (var declaring in classes.Concat(type.GetInterfaces()))
            {
                foreach (var method in declaring.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var register = method.GetCustomAttribute<RegisterAttribute>(false);
                    if (register == null || register.Name != name || register.Signature != signature || string.IsNullOrEmpty(register.Connector))
                    {
                        continue;
                    }

                    if (declaring.IsInterface ? !IsManaged(Implementation(type, declaring, method).DeclaringType) : !Overridden(type, method))
                    {
                        return false;
                    }

                    var connector = register.Connector.Split(new[] { ':' }, 2);
                    var holder = connector.Length > 1 ? Type.GetType(connector[1].Trim(), true) : declaring;
                    var handler = (Delegate)holder.GetMethod(connector[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
                    result = CallManaged(handler, self, signature, args);
                    return true;
                }
            }

            return false;
        }

        private static MethodInfo Implementation(Type type, Type declaring, MethodInfo method)
        {
            var map = type.GetInterfaceMap(declaring);
            return map.TargetMethods[Array.IndexOf(map.InterfaceMethods, method)];
        }

        private static bool Overridden(Type type, MethodInfo method)
        {
            var definition = method.GetBaseDefinition();
            for (var t = type; IsManaged(t); t = t.BaseType)
            {
                if (t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(m => m.GetBaseDefinition().HasSameMetadataDefinitionAs(definition)))
                {
                    return true;
                }
            }

            return false;
        }

        private static object CallManaged(Delegate handler, JavaObject self, string signature, object[] args)
        {
            var kinds = Kinds(signature);
            var frame = new List<IntPtr> { NewRef(self, false) };
            var values = new List<object> { IntPtr.Zero, frame[0] };
            for (var i = 0; i < args.Length; i++)
            {
                if (kinds[i] == 'L')
                {
                    var handle = NewRef((JavaObject)args[i], false);
                    frame.Add(handle);
                    values.Add(handle);
                }
                else
                {
                    values.Add(args[i]);
                }
            }

            try
            {
                var returned = handler.DynamicInvoke(values.ToArray());
                var type = signature.Substring(signature.IndexOf(')') + 1);
                if (type[0] != 'L' && type[0] != '[')
                {
                    return returned;
                }

                var result = Target((IntPtr)returned);
                Delete((IntPtr)returned, false);
                return result;
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                // The frame ends: its local references go.
                frame.Where(h => h != IntPtr.Zero).ToList().ForEach(h => Delete(h, false));
            }
        }

        /// <summary>
        /// The Java class's own method (the SDK's classes as described at the top).
        /// </summary>
        private static object Java(JavaObject self, JavaClass declared, string name, string signature, object[] args)
        {
            var returns = signature.Substring(signature.IndexOf(')') + 1);
            if (!declared.Name.StartsWith("com/telladex/"))
            {
                throw new MissingMethodException($"java.lang.NoSuchMethodError: {declared.Name}.{name}{signature}");
            }

            switch (name)
            {
                case "build":
                    var built = new JavaObject(Class(returns.Substring(1, returns.Length - 2)), null);
                    foreach (var field in self.Fields)
                    {
                        built.Fields[field.Key] = field.Value;
                    }

                    return built;
                case "delete":
                    self.Fields["deleted"] = true;
                    return null;
                case "values":
                    return new JavaObject(Class(returns), declared.Statics.Values.Cast<JavaObject>().ToArray());
                case "valueOf":
                    var constantName = (string)((JavaObject)args[0])?.Value;
                    if (constantName == null || !declared.Statics.TryGetValue(constantName, out var constant))
                    {
                        throw new ArgumentException($"java.lang.IllegalArgumentException: No enum constant {declared.Name}.{constantName}");
                    }

                    return constant;
            }

            foreach (var prefix in new[] { "get", "is", "has" })
            {
                if (name.Length > prefix.Length && name.StartsWith(prefix) && char.IsUpper(name[prefix.Length]) && returns != "V")
                {
                    self.Fields.TryGetValue(Property(name, prefix), out var value);
                    return Convert(value, returns[0]);
                }
            }

            if (name.Length > 3 && name.StartsWith("set") && char.IsUpper(name[3]) && args.Length > 0)
            {
                self.Fields[Property(name, "set")] = args[args.Length - 1];
                return returns == "V" ? null : self;
            }

            return Convert(null, returns[0]);
        }

        private static string Property(string name, string prefix)
        {
            return char.ToLowerInvariant(name[prefix.Length]) + name.Substring(prefix.Length + 1);
        }
    }
}
