/*
 * Lets managed code call a Java object that implements the analytics listener interface through
 * IAnalyticsListener. The constructor checks the handle's type, then keeps a global reference to
 * the object's concrete Java class. Each outbound method looks up its JNI method ID against that
 * class on first use, caches it, builds a JValue argument array and calls the Java method on
 * Handle. The static n_ callbacks go the other way, converting JNI arguments to managed values and
 * calling the interface method on the managed object. Dispose releases the global class reference
 * before the base cleanup.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace BrameFen.Android {
	[global::Android.Runtime.RegisterAttribute ("com/telladex/androidx/AnalyticsListener", DoNotGenerateAcw=true)]
	internal partial class IAnalyticsListenerInvoker : global::Java.Lang.Object, IAnalyticsListener {
		/// <summary>
		/// Global reference to the runtime Java class of the wrapped object, not the interface;
		/// method IDs are looked up on it. It is zero after Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Class handle of the Java interface itself, used by Validate for the instance-of test.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1825:Avoid unnecessary zero-length array allocations.", Justification = "Required to match JCW.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Reports the concrete class held in class_ref rather than the interface class, while
			// ThresholdType gives this invoker type.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Looks up or creates the managed IAnalyticsListener for a handle; transfer says whether
		/// the reference passes to the result. It hides the base GetObject.
		/// </summary>
		public static new IAnalyticsListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAnalyticsListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, before any wrapper state exists. A handle
		/// of the wrong Java type throws InvalidCastException naming the object's class and the
		/// interface, and no wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telladex.androidx.AnalyticsListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and clears it before the base dispose runs. The zero
		/// check skips deletion once it has been released, so a repeated Dispose does not delete it
		/// twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAnalyticsListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, valid only within the current JNI frame.
			// It is promoted to a global reference so later calls can reuse it, and the local one
			// is deleted right away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed event callback.
		/// </summary>
		static Delegate cb_telladexDidTagEvent_Ljava_lang_String_Ljava_util_Map_J;
#pragma warning disable 0169
		static Delegate GetDidTagEvent_Ljava_lang_String_Ljava_util_Map_JHandler ()
		{
			if (cb_telladexDidTagEvent_Ljava_lang_String_Ljava_util_Map_J == null)
				cb_telladexDidTagEvent_Ljava_lang_String_Ljava_util_Map_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLJ_V (n_DidTagEvent_Ljava_lang_String_Ljava_util_Map_J));
			return cb_telladexDidTagEvent_Ljava_lang_String_Ljava_util_Map_J;
		}

		/// <summary>
		/// References from Java stay owned by the caller (DoNotTransfer). The map is wrapped as a
		/// managed dictionary of string pairs, and the long value passes through unchanged.
		/// </summary>
		static void n_DidTagEvent_Ljava_lang_String_Ljava_util_Map_J (IntPtr jnienv, IntPtr native__this, IntPtr native_eventName, IntPtr native_attributes, long customerValueLong)
		{
			BrameFen.Android.IAnalyticsListener __this = global::Java.Lang.Object.GetObject<BrameFen.Android.IAnalyticsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<string, string>? attributes = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_attributes, JniHandleOwnership.DoNotTransfer);
			__this.DidTagEvent (eventName!, attributes!, customerValueLong);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID cache, zero until the first call.
		/// </summary>
		IntPtr id_telladexDidTagEvent_Ljava_lang_String_Ljava_util_Map_J;
		public unsafe void DidTagEvent (string eventName, global::System.Collections.Generic.IDictionary<string, string> attributes, long customerValueLong)
		{
			// The Java method name differs from the managed one; this string and the JNI signature
			// must match the Java interface exactly, or GetMethodID fails.
			if (id_telladexDidTagEvent_Ljava_lang_String_Ljava_util_Map_J == IntPtr.Zero)
				id_telladexDidTagEvent_Ljava_lang_String_Ljava_util_Map_J = JNIEnv.GetMethodID (class_ref, "telladexDidTagEvent", "(Ljava/lang/String;Ljava/util/Map;J)V");
			IntPtr native_eventName = JNIEnv.NewString (eventName);
			// The dictionary becomes a Java map held as a local reference; it and the event name
			// are deleted after CallVoidMethod returns.
			IntPtr native_attributes = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (attributes);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_eventName);
			__args [1] = new JValue (native_attributes);
			// The long goes into the third slot to match the J in the signature.
			__args [2] = new JValue (customerValueLong);
			JNIEnv.CallVoidMethod (Handle, id_telladexDidTagEvent_Ljava_lang_String_Ljava_util_Map_J, __args);
			JNIEnv.DeleteLocalRef (native_eventName);
			JNIEnv.DeleteLocalRef (native_attributes);
		}

		static Delegate cb_telladexSessionDidOpen_ZZZ;
#pragma warning disable 0169
		static Delegate GetSessionDidOpen_ZZZHandler ()
		{
			if (cb_telladexSessionDidOpen_ZZZ == null)
				cb_telladexSessionDidOpen_ZZZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZZZ_V (n_SessionDidOpen_ZZZ));
			return cb_telladexSessionDidOpen_ZZZ;
		}

		/// <summary>
		/// Java booleans arrive as managed bool and go straight to the managed listener in the same
		/// order.
		/// </summary>
		static void n_SessionDidOpen_ZZZ (IntPtr jnienv, IntPtr native__this, bool first, bool upgrade, bool resume)
		{
			BrameFen.Android.IAnalyticsListener __this = global::Java.Lang.Object.GetObject<BrameFen.Android.IAnalyticsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SessionDidOpen (first, upgrade, resume);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each instance keeps its own cache, since class_ref can differ between wrapped objects.
		/// </summary>
		IntPtr id_telladexSessionDidOpen_ZZZ;
		public unsafe void SessionDidOpen (bool first, bool upgrade, bool resume)
		{
			if (id_telladexSessionDidOpen_ZZZ == IntPtr.Zero)
				id_telladexSessionDidOpen_ZZZ = JNIEnv.GetMethodID (class_ref, "telladexSessionDidOpen", "(ZZZ)V");
			// The order first, upgrade, resume must match the three Z parameters of the Java
			// method.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (first);
			__args [1] = new JValue (upgrade);
			__args [2] = new JValue (resume);
			JNIEnv.CallVoidMethod (Handle, id_telladexSessionDidOpen_ZZZ, __args);
		}

		static Delegate cb_telladexSessionWillClose;
#pragma warning disable 0169
		static Delegate GetSessionWillCloseHandler ()
		{
			if (cb_telladexSessionWillClose == null)
				cb_telladexSessionWillClose = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_SessionWillClose));
			return cb_telladexSessionWillClose;
		}

		static void n_SessionWillClose (IntPtr jnienv, IntPtr native__this)
		{
			BrameFen.Android.IAnalyticsListener __this = global::Java.Lang.Object.GetObject<BrameFen.Android.IAnalyticsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SessionWillClose ();
		}
#pragma warning restore 0169

		IntPtr id_telladexSessionWillClose;
		/// <summary>
		/// With no arguments, the CallVoidMethod overload without an argument array is used.
		/// </summary>
		public unsafe void SessionWillClose ()
		{
			if (id_telladexSessionWillClose == IntPtr.Zero)
				id_telladexSessionWillClose = JNIEnv.GetMethodID (class_ref, "telladexSessionWillClose", "()V");
			JNIEnv.CallVoidMethod (Handle, id_telladexSessionWillClose);
		}

		static Delegate cb_telladexSessionWillOpen_ZZZ;
#pragma warning disable 0169
		static Delegate GetSessionWillOpen_ZZZHandler ()
		{
			if (cb_telladexSessionWillOpen_ZZZ == null)
				cb_telladexSessionWillOpen_ZZZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZZZ_V (n_SessionWillOpen_ZZZ));
			return cb_telladexSessionWillOpen_ZZZ;
		}

		static void n_SessionWillOpen_ZZZ (IntPtr jnienv, IntPtr native__this, bool first, bool upgrade, bool resume)
		{
			BrameFen.Android.IAnalyticsListener __this = global::Java.Lang.Object.GetObject<BrameFen.Android.IAnalyticsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SessionWillOpen (first, upgrade, resume);
		}
#pragma warning restore 0169

		IntPtr id_telladexSessionWillOpen_ZZZ;
		public unsafe void SessionWillOpen (bool first, bool upgrade, bool resume)
		{
			if (id_telladexSessionWillOpen_ZZZ == IntPtr.Zero)
				id_telladexSessionWillOpen_ZZZ = JNIEnv.GetMethodID (class_ref, "telladexSessionWillOpen", "(ZZZ)V");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (first);
			__args [1] = new JValue (upgrade);
			__args [2] = new JValue (resume);
			JNIEnv.CallVoidMethod (Handle, id_telladexSessionWillOpen_ZZZ, __args);
		}
		/// <summary>
		/// Table that pairs the interface's JNI name with this invoker type; it supplies
		/// java_class_ref and ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/AnalyticsListener", typeof (IAnalyticsListenerInvoker));
	}
}
