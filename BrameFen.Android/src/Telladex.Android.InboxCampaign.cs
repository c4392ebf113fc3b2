/*
 * Exposes a Java inbox campaign to C# as a managed peer. It gives read access to the campaign's
 * content and state, a read flag that can be set, and a delete call. Every member forwards to the
 * Java method of the same name on the wrapped instance through the static _members table, which is
 * bound to com/telladex/androidx/InboxCampaign. The JNI result is converted into a managed string,
 * bool, long, wrapper object or dictionary. Nothing is cached on the managed side, so two reads of
 * one property each cross into Java and can differ if the Java object changed in between, for
 * example after Delete or after setting Read.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace BrameFen.Android {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']"
	[global::Android.Runtime.Register ("com/telladex/androidx/InboxCampaign", DoNotGenerateAcw=true)]
	public sealed partial class InboxCampaign : global::BrameFen.Android.WebViewCampaign {
	// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/field[@name='CREATOR']"
		[global::Android.Runtime.Register ("CREATOR")]
		public static new global::Android.OS.IParcelableCreator Creator {
			get {
				// Reads CREATOR from this class's own member table, so it returns InboxCampaign's
				// Java field and not one found through the base class.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// This table is bound to the InboxCampaign Java class; every id below is looked up against
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/InboxCampaign", typeof (InboxCampaign));

		internal static new IntPtr class_ref {
			get {
				// The Java class handle used as ThresholdClass for this peer.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// This method is called by the platform during the creation of the managed peer for the class.
		// It should not be called by user code, and users should not call "new global::BrameFen.Android.InboxCampaign(...)".
		internal InboxCampaign (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Points base peer code at InboxCampaign's member table.
				get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
					get {return class_ref;}
				}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
					// Pairs with class_ref to identify this binding to the base peer code.
					get {return typeof (global::BrameFen.Android.InboxCampaign);}
				}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='getConversionEventName' and count(parameter)=0]"
		protected override unsafe string ConversionEventName {
			[global::Android.Runtime.Register ("getConversionEventName", "()Ljava/lang/String;", "")]
			get {
				// The id must match the Java getter exactly, down to the "Ljava/lang/String;"
				// return type, or the method lookup fails at run time.
				const string __id = "getConversionEventName.()Ljava/lang/String;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='getDeepLinkUrl' and count(parameter)=0]"
		public unsafe string? DeepLinkUrl {
			[global::Android.Runtime.Register ("getDeepLinkUrl", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getDeepLinkUrl.()Ljava/lang/String;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The Java string reference is converted and released by GetString; a null Java
				// result gives null.
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='hasCreative' and count(parameter)=0]"
		public unsafe bool HasCreative {
			[global::Android.Runtime.Register ("hasCreative", "()Z", "")]
			get {
				const string __id = "hasCreative.()Z";
				
		try {
			 // Like the other Boolean getters, this asks Java on every read rather than storing
			 // the answer.
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='hasThumbnail' and count(parameter)=0]"
		public unsafe bool HasThumbnail {
			[global::Android.Runtime.Register ("hasThumbnail", "()Z", "")]
			get {
				const string __id = "hasThumbnail.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='isDeleted' and count(parameter)=0]"
		public unsafe bool IsDeleted {
			[global::Android.Runtime.Register ("isDeleted", "()Z", "")]
			get {
				const string __id = "isDeleted.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			// Reflects the Java object's state at the moment of the call, so it can change after
			// Delete is called.
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='isPushToInboxCampaign' and count(parameter)=0]"
		public unsafe bool IsPushToInboxCampaign {
			[global::Android.Runtime.Register ("isPushToInboxCampaign", "()Z", "")]
			get {
				const string __id = "isPushToInboxCampaign.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='isVisible' and count(parameter)=0]"
		public unsafe bool IsVisible {
			[global::Android.Runtime.Register ("isVisible", "()Z", "")]
			get {
				const string __id = "isVisible.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='isRead' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='setRead' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public unsafe global::System.Boolean Read {
			[global::Android.Runtime.Register ("isRead", "()Z", "")]
			get {
				const string __id = "isRead.()Z";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			// InvokeAbstractBooleanMethod already yields a bool, so the value is returned without
			// a cast.
			return __result;
		} finally {
		}
			}
			
			[global::Android.Runtime.Register ("setRead", "(Z)V", "")]
			set {
				// "(Z)V" takes one Java boolean and returns nothing. A later Read get goes back to
				// Java rather than using this value.
				const string __id = "setRead.(Z)V";
				
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='getReceivedDate' and count(parameter)=0]"
		public unsafe global::Java.Util.Date? ReceivedDate {
			[global::Android.Runtime.Register ("getReceivedDate", "()Ljava/util/Date;", "")]
			get {
				const string __id = "getReceivedDate.()Ljava/util/Date;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The result is a Java.Util.Date wrapper, not a DateTime; null comes back when
				// Java returns null.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='getSortOrder' and count(parameter)=0]"
		public unsafe long SortOrder {
			[global::Android.Runtime.Register ("getSortOrder", "()J", "")]
			get {
				const string __id = "getSortOrder.()J";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
			// "()J" is a 64-bit Java long, read with the Int64 invoke, so its full range survives.
			return (long) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='getSummary' and count(parameter)=0]"
		public unsafe string? Summary {
			[global::Android.Runtime.Register ("getSummary", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getSummary.()Ljava/lang/String;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='getThumbnailUri' and count(parameter)=0]"
		public unsafe global::Android.Net.Uri? ThumbnailUri {
			[global::Android.Runtime.Register ("getThumbnailUri", "()Landroid/net/Uri;", "")]
			get {
				const string __id = "getThumbnailUri.()Landroid/net/Uri;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetObject wraps the Java Uri, or gives null for a null handle.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='getTitle' and count(parameter)=0]"
		public unsafe string? Title {
			[global::Android.Runtime.Register ("getTitle", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getTitle.()Ljava/lang/String;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='delete' and count(parameter)=0]"
		[global::Android.Runtime.Register ("delete", "()V", "")]
		public unsafe void Delete ()
		{
			// "()V" has no parameters and no result, so null is passed for the arguments and
			// nothing needs cleanup.
			const string __id = "delete.()V";
			
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public override unsafe int DescribeContents ()
		{
			const string __id = "describeContents.()I";
			
		try {
			 // Overrides the base campaign's DescribeContents and forwards to InboxCampaign's own
			 // Java method.
			 var __result = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			return (int) __result;
		} finally {
		}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InboxCampaign']/method[@name='getExtraCampaignEventAttributes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getExtraCampaignEventAttributes", "(Ljava/lang/String;)Ljava/util/Map;", "")]
		protected override unsafe global::System.Collections.Generic.IDictionary<string, string>? GetExtraCampaignEventAttributes (string? action)
		{
			const string __id = "getExtraCampaignEventAttributes.(Ljava/lang/String;)Ljava/util/Map;";
			// The action string becomes a Java local reference that must be released after the
			// call.
			IntPtr native_action = JNIEnv.NewString (action);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_action);
				var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so native_action is always deleted; the
				// returned map's reference was already handed to FromJniHandle.
				JNIEnv.DeleteLocalRef (native_action);
			}
		}

	}
}
