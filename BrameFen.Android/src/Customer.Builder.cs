/*
 * Wraps a Java builder object so managed code can fill in customer fields and then produce a
 * Customer. Each setter turns its string into a JNI local reference and invokes the matching Java
 * method through the shared _members table, looked up by a "name.signature" key. It then releases
 * the reference and wraps the returned builder, so calls can chain before Build. Each Java method
 * also has a static callback and a lazily cached delegate named in its Register attribute; these
 * carry calls that start in Java into the managed virtual method, so a managed subclass can
 * override a setter or Build.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Android.Runtime;
using Java.Interop;
using System.ComponentModel;
using Java.Lang;

namespace BrameFen.Android {
	public partial class Customer {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer.Builder']"
		[global::Android.Runtime.RegisterAttribute ("com/telladex/androidx/Customer$Builder", DoNotGenerateAcw=true)]
		public class Builder : Java.Lang.Object {

			/// <summary>
			/// Handle of the Java Customer$Builder class, read from _members; it hides the base
			/// class_ref and is the same class the Threshold members report.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes the shared lookup table so the base class resolves constructors and methods
			/// against the Java builder class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1825:Avoid unnecessary zero-length array allocations.", Justification = "Required to match JCW.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
			/// managed type this binding stands for. Both come from _members, so they stay in step
			/// with class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java builder instead of creating one; transfer says whether this
			/// wrapper takes over the given reference or leaves it with the caller.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer.Builder']/constructor[@name='Customer.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle is already set when the runtime builds this object around a Java
				// instance that already exists, so no second Java object is made.
				if (Handle != IntPtr.Zero)
					return;

				// Uses the runtime type so a managed subclass gets a matching Java peer. The local
				// reference returned here is handed to SetHandle, which takes ownership of it.
				// FinishCreateInstance must follow SetHandle so that Handle is set before creation
				// completes.
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// Delegate cache for the build callback; it stays null until GetBuildHandler first
			/// runs.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Returns the delegate the runtime registers for Java's build method when a managed
			/// subclass overrides Build; it is created once and then reused.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Build));
				return cb_build;
			}

			/// <summary>
			/// Entry point for calls from Java. It finds the managed wrapper for the Java object
			/// without taking its reference, runs Build (possibly a managed override), and returns
			/// a new local reference to the resulting Customer.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::BrameFen.Android.Customer.Builder __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/telladex/androidx/Customer;", "GetBuildHandler")]
			public virtual unsafe global::BrameFen.Android.Customer Build ()
			{
				// The key is the JNI name, a dot, then the JNI signature; _members looks the
				// method up by it, so it must match the Java method exactly.
				const string __id = "build.()Lcom/telladex/androidx/Customer;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper, which
				// releases it, so no DeleteLocalRef is needed here.
				return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Cached delegate for the setCustomerId callback, filled on first request in the same
			/// way as cb_build.
			/// </summary>
			static Delegate cb_setCustomerId_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetCustomerId_Ljava_lang_String_Handler ()
			{
				if (cb_setCustomerId_Ljava_lang_String_ == null)
					cb_setCustomerId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_SetCustomerId_Ljava_lang_String_));
				return cb_setCustomerId_Ljava_lang_String_;
			}

			/// <summary>
			/// Called from Java when a managed override exists. Both incoming references stay owned
			/// by the Java caller (DoNotTransfer); the string is copied into a managed string, and
			/// the returned builder goes back to Java as a fresh local reference.
			/// </summary>
			static IntPtr n_SetCustomerId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_customerId)
			{
				global::BrameFen.Android.Customer.Builder __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? customerId = JNIEnv.GetString (native_customerId, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetCustomerId (customerId));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer.Builder']/method[@name='setCustomerId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCustomerId", "(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;", "GetSetCustomerId_Ljava_lang_String_Handler")]
			public virtual unsafe global::BrameFen.Android.Customer.Builder SetCustomerId (string? customerId)
			{
				const string __id = "setCustomerId.(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;";
				// Java-side copy of the argument, held as a local reference; the finally block
				// deletes it even when the Java call throws.
				IntPtr native_customerId = JNIEnv.NewString (customerId);
				try {
					// One argument slot on the stack, which avoids a heap array for a
					// single-parameter call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_customerId);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps whichever builder the Java method returns and takes ownership of its
					// local reference; chained calls continue on this return value.
					return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_customerId);
				}
			}

			static Delegate cb_setEmailAddress_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetEmailAddress_Ljava_lang_String_Handler ()
			{
				if (cb_setEmailAddress_Ljava_lang_String_ == null)
					cb_setEmailAddress_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_SetEmailAddress_Ljava_lang_String_));
				return cb_setEmailAddress_Ljava_lang_String_;
			}

			static IntPtr n_SetEmailAddress_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_emailAddress)
			{
				global::BrameFen.Android.Customer.Builder __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? emailAddress = JNIEnv.GetString (native_emailAddress, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetEmailAddress (emailAddress));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer.Builder']/method[@name='setEmailAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setEmailAddress", "(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;", "GetSetEmailAddress_Ljava_lang_String_Handler")]
			public virtual unsafe global::BrameFen.Android.Customer.Builder SetEmailAddress (string? emailAddress)
			{
				// The signature includes the builder return type and must match the Java
				// setEmailAddress exactly, or the lookup fails.
				const string __id = "setEmailAddress.(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;";
				IntPtr native_emailAddress = JNIEnv.NewString (emailAddress);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_emailAddress);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Released in finally, so an exception from the Java call does not leave the
					// string's local reference behind.
					JNIEnv.DeleteLocalRef (native_emailAddress);
				}
			}

			static Delegate cb_setFirstName_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetFirstName_Ljava_lang_String_Handler ()
			{
				if (cb_setFirstName_Ljava_lang_String_ == null)
					cb_setFirstName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_SetFirstName_Ljava_lang_String_));
				return cb_setFirstName_Ljava_lang_String_;
			}

			/// <summary>
			/// Java-to-managed path for setFirstName; a managed override of SetFirstName receives
			/// the converted string.
			/// </summary>
			static IntPtr n_SetFirstName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firstName)
			{
				global::BrameFen.Android.Customer.Builder __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? firstName = JNIEnv.GetString (native_firstName, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetFirstName (firstName));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer.Builder']/method[@name='setFirstName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setFirstName", "(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;", "GetSetFirstName_Ljava_lang_String_Handler")]
			public virtual unsafe global::BrameFen.Android.Customer.Builder SetFirstName (string? firstName)
			{
				const string __id = "setFirstName.(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;";
				IntPtr native_firstName = JNIEnv.NewString (firstName);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_firstName);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_firstName);
				}
			}

			static Delegate cb_setFullName_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetFullName_Ljava_lang_String_Handler ()
			{
				if (cb_setFullName_Ljava_lang_String_ == null)
					cb_setFullName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_SetFullName_Ljava_lang_String_));
				return cb_setFullName_Ljava_lang_String_;
			}

			static IntPtr n_SetFullName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fullName)
			{
				global::BrameFen.Android.Customer.Builder __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? fullName = JNIEnv.GetString (native_fullName, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetFullName (fullName));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer.Builder']/method[@name='setFullName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setFullName", "(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;", "GetSetFullName_Ljava_lang_String_Handler")]
			public virtual unsafe global::BrameFen.Android.Customer.Builder SetFullName (string? fullName)
			{
				// Full name is set by its own Java call, separate from first and last name; this
				// wrapper neither combines nor splits them.
				const string __id = "setFullName.(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;";
				IntPtr native_fullName = JNIEnv.NewString (fullName);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_fullName);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_fullName);
				}
			}

			static Delegate cb_setLastName_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetLastName_Ljava_lang_String_Handler ()
			{
				if (cb_setLastName_Ljava_lang_String_ == null)
					cb_setLastName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_SetLastName_Ljava_lang_String_));
				return cb_setLastName_Ljava_lang_String_;
			}

			/// <summary>
			/// Callback for setLastName, following the same ownership rules as the other setter
			/// callbacks: nothing passed in from Java is released here.
			/// </summary>
			static IntPtr n_SetLastName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_lastName)
			{
				global::BrameFen.Android.Customer.Builder __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? lastName = JNIEnv.GetString (native_lastName, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetLastName (lastName));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer.Builder']/method[@name='setLastName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setLastName", "(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;", "GetSetLastName_Ljava_lang_String_Handler")]
			public virtual unsafe global::BrameFen.Android.Customer.Builder SetLastName (string? lastName)
			{
				const string __id = "setLastName.(Ljava/lang/String;)Lcom/telladex/androidx/Customer$Builder;";
				IntPtr native_lastName = JNIEnv.NewString (lastName);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_lastName);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_lastName);
				}
			}

			/// <summary>
			/// Shared lookup table for this type, keyed by the JNI class name, which uses a dollar
			/// sign for the nested class. Every class handle, threshold value and method call in
			/// this class goes through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/Customer$Builder", typeof (Builder));
		}
	}
}
