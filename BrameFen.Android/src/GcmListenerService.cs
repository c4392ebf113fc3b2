/*
 * Wraps a Java service class derived from the Play services GCM listener so managed code can hold
 * it through a JNI handle. The parameterless constructor creates the matching Java object in two
 * steps, StartCreateInstance then FinishCreateInstance, and adopts the returned local reference
 * with SetHandle. The threshold properties report the Java class reference and managed type this
 * wrapper stands for.
 */
using System;
using Android.Runtime;

namespace BrameFen.Android
{
	[global::Android.Runtime.RegisterAttribute ("com/telladex/android/GcmListenerService",
		DoNotGenerateAcw=true)]
	public class GcmListenerService : global::Android.Gms.Gcm.GcmListenerService
	{
		/// <summary>
		/// Cached JNI class reference, filled by FindClass through the ref parameter on first use
		/// so later reads reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return global::Android.Runtime.JNIEnv.FindClass ("com/telladex/android/GcmListenerService", ref java_class_handle); }
		}

		static IntPtr id_ctor;

		protected GcmListenerService (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public GcmListenerService () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java object built from its own runtime type, so it
			// bypasses the cached constructor ID, which belongs to this exact class.
			if (GetType () != typeof (GcmListenerService)) {
				SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V",
						new JValue[0]), JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V", new JValue[0]);
				return;
			}

			// The "<init>" method ID for signature "()V" is looked up once and kept in a static
			// field.
			if (id_ctor == IntPtr.Zero)
				id_ctor = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
				global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue[0]),
				JniHandleOwnership.TransferLocalRef);
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue[0]);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GcmListenerService); }
		}
	}
}
