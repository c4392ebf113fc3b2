/*
 * Exposes a Java class named Region to C# by reading and writing its instance fields through JNI
 * and by calling its Java getters, setters and string-map helpers through one shared
 * JniPeerMembers table. Each Java method has three parts here: a lazily cached delegate field, a
 * static getter named in the Register attribute that builds that delegate, and a static n_
 * callback that finds the managed peer and forwards to the virtual managed method. Java calls
 * therefore reach overrides in managed subclasses, while managed callers go the other way through
 * InvokeVirtual* calls keyed by name and JNI signature. DescribeContents and WriteToParcel are
 * abstract and left to subclasses. The nested Event class wraps a Java enum that has ENTER and
 * EXIT constants.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace BrameFen.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']"
	[global::Android.Runtime.Register ("com/telladex/androidx/Region", DoNotGenerateAcw=true)]
	public abstract class Region : global::Java.Lang.Object, global::Android.OS.IParcelable, global::Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// Reads and writes the Java field "attributes" directly, bypassing getAttributes, so a
		/// managed override of GetAttributes does not affect what this property returns; the value
		/// is exposed as a non-generic IDictionary, unlike the typed dictionary from GetAttributes.
		/// </summary>
		[global::Android.Runtime.Register ("attributes")]
		protected global::System.Collections.IDictionary Attributes {
			get {
				// The key "attributes.Ljava/util/Map;" is the field name joined to its JNI type
				// signature by a dot, which is how JniPeerMembers looks fields up; every field
				// property below follows the same pattern.
				global::Java.Interop.JniObjectReference _o = _members.InstanceFields.GetObjectValue ("attributes.Ljava/util/Map;", this);
				// TransferLocalRef hands the local reference returned by the field read to the
				// dictionary wrapper, so this code must not delete it afterwards.
				return global::Android.Runtime.JavaDictionary.FromJniHandle (_o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The managed dictionary is turned into a new JNI local reference; the Java field
				// keeps its own reference once set, so the local one is only needed for the
				// duration of the call.
				IntPtr native_value = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("attributes.Ljava/util/Map;", this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					// Runs even if the field write throws, so a failed set does not leak a local
					// reference; local reference tables are limited in size, so leaks inside loops
					// add up quickly.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='enterAnalyticsEnabled']"
		[global::Android.Runtime.Register ("enterAnalyticsEnabled")]
		protected bool EnterAnalyticsEnabled {
			get {
				// "Z" is the JNI signature for boolean; reading the field directly means a managed
				// override of IsEnterAnalyticsEnabled is not consulted here.
				bool __ret = _members.InstanceFields.GetBooleanValue ("enterAnalyticsEnabled.Z", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("enterAnalyticsEnabled.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='exitAnalyticsEnabled']"
		[global::Android.Runtime.Register ("exitAnalyticsEnabled")]
		protected bool ExitAnalyticsEnabled {
			get {
				// Same direct field access as the enter flag, using the separate Java field
				// "exitAnalyticsEnabled".
				bool __ret = _members.InstanceFields.GetBooleanValue ("exitAnalyticsEnabled.Z", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("exitAnalyticsEnabled.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='latitude']"
		[global::Android.Runtime.Register ("latitude")]
		protected double Latitude {
			get {
				// "D" is the JNI signature for double; this reads the raw Java field, not the
				// result of GetLatitude.
				double __ret = _members.InstanceFields.GetDoubleValue ("latitude.D", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("latitude.D", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='longitude']"
		[global::Android.Runtime.Register ("longitude")]
		protected double Longitude {
			get {
				// Reads the raw "longitude" double field, which may differ from what an override
				// of GetLongitude returns.
				double __ret = _members.InstanceFields.GetDoubleValue ("longitude.D", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("longitude.D", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='name']"
		[global::Android.Runtime.Register ("name")]
		protected string Name {
			get {
				// The object reference for the Java string is converted to a managed string, and
				// TransferLocalRef lets GetString release the local reference once the copy is
				// made.
				global::Java.Interop.JniObjectReference _o = _members.InstanceFields.GetObjectValue ("name.Ljava/lang/String;", this);
				return global::Android.Runtime.JNIEnv.GetString (_o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString makes a JNI local reference for the managed string; it is released in
				// the finally block after the field has been assigned.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("name.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='placeId']"
		[global::Android.Runtime.Register ("placeId")]
		protected long PlaceId {
			get {
				// "J" is the JNI signature for a 64-bit long, matching the C# long used here.
				long __ret = _members.InstanceFields.GetInt64Value ("placeId.J", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("placeId.J", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='schemaVersion']"
		[global::Android.Runtime.Register ("schemaVersion")]
		protected int SchemaVersion {
			get {
				// "I" is the JNI signature for a 32-bit int.
				int __ret = _members.InstanceFields.GetInt32Value ("schemaVersion.I", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("schemaVersion.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='type']"
		[global::Android.Runtime.Register ("type")]
		protected string Type {
			get {
				// Reads the Java field "type"; the Java method getType is reached through
				// getRegionType instead.
				global::Java.Interop.JniObjectReference _o = _members.InstanceFields.GetObjectValue ("type.Ljava/lang/String;", this);
				return global::Android.Runtime.JNIEnv.GetString (_o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The local string reference lives only as long as the field assignment and is
				// freed in the finally block below.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("type.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/field[@name='uniqueId']"
		[global::Android.Runtime.Register ("uniqueId")]
		protected string UniqueId {
			get {
				// Reads the Java field "uniqueId" without going through getUniqueId.
				global::Java.Interop.JniObjectReference _o = _members.InstanceFields.GetObjectValue ("uniqueId.Ljava/lang/String;", this);
				return global::Android.Runtime.JNIEnv.GetString (_o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Same create-set-delete sequence as the other string field setters.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("uniqueId.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Gives other wrappers in this assembly the JNI class handle of Region, taken from the
		/// same peer type that backs every call in this class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared static table, so all instances of this type and of managed subclasses
		/// that do not replace it resolve fields and methods against the Java class Region.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Handle of the Java class Region, used by the base Java.Lang.Object machinery as the
		/// class that declares these members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The managed type registered for the Java class; comparing the runtime type with it lets
		/// the InvokeVirtual* helpers tell whether the instance is a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Built once per type and shared by every property and method here; the JNI class name and
		/// the managed type must stay paired, or lookups by name and signature would target the
		/// wrong class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/Region", typeof (global::BrameFen.Android.Region));

		/// <summary>
		/// Wraps an existing Java object; the transfer value decides whether this wrapper takes
		/// ownership of javaReference or only borrows it.
		/// </summary>
		protected Region (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/constructor[@name='Region' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Region () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle may already be attached when the Java side created the object first and is
			// activating this managed peer; creating a second Java instance then would split the
			// peer in two.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() instead of typeof(Region) lets a managed subclass get its own
			// matching Java instance, since Region is abstract and cannot be created directly.
			global::Java.Interop.JniObjectReference __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The new local reference is handed to this object, which from here on owns the Java
			// instance handle.
			SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Completes the two-step creation by running the Java "()V" constructor on the
			// instance set up above; it must follow SetHandle, because the constructor call needs
			// the handle.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getAttributes callback; it stays null until the
		/// Java runtime first asks for the handler.
		/// </summary>
		static Delegate cb_getAttributes;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on GetAttributes; the runtime calls it when registering
		/// native methods for a managed subclass, and the null check makes later calls reuse the
		/// same delegate.
		/// </summary>
		static Delegate GetGetAttributesHandler ()
		{
			if (cb_getAttributes == null)
				cb_getAttributes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAttributes);
			return cb_getAttributes;
		}

		/// <summary>
		/// Entry point from Java: jnienv and native__this arrive as raw pointers, and the return
		/// value has to be a JNI reference that Java can use.
		/// </summary>
		static IntPtr n_GetAttributes (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference to this object belongs to the JNI caller; the
			// null-forgiving operator reflects that a Java instance calling back always has a
			// peer.
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed dictionary from the possibly overridden GetAttributes is turned into a
			// new local reference that is returned to Java as the result.
			return JavaDictionary<string, string>.ToLocalJniHandle (__this.GetAttributes ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getAttributes' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getAttributes", "()Ljava/util/Map;", "GetGetAttributesHandler")]
		public virtual unsafe global::System.Collections.Generic.IDictionary<string, string> GetAttributes ()
		{
			// The method key is the Java name plus its JNI signature; "()Ljava/util/Map;" means no
			// arguments and a Map result.
			const string __id = "getAttributes.()Ljava/util/Map;";
			try {
				// InvokeVirtual calls the Java method virtually when this is exactly Region's peer
				// type, and non-virtually on Region when it is a managed subclass, so an override
				// that calls base does not loop back through n_GetAttributes.
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The typed wrapper takes over the returned local reference; keys and values are
				// expected to be Java strings.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the getLatitude callback, created on first request by the getter
		/// below.
		/// </summary>
		static Delegate cb_getLatitude;
#pragma warning disable 0169
		static Delegate GetGetLatitudeHandler ()
		{
			if (cb_getLatitude == null)
				cb_getLatitude = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetLatitude);
			return cb_getLatitude;
		}

		/// <summary>
		/// Java-to-managed path for getLatitude: a double goes back by value, so no reference
		/// handling is needed.
		/// </summary>
		static double n_GetLatitude (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetLatitude ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getLatitude' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getLatitude", "()D", "GetGetLatitudeHandler")]
		public virtual unsafe double GetLatitude ()
		{
			const string __id = "getLatitude.()D";
			try {
				// Calls the Java getLatitude with no arguments; subclasses may override it, so the
				// result can differ from the Latitude field.
				double __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the getLongitude callback.
		/// </summary>
		static Delegate cb_getLongitude;
#pragma warning disable 0169
		static Delegate GetGetLongitudeHandler ()
		{
			if (cb_getLongitude == null)
				cb_getLongitude = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetLongitude);
			return cb_getLongitude;
		}

		/// <summary>
		/// Forwards a Java call to getLongitude to the managed virtual method, which may be
		/// overridden.
		/// </summary>
		static double n_GetLongitude (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetLongitude ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getLongitude' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getLongitude", "()D", "GetGetLongitudeHandler")]
		public virtual unsafe double GetLongitude ()
		{
			const string __id = "getLongitude.()D";
			try {
				// Calls the Java getLongitude method, signature "()D".
				double __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the getName callback.
		/// </summary>
		static Delegate cb_getName;
#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result becomes a new Java string local reference that is handed back to
			// the caller.
			return JNIEnv.NewString (__this.GetName ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getName' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
		public virtual unsafe string? GetName ()
		{
			const string __id = "getName.()Ljava/lang/String;";
			try {
				// Calls Java getName; the returned local reference is released by GetString on the
				// next line.
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the getOriginLocation callback.
		/// </summary>
		static Delegate cb_getOriginLocation;
#pragma warning disable 0169
		static Delegate GetGetOriginLocationHandler ()
		{
			if (cb_getOriginLocation == null)
				cb_getOriginLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOriginLocation);
			return cb_getOriginLocation;
		}

		static IntPtr n_GetOriginLocation (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle turns the managed Location wrapper into a local reference Java can
			// receive as the return value.
			return JNIEnv.ToLocalJniHandle (__this.GetOriginLocation ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getOriginLocation' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getOriginLocation", "()Landroid/location/Location;", "GetGetOriginLocationHandler")]
		public virtual unsafe global::Android.Locations.Location? GetOriginLocation ()
		{
			const string __id = "getOriginLocation.()Landroid/location/Location;";
			try {
				// Calls the Java getOriginLocation, whose signature returns an
				// android.location.Location.
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject takes ownership of the returned local reference and produces the
				// managed Location wrapper.
				return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the getPlaceId callback.
		/// </summary>
		static Delegate cb_getPlaceId;
#pragma warning disable 0169
		static Delegate GetGetPlaceIdHandler ()
		{
			if (cb_getPlaceId == null)
				cb_getPlaceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetPlaceId);
			return cb_getPlaceId;
		}

		/// <summary>
		/// Passes the 64-bit id from the managed method straight back to Java by value.
		/// </summary>
		static long n_GetPlaceId (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetPlaceId ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getPlaceId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getPlaceId", "()J", "GetGetPlaceIdHandler")]
		protected virtual unsafe long GetPlaceId ()
		{
			const string __id = "getPlaceId.()J";
			try {
				// Calls the Java getPlaceId; the method is protected here, so only Region and its
				// subclasses can call it from C#.
				long __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the getSchemaVersion callback.
		/// </summary>
		static Delegate cb_getSchemaVersion;
#pragma warning disable 0169
		static Delegate GetGetSchemaVersionHandler ()
		{
			if (cb_getSchemaVersion == null)
				cb_getSchemaVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSchemaVersion);
			return cb_getSchemaVersion;
		}

		/// <summary>
		/// Returns the int from the managed, possibly overridden, GetSchemaVersion to Java.
		/// </summary>
		static int n_GetSchemaVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetSchemaVersion ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getSchemaVersion' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getSchemaVersion", "()I", "GetGetSchemaVersionHandler")]
		protected virtual unsafe int GetSchemaVersion ()
		{
			const string __id = "getSchemaVersion.()I";
			try {
				// Calls Java getSchemaVersion with signature "()I".
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the callback behind the Java method getType.
		/// </summary>
		static Delegate cb_getType;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on getRegionType names this getter, so renaming either one
		/// without the other breaks registration for subclasses.
		/// </summary>
		static Delegate GetgetRegionTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_getRegionType);
			return cb_getType;
		}

		/// <summary>
		/// Java calls to getType land here and are forwarded to the managed getRegionType.
		/// </summary>
		static IntPtr n_getRegionType (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.getRegionType ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getType' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getType", "()Ljava/lang/String;", "GetgetRegionTypeHandler")]
		public virtual unsafe string? getRegionType ()
		{
			// The managed name getRegionType maps to the Java method getType; the key has to use
			// the Java name for the lookup to succeed.
			const string __id = "getType.()Ljava/lang/String;";
			try {
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the getUniqueId callback.
		/// </summary>
		static Delegate cb_getUniqueId;
#pragma warning disable 0169
		static Delegate GetGetUniqueIdHandler ()
		{
			if (cb_getUniqueId == null)
				cb_getUniqueId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUniqueId);
			return cb_getUniqueId;
		}

		/// <summary>
		/// Converts the managed id into a Java string local reference for the Java caller.
		/// </summary>
		static IntPtr n_GetUniqueId (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.GetUniqueId ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='getUniqueId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getUniqueId", "()Ljava/lang/String;", "GetGetUniqueIdHandler")]
		public virtual unsafe string? GetUniqueId ()
		{
			const string __id = "getUniqueId.()Ljava/lang/String;";
			try {
				// Calls Java getUniqueId; the string copy releases the returned reference.
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the isEnterAnalyticsEnabled callback.
		/// </summary>
		static Delegate cb_isEnterAnalyticsEnabled;
#pragma warning disable 0169
		static Delegate GetIsEnterAnalyticsEnabledHandler ()
		{
			if (cb_isEnterAnalyticsEnabled == null)
				cb_isEnterAnalyticsEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsEnterAnalyticsEnabled);
			return cb_isEnterAnalyticsEnabled;
		}

		/// <summary>
		/// A boolean is returned to Java by value through the Func delegate.
		/// </summary>
		static bool n_IsEnterAnalyticsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsEnterAnalyticsEnabled ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='isEnterAnalyticsEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("isEnterAnalyticsEnabled", "()Z", "GetIsEnterAnalyticsEnabledHandler")]
		protected virtual unsafe bool IsEnterAnalyticsEnabled ()
		{
			const string __id = "isEnterAnalyticsEnabled.()Z";
			try {
				// Calls the Java isEnterAnalyticsEnabled, which can differ from the
				// EnterAnalyticsEnabled field if a subclass overrides it.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the isExitAnalyticsEnabled callback.
		/// </summary>
		static Delegate cb_isExitAnalyticsEnabled;
#pragma warning disable 0169
		static Delegate GetIsExitAnalyticsEnabledHandler ()
		{
			if (cb_isExitAnalyticsEnabled == null)
				cb_isExitAnalyticsEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsExitAnalyticsEnabled);
			return cb_isExitAnalyticsEnabled;
		}

		/// <summary>
		/// Forwards to the managed IsExitAnalyticsEnabled and returns its value to Java.
		/// </summary>
		static bool n_IsExitAnalyticsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsExitAnalyticsEnabled ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='isExitAnalyticsEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("isExitAnalyticsEnabled", "()Z", "GetIsExitAnalyticsEnabledHandler")]
		protected virtual unsafe bool IsExitAnalyticsEnabled ()
		{
			const string __id = "isExitAnalyticsEnabled.()Z";
			try {
				// Calls the Java isExitAnalyticsEnabled with signature "()Z".
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the readStringMap callback; the suffix in the name spells out the
		/// Parcel parameter type.
		/// </summary>
		static Delegate cb_readStringMap_Landroid_os_Parcel_;
#pragma warning disable 0169
		static Delegate GetReadStringMap_Landroid_os_Parcel_Handler ()
		{
			if (cb_readStringMap_Landroid_os_Parcel_ == null)
				cb_readStringMap_Landroid_os_Parcel_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ReadStringMap_Landroid_os_Parcel_);
			return cb_readStringMap_Landroid_os_Parcel_;
		}

		/// <summary>
		/// Java passes the parcel as native__in; the result must go back as a Map reference.
		/// </summary>
		static IntPtr n_ReadStringMap_Landroid_os_Parcel_ (IntPtr jnienv, IntPtr native__this, IntPtr native__in)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The parcel reference belongs to the Java caller, hence DoNotTransfer; a null
			// reference yields a null wrapper, which is passed on unchanged.
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native__in, JniHandleOwnership.DoNotTransfer);
			// The dictionary read by the managed method is converted into a new local reference
			// that Java receives.
			return JavaDictionary<string, string>.ToLocalJniHandle (__this.ReadStringMap (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='readStringMap' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[global::Android.Runtime.Register ("readStringMap", "(Landroid/os/Parcel;)Ljava/util/Map;", "GetReadStringMap_Landroid_os_Parcel_Handler")]
		protected virtual unsafe global::System.Collections.Generic.IDictionary<string, string> ReadStringMap (global::Android.OS.Parcel? @in)
		{
			// The signature takes one Parcel and returns a Map.
			const string __id = "readStringMap.(Landroid/os/Parcel;)Ljava/util/Map;";
			try {
				// One argument slot on the stack, enough for the parcel handle and freed
				// automatically on return.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null parcel is passed to Java as a null reference (IntPtr.Zero) rather than
				// causing a managed exception here.
				__args [0] = new JniArgumentValue ((@in == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
				// Calls Java readStringMap; any decoding of the parcel contents happens on the
				// Java side or in an override.
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the parcel wrapper alive until the Java call has returned, so its handle
				// is not released while Java is still using it.
				global::System.GC.KeepAlive (@in);
			}
		}

		/// <summary>
		/// Cached delegate for the setEnterAnalyticsEnabled callback.
		/// </summary>
		static Delegate cb_setEnterAnalyticsEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetEnterAnalyticsEnabled_ZHandler ()
		{
			if (cb_setEnterAnalyticsEnabled_Z == null)
				cb_setEnterAnalyticsEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetEnterAnalyticsEnabled_Z);
			return cb_setEnterAnalyticsEnabled_Z;
		}

		/// <summary>
		/// Java passes the new flag by value; the managed setter receives it unchanged.
		/// </summary>
		static void n_SetEnterAnalyticsEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enterAnalyticsEnabled)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetEnterAnalyticsEnabled (enterAnalyticsEnabled);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='setEnterAnalyticsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setEnterAnalyticsEnabled", "(Z)V", "GetSetEnterAnalyticsEnabled_ZHandler")]
		protected virtual unsafe void SetEnterAnalyticsEnabled (bool enterAnalyticsEnabled)
		{
			const string __id = "setEnterAnalyticsEnabled.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Packs the boolean into the single JNI argument slot.
				__args [0] = new JniArgumentValue (enterAnalyticsEnabled);
				// Calls the Java setter; whether it updates the enterAnalyticsEnabled field is up
				// to the Java implementation or an override.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the setExitAnalyticsEnabled callback.
		/// </summary>
		static Delegate cb_setExitAnalyticsEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetExitAnalyticsEnabled_ZHandler ()
		{
			if (cb_setExitAnalyticsEnabled_Z == null)
				cb_setExitAnalyticsEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetExitAnalyticsEnabled_Z);
			return cb_setExitAnalyticsEnabled_Z;
		}

		/// <summary>
		/// Forwards the exit flag from Java to the managed virtual setter.
		/// </summary>
		static void n_SetExitAnalyticsEnabled_Z (IntPtr jnienv, IntPtr native__this, bool exitAnalyticsEnabled)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetExitAnalyticsEnabled (exitAnalyticsEnabled);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='setExitAnalyticsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setExitAnalyticsEnabled", "(Z)V", "GetSetExitAnalyticsEnabled_ZHandler")]
		protected virtual unsafe void SetExitAnalyticsEnabled (bool exitAnalyticsEnabled)
		{
			const string __id = "setExitAnalyticsEnabled.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (exitAnalyticsEnabled);
				// Calls the Java setExitAnalyticsEnabled with signature "(Z)V".
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the setLatitude callback.
		/// </summary>
		static Delegate cb_setLatitude_D;
#pragma warning disable 0169
		static Delegate GetSetLatitude_DHandler ()
		{
			if (cb_setLatitude_D == null)
				cb_setLatitude_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetLatitude_D);
			return cb_setLatitude_D;
		}

		/// <summary>
		/// Java passes the latitude as a double by value.
		/// </summary>
		static void n_SetLatitude_D (IntPtr jnienv, IntPtr native__this, double latitude)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetLatitude (latitude);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='setLatitude' and count(parameter)=1 and parameter[1][@type='double']]"
		[global::Android.Runtime.Register ("setLatitude", "(D)V", "GetSetLatitude_DHandler")]
		protected virtual unsafe void SetLatitude (double latitude)
		{
			const string __id = "setLatitude.(D)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Packs the double as the only JNI argument.
				__args [0] = new JniArgumentValue (latitude);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the setLongitude callback.
		/// </summary>
		static Delegate cb_setLongitude_D;
#pragma warning disable 0169
		static Delegate GetSetLongitude_DHandler ()
		{
			if (cb_setLongitude_D == null)
				cb_setLongitude_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetLongitude_D);
			return cb_setLongitude_D;
		}

		/// <summary>
		/// Forwards the longitude from Java to the managed setter.
		/// </summary>
		static void n_SetLongitude_D (IntPtr jnienv, IntPtr native__this, double longitude)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetLongitude (longitude);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='setLongitude' and count(parameter)=1 and parameter[1][@type='double']]"
		[global::Android.Runtime.Register ("setLongitude", "(D)V", "GetSetLongitude_DHandler")]
		protected virtual unsafe void SetLongitude (double longitude)
		{
			const string __id = "setLongitude.(D)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The double goes to Java by value; no references are created or released.
				__args [0] = new JniArgumentValue (longitude);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the setName callback.
		/// </summary>
		static Delegate cb_setName_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetName_Ljava_lang_String_Handler ()
		{
			if (cb_setName_Ljava_lang_String_ == null)
				cb_setName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetName_Ljava_lang_String_);
			return cb_setName_Ljava_lang_String_;
		}

		/// <summary>
		/// native_name is a Java string reference owned by the caller.
		/// </summary>
		static void n_SetName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer copies the text without releasing the caller's reference.
			string? p0 = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			__this.SetName (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='setName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setName", "(Ljava/lang/String;)V", "GetSetName_Ljava_lang_String_Handler")]
		protected virtual unsafe void SetName (string? name)
		{
			const string __id = "setName.(Ljava/lang/String;)V";
			// Created before the try block so the finally can always release it; NewString
			// produces a local reference for the string argument.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the argument reference after the Java call, whether it succeeded or threw.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Cached delegate for the setSchemaVersion callback.
		/// </summary>
		static Delegate cb_setSchemaVersion_I;
#pragma warning disable 0169
		static Delegate GetSetSchemaVersion_IHandler ()
		{
			if (cb_setSchemaVersion_I == null)
				cb_setSchemaVersion_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSchemaVersion_I);
			return cb_setSchemaVersion_I;
		}

		/// <summary>
		/// Java passes the int by value to the managed setter.
		/// </summary>
		static void n_SetSchemaVersion_I (IntPtr jnienv, IntPtr native__this, int schemaVersion)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSchemaVersion (schemaVersion);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='setSchemaVersion' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setSchemaVersion", "(I)V", "GetSetSchemaVersion_IHandler")]
		protected virtual unsafe void SetSchemaVersion (int schemaVersion)
		{
			const string __id = "setSchemaVersion.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Packs the int as the single JNI argument for "(I)V".
				__args [0] = new JniArgumentValue (schemaVersion);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the writeStringMap callback.
		/// </summary>
		static Delegate cb_writeStringMap_Landroid_os_Parcel_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetWriteStringMap_Landroid_os_Parcel_Ljava_util_Map_Handler ()
		{
			if (cb_writeStringMap_Landroid_os_Parcel_Ljava_util_Map_ == null)
				cb_writeStringMap_Landroid_os_Parcel_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_WriteStringMap_Landroid_os_Parcel_Ljava_util_Map_);
			return cb_writeStringMap_Landroid_os_Parcel_Ljava_util_Map_;
		}

		/// <summary>
		/// Both native_dest and native_map are references owned by the Java caller.
		/// </summary>
		static void n_WriteStringMap_Landroid_os_Parcel_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, IntPtr native_map)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java map without taking ownership, so the caller's reference stays valid
			// after this returns.
			global::System.Collections.Generic.IDictionary<string, string>? p1 = JavaDictionary<string, string>.FromJniHandle (native_map, JniHandleOwnership.DoNotTransfer);
			__this.WriteStringMap (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='writeStringMap' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("writeStringMap", "(Landroid/os/Parcel;Ljava/util/Map;)V", "GetWriteStringMap_Landroid_os_Parcel_Ljava_util_Map_Handler")]
		protected virtual unsafe void WriteStringMap (global::Android.OS.Parcel? dest, global::System.Collections.Generic.IDictionary<string, string> map)
		{
			const string __id = "writeStringMap.(Landroid/os/Parcel;Ljava/util/Map;)V";
			// The managed dictionary is turned into a local reference before the call and released
			// in the finally block.
			IntPtr native_map = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (map);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null destination parcel is sent as a null reference, as in ReadStringMap.
				__args [0] = new JniArgumentValue ((dest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue (native_map);
				// Calls the Java writeStringMap with the parcel first and the map second, matching
				// the order in the signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases only the map reference created above; the parcel reference belongs to
				// its wrapper and is not deleted here.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_map);
				// Both wrappers are kept alive until after the Java call, so neither handle is
				// finalized mid-call.
				global::System.GC.KeepAlive (dest);
				global::System.GC.KeepAlive (map);
			}
		}

		/// <summary>
		/// Cached delegate for the describeContents callback, which dispatches to the abstract
		/// method.
		/// </summary>
		static Delegate cb_describeContents;
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DescribeContents);
			return cb_describeContents;
		}

		/// <summary>
		/// Every concrete subclass has to implement DescribeContents, so this call always lands in
		/// a subclass.
		/// </summary>
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public abstract int DescribeContents ();

		/// <summary>
		/// Cached delegate for the writeToParcel callback.
		/// </summary>
		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// native_flags arrives as a raw int from Java.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
		{
			global::BrameFen.Android.Region __this = global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
			// The int is cast to the flags enum without checks, so undefined bit values pass
			// through unchanged.
			global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_flags;
			// Dispatches to the subclass's WriteToParcel, the only place serialization of a Region
			// happens in C#.
			__this.WriteToParcel (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public abstract void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags);

		/// <summary>
		/// Wraps the nested Java enum Region$Event; it is sealed and has an internal constructor,
		/// so managed code only gets instances from the Java side.
		/// </summary>
		[global::Android.Runtime.Register ("com/telladex/androidx/Region$Event", DoNotGenerateAcw=true)]
		public sealed class Event : global::Java.Lang.Enum {
			/// <summary>
			/// Separate peer table for the enum class, independent of Region's own table.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telladex/androidx/Region$Event", typeof (global::BrameFen.Android.Region.Event));

			// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region.Event']/field[@name='ENTER']"
			[global::Android.Runtime.Register ("ENTER")]
			public static global::BrameFen.Android.Region.Event Enter {
				get {
					// Reads the static ENTER constant from the Java class on every access, without
					// caching.
					global::Java.Interop.JniObjectReference __ret = _members.StaticFields.GetObjectValue ("ENTER.Lcom/telladex/androidx/Region$Event;");
					return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region.Event> (__ret.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region.Event']/field[@name='EXIT']"
			[global::Android.Runtime.Register ("EXIT")]
			public static global::BrameFen.Android.Region.Event Exit {
				get {
					// Reads the static EXIT constant; the wrapper takes ownership of the returned
					// local reference.
					global::Java.Interop.JniObjectReference __ret = _members.StaticFields.GetObjectValue ("EXIT.Lcom/telladex/androidx/Region$Event;");
					return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region.Event> (__ret.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Hides the inherited class_ref with the handle of the enum class itself.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returns the enum's own peer table, so lookups target Region$Event rather than
				// Region.
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get {
					return _members.ManagedPeerType;
				}
			}

			/// <summary>
			/// Used when Java hands back an Event instance that needs a managed wrapper.
			/// </summary>
			internal Event (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region.Event']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telladex/androidx/Region$Event;", "")]
			public static unsafe global::BrameFen.Android.Region.Event ValueOf (string? name)
			{
				// The name is sent as a Java string local reference and released in the finally
				// block after the call.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Calls the static Java valueOf; for a Java enum an unknown name raises an
					// exception, which propagates to the caller.
					global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telladex/androidx/Region$Event;", __args);
					// The local reference to the enum constant is handed to the managed wrapper.
					return global::Java.Lang.Object.GetObject<global::BrameFen.Android.Region.Event> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telladex.androidx']/class[@name='Region.Event']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/telladex/androidx/Region$Event;", "")]
			public static unsafe global::BrameFen.Android.Region.Event[] Values ()
			{
				const string __id = "values.()[Lcom/telladex/androidx/Region$Event;";
				try {
					// Calls the static Java values method, which returns an array holding every
					// constant of the enum.
					global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetArray takes ownership of the array reference and converts each element
					// into a managed Event wrapper.
					return (global::BrameFen.Android.Region.Event[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::BrameFen.Android.Region.Event));
				} finally {
				}
			}

		}
	}
}
