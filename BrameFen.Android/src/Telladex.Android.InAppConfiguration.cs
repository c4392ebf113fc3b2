/*
 * Wraps a Java in-app configuration object, so C# code can query which layout a campaign uses and
 * set its display options. Each member fills a JNI argument array, calls the matching Java method
 * on the wrapped instance through the shared _members table, and converts any result back.
 * Arguments that need a Java-side copy, namely strings and string arrays, get local references
 * that are created before the call and released in finally blocks. Object arguments are passed by
 * their existing handles and kept alive with GC.KeepAlive until the call returns. The class
 * derives directly from Java.Lang.Object, so unlike the campaign wrappers its DescribeContents is
 * not an override.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace BrameFen.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']"
	[global::Android.Runtime.Register ("com/telladex/androidx/InAppConfiguration", DoNotGenerateAcw=true)]
	public sealed partial class InAppConfiguration : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/field[@name='CREATOR']"
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				// The CREATOR field is fetched and wrapped on every read. The wrapper takes over
				// the local reference through TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// All lookups in this class resolve against this Java class name, so it must match the
		/// Java side exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/InAppConfiguration", typeof (InAppConfiguration));

		internal static IntPtr class_ref {
			get {
				// The Java class handle for com/telladex/androidx/InAppConfiguration, returned by
				// ThresholdClass below.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// This method is called by the platform during the creation of the managed peer for the class.
		// It should not be called by user code, and users should not call "new global::BrameFen.Android.InAppConfiguration(...)".
		internal InAppConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base Java.Lang.Object code this class's member table instead of the
				// generic one.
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
					// The managed type that matches class_ref; the base peer code uses this pair
					// to identify the binding.
					get {return typeof (global::BrameFen.Android.InAppConfiguration);}
				}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='isBottomBannerCampaign' and count(parameter)=0]"
		public unsafe bool IsBottomBannerCampaign {
			[global::Android.Runtime.Register ("isBottomBannerCampaign", "()Z", "")]
			get {
				// Each IsXxx property asks the Java object afresh on every read, so the four
				// layout flags always reflect its current state. The managed side enforces nothing
				// about how they relate to each other.
				const string __id = "isBottomBannerCampaign.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='isCenterCampaign' and count(parameter)=0]"
		public unsafe bool IsCenterCampaign {
			[global::Android.Runtime.Register ("isCenterCampaign", "()Z", "")]
			get {
				const string __id = "isCenterCampaign.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='isFullScreenCampaign' and count(parameter)=0]"
		public unsafe bool IsFullScreenCampaign {
			[global::Android.Runtime.Register ("isFullScreenCampaign", "()Z", "")]
			get {
				const string __id = "isFullScreenCampaign.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='isTopBannerCampaign' and count(parameter)=0]"
		public unsafe bool IsTopBannerCampaign {
			[global::Android.Runtime.Register ("isTopBannerCampaign", "()Z", "")]
			get {
				const string __id = "isTopBannerCampaign.()Z";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return (bool) __result;
		} finally {
		}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='getVideoConversionPercentage' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setVideoConversionPercentage' and count(parameter)=1 and parameter[1][@type='float']]"
		public unsafe float VideoConversionPercentage {
			// The getter and setter map to two separate Java methods joined into one property, so
			// each accessor carries its own Register attribute and id.
			[global::Android.Runtime.Register ("getVideoConversionPercentage", "()F", "")]
			get {
				const string __id = "getVideoConversionPercentage.()F";
				
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
			return (float) __result;
		} finally {
		}
			}
			
			[global::Android.Runtime.Register ("setVideoConversionPercentage", "(F)V", "")]
			set {
				// "(F)V" means a single float parameter and no result.
				const string __id = "setVideoConversionPercentage.(F)V";
				
				// The array is filled before the try block because a float needs no cleanup. The
				// value is passed unchanged, with no range check on the managed side.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			// The result is whatever the Java method returns, passed through as an int.
			const string __id = "describeContents.()I";
			
		try {
			 var __result = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			return (int) __result;
		} finally {
		}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='handleKeyValuePairs' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[global::Android.Runtime.Register ("handleKeyValuePairs", "([Ljava/lang/String;)V", "")]
		private unsafe void HandleKeyValuePairs (string[]? pairs)
		{
			const string __id = "handleKeyValuePairs.([Ljava/lang/String;)V";
			// NewArray builds a new Java String[] holding the managed strings. For null pairs
			// nothing is built, which is why the finally block only touches native_pairs when
			// pairs is non-null.
			IntPtr native_pairs = JNIEnv.NewArray (pairs);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_pairs);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				if (pairs != null) {
					// CopyArray writes the Java array's elements back into pairs, so any element
					// the Java method replaced becomes visible to the caller. For example, if Java
					// sets element 0 to "x", then pairs[0] is "x" after the call. The local
					// reference is deleted only after this copy.
					JNIEnv.CopyArray (native_pairs, pairs);
					JNIEnv.DeleteLocalRef (native_pairs);
				}
				// Keeps the managed array reachable until the copy-back above has finished.
				global::System.GC.KeepAlive (pairs);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setAspectRatio' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("setAspectRatio", "(F)V", "")]
		public unsafe void SetAspectRatio (float aspectRatio)
		{
			const string __id = "setAspectRatio.(F)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The float goes to Java unchanged; any validation of the ratio happens, if at all, on
			// the Java side.
			__args [0] = new JniArgumentValue (aspectRatio);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setBackgroundAlpha' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("setBackgroundAlpha", "(F)V", "")]
		public unsafe void SetBackgroundAlpha (float backgroundAlpha)
		{
			const string __id = "setBackgroundAlpha.(F)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (backgroundAlpha);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setBannerOffsetDps' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setBannerOffsetDps", "(I)V", "")]
		public unsafe void SetBannerOffsetDps (int offsetDps)
		{
			const string __id = "setBannerOffsetDps.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// offsetDps is passed as a Java int with no managed-side check.
			__args [0] = new JniArgumentValue (offsetDps);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setDismissButtonImage' and count(parameter)=2 and parameter[1][@type='android.content.res.Resources'] and parameter[2][@type='android.graphics.Bitmap']]"
		[global::Android.Runtime.Register ("setDismissButtonImage", "(Landroid/content/res/Resources;Landroid/graphics/Bitmap;)V", "")]
		public unsafe void SetDismissButtonImage (global::Android.Content.Res.Resources? resources, global::Android.Graphics.Bitmap? image)
		{
			// The two SetDismissButtonImage overloads differ only in their second parameter, a
			// Bitmap here and an int in the next one, so the signature in the id is what selects
			// the Java overload.
			const string __id = "setDismissButtonImage.(Landroid/content/res/Resources;Landroid/graphics/Bitmap;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null wrapper becomes IntPtr.Zero, which Java receives as null. Otherwise the
				// existing handle is passed, with no new reference created.
				__args [0] = new JniArgumentValue (resources == null ? IntPtr.Zero : ((global::Java.Lang.Object) resources).Handle);
				__args [1] = new JniArgumentValue (image == null ? IntPtr.Zero : ((global::Java.Lang.Object) image).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Without these calls, the GC could collect the wrappers as soon as their handles
				// were read, and finalization could release the Java objects while the call was
				// still using them.
				global::System.GC.KeepAlive (resources);
				global::System.GC.KeepAlive (image);
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setDismissButtonImage' and count(parameter)=2 and parameter[1][@type='android.content.res.Resources'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("setDismissButtonImage", "(Landroid/content/res/Resources;I)V", "")]
		public unsafe void SetDismissButtonImage (global::Android.Content.Res.Resources? resources, int id)
		{
			const string __id = "setDismissButtonImage.(Landroid/content/res/Resources;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (resources == null ? IntPtr.Zero : ((global::Java.Lang.Object) resources).Handle);
				// The int is passed straight through, unlike resources, which needs a handle and a
				// KeepAlive.
				__args [1] = new JniArgumentValue (id);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (resources);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setDismissButtonLocation' and count(parameter)=1 and parameter[1][@type='com.telladex.androidx.Telladex.InAppMessageDismissButtonLocation']]"
		[global::Android.Runtime.Register ("setDismissButtonLocation", "(Lcom/telladex/androidx/Telladex$InAppMessageDismissButtonLocation;)V", "")]
		public unsafe void SetDismissButtonLocation (Telladex.InAppMessageDismissButtonLocation? dismissButtonLocation)
		{
			const string __id = "setDismissButtonLocation.(Lcom/telladex/androidx/Telladex$InAppMessageDismissButtonLocation;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The nested Java location object is passed by handle; null becomes a Java null
				// argument.
				__args [0] = new JniArgumentValue (dismissButtonLocation == null ? IntPtr.Zero : ((global::Java.Lang.Object) dismissButtonLocation).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (dismissButtonLocation);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setDismissButtonVisibility' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setDismissButtonVisibility", "(I)V", "")]
		public unsafe void SetDismissButtonVisibility (int visibility)
		{
			const string __id = "setDismissButtonVisibility.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// visibility is forwarded as a raw int and is not checked on the managed side.
			__args [0] = new JniArgumentValue (visibility);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='setShouldRenderInNotch' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setShouldRenderInNotch", "(Z)V", "")]
		public unsafe void SetShouldRenderInNotch (bool renderInNotch)
		{
			const string __id = "setShouldRenderInNotch.(Z)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The managed bool is converted to a JNI boolean for the "(Z)V" signature.
			__args [0] = new JniArgumentValue (renderInNotch);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel? dest, int flags)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The Parcel is passed by handle, so Java writes into the same Parcel object the
				// caller holds.
				__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue (flags);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (dest);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='getKeyValueConfigurationForCreative' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getKeyValueConfigurationForCreative", "(Ljava/lang/String;Landroid/content/Context;)[Ljava/lang/String;", "")]
		private unsafe string[]? GetKeyValueConfigurationForCreative (string? filePath, global::Android.Content.Context? context)
		{
			const string __id = "getKeyValueConfigurationForCreative.(Ljava/lang/String;Landroid/content/Context;)[Ljava/lang/String;";
			// Creates a Java string for filePath; a null filePath is passed to Java as null.
			IntPtr native_filePath = JNIEnv.NewString (filePath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filePath);
				__args [1] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// GetArray converts the returned Java String[] into a managed string[] and deletes
				// the local reference through TransferLocalRef; a null Java array gives null.
				return (string[]?) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				// Both cleanups run even if the Java call throws: the string reference is deleted,
				// and context is kept alive until this point.
				JNIEnv.DeleteLocalRef (native_filePath);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='InAppConfiguration']/method[@name='updateValuesWithContentsOfCreative' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("updateValuesWithContentsOfCreative", "(Ljava/lang/String;Landroid/content/Context;)V", "")]
		private unsafe void UpdateValuesWithContentsOfCreative (string? htmlFileLocation, global::Android.Content.Context? appContext)
		{
			const string __id = "updateValuesWithContentsOfCreative.(Ljava/lang/String;Landroid/content/Context;)V";
			// The location string gets its own local reference, which is released in the finally
			// block below.
			IntPtr native_htmlFileLocation = JNIEnv.NewString (htmlFileLocation);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_htmlFileLocation);
				__args [1] = new JniArgumentValue (appContext == null ? IntPtr.Zero : ((global::Java.Lang.Object) appContext).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Same cleanup order as GetKeyValueConfigurationForCreative: delete the created
				// string reference, then keep the passed context reachable until the call has
				// returned.
				JNIEnv.DeleteLocalRef (native_htmlFileLocation);
				global::System.GC.KeepAlive (appContext);
			}
		}
	}
}
