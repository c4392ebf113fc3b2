// Stands in for the Java.Lang, Java.Util, Android.* and Google Play GCM (Android.Gms.*) types of the Android platform
// assemblies that the 008 binding uses: Java.Lang.Object (a managed peer of a Java object on the Java side stand-in,
// JavaSide.cs) with the members the binding calls, and the other types only as classes to derive from or pass along.
using System;
using Android.Runtime;
using Java.Interop;
using JavaStandIn;

namespace Java.Lang
{
    /// <summary>
    /// The managed peer of a Java object; it holds a global reference to it.
    /// </summary>
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        /// <summary>
        /// Makes the Java object of this type: its callable wrapper for a managed type.
        /// </summary>
        public Object()
        {
            SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Wraps an existing Java object (none for a zero handle).
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        /// <summary>The global reference to the Java object.</summary>
        public IntPtr Handle { get; private set; }

        /// <summary>The global reference to the Java object.</summary>
        public JniObjectReference PeerReference
        {
            get
            {
                return new JniObjectReference(Handle);
            }
        }

        /// <summary>The member table of the bound class.</summary>
        public virtual JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>The bound Java class.</summary>
        protected virtual IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>The binding type.</summary>
        protected virtual Type ThresholdType
        {
            get
            {
                return typeof(Object);
            }
        }

        /// <summary>
        /// The managed peer of a Java object: the one it has, or a new one of the binding type of its class.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T)Jvm.PeerOf(handle, transfer, typeof(T));
        }

        /// <summary>
        /// The managed peer of a Java object handed to a native method.
        /// </summary>
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T)Jvm.PeerOf(handle, transfer, typeof(T));
        }

        /// <summary>Releases the global reference.</summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>Releases the global reference.</summary>
        protected virtual void Dispose(bool disposing)
        {
            Jvm.Forget(this, Handle);
            Handle = IntPtr.Zero;
        }

        /// <summary>Becomes the peer of the Java object: takes a global reference of its own.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = Jvm.Adopt(this, value, transfer);
        }
    }

    /// <summary>A Java enum constant.</summary>
    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        /// <summary>Wraps a Java enum constant.</summary>
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Java.Util
{
    /// <summary>A Java date.</summary>
    [Register("java/util/Date", DoNotGenerateAcw = true)]
    public class Date : Java.Lang.Object
    {
        /// <summary>Wraps a Java date.</summary>
        protected Date(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Org.Json
{
    // The binding only names this namespace (an unused using).
    internal static class Namespace
    {
    }
}

namespace Android.OS
{
    /// <summary>A parcel.</summary>
    [Register("android/os/Parcel", DoNotGenerateAcw = true)]
    public sealed class Parcel : Java.Lang.Object
    {
        internal Parcel(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>Flags of writeToParcel.</summary>
    [Flags]
    public enum ParcelableWriteFlags
    {
        /// <summary>No flags.</summary>
        None = 0,

        /// <summary>The object is a return value.</summary>
        ReturnValue = 1,
    }

    /// <summary>An object that writes itself to a parcel.</summary>
    [Register("android/os/Parcelable")]
    public interface IParcelable : IJavaObject
    {
        /// <summary>Kinds of special objects in the parcel.</summary>
        int DescribeContents();

        /// <summary>Writes the object.</summary>
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    /// <summary>Makes objects from parcels.</summary>
    [Register("android/os/Parcelable$Creator")]
    public interface IParcelableCreator : IJavaObject
    {
    }
}

namespace Android.Content
{
    /// <summary>An Android context.</summary>
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        /// <summary>Wraps a context.</summary>
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>A context that delegates to another.</summary>
    [Register("android/content/ContextWrapper", DoNotGenerateAcw = true)]
    public class ContextWrapper : Context
    {
        /// <summary>Wraps a context wrapper.</summary>
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>An intent.</summary>
    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object
    {
        /// <summary>Wraps an intent.</summary>
        protected Intent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>An application's resources.</summary>
    [Register("android/content/res/Resources", DoNotGenerateAcw = true)]
    public class Resources : Java.Lang.Object
    {
        /// <summary>Wraps resources.</summary>
        protected Resources(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.App
{
    /// <summary>An Android service.</summary>
    [Register("android/app/Service", DoNotGenerateAcw = true)]
    public abstract class Service : Android.Content.ContextWrapper
    {
        /// <summary>Wraps a service.</summary>
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Graphics
{
    /// <summary>A bitmap.</summary>
    [Register("android/graphics/Bitmap", DoNotGenerateAcw = true)]
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Locations
{
    /// <summary>A location fix.</summary>
    [Register("android/location/Location", DoNotGenerateAcw = true)]
    public class Location : Java.Lang.Object
    {
        /// <summary>Wraps a location.</summary>
        protected Location(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Net
{
    /// <summary>A URI.</summary>
    [Register("android/net/Uri", DoNotGenerateAcw = true)]
    public class Uri : Java.Lang.Object
    {
        /// <summary>Wraps a URI.</summary>
        protected Uri(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Gms.Gcm
{
    /// <summary>The GCM service that receives push messages.</summary>
    [Register("com/google/android/gms/gcm/GcmListenerService", DoNotGenerateAcw = true)]
    public abstract class GcmListenerService : Android.App.Service
    {
        /// <summary>Wraps the service.</summary>
        protected GcmListenerService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Gms.Gcm.Iid
{
    /// <summary>The GCM service told of token refreshes.</summary>
    [Register("com/google/android/gms/iid/InstanceIDListenerService", DoNotGenerateAcw = true)]
    public class InstanceIDListenerService : Android.App.Service
    {
        /// <summary>Wraps the service.</summary>
        protected InstanceIDListenerService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
