/*
 * Exposes a Java service derived from the Play services instance-ID listener to managed code as a
 * JNI-backed wrapper. Creating it from managed code builds the Java object in two phases, and the
 * handle from the start phase is bound through SetHandle before the finish phase runs. The two
 * threshold overrides pair the cached Java class reference with this managed type.
 */
using System;
using Android.Runtime;

namespace BrameFen.Android
{
	[global::Android.Runtime.RegisterAttribute ("com/telladex/android/InstanceIDListenerService",
		DoNotGenerateAcw=true)]
	public class InstanceIDListenerService : global::Android.Gms.Gcm.Iid.InstanceIDListenerService
	{
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return global::Android.Runtime.JNIEnv.FindClass ("com/telladex/android/InstanceIDListenerService", ref java_class_handle); }
		}

		static IntPtr id_ctor;

		/// <summary>
		/// Used when the Java object already exists; the transfer value decides whether this
		/// wrapper takes ownership of the given reference.
		/// </summary>
		protected InstanceIDListenerService (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public InstanceIDListenerService () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already bound, so creating a second one is
			// skipped.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (InstanceIDListenerService)) {
				SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V",
						new JValue[0]), JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V", new JValue[0]);
				return;
			}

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
			get { return typeof (InstanceIDListenerService); }
		}
	}
}
