/*
 * Wraps a Java Customer object and exposes its five string fields as read-only managed properties.
 * Each getter calls the matching Java getter through _members, then turns the returned Java string
 * into a managed string and releases the local reference. There is no public constructor, so
 * instances come from Customer.Builder.Build or from the runtime wrapping an existing Java handle.
 * Each getter also has a static callback and a cached delegate named in its Register attribute, so
 * that Java calls on a managed subclass reach the overriding property.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Android.Runtime;
using Java.Interop;
using System.ComponentModel;
using Java.Lang;

namespace BrameFen.Android {
	[global::Android.Runtime.RegisterAttribute ("com/telladex/androidx/Customer", DoNotGenerateAcw=true)]
	public partial class Customer : Java.Lang.Object {
		/// <summary>
		/// Handle of the Java Customer class, read from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when Java hands back a Customer, as Builder.Build does through GetObject; transfer
		/// decides whether this wrapper owns the reference.
		/// </summary>
		protected Customer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate cache for the getCustomerId callback; it stays null until first requested.
		/// </summary>
		static Delegate cb_getCustomerId;
#pragma warning disable 0169
		static Delegate GetGetCustomerIdHandler ()
		{
			if (cb_getCustomerId == null)
				cb_getCustomerId = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetCustomerId));
			return cb_getCustomerId;
		}

		/// <summary>
		/// Java calls this when getCustomerId runs on a managed subclass. The property value,
		/// possibly from an override, becomes a new Java string that is returned to the caller as a
		/// local reference.
		/// </summary>
		static IntPtr n_GetCustomerId (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Customer __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.CustomerId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer']/method[@name='getCustomerId' and count(parameter)=0]"
		public virtual unsafe string? CustomerId {
			// The Register attribute sits on the getter because the Java member is the
			// getCustomerId method, not a field.
			[Register ("getCustomerId", "()Ljava/lang/String;", "GetGetCustomerIdHandler")]
			get {
				const string __id = "getCustomerId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// With TransferLocalRef, GetString releases the returned local reference after
				// copying the text.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getEmailAddress;
#pragma warning disable 0169
		static Delegate GetGetEmailAddressHandler ()
		{
			if (cb_getEmailAddress == null)
				cb_getEmailAddress = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetEmailAddress));
			return cb_getEmailAddress;
		}

		static IntPtr n_GetEmailAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Customer __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.EmailAddress);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer']/method[@name='getEmailAddress' and count(parameter)=0]"
		public virtual unsafe string? EmailAddress {
			[Register ("getEmailAddress", "()Ljava/lang/String;", "GetGetEmailAddressHandler")]
			get {
				// Every property read crosses into Java again, since nothing is cached on the
				// managed side, so reading a value twice costs two JNI calls.
				const string __id = "getEmailAddress.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getFirstName;
#pragma warning disable 0169
		static Delegate GetGetFirstNameHandler ()
		{
			if (cb_getFirstName == null)
				cb_getFirstName = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetFirstName));
			return cb_getFirstName;
		}

		static IntPtr n_GetFirstName (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Customer __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.FirstName);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer']/method[@name='getFirstName' and count(parameter)=0]"
		public virtual unsafe string? FirstName {
			[Register ("getFirstName", "()Ljava/lang/String;", "GetGetFirstNameHandler")]
			get {
				const string __id = "getFirstName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getFullName;
#pragma warning disable 0169
		static Delegate GetGetFullNameHandler ()
		{
			if (cb_getFullName == null)
				cb_getFullName = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetFullName));
			return cb_getFullName;
		}

		static IntPtr n_GetFullName (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Customer __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Any override of FullName is what Java receives here; this class does not compute it
			// from FirstName and LastName.
			return JNIEnv.NewString (__this.FullName);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer']/method[@name='getFullName' and count(parameter)=0]"
		public virtual unsafe string? FullName {
			[Register ("getFullName", "()Ljava/lang/String;", "GetGetFullNameHandler")]
			get {
				// FullName comes from its own Java getter, not from combining the first and last
				// name properties.
				const string __id = "getFullName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getLastName;
#pragma warning disable 0169
		static Delegate GetGetLastNameHandler ()
		{
			if (cb_getLastName == null)
				cb_getLastName = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetLastName));
			return cb_getLastName;
		}

		static IntPtr n_GetLastName (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Customer __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Customer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.LastName);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Customer']/method[@name='getLastName' and count(parameter)=0]"
		public virtual unsafe string? LastName {
			[Register ("getLastName", "()Ljava/lang/String;", "GetGetLastNameHandler")]
			get {
				const string __id = "getLastName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Keyed by the JNI class name of Customer; Customer.Builder keeps a separate table for its
		/// nested class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/Customer", typeof (Customer));
	}
}
