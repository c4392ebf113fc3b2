/*
 * Exposes a Java in-app campaign object to C# as a managed peer. Each property or method forwards
 * to the Java method with the same name and JNI signature on the wrapped instance, then converts
 * the JNI result back to a managed value. All calls go through the static _members table, which is
 * bound to com/telladex/androidx/InAppCampaign and looks each method up by its id string. Nothing
 * is cached on the managed side, so every getter asks the Java object again each time it is read.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace BrameFen.Android {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']"
	[global::Android.Runtime.Register ("com/telladex/androidx/InAppCampaign", DoNotGenerateAcw=true)]
	public sealed partial class InAppCampaign : global::BrameFen.Android.WebViewCampaign {
	// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/field[@name='CREATOR']"
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				// Reads the static CREATOR field again on each access instead of caching it.
				// TransferLocalRef hands the returned local reference to the wrapper, which
				// releases it, so no DeleteLocalRef is needed here.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// There is one member table per Java class. The class name string must match the Java
		/// class exactly, because every method lookup below is resolved against it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/InAppCampaign", typeof (InAppCampaign));

		internal static new IntPtr class_ref {
			get {
				// This is the JNI class handle resolved through _members. ThresholdClass returns
				// it so the base peer code can tell which Java class this binding stands for.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		// This method is called by the platform during the creation of the managed peer for the class.
		// It should not be called by user code, and users should not call "new global::BrameFen.Android.InAppCampaign(...)".
		internal InAppCampaign (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Overrides the inherited table, so base peer code that reaches members through
				// JniPeerMembers resolves them against InAppCampaign rather than the base Java
				// class.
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
					// Pairs with ThresholdClass: together they name the managed type and the Java
					// class that this binding covers.
					get {return typeof (global::BrameFen.Android.InAppCampaign);}
				}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getAspectRatio' and count(parameter)=0]"
		public unsafe float AspectRatio {
			[global::Android.Runtime.Register ("getAspectRatio", "()F", "")]
			get {
				// The id is the Java method name, a dot, then its JNI signature; "()F" means no
				// parameters and a float result. If it is spelled wrong, the lookup fails at run
				// time rather than at compile time.
				const string __id = "getAspectRatio.()F";
				
		try {
			 // The abstract invoke dispatches virtually on the Java object, so an override in a
			 // Java subclass is the one that runs. A null argument pointer is passed because the
			 // method takes no parameters.
			 var __result = _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
			return (float) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getBackgroundAlpha' and count(parameter)=0]"
		public unsafe float BackgroundAlpha {
			[global::Android.Runtime.Register ("getBackgroundAlpha", "()F", "")]
			get {
				const string __id = "getBackgroundAlpha.()F";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
			return (float) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getConversionEventName' and count(parameter)=0]"
		protected override unsafe string ConversionEventName {
			[global::Android.Runtime.Register ("getConversionEventName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getConversionEventName.()Ljava/lang/String;";
				
		try {
			// The Java string arrives as a local reference. GetString converts it and, because of
			// TransferLocalRef, deletes that reference; a null Java string gives a null result.
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getDismissButtonLocation' and count(parameter)=0]"
		public unsafe Telladex.InAppMessageDismissButtonLocation? DismissButtonLocation {
			[global::Android.Runtime.Register ("getDismissButtonLocation", "()Lcom/telladex/androidx/Telladex$InAppMessageDismissButtonLocation;", "")]
			get {
				// The "$" in the signature marks InAppMessageDismissButtonLocation as a type
				// nested inside the Java Telladex class.
				const string __id = "getDismissButtonLocation.()Lcom/telladex/androidx/Telladex$InAppMessageDismissButtonLocation;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetObject returns a managed wrapper for the Java object, or null for a null
				// handle, which is why the property is nullable.
				return global::Java.Lang.Object.GetObject<Telladex.InAppMessageDismissButtonLocation> (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getDisplayLocation' and count(parameter)=0]"
		public unsafe string? DisplayLocation {
			[global::Android.Runtime.Register ("getDisplayLocation", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getDisplayLocation.()Ljava/lang/String;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getEventAttributes' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IDictionary<string, string>? EventAttributes {
			[global::Android.Runtime.Register ("getEventAttributes", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getEventAttributes.()Ljava/util/Map;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// FromJniHandle exposes the returned java.util.Map as an IDictionary of strings
				// and takes ownership of the local reference; a null Java map gives null.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getEventName' and count(parameter)=0]"
		public unsafe string? EventName {
			[global::Android.Runtime.Register ("getEventName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getEventName.()Ljava/lang/String;";
				
		try {
			var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='isDismissButtonHidden' and count(parameter)=0]"
		public unsafe bool IsDismissButtonHidden {
			[global::Android.Runtime.Register ("isDismissButtonHidden", "()Z", "")]
			get {
				const string __id = "isDismissButtonHidden.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getOffset' and count(parameter)=0]"
		public unsafe int Offset {
			[global::Android.Runtime.Register ("getOffset", "()I", "")]
			get {
				const string __id = "getOffset.()I";
				
		try {
			 // "()I" is a Java int result, so the Int32 invoke is used and the value fits without
			 // conversion loss.
			 var __result = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			return (int) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public override unsafe int DescribeContents ()
		{
			const string __id = "describeContents.()I";
			
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			return (int) __result;
		} finally {
		}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppCampaign']/method[@name='getExtraCampaignEventAttributes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getExtraCampaignEventAttributes", "(Ljava/lang/String;)Ljava/util/Map;", "")]
		protected override unsafe global::System.Collections.Generic.IDictionary<string, string>? GetExtraCampaignEventAttributes (string? action)
		{
			const string __id = "getExtraCampaignEventAttributes.(Ljava/lang/String;)Ljava/util/Map;";
			// NewString makes a Java string local reference from action. No wrapper takes
			// ownership of it, so it has to be deleted in the finally block.
			IntPtr native_action = JNIEnv.NewString (action);
			try {
				// The argument array lives on the stack only for this call, with one slot per Java
				// parameter in signature order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_action);
				var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// This runs even if the Java call throws, so the argument reference is always
				// released. The result handle needs no cleanup here because FromJniHandle already
				// took ownership of it.
				JNIEnv.DeleteLocalRef (native_action);
			}
		}

	}
}
