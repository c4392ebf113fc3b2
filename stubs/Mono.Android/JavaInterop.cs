// Stands in for the Java.Interop types that the 008 binding uses (JniPeerMembers and its method and field tables, the
// JNI argument and reference structs, IJavaPeerable), only the members it calls. Each call is handed to the Java side
// stand-in (JavaSide.cs) by its JNI id "name.signature".
using System;
using System.Runtime.InteropServices;
using JavaStandIn;

namespace Java.Interop
{
    /// <summary>
    /// A JNI argument: 8 bytes that hold one Java primitive or reference, read as the signature says.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] internal bool Z;
        [FieldOffset(0)] internal int I;
        [FieldOffset(0)] internal long J;
        [FieldOffset(0)] internal float F;
        [FieldOffset(0)] internal double D;
        [FieldOffset(0)] internal IntPtr L;

        /// <summary>A Java boolean.</summary>
        public JniArgumentValue(bool value) : this()
        {
            Z = value;
        }

        /// <summary>A Java int.</summary>
        public JniArgumentValue(int value) : this()
        {
            I = value;
        }

        /// <summary>A Java float.</summary>
        public JniArgumentValue(float value) : this()
        {
            F = value;
        }

        /// <summary>A Java double.</summary>
        public JniArgumentValue(double value) : this()
        {
            D = value;
        }

        /// <summary>A Java reference (zero for null).</summary>
        public JniArgumentValue(IntPtr value) : this()
        {
            L = value;
        }
    }

    /// <summary>
    /// A JNI reference.
    /// </summary>
    public struct JniObjectReference
    {
        /// <summary>Wraps a handle.</summary>
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        /// <summary>The handle, zero for null.</summary>
        public IntPtr Handle { get; }
    }

    /// <summary>
    /// A managed object with a Java peer.
    /// </summary>
    public interface IJavaPeerable
    {
        /// <summary>The member table of the peer's bound class.</summary>
        JniPeerMembers JniPeerMembers { get; }

        /// <summary>The peer's (global) reference.</summary>
        JniObjectReference PeerReference { get; }
    }

    /// <summary>
    /// A Java class.
    /// </summary>
    public sealed class JniType
    {
        internal JniType(string name)
        {
            PeerReference = new JniObjectReference(Jvm.NewRef(Jvm.Class(name).Object, true));
        }

        /// <summary>A global reference to the class.</summary>
        public JniObjectReference PeerReference { get; }
    }

    /// <summary>
    /// The members of one bound Java class, reached by JNI id "name.signature".
    /// </summary>
    public class JniPeerMembers
    {
        private JniType _peerType;

        /// <summary>The members of the Java class of that JNI name, bound by that managed type.</summary>
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            InstanceFields = new JniInstanceFields(this);
            StaticFields = new JniStaticFields(this);
            StaticMethods = new JniStaticMethods(this);
        }

        /// <summary>The JNI name of the class.</summary>
        public string JniPeerTypeName { get; }

        /// <summary>The class, looked up on first use.</summary>
        public JniType JniPeerType
        {
            get
            {
                return _peerType ?? (_peerType = new JniType(JniPeerTypeName));
            }
        }

        /// <summary>The binding type.</summary>
        public Type ManagedPeerType { get; }

        /// <summary>Constructors and instance methods.</summary>
        public JniInstanceMethods InstanceMethods { get; }

        /// <summary>Instance fields.</summary>
        public JniInstanceFields InstanceFields { get; }

        /// <summary>Static fields.</summary>
        public JniStaticFields StaticFields { get; }

        /// <summary>Static methods.</summary>
        public JniStaticMethods StaticMethods { get; }
    }

    /// <summary>
    /// Constructors and instance methods of a bound class. A "Virtual" call from a managed subclass is made on the bound
    /// class itself (non-virtually), so that base calls of an override reach the Java method; an "Abstract" call is
    /// always virtual.
    /// </summary>
    public sealed unsafe class JniInstanceMethods
    {
        private readonly JniPeerMembers _members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            _members = members;
        }

        /// <summary>
        /// Makes the Java object: of the bound class, or of the callable wrapper class of a managed subclass (the
        /// constructors of the Java side set nothing).
        /// </summary>
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            var javaClass = declaringType == _members.ManagedPeerType ? Jvm.Class(_members.JniPeerTypeName) : Jvm.ClassFor(declaringType);
            return new JniObjectReference(Jvm.NewRef(new JavaObject(javaClass, null), false));
        }

        /// <summary>Ends the construction (the constructors of the Java side set nothing).</summary>
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
        {
        }

        /// <summary>Calls a method that returns a reference; the result is a new local reference.</summary>
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return Jvm.Local(Call(encodedMember, self, parameters, 'L', true));
        }

        /// <summary>Calls a void method.</summary>
        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            Call(encodedMember, self, parameters, 'V', true);
        }

        /// <summary>Calls a boolean method.</summary>
        public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (bool)Call(encodedMember, self, parameters, 'Z', true);
        }

        /// <summary>Calls a double method.</summary>
        public double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (double)Call(encodedMember, self, parameters, 'D', true);
        }

        /// <summary>Calls an int method.</summary>
        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (int)Call(encodedMember, self, parameters, 'I', true);
        }

        /// <summary>Calls a long method.</summary>
        public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (long)Call(encodedMember, self, parameters, 'J', true);
        }

        /// <summary>Calls a void method virtually.</summary>
        public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            Call(encodedMember, self, parameters, 'V', false);
        }

        /// <summary>Calls a method that returns a reference virtually; the result is a new local reference.</summary>
        public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return Jvm.Local(Call(encodedMember, self, parameters, 'L', false));
        }

        /// <summary>Calls a boolean method virtually.</summary>
        public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (bool)Call(encodedMember, self, parameters, 'Z', false);
        }

        /// <summary>Calls an int method virtually.</summary>
        public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (int)Call(encodedMember, self, parameters, 'I', false);
        }

        /// <summary>Calls a float method virtually.</summary>
        public float InvokeAbstractSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (float)Call(encodedMember, self, parameters, 'F', false);
        }

        /// <summary>Calls a long method virtually.</summary>
        public long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return (long)Call(encodedMember, self, parameters, 'J', false);
        }

        private object Call(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters, char kind, bool nonvirtualFromSubclass)
        {
            Jvm.Split(encodedMember, kind, out var name, out var signature);
            var declared = nonvirtualFromSubclass && self.GetType() != _members.ManagedPeerType ? Jvm.Class(_members.JniPeerTypeName) : null;
            return Jvm.Invoke(Jvm.Target(self.PeerReference.Handle), declared, name, signature, Jvm.Arguments(signature, parameters));
        }
    }

    /// <summary>
    /// Instance fields of a bound class, by "name.type".
    /// </summary>
    public sealed class JniInstanceFields
    {
        internal JniInstanceFields(JniPeerMembers members)
        {
        }

        /// <summary>Reads a reference field; the result is a new local reference.</summary>
        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self)
        {
            return Jvm.Local(Jvm.GetField(self, encodedMember, 'L'));
        }

        /// <summary>Reads a boolean field.</summary>
        public bool GetBooleanValue(string encodedMember, IJavaPeerable self)
        {
            return (bool)Jvm.GetField(self, encodedMember, 'Z');
        }

        /// <summary>Reads a double field.</summary>
        public double GetDoubleValue(string encodedMember, IJavaPeerable self)
        {
            return (double)Jvm.GetField(self, encodedMember, 'D');
        }

        /// <summary>Reads an int field.</summary>
        public int GetInt32Value(string encodedMember, IJavaPeerable self)
        {
            return (int)Jvm.GetField(self, encodedMember, 'I');
        }

        /// <summary>Reads a long field.</summary>
        public long GetInt64Value(string encodedMember, IJavaPeerable self)
        {
            return (long)Jvm.GetField(self, encodedMember, 'J');
        }

        /// <summary>Writes a boolean field.</summary>
        public void SetValue(string encodedMember, IJavaPeerable self, bool value)
        {
            Jvm.SetField(self, encodedMember, 'Z', value);
        }

        /// <summary>Writes an int field.</summary>
        public void SetValue(string encodedMember, IJavaPeerable self, int value)
        {
            Jvm.SetField(self, encodedMember, 'I', value);
        }

        /// <summary>Writes a long field.</summary>
        public void SetValue(string encodedMember, IJavaPeerable self, long value)
        {
            Jvm.SetField(self, encodedMember, 'J', value);
        }

        /// <summary>Writes a double field.</summary>
        public void SetValue(string encodedMember, IJavaPeerable self, double value)
        {
            Jvm.SetField(self, encodedMember, 'D', value);
        }

        /// <summary>Writes a reference field; the field holds the object, not the caller's reference.</summary>
        public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value)
        {
            Jvm.SetField(self, encodedMember, 'L', Jvm.Target(value.Handle));
        }
    }

    /// <summary>
    /// Static fields of a bound class.
    /// </summary>
    public sealed class JniStaticFields
    {
        private readonly JniPeerMembers _members;

        internal JniStaticFields(JniPeerMembers members)
        {
            _members = members;
        }

        /// <summary>Reads a static reference field; the result is a new local reference.</summary>
        public JniObjectReference GetObjectValue(string encodedMember)
        {
            Jvm.Split(encodedMember, 'L', out var name, out _);
            Jvm.Class(_members.JniPeerTypeName).Statics.TryGetValue(name, out var value);
            return Jvm.Local(value);
        }
    }

    /// <summary>
    /// Static methods of a bound class.
    /// </summary>
    public sealed unsafe class JniStaticMethods
    {
        private readonly JniPeerMembers _members;

        internal JniStaticMethods(JniPeerMembers members)
        {
            _members = members;
        }

        /// <summary>Calls a static method that returns a reference; the result is a new local reference.</summary>
        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
        {
            Jvm.Split(encodedMember, 'L', out var name, out var signature);
            return Jvm.Local(Jvm.Invoke(null, Jvm.Class(_members.JniPeerTypeName), name, signature, Jvm.Arguments(signature, parameters)));
        }
    }
}
