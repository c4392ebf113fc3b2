/*
 * Binds two Java listener adapter classes to managed peers and wraps an inbox refresh callback.
 * Each adapter method runs both ways across JNI. A managed call packs its arguments into
 * JniArgumentValue slots and invokes the Java method through the class's static _members, found by
 * a "name.signature" string. A Java call into an overriding managed subclass enters a static n_
 * callback, reached through the connector method named in the Register attribute; it wraps the raw
 * handles into managed objects and calls the virtual method. CallToActionListenerAdapterV2
 * inherits all of this and adds one method with its own _members and cached delegate.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Org.Json;

namespace BrameFen.Android {
	/// <summary>
	/// Owns one IInboxRefreshListenerImplementor per instance and passes callback registration
	/// straight through to it, so whatever that implementor does with the delegate decides when and
	/// how it runs.
	/// </summary>
	public sealed class InboxRefreshImplementationPlatform  {

		/// <summary>
		/// Forwards the delegate unchanged; the array type shows the callback receives a batch of
		/// InboxCampaign objects at a time.
		/// </summary>
		public void SetCallback (Action<InboxCampaign[]> inboxCampaignsDelegate) => implementor.SetCallback (inboxCampaignsDelegate);

		/// <summary>
		/// Created by the field initializer before any constructor body runs and never replaced, so
		/// every SetCallback on one instance reaches the same implementor.
		/// </summary>
		readonly IInboxRefreshListenerImplementor implementor = new IInboxRefreshListenerImplementor ();
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telladex.androidx']/class[@name='CallToActionListenerAdapter']"
	[global::Android.Runtime.Register ("com/telladex/androidx/CallToActionListenerAdapter", DoNotGenerateAcw=true)]
	public class CallToActionListenerAdapter : global::Java.Lang.Object, global::BrameFen.Android.ICallToActionListener {
		/// <summary>
		/// One cached marshaling delegate per Java method; each stays null until its Get…Handler
		/// connector first runs, and is then reused for every later registration.
		/// </summary>
		static global::System.Delegate? cb_telladexDidOptOut_ZLcom_telladex_androidx_Campaign_;
		static global::System.Delegate? cb_telladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_;
		static global::System.Delegate? cb_telladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_;
		static global::System.Delegate? cb_telladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_;
		static global::System.Delegate? cb_telladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_;

		/// <summary>
		/// Hides the inherited class_ref so code using this type gets the JNI class handle of this
		/// adapter's Java class, resolved through _members.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Supplies this class's _members to the Java.Lang.Object base, so instance calls made
		/// through the base resolve methods on the adapter's Java class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the runtime the Java class and the managed type
		/// this binding declares, which it compares with an object's real type when choosing how to
		/// dispatch.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer states whether this peer
		/// takes over the given reference or leaves it with the caller.
		/// </summary>
		protected CallToActionListenerAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		/// <summary>
		/// Creates a new Java object for a peer built from managed code; the base call passes a
		/// zero handle so no Java object is bound yet.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CallToActionListenerAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java instance is already bound, as when the Java side
			// created the object and is running this constructor; creating a second Java object
			// would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass get an instance of its own Java type
			// instead of the bare adapter class.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Binds the new local reference to this peer before FinishCreateInstance, which
			// expects the handle to be set already.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Connector named in the Register attribute on TelladexDidOptOut; the runtime calls it
		/// when it registers the native method for a managed subclass. The first call builds the
		/// delegate and later calls return the cached one.
		/// </summary>
		static Delegate GetTelladexDidOptOut_ZLcom_telladex_androidx_Campaign_Handler ()
		{
			if (cb_telladexDidOptOut_ZLcom_telladex_androidx_Campaign_ == null)
				cb_telladexDidOptOut_ZLcom_telladex_androidx_Campaign_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_TelladexDidOptOut_ZLcom_telladex_androidx_Campaign_);
			return cb_telladexDidOptOut_ZLcom_telladex_androidx_Campaign_;
		}

		/// <summary>
		/// JNI entry point when Java calls telladexDidOptOut on a managed subclass. Neither handle
		/// is owned here, so both are wrapped with DoNotTransfer. A null Java campaign reaches the
		/// override as null, because the ! operator only silences the nullable warning.
		/// </summary>
		static void n_TelladexDidOptOut_ZLcom_telladex_androidx_Campaign_ (IntPtr jnienv, IntPtr native__this, bool optOut, IntPtr native_campaign)
		{
			var __this = global::Java.Lang.Object.GetObject<CallToActionListenerAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var campaign = global::Java.Lang.Object.GetObject<Campaign> (native_campaign, JniHandleOwnership.DoNotTransfer);
			__this.TelladexDidOptOut (optOut, campaign!);
		}

		[global::Android.Runtime.Register ("telladexDidOptOut", "(ZLcom/telladex/androidx/Campaign;)V", "GetTelladexDidOptOut_ZLcom_telladex_androidx_Campaign_Handler")]
		public virtual unsafe void TelladexDidOptOut (bool optOut, Campaign? campaign)
		{
			// The finally block keeps the campaign wrapper reachable until the Java call returns,
			// so its handle can't be released while Java still uses it.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (optOut);
				// A null campaign is sent to Java as a null reference.
				__args [1] = new JniArgumentValue ((campaign == null) ? IntPtr.Zero : ((global::Java.Lang.Object) campaign).Handle);
				// The signature "(ZLcom/telladex/androidx/Campaign;)V" means a boolean and a
				// Campaign in, void out. The argument slots must follow that order, so optOut goes
				// in slot 0. When the object is a managed subclass, dispatch can call the Java
				// body directly, so a base call from an override does not loop back into it.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("telladexDidOptOut.(ZLcom/telladex/androidx/Campaign;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (campaign);
			}
		}

		/// <summary>
		/// Same lazy caching as the opt-out connector, but for telladexDidPrivacyOptOut; it uses
		/// the same marshal shape (boolean, object, void).
		/// </summary>
		static Delegate GetTelladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_Handler ()
		{
			if (cb_telladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_ == null)
				cb_telladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_TelladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_);
			return cb_telladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_;
		}

		/// <summary>
		/// Unwraps the peer and campaign the same way as the opt-out callback and then calls the
		/// privacy override.
		/// </summary>
		static void n_TelladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_ (IntPtr jnienv, IntPtr native__this, bool optOut, IntPtr native_campaign)
		{
			var __this = global::Java.Lang.Object.GetObject<CallToActionListenerAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var campaign = global::Java.Lang.Object.GetObject<Campaign> (native_campaign, JniHandleOwnership.DoNotTransfer);
			__this.TelladexDidPrivacyOptOut (optOut, campaign!);
		}

		[global::Android.Runtime.Register ("telladexDidPrivacyOptOut", "(ZLcom/telladex/androidx/Campaign;)V", "GetTelladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_Handler")]
		public virtual unsafe void TelladexDidPrivacyOptOut (bool optOut, Campaign? campaign)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (optOut);
				__args [1] = new JniArgumentValue ((campaign == null) ? IntPtr.Zero : ((global::Java.Lang.Object) campaign).Handle);
				// Calls the Java method of the same name and signature, so any side effects come
				// from the Java class.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("telladexDidPrivacyOptOut.(ZLcom/telladex/androidx/Campaign;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (campaign);
			}
		}

		/// <summary>
		/// The connector casts to _JniMarshal_PPLL_Z, which matches two object arguments and a
		/// boolean return.
		/// </summary>
		static Delegate GetTelladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_Handler ()
		{
			if (cb_telladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_ == null)
				cb_telladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_TelladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_);
			return cb_telladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_;
		}

		/// <summary>
		/// Converts the Java URL string into a new .NET string and hands back the override's
		/// boolean result as the JNI return value.
		/// </summary>
		static bool n_TelladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_ (IntPtr jnienv, IntPtr native__this, IntPtr native_url, IntPtr native_campaign)
		{
			var __this = global::Java.Lang.Object.GetObject<CallToActionListenerAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var url = JNIEnv.GetString (native_url, JniHandleOwnership.DoNotTransfer)!;
			var campaign = global::Java.Lang.Object.GetObject<Campaign> (native_campaign, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TelladexShouldDeeplink (url, campaign!);
			return __ret;
		}

		[global::Android.Runtime.Register ("telladexShouldDeeplink", "(Ljava/lang/String;Lcom/telladex/androidx/Campaign;)Z", "GetTelladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_Handler")]
		public virtual unsafe bool TelladexShouldDeeplink (string? url, Campaign? campaign)
		{
			// NewString creates a local Java string reference, which the finally block deletes so
			// repeated calls do not build up local references.
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_url);
				__args [1] = new JniArgumentValue ((campaign == null) ? IntPtr.Zero : ((global::Java.Lang.Object) campaign).Handle);
				// Returns whatever the Java method returns; the base Java class's answer is the
				// default for peers that don't override this.
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("telladexShouldDeeplink.(Ljava/lang/String;Lcom/telladex/androidx/Campaign;)Z", this, __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
				global::System.GC.KeepAlive (campaign);
			}
		}

		/// <summary>
		/// Connector for the location-permission query; _JniMarshal_PPL_Z matches one object
		/// argument and a boolean return.
		/// </summary>
		static Delegate GetTelladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_Handler ()
		{
			if (cb_telladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_ == null)
				cb_telladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_TelladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_);
			return cb_telladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_;
		}

		/// <summary>
		/// Passes a possibly null campaign to the override and returns its answer to Java.
		/// </summary>
		static bool n_TelladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_ (IntPtr jnienv, IntPtr native__this, IntPtr native_campaign)
		{
			var __this = global::Java.Lang.Object.GetObject<CallToActionListenerAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var campaign = global::Java.Lang.Object.GetObject<Campaign> (native_campaign, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TelladexShouldPromptForLocationPermissions (campaign!);
			return __ret;
		}

		[global::Android.Runtime.Register ("telladexShouldPromptForLocationPermissions", "(Lcom/telladex/androidx/Campaign;)Z", "GetTelladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_Handler")]
		public virtual unsafe bool TelladexShouldPromptForLocationPermissions (Campaign? campaign)
		{
			try {
				// Only one slot is allocated because the signature
				// "(Lcom/telladex/androidx/Campaign;)Z" takes just the campaign.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((campaign == null) ? IntPtr.Zero : ((global::Java.Lang.Object) campaign).Handle);
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("telladexShouldPromptForLocationPermissions.(Lcom/telladex/androidx/Campaign;)Z", this, __args);
				return __ret;
			} finally {
				global::System.GC.KeepAlive (campaign);
			}
		}

		/// <summary>
		/// Connector for the notification-permission query, built and cached like the location one.
		/// </summary>
		static Delegate GetTelladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_Handler ()
		{
			if (cb_telladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_ == null)
				cb_telladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_TelladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_);
			return cb_telladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_;
		}

		/// <summary>
		/// Resolves the peer and campaign without taking ownership of either JNI reference.
		/// </summary>
		static bool n_TelladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_ (IntPtr jnienv, IntPtr native__this, IntPtr native_campaign)
		{
			var __this = global::Java.Lang.Object.GetObject<CallToActionListenerAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var campaign = global::Java.Lang.Object.GetObject<Campaign> (native_campaign, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TelladexShouldPromptForNotificationPermissions (campaign!);
			return __ret;
		}

		[global::Android.Runtime.Register ("telladexShouldPromptForNotificationPermissions", "(Lcom/telladex/androidx/Campaign;)Z", "GetTelladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_Handler")]
		public virtual unsafe bool TelladexShouldPromptForNotificationPermissions (Campaign? campaign)
		{
			// Follows the same pattern as the location query; only the Java method name in the
			// lookup string differs.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((campaign == null) ? IntPtr.Zero : ((global::Java.Lang.Object) campaign).Handle);
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("telladexShouldPromptForNotificationPermissions.(Lcom/telladex/androidx/Campaign;)Z", this, __args);
				return __ret;
			} finally {
				global::System.GC.KeepAlive (campaign);
			}
		}

		/// <summary>
		/// Ties this managed type to the Java class name used in every lookup; a misspelled class
		/// or signature string fails only when that member is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/CallToActionListenerAdapter", typeof (CallToActionListenerAdapter));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telladex.androidx']/class[@name='CallToActionListenerAdapterV2']"
	[global::Android.Runtime.Register ("com/telladex/androidx/CallToActionListenerAdapterV2", DoNotGenerateAcw=true)]
	public class CallToActionListenerAdapterV2 : global::BrameFen.Android.CallToActionListenerAdapter, global::BrameFen.Android.ICallToActionListenerV2 {
		/// <summary>
		/// The one cached delegate this subclass adds; every other callback comes from
		/// CallToActionListenerAdapter.
		/// </summary>
		static global::System.Delegate? cb_telladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_;

		/// <summary>
		/// Hides the base class_ref so this type reports the V2 Java class handle instead of the
		/// base adapter's.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java V2 object; the base adapter constructor does the handle binding.
		/// </summary>
		protected CallToActionListenerAdapterV2 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CallToActionListenerAdapterV2 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the base constructor. The base constructor called with a zero handle
			// created nothing, so this body is the only place a V2 Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Connector for the settings deep-link query, with two object arguments and a boolean
		/// return.
		/// </summary>
		static Delegate GetTelladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_Handler ()
		{
			if (cb_telladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_ == null)
				cb_telladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_TelladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_);
			return cb_telladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_;
		}

		/// <summary>
		/// Wraps both the Android Intent and the campaign without taking ownership. A null intent
		/// handle gives a null Intent, and it reaches the override unchecked.
		/// </summary>
		static bool n_TelladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent, IntPtr native_campaign)
		{
			var __this = global::Java.Lang.Object.GetObject<CallToActionListenerAdapterV2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			var campaign = global::Java.Lang.Object.GetObject<Campaign> (native_campaign, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.TelladexShouldDeeplinkToSettings (intent, campaign!);
			return __ret;
		}

		[global::Android.Runtime.Register ("telladexShouldDeeplinkToSettings", "(Landroid/content/Intent;Lcom/telladex/androidx/Campaign;)Z", "GetTelladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_Handler")]
		public virtual unsafe bool TelladexShouldDeeplinkToSettings (global::Android.Content.Intent? intent, Campaign? campaign)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Null intent and campaign are each passed to Java as null references.
				__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				__args [1] = new JniArgumentValue ((campaign == null) ? IntPtr.Zero : ((global::Java.Lang.Object) campaign).Handle);
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("telladexShouldDeeplinkToSettings.(Landroid/content/Intent;Lcom/telladex/androidx/Campaign;)Z", this, __args);
				return __ret;
			} finally {
				// Keeps both wrappers reachable until the Java call has finished using their
				// handles.
				global::System.GC.KeepAlive (intent);
				global::System.GC.KeepAlive (campaign);
			}
		}

		/// <summary>
		/// Separate from the base class's _members, so methods inherited from
		/// CallToActionListenerAdapter keep resolving against the base Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/CallToActionListenerAdapterV2", typeof (CallToActionListenerAdapterV2));
	}
}
