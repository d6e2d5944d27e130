/*
 * Serves the assembly's localized text, icons and bitmaps as static read-only properties. Each
 * property looks up one entry by a fixed key in the embedded resource set named
 * Agilent.TMFramework.Connectivity.Res. Every getter goes through one ResourceManager, created
 * lazily on the first property read and reused afterwards. Every lookup uses the shared Culture
 * value; when it is null, the calling thread's current UI culture applies. String getters call
 * GetString; image getters call GetObject and cast the result to Icon or Bitmap. This class caches
 * nothing except the manager, so each property read goes back to the manager.
 */
using System.Security.Cryptography;
using System.Resources;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using Ivi.ConfigServer.Interop;
using System.Globalization;

namespace Agilent.TMFramework.Connectivity
{
	#region Class Res

	#region Strings

	/// <summary>
	/// All members are static, so the class works as a namespace for resource lookups rather than
	/// as an object with state. DebuggerNonUserCode makes the debugger step over these getters when
	/// Just My Code is enabled. A breakpoint set inside one of them may therefore not stop there
	/// unless that option is turned off.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Res {
		
		/// <summary>
		/// Backing field for the ResourceManager property. It stays null until the first getter
		/// runs and is assigned in only one place. Because nothing here resets it, one manager
		/// serves every later lookup for the life of the process.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		
		/// <summary>
		/// Culture handed to every GetString and GetObject call below. It starts as null, and null
		/// makes the manager use Thread.CurrentThread.CurrentUICulture at the moment of each call.
		/// So two threads with different UI cultures can read different text from the same property
		/// at the same time.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		/// <summary>
		/// Instances hold no state, because every member is static. The suppression attribute stops
		/// code analysis from reporting this constructor as uncalled private code.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Res() {
		}
		
		/// <summary>
		/// EditorBrowsableState.Advanced hides this from default IntelliSense listings, but it
		/// stays callable from the assembly. Code can use it to read keys that have no property
		/// here. For example, ResourceManager.GetString("MenuText_Delete", Res.Culture) returns the
		/// same value as Res.MenuText_Delete.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				// ReferenceEquals tests the field against null without going through any equality
				// overload. After the first successful read, every later access skips the
				// construction and goes straight to the return.
				if (object.ReferenceEquals(resourceMan, null)) {
					// The base name must match the manifest name of the embedded .resources file
					// in the assembly that defines Res. Culture-specific satellite assemblies are
					// also searched relative to that assembly. Construction does not check that
					// the name exists. A mismatch shows up only on the first GetString or
					// GetObject call, as a MissingManifestResourceException.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.TMFramework.Connectivity.Res", typeof(Res).Assembly);
					// Building into a local and then assigning means the field never holds a
					// partly constructed manager. If two threads pass the null check together,
					// each builds a manager and the later assignment stays. Both managers read the
					// same embedded resources, so either one returns the same values.
					resourceMan = temp;
				}
				// The same instance goes to every caller, so settings changed on it, such as
				// IgnoreCase, affect every property in this class.
				return resourceMan;
			}
		}
		
		/// <summary>
		/// Overrides the lookup culture for every property at once and for every thread, because
		/// the backing field is static. Set to new CultureInfo("de-DE"), each lookup tries de-DE,
		/// then de, then the neutral resources embedded in the assembly. Set back to null, lookups
		/// follow each thread's UI culture again.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				// Any CultureInfo is accepted, including InvariantCulture, which goes straight to
				// the neutral resources. No value is cached here, so the new culture applies from
				// the next getter call on.
				resourceCulture = value;
			}
		}
		
        /// <summary>
        /// Like every string property below, this getter passes a literal key and the shared
        /// culture to GetString. The result is null when neither the requested culture nor any
        /// fallback culture has the key. GetString throws InvalidOperationException when the entry
        /// exists but is not a string. The literal decides the lookup, not the property name, so a
        /// rename that leaves the literal alone keeps working.
        /// </summary>
        internal static string AccessWebInterface_Click {
			get {
				// Reads the field rather than the Culture property; the two always hold the same
				// value, so the result is the same either way.
				return ResourceManager.GetString("AccessWebInterface_Click", resourceCulture);
			}
		}
		
		/// <summary>
		/// The AddInstrumentDialog strings are independent entries. Translating one key in a
		/// satellite assembly changes only that key; the keys around it still fall back to the
		/// neutral text.
		/// </summary>
		internal static string AddInstrumentDialog_AddLanInstrument {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_AddLanInstrument", resourceCulture);
			}
		}
		
		internal static string AddInstrumentDialog_AddRemoteLanInstrument {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_AddRemoteLanInstrument", resourceCulture);
			}
		}
		
		/// <summary>
		/// Each interface condition here comes as a Long and a Short key read by two separate
		/// lookups. A satellite assembly that translates only the Long entry gives localized Long
		/// text and neutral Short text under that culture.
		/// </summary>
		internal static string AddInstrumentDialog_InterfaceAvailableLong {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_InterfaceAvailableLong", resourceCulture);
			}
		}
		
		internal static string AddInstrumentDialog_InterfaceAvailableShort {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_InterfaceAvailableShort", resourceCulture);
			}
		}
		
		/// <summary>
		/// Nothing here ties a Short entry to its Long partner. If the Short key is missing from
		/// every culture, this getter returns null even though the Long getter still returns text.
		/// </summary>
		internal static string AddInstrumentDialog_InterfaceMaxedLong {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_InterfaceMaxedLong", resourceCulture);
			}
		}
		
		internal static string AddInstrumentDialog_InterfaceMaxedShort {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_InterfaceMaxedShort", resourceCulture);
			}
		}
		
		/// <summary>
		/// The NoManualAdd pair follows the same Long/Short rule: two keys, two lookups, no shared
		/// fallback between them.
		/// </summary>
		internal static string AddInstrumentDialog_InterfaceNoManualAddLong {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_InterfaceNoManualAddLong", resourceCulture);
			}
		}
		
		internal static string AddInstrumentDialog_InterfaceNoManualAddShort {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_InterfaceNoManualAddShort", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InvalidInterfaceState pair is also two independent keys. A null from one says
		/// nothing about whether the other exists.
		/// </summary>
		internal static string AddInstrumentDialog_InvalidInterfaceStateLong {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_InvalidInterfaceStateLong", resourceCulture);
			}
		}
		
		internal static string AddInstrumentDialog_InvalidInterfaceStateShort {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_InvalidInterfaceStateShort", resourceCulture);
			}
		}
		
		/// <summary>
		/// Synopsis and Title are separate entries even though they belong to the same dialog. A
		/// missing Title gives null here while the Synopsis still resolves.
		/// </summary>
		internal static string AddInstrumentDialog_Synopsis {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_Synopsis", resourceCulture);
			}
		}
		
		internal static string AddInstrumentDialog_Title {
			get {
				return ResourceManager.GetString("AddInstrumentDialog_Title", resourceCulture);
			}
		}
		
		/// <summary>
		/// AddInterfaceDialog_Title is a different key from AddInstrumentDialog_Title, so the two
		/// dialog titles can be translated separately.
		/// </summary>
		internal static string AddInterfaceDialog_Title {
			get {
				return ResourceManager.GetString("AddInterfaceDialog_Title", resourceCulture);
			}
		}
		
		/// <summary>
		/// Keys match exactly and case-sensitively, because IgnoreCase is never set on the manager
		/// here. So AddLxiInstrumentDialog_SocketValueError, with a singular Instrument, and the
		/// AddLxiInstrumentsDialog_ keys, with a plural, are distinct entries. A key literal that
		/// differs by one letter from the resource file returns null.
		/// </summary>
		internal static string AddLxiInstrumentDialog_SocketValueError {
			get {
				return ResourceManager.GetString("AddLxiInstrumentDialog_SocketValueError", resourceCulture);
			}
		}
		
		/// <summary>
		/// AddLxiInstruments_ActionText uses yet another prefix, with no Dialog segment. It needs
		/// its own entry in each culture's resources.
		/// </summary>
		internal static string AddLxiInstruments_ActionText {
			get {
				return ResourceManager.GetString("AddLxiInstruments_ActionText", resourceCulture);
			}
		}
		
		/// <summary>
		/// BadAddress and BadPortNumber are separate lookups. A caller that shows both makes two
		/// calls to the manager, each against the shared culture.
		/// </summary>
		internal static string AddLxiInstrumentsDialog_BadAddress {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_BadAddress", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_BadPortNumber {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_BadPortNumber", resourceCulture);
			}
		}
		
		/// <summary>
		/// Each AddLxiInstrumentsDialog message below is a separate key. The manager caches each
		/// culture's resource set after first use, so later reads of this group are lookups in that
		/// set, not new assembly loads.
		/// </summary>
		internal static string AddLxiInstrumentsDialog_BeginAsyncInfoFetch {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_BeginAsyncInfoFetch", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_CouldNotConnect {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_CouldNotConnect", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_ErrorOpening {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_ErrorOpening", resourceCulture);
			}
		}
		
		/// <summary>
		/// FoundInstrumentsDisplay and FoundOneInstrumentDisplay are two separate entries. This
		/// class does not pick between them by count; whoever shows the result chooses which
		/// property to read.
		/// </summary>
		internal static string AddLxiInstrumentsDialog_FoundInstrumentsDisplay {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_FoundInstrumentsDisplay", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_FoundOneInstrumentDisplay {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_FoundOneInstrumentDisplay", resourceCulture);
			}
		}
		
		/// <summary>
		/// HostnameNotFound and MissingHostname are separate keys, so an unresolvable host name and
		/// an empty one can carry different text in every culture.
		/// </summary>
		internal static string AddLxiInstrumentsDialog_HostnameNotFound {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_HostnameNotFound", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_InstrumentPresent {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_InstrumentPresent", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_ManualSearchProgressMessage {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_ManualSearchProgressMessage", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_MissingHostname {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_MissingHostname", resourceCulture);
			}
		}
		
		/// <summary>
		/// The NoDataAvailable text and the two NoFound texts that follow are all distinct entries.
		/// Changing one in the resource file leaves the others as they were.
		/// </summary>
		internal static string AddLxiInstrumentsDialog_NoDataAvailable {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_NoDataAvailable", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_NoDevicesFound_Auto {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_NoDevicesFound_Auto", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_NoFoundInstrumentsDisplay {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_NoFoundInstrumentsDisplay", resourceCulture);
			}
		}
		
		/// <summary>
		/// NoIdnResponse, NoTcpipInterface and ResourceNotFound each resolve through their own
		/// literal. None of them falls back to another message when its key is absent.
		/// </summary>
		internal static string AddLxiInstrumentsDialog_NoIdnResponse {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_NoIdnResponse", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_NoTcpipInterface {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_NoTcpipInterface", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_ResourceNotFound {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_ResourceNotFound", resourceCulture);
			}
		}
		
		/// <summary>
		/// SearchRangeEmpty and SearchRangeError are distinct keys. Removing one from the neutral
		/// resources makes only that getter return null.
		/// </summary>
		internal static string AddLxiInstrumentsDialog_SearchRangeEmpty {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_SearchRangeEmpty", resourceCulture);
			}
		}
		
		internal static string AddLxiInstrumentsDialog_SearchRangeError {
			get {
				return ResourceManager.GetString("AddLxiInstrumentsDialog_SearchRangeError", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Tallalor488 keys use two forms: two have an underscore after the prefix and
		/// Tallalor488BoardNumberConflict has none. Each getter's literal must match its entry
		/// character for character.
		/// </summary>
		internal static string Tallalor488_ActionDescription {
			get {
				return ResourceManager.GetString("Tallalor488_ActionDescription", resourceCulture);
			}
		}
		
		internal static string Tallalor488_EOSRangeError {
			get {
				return ResourceManager.GetString("Tallalor488_EOSRangeError", resourceCulture);
			}
		}
		
		internal static string Tallalor488BoardNumberConflict {
			get {
				return ResourceManager.GetString("Tallalor488BoardNumberConflict", resourceCulture);
			}
		}
		
		/// <summary>
		/// The ConnectionTest strings cover general, instrument and interface outcomes. Each getter
		/// is independent, so reading one never checks whether the others exist in the current
		/// culture.
		/// </summary>
		internal static string ConnectionTest_CannotConnect {
			get {
				return ResourceManager.GetString("ConnectionTest_CannotConnect", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Error {
			get {
				return ResourceManager.GetString("ConnectionTest_Error", resourceCulture);
			}
		}
		
		/// <summary>
		/// The ConnectionTest_Instrument_ keys form their own block. Adding an outcome here means
		/// adding both a resource entry and a matching getter whose literal equals that entry's
		/// name.
		/// </summary>
		internal static string ConnectionTest_Instrument_CannotConnect {
			get {
				return ResourceManager.GetString("ConnectionTest_Instrument_CannotConnect", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Instrument_InvalidResourceName {
			get {
				return ResourceManager.GetString("ConnectionTest_Instrument_InvalidResourceName", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Instrument_NotInstrument {
			get {
				return ResourceManager.GetString("ConnectionTest_Instrument_NotInstrument", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Instrument_Present {
			get {
				return ResourceManager.GetString("ConnectionTest_Instrument_Present", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Instrument_ResourceNotFound {
			get {
				return ResourceManager.GetString("ConnectionTest_Instrument_ResourceNotFound", resourceCulture);
			}
		}
		
		/// <summary>
		/// The ConnectionTest_Interface_ keys parallel the instrument ones but are separate
		/// entries. For example, Interface_ResourceNotFound and Instrument_ResourceNotFound can
		/// hold different text.
		/// </summary>
		internal static string ConnectionTest_Interface_HostNotFound {
			get {
				return ResourceManager.GetString("ConnectionTest_Interface_HostNotFound", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Interface_InterfaceTypeMismatch {
			get {
				return ResourceManager.GetString("ConnectionTest_Interface_InterfaceTypeMismatch", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Interface_NotInterface {
			get {
				return ResourceManager.GetString("ConnectionTest_Interface_NotInterface", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Interface_Present {
			get {
				return ResourceManager.GetString("ConnectionTest_Interface_Present", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Interface_ProtocolNotSupported {
			get {
				return ResourceManager.GetString("ConnectionTest_Interface_ProtocolNotSupported", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Interface_RemoteNameNotFound {
			get {
				return ResourceManager.GetString("ConnectionTest_Interface_RemoteNameNotFound", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Interface_ResourceNotFound {
			get {
				return ResourceManager.GetString("ConnectionTest_Interface_ResourceNotFound", resourceCulture);
			}
		}
		
		/// <summary>
		/// RemoteNameNotSupported, Testing and UnexpectedError sit directly under the
		/// ConnectionTest_ prefix, with no Instrument or Interface segment.
		/// </summary>
		internal static string ConnectionTest_RemoteNameNotSupported {
			get {
				return ResourceManager.GetString("ConnectionTest_RemoteNameNotSupported", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_Testing {
			get {
				return ResourceManager.GetString("ConnectionTest_Testing", resourceCulture);
			}
		}
		
		internal static string ConnectionTest_UnexpectedError {
			get {
				return ResourceManager.GetString("ConnectionTest_UnexpectedError", resourceCulture);
			}
		}
		
		/// <summary>
		/// The dialog description and title are two keys read by two calls. Under a culture that
		/// translates only one of them, the other comes from the neutral resources.
		/// </summary>
		internal static string DetermineLanInstrumentTypeDialog_Description {
			get {
				return ResourceManager.GetString("DetermineLanInstrumentTypeDialog_Description", resourceCulture);
			}
		}
		
		internal static string DetermineLanInstrumentTypeDialog_Title {
			get {
				return ResourceManager.GetString("DetermineLanInstrumentTypeDialog_Title", resourceCulture);
			}
		}
		
		/// <summary>
		/// Device_DefaultAliasBase is one of several DefaultAliasBase keys; Instrument,
		/// InstrumentAsrl, InstrumentGpib, InstrumentRsib, InstrumentTcpip, InstrumentUsb and
		/// InstrumentVxi each have their own. This class never derives one from another, so each
		/// kind must have its own entry.
		/// </summary>
		internal static string Device_DefaultAliasBase {
			get {
				return ResourceManager.GetString("Device_DefaultAliasBase", resourceCulture);
			}
		}
		
		internal static string Device_DialogSynopsis {
			get {
				return ResourceManager.GetString("Device_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string Device_ViewDescription {
			get {
				return ResourceManager.GetString("Device_ViewDescription", resourceCulture);
			}
		}
		
		internal static string Device_ViewTitle {
			get {
				return ResourceManager.GetString("Device_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The two duplicate messages are distinct keys, so duplicate instruments and duplicate
		/// VISA aliases can be worded differently.
		/// </summary>
		internal static string DialogMessage_DuplicateInstrument {
			get {
				return ResourceManager.GetString("DialogMessage_DuplicateInstrument", resourceCulture);
			}
		}
		
		internal static string DialogMessage_DuplicateVisaAlias {
			get {
				return ResourceManager.GetString("DialogMessage_DuplicateVisaAlias", resourceCulture);
			}
		}
		
		/// <summary>
		/// DialogTitle_ConnectionExpert is returned as stored; no text is combined or appended
		/// here.
		/// </summary>
		internal static string DialogTitle_ConnectionExpert {
			get {
				return ResourceManager.GetString("DialogTitle_ConnectionExpert", resourceCulture);
			}
		}
		
		internal static string Element_DialogSynopsis {
			get {
				return ResourceManager.GetString("Element_DialogSynopsis", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Element_TextForIcon keys form a set of state labels. This class offers no lookup
		/// from a state value to one of these properties, so matching a state to its text depends
		/// on whoever reads them using these exact property names.
		/// </summary>
		internal static string Element_TextForIcon_Disabled {
			get {
				return ResourceManager.GetString("Element_TextForIcon_Disabled", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_Failed {
			get {
				return ResourceManager.GetString("Element_TextForIcon_Failed", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_FullyVerified {
			get {
				return ResourceManager.GetString("Element_TextForIcon_FullyVerified", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_MacAddressVerified {
			get {
				return ResourceManager.GetString("Element_TextForIcon_MacAddressVerified", resourceCulture);
			}
		}
		
		/// <summary>
		/// New, None and ParentDisabled are separate entries. A missing None entry yields null
		/// rather than an empty string, so code that concatenates or measures the text receives
		/// null.
		/// </summary>
		internal static string Element_TextForIcon_New {
			get {
				return ResourceManager.GetString("Element_TextForIcon_New", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_None {
			get {
				return ResourceManager.GetString("Element_TextForIcon_None", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_ParentDisabled {
			get {
				return ResourceManager.GetString("Element_TextForIcon_ParentDisabled", resourceCulture);
			}
		}
		
		/// <summary>
		/// RegistryVerifiedOnly and the Verified variants below are independent keys. There is no
		/// ordering or ranking between them in this class.
		/// </summary>
		internal static string Element_TextForIcon_RegistryVerifiedOnly {
			get {
				return ResourceManager.GetString("Element_TextForIcon_RegistryVerifiedOnly", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_Unknown {
			get {
				return ResourceManager.GetString("Element_TextForIcon_Unknown", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_UnknownStateAndChecksOff {
			get {
				return ResourceManager.GetString("Element_TextForIcon_UnknownStateAndChecksOff", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_Verified {
			get {
				return ResourceManager.GetString("Element_TextForIcon_Verified", resourceCulture);
			}
		}
		
		/// <summary>
		/// VerifiedIdn, VerifiedListner, VerifiedNothing and VerifiedPlugAndPlay each resolve
		/// through their own literal, and each literal must match its entry exactly as written.
		/// </summary>
		internal static string Element_TextForIcon_VerifiedIdn {
			get {
				return ResourceManager.GetString("Element_TextForIcon_VerifiedIdn", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_VerifiedListner {
			get {
				return ResourceManager.GetString("Element_TextForIcon_VerifiedListner", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_VerifiedNothing {
			get {
				return ResourceManager.GetString("Element_TextForIcon_VerifiedNothing", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_VerifiedPlugAndPlay {
			get {
				return ResourceManager.GetString("Element_TextForIcon_VerifiedPlugAndPlay", resourceCulture);
			}
		}
		
		/// <summary>
		/// Warning and WebInfoVerified close the TextForIcon set. Adding a state means adding both
		/// a resource entry and a getter here.
		/// </summary>
		internal static string Element_TextForIcon_Warning {
			get {
				return ResourceManager.GetString("Element_TextForIcon_Warning", resourceCulture);
			}
		}
		
		internal static string Element_TextForIcon_WebInfoVerified {
			get {
				return ResourceManager.GetString("Element_TextForIcon_WebInfoVerified", resourceCulture);
			}
		}
		
		/// <summary>
		/// The element view description and title are read independently of the TextForIcon labels
		/// above, even though they share the Element_ prefix.
		/// </summary>
		internal static string Element_ViewDescription {
			get {
				return ResourceManager.GetString("Element_ViewDescription", resourceCulture);
			}
		}
		
		internal static string Element_ViewTitle {
			get {
				return ResourceManager.GetString("Element_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The two Element_Warnings strings are distinct keys. A refresh-not-found warning and a
		/// friendly-name change can each be translated on their own.
		/// </summary>
		internal static string Element_Warnings_FriendlyNameChanged {
			get {
				return ResourceManager.GetString("Element_Warnings_FriendlyNameChanged", resourceCulture);
			}
		}
		
		internal static string Element_Warnings_ResourceNotFoundByRefresh {
			get {
				return ResourceManager.GetString("Element_Warnings_ResourceNotFoundByRefresh", resourceCulture);
			}
		}
		
		/// <summary>
		/// The warnings dialog uses four keys: two headers and two titles. The Long and Unknown
		/// titles are separate entries with no fallback between them.
		/// </summary>
		internal static string Element_WarningsDialog_ErrorHeader {
			get {
				return ResourceManager.GetString("Element_WarningsDialog_ErrorHeader", resourceCulture);
			}
		}
		
		internal static string Element_WarningsDialog_Title_Long {
			get {
				return ResourceManager.GetString("Element_WarningsDialog_Title_Long", resourceCulture);
			}
		}
		
		internal static string Element_WarningsDialog_Title_Unknown {
			get {
				return ResourceManager.GetString("Element_WarningsDialog_Title_Unknown", resourceCulture);
			}
		}
		
		internal static string Element_WarningsDialog_WarningHeader {
			get {
				return ResourceManager.GetString("Element_WarningsDialog_WarningHeader", resourceCulture);
			}
		}
		
		/// <summary>
		/// The HostnameIpAddress_Control messages cover empty, too-long, syntax and non-numeric
		/// input. This class only returns their text; it performs no validation.
		/// </summary>
		internal static string HostnameIpAddress_Control_EmptyHostname {
			get {
				return ResourceManager.GetString("HostnameIpAddress_Control_EmptyHostname", resourceCulture);
			}
		}
		
		internal static string HostnameIpAddress_Control_EmptyIPAddress {
			get {
				return ResourceManager.GetString("HostnameIpAddress_Control_EmptyIPAddress", resourceCulture);
			}
		}
		
		internal static string HostnameIpAddress_Control_FieldTooLong {
			get {
				return ResourceManager.GetString("HostnameIpAddress_Control_FieldTooLong", resourceCulture);
			}
		}
		
		internal static string HostnameIpAddress_Control_HostnameSyntaxError {
			get {
				return ResourceManager.GetString("HostnameIpAddress_Control_HostnameSyntaxError", resourceCulture);
			}
		}
		
		internal static string HostnameIpAddress_Control_NonNumeric {
			get {
				return ResourceManager.GetString("HostnameIpAddress_Control_NonNumeric", resourceCulture);
			}
		}
		
		/// <summary>
		/// The three ListView header names are three lookups, so a list that shows all three
		/// columns makes three calls against the current culture.
		/// </summary>
		internal static string HostnameIpAddress_ListView_HostNameHeaderName {
			get {
				return ResourceManager.GetString("HostnameIpAddress_ListView_HostNameHeaderName", resourceCulture);
			}
		}
		
		internal static string HostnameIpAddress_ListView_IpHeaderName {
			get {
				return ResourceManager.GetString("HostnameIpAddress_ListView_IpHeaderName", resourceCulture);
			}
		}
		
		internal static string HostnameIpAddress_ListView_RemoteNameHeaderName {
			get {
				return ResourceManager.GetString("HostnameIpAddress_ListView_RemoteNameHeaderName", resourceCulture);
			}
		}
		
		/// <summary>
		/// HostnameIpAddress_ListView_WrongType is its own entry, separate from the header names
		/// above it.
		/// </summary>
		internal static string HostnameIpAddress_ListView_WrongType {
			get {
				return ResourceManager.GetString("HostnameIpAddress_ListView_WrongType", resourceCulture);
			}
		}
		
		/// <summary>
		/// Like every Icon property below, this getter fetches the entry with GetObject and casts
		/// it. A missing key gives null, which the cast passes through as null. An entry of another
		/// type, such as a Bitmap or a string, throws InvalidCastException at this cast rather than
		/// later in the caller.
		/// </summary>
		internal static System.Drawing.Icon Icon_Element_Default {
			get {
				// GetObject searches the same culture chain as GetString: specific culture, then
				// parent, then neutral. An icon can therefore be replaced per culture in a
				// satellite assembly.
				object obj = ResourceManager.GetObject("Icon_Element_Default", resourceCulture);
				// The direct cast has no type check before it, so a resource entry of the wrong
				// type fails here on the first read.
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Element icons come in seven states: Default, Disabled, Failed, New, Unknown,
		/// Verified and Warning. Each state is its own key and its own lookup.
		/// </summary>
		internal static System.Drawing.Icon Icon_Element_Disabled {
			get {
				object obj = ResourceManager.GetObject("Icon_Element_Disabled", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Element_Failed {
			get {
				object obj = ResourceManager.GetObject("Icon_Element_Failed", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// A missing New icon returns null here; this class does not substitute
		/// Icon_Element_Default or any other icon.
		/// </summary>
		internal static System.Drawing.Icon Icon_Element_New {
			get {
				object obj = ResourceManager.GetObject("Icon_Element_New", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Element_Unknown {
			get {
				object obj = ResourceManager.GetObject("Icon_Element_Unknown", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Element_Verified {
			get {
				object obj = ResourceManager.GetObject("Icon_Element_Verified", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Element_Warning {
			get {
				object obj = ResourceManager.GetObject("Icon_Element_Warning", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Instrument icons repeat the same seven states as the Element set under their own
		/// keys. A missing Instrument icon does not fall back to the matching Element icon.
		/// </summary>
		internal static System.Drawing.Icon Icon_Instrument_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_Disabled {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Disabled", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_Failed {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Failed", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_New {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_New", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// Unknown and Verified are separate entries, and each cast stands alone. A wrongly typed
		/// Verified entry throws only when Icon_Instrument_Verified is read.
		/// </summary>
		internal static System.Drawing.Icon Icon_Instrument_Unknown {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Unknown", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_Verified {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Verified", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// A separate Vxi set of the same seven states follows, keyed Icon_Instrument_Vxi_. These
		/// are distinct from the plain Instrument icons, and neither set is read in place of the
		/// other.
		/// </summary>
		internal static System.Drawing.Icon Icon_Instrument_Vxi_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Vxi_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_Vxi_Disabled {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Vxi_Disabled", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_Vxi_Failed {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Vxi_Failed", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_Vxi_New {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Vxi_New", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Vxi Unknown, Verified and Warning icons each go through their own GetObject call and
		/// cast, like every other image getter.
		/// </summary>
		internal static System.Drawing.Icon Icon_Instrument_Vxi_Unknown {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Vxi_Unknown", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_Vxi_Verified {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Vxi_Verified", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Instrument_Vxi_Warning {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Vxi_Warning", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// Icon_Instrument_Warning sits after the Vxi block but has no Vxi segment in its key. It
		/// belongs with the plain Instrument set.
		/// </summary>
		internal static System.Drawing.Icon Icon_Instrument_Warning {
			get {
				object obj = ResourceManager.GetObject("Icon_Instrument_Warning", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// Each bus has fourteen interface icons: the seven states, each with a plain key and a
		/// _Shared key. This is the Asrl set. A missing _Shared entry returns null; nothing here
		/// falls back to the plain icon of the same state.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Asrl_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Default_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Default_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Disabled {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Disabled", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Disabled_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Disabled_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// Failed and Failed_Shared are read by separate calls. Replacing one in a satellite
		/// assembly leaves the other at its neutral image.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Asrl_Failed {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Failed", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Failed_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Failed_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_New {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_New", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_New_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_New_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Asrl Unknown, Verified and Warning pairs follow the same plain/_Shared pattern, each
		/// member a separate entry.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Asrl_Unknown {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Unknown", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Unknown_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Unknown_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Verified {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Verified", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Verified_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Verified_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Warning {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Warning", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Asrl_Warning_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Asrl_Warning_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Gpib interface icons repeat the fourteen-entry layout. A Gpib key that is absent
		/// does not borrow the Asrl image of the same state.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Gpib_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Default_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Default_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Disabled {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Disabled", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Disabled_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Disabled_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// Failed and Failed_Shared for Gpib are two independent lookups and two independent casts.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Gpib_Failed {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Failed", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Failed_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Failed_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_New {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_New", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_New_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_New_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The remaining Gpib pairs, for Unknown, Verified and Warning, each need both a plain and
		/// a _Shared entry in the resources. Otherwise the missing getter returns null.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Gpib_Unknown {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Unknown", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Unknown_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Unknown_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Verified {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Verified", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Verified_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Verified_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Warning {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Warning", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Gpib_Warning_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Gpib_Warning_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Tcpip interface icons follow the same fourteen keys. Each getter reads its own entry
		/// through the shared manager and culture.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Default_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Default_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Disabled {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Disabled", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Disabled_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Disabled_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// A Tcpip icon replaced per culture only affects lookups whose culture chain reaches that
		/// satellite assembly. Other cultures keep the neutral image.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Failed {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Failed", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Failed_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Failed_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_New {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_New", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_New_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_New_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Tcpip Unknown, Verified and Warning pairs close this bus's set, with plain and
		/// _Shared as separate entries.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Unknown {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Unknown", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Unknown_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Unknown_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Verified {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Verified", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Verified_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Verified_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Warning {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Warning", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Tcpip_Warning_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Tcpip_Warning_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Usb interface icons repeat the fourteen-entry layout with the Icon_Interface_Usb_
		/// prefix.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Usb_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Default_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Default_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Disabled {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Disabled", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Disabled_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Disabled_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// Failed and Failed_Shared for Usb are independent entries. A wrong type in either one
		/// throws InvalidCastException only from its own getter.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Usb_Failed {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Failed", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Failed_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Failed_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_New {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_New", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_New_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_New_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The remaining Usb pairs follow the same rule. Each of the fourteen Usb getters resolves
		/// exactly one key.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Usb_Unknown {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Unknown", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Unknown_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Unknown_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Verified {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Verified", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Verified_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Verified_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Warning {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Warning", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Usb_Warning_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Usb_Warning_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Vxi interface icons form the fifth fourteen-entry set. They are keyed
		/// Icon_Interface_Vxi_, separate from the Icon_Instrument_Vxi_ icons above.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Vxi_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Default_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Default_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Disabled {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Disabled", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Disabled_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Disabled_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Vxi Failed icons are two separate lookups. A null from the plain one says nothing
		/// about the _Shared one.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Vxi_Failed {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Failed", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Failed_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Failed_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_New {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_New", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_New_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_New_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Vxi Unknown, Verified and Warning pairs end the interface icon sets. Adding a sixth
		/// bus means adding fourteen entries and fourteen getters in this pattern.
		/// </summary>
		internal static System.Drawing.Icon Icon_Interface_Vxi_Unknown {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Unknown", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Unknown_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Unknown_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Verified {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Verified", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Verified_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Verified_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Warning {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Warning", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_Interface_Vxi_Warning_Shared {
			get {
				object obj = ResourceManager.GetObject("Icon_Interface_Vxi_Warning_Shared", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The System and VisaAlias icons each have only a Default key, with no state variants and
		/// no _Shared form.
		/// </summary>
		internal static System.Drawing.Icon Icon_System_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_System_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		internal static System.Drawing.Icon Icon_VisaAlias_Default {
			get {
				object obj = ResourceManager.GetObject("Icon_VisaAlias_Default", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
		
		/// <summary>
		/// The Instrument_ strings that follow cover the generic instrument view. Each bus-specific
		/// block below has its own DefaultAliasBase, synopsis and view keys.
		/// </summary>
		internal static string Instrument_DefaultAliasBase {
			get {
				return ResourceManager.GetString("Instrument_DefaultAliasBase", resourceCulture);
			}
		}
		
		internal static string Instrument_DialogSynopsis {
			get {
				return ResourceManager.GetString("Instrument_DialogSynopsis", resourceCulture);
			}
		}
		
		/// <summary>
		/// Instrument_IdnText_NoResult is returned as stored. Whether it is shown in place of empty
		/// identification text depends on the code that reads it.
		/// </summary>
		internal static string Instrument_IdnText_NoResult {
			get {
				return ResourceManager.GetString("Instrument_IdnText_NoResult", resourceCulture);
			}
		}
		
		internal static string Instrument_ViewDescription {
			get {
				return ResourceManager.GetString("Instrument_ViewDescription", resourceCulture);
			}
		}
		
		internal static string Instrument_ViewTitle {
			get {
				return ResourceManager.GetString("Instrument_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The IdnChanged warnings are one general key plus four field-specific keys:
		/// FirmwareRevision, Manufacturer, ModelCode and SerialNumber. Each is read separately, so
		/// a message naming two changed fields needs two lookups.
		/// </summary>
		internal static string Instrument_Warnings_IdnChanged {
			get {
				return ResourceManager.GetString("Instrument_Warnings_IdnChanged", resourceCulture);
			}
		}
		
		internal static string Instrument_Warnings_IdnChanged_FirmwareRevision {
			get {
				return ResourceManager.GetString("Instrument_Warnings_IdnChanged_FirmwareRevision", resourceCulture);
			}
		}
		
		internal static string Instrument_Warnings_IdnChanged_Manufacturer {
			get {
				return ResourceManager.GetString("Instrument_Warnings_IdnChanged_Manufacturer", resourceCulture);
			}
		}
		
		internal static string Instrument_Warnings_IdnChanged_ModelCode {
			get {
				return ResourceManager.GetString("Instrument_Warnings_IdnChanged_ModelCode", resourceCulture);
			}
		}
		
		internal static string Instrument_Warnings_IdnChanged_SerialNumber {
			get {
				return ResourceManager.GetString("Instrument_Warnings_IdnChanged_SerialNumber", resourceCulture);
			}
		}
		
		/// <summary>
		/// Instrument_Warnings_IdnUnrecognizable is separate from the IdnChanged keys, and no
		/// getter here combines them.
		/// </summary>
		internal static string Instrument_Warnings_IdnUnrecognizable {
			get {
				return ResourceManager.GetString("Instrument_Warnings_IdnUnrecognizable", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InstrumentAsrl_ block has four keys: alias base, synopsis, view description and view
		/// title. Each must exist in the neutral resources, or its getter returns null under every
		/// culture.
		/// </summary>
		internal static string InstrumentAsrl_DefaultAliasBase {
			get {
				return ResourceManager.GetString("InstrumentAsrl_DefaultAliasBase", resourceCulture);
			}
		}
		
		internal static string InstrumentAsrl_DialogSynopsis {
			get {
				return ResourceManager.GetString("InstrumentAsrl_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InstrumentAsrl_ViewDescription {
			get {
				return ResourceManager.GetString("InstrumentAsrl_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InstrumentAsrl_ViewTitle {
			get {
				return ResourceManager.GetString("InstrumentAsrl_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InstrumentGpib_ block adds NoneString and a ViewTitle_New variant to the usual four
		/// keys. ViewTitle and ViewTitle_New are distinct entries.
		/// </summary>
		internal static string InstrumentGpib_DefaultAliasBase {
			get {
				return ResourceManager.GetString("InstrumentGpib_DefaultAliasBase", resourceCulture);
			}
		}
		
		internal static string InstrumentGpib_DialogSynopsis {
			get {
				return ResourceManager.GetString("InstrumentGpib_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InstrumentGpib_NoneString {
			get {
				return ResourceManager.GetString("InstrumentGpib_NoneString", resourceCulture);
			}
		}
		
		internal static string InstrumentGpib_ViewDescription {
			get {
				return ResourceManager.GetString("InstrumentGpib_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InstrumentGpib_ViewTitle {
			get {
				return ResourceManager.GetString("InstrumentGpib_ViewTitle", resourceCulture);
			}
		}
		
		internal static string InstrumentGpib_ViewTitle_New {
			get {
				return ResourceManager.GetString("InstrumentGpib_ViewTitle_New", resourceCulture);
			}
		}
		
		/// <summary>
		/// InstrumentIdentificationControl_BadIdnString uses its own prefix, outside the
		/// Instrument_ keys, and resolves through its own literal.
		/// </summary>
		internal static string InstrumentIdentificationControl_BadIdnString {
			get {
				return ResourceManager.GetString("InstrumentIdentificationControl_BadIdnString", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InstrumentRsib_ block mirrors the four-key layout of the other buses under its own
		/// prefix.
		/// </summary>
		internal static string InstrumentRsib_DefaultAliasBase {
			get {
				return ResourceManager.GetString("InstrumentRsib_DefaultAliasBase", resourceCulture);
			}
		}
		
		internal static string InstrumentRsib_DialogSynopsis {
			get {
				return ResourceManager.GetString("InstrumentRsib_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InstrumentRsib_ViewDescription {
			get {
				return ResourceManager.GetString("InstrumentRsib_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InstrumentRsib_ViewTitle {
			get {
				return ResourceManager.GetString("InstrumentRsib_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// This key's literal is matched exactly as written, like every other; a different spelling
		/// in the resource file would return null.
		/// </summary>
		internal static string InstrumentTcpio_NoIdentificationInformation {
			get {
				return ResourceManager.GetString("InstrumentTcpio_NoIdentificationInformation", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InstrumentTcpip_ block is the largest instrument group here. Every key in it is read
		/// independently against the shared culture.
		/// </summary>
		internal static string InstrumentTcpip_AddressCheck_Tooltip {
			get {
				return ResourceManager.GetString("InstrumentTcpip_AddressCheck_Tooltip", resourceCulture);
			}
		}
		
		/// <summary>
		/// AlternateInfoDoesNotMatchReason and MacAddressesDoNotMatchReason are separate entries,
		/// so the two mismatch reasons can be worded differently.
		/// </summary>
		internal static string InstrumentTcpip_AlternateInfoDoesNotMatchReason {
			get {
				return ResourceManager.GetString("InstrumentTcpip_AlternateInfoDoesNotMatchReason", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_DefaultAliasBase {
			get {
				return ResourceManager.GetString("InstrumentTcpip_DefaultAliasBase", resourceCulture);
			}
		}
		
		/// <summary>
		/// AdvancedButtonLabelLess and AdvancedButtonLabelMore are two keys. Toggling a button
		/// label between them means reading the other property each time, since nothing here
		/// remembers which was shown.
		/// </summary>
		internal static string InstrumentTcpip_Dialog_AdvancedButtonLabelLess {
			get {
				return ResourceManager.GetString("InstrumentTcpip_Dialog_AdvancedButtonLabelLess", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_Dialog_AdvancedButtonLabelMore {
			get {
				return ResourceManager.GetString("InstrumentTcpip_Dialog_AdvancedButtonLabelMore", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_DialogSynopsis {
			get {
				return ResourceManager.GetString("InstrumentTcpip_DialogSynopsis", resourceCulture);
			}
		}
		
		/// <summary>
		/// The FindInstruments list labels have three keys, Available, Init and Searching1, plus
		/// separate Synopsis and Title keys.
		/// </summary>
		internal static string InstrumentTcpip_FindInstruments_ListLabel_Available {
			get {
				return ResourceManager.GetString("InstrumentTcpip_FindInstruments_ListLabel_Available", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_FindInstruments_ListLabel_Init {
			get {
				return ResourceManager.GetString("InstrumentTcpip_FindInstruments_ListLabel_Init", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_FindInstruments_ListLabel_Searching1 {
			get {
				return ResourceManager.GetString("InstrumentTcpip_FindInstruments_ListLabel_Searching1", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_FindInstruments_Synopsis {
			get {
				return ResourceManager.GetString("InstrumentTcpip_FindInstruments_Synopsis", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_FindInstruments_Title {
			get {
				return ResourceManager.GetString("InstrumentTcpip_FindInstruments_Title", resourceCulture);
			}
		}
		
		/// <summary>
		/// InstrumentTcpip_Gpib_Warning and InstrumentTcpip_Gpib_WarningLabel are distinct entries,
		/// each fetched on its own.
		/// </summary>
		internal static string InstrumentTcpip_Gpib_Warning {
			get {
				return ResourceManager.GetString("InstrumentTcpip_Gpib_Warning", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_Gpib_WarningLabel {
			get {
				return ResourceManager.GetString("InstrumentTcpip_Gpib_WarningLabel", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_MacAddressesDoNotMatchReason {
			get {
				return ResourceManager.GetString("InstrumentTcpip_MacAddressesDoNotMatchReason", resourceCulture);
			}
		}
		
		/// <summary>
		/// The RemoteInterfaceName messages cover a reserved name, a syntax error and excessive
		/// length. This class only supplies their text and checks none of those conditions.
		/// </summary>
		internal static string InstrumentTcpip_RemoteInterfaceName_ReservedName {
			get {
				return ResourceManager.GetString("InstrumentTcpip_RemoteInterfaceName_ReservedName", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_RemoteInterfaceName_SyntaxError {
			get {
				return ResourceManager.GetString("InstrumentTcpip_RemoteInterfaceName_SyntaxError", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_RemoteInterfaceName_TooLong {
			get {
				return ResourceManager.GetString("InstrumentTcpip_RemoteInterfaceName_TooLong", resourceCulture);
			}
		}
		
		/// <summary>
		/// RemoteName_SyntaxError and RemoteNameSyntaxWarning1 are separate keys, so an error and a
		/// warning about the same field can differ.
		/// </summary>
		internal static string InstrumentTcpip_RemoteName_SyntaxError {
			get {
				return ResourceManager.GetString("InstrumentTcpip_RemoteName_SyntaxError", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_RemoteNameSyntaxWarning1 {
			get {
				return ResourceManager.GetString("InstrumentTcpip_RemoteNameSyntaxWarning1", resourceCulture);
			}
		}
		
		/// <summary>
		/// ViewDescription and ViewDescriptionRemote are two entries. Choosing the remote wording
		/// is up to whoever reads them.
		/// </summary>
		internal static string InstrumentTcpip_ViewDescription {
			get {
				return ResourceManager.GetString("InstrumentTcpip_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_ViewDescriptionRemote {
			get {
				return ResourceManager.GetString("InstrumentTcpip_ViewDescriptionRemote", resourceCulture);
			}
		}
		
		internal static string InstrumentTcpip_ViewTitle {
			get {
				return ResourceManager.GetString("InstrumentTcpip_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InstrumentUsb_ block adds ViewTitle_Model and VistaAugmentedErrorMessage1 to the
		/// usual keys. All of them are independent lookups.
		/// </summary>
		internal static string InstrumentUsb_DefaultAliasBase {
			get {
				return ResourceManager.GetString("InstrumentUsb_DefaultAliasBase", resourceCulture);
			}
		}
		
		internal static string InstrumentUsb_DialogSynopsis {
			get {
				return ResourceManager.GetString("InstrumentUsb_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InstrumentUsb_ViewDescription {
			get {
				return ResourceManager.GetString("InstrumentUsb_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InstrumentUsb_ViewTitle {
			get {
				return ResourceManager.GetString("InstrumentUsb_ViewTitle", resourceCulture);
			}
		}
		
		internal static string InstrumentUsb_ViewTitle_Model {
			get {
				return ResourceManager.GetString("InstrumentUsb_ViewTitle_Model", resourceCulture);
			}
		}
		
		/// <summary>
		/// InstrumentUsb_VistaAugmentedErrorMessage1 is returned as stored; this class attaches it
		/// to no other message.
		/// </summary>
		internal static string InstrumentUsb_VistaAugmentedErrorMessage1 {
			get {
				return ResourceManager.GetString("InstrumentUsb_VistaAugmentedErrorMessage1", resourceCulture);
			}
		}
		
		/// <summary>
		/// InstrumentVxi_DefaultAliasBase joins the other per-bus alias bases and follows the same
		/// single-key lookup.
		/// </summary>
		internal static string InstrumentVxi_DefaultAliasBase {
			get {
				return ResourceManager.GetString("InstrumentVxi_DefaultAliasBase", resourceCulture);
			}
		}
		
		/// <summary>
		/// There are five DeviceClass labels: Extended, Memory, Messagebased, Registerbased and
		/// Unknown. This class holds no mapping from a device class value to one of them.
		/// </summary>
		internal static string InstrumentVxi_DeviceClass_Extended {
			get {
				return ResourceManager.GetString("InstrumentVxi_DeviceClass_Extended", resourceCulture);
			}
		}
		
		internal static string InstrumentVxi_DeviceClass_Memory {
			get {
				return ResourceManager.GetString("InstrumentVxi_DeviceClass_Memory", resourceCulture);
			}
		}
		
		internal static string InstrumentVxi_DeviceClass_Messagebased {
			get {
				return ResourceManager.GetString("InstrumentVxi_DeviceClass_Messagebased", resourceCulture);
			}
		}
		
		internal static string InstrumentVxi_DeviceClass_Registerbased {
			get {
				return ResourceManager.GetString("InstrumentVxi_DeviceClass_Registerbased", resourceCulture);
			}
		}
		
		internal static string InstrumentVxi_DeviceClass_Unknown {
			get {
				return ResourceManager.GetString("InstrumentVxi_DeviceClass_Unknown", resourceCulture);
			}
		}
		
		/// <summary>
		/// InstrumentVxi_DeviceResourceInfoLabel and the synopsis after it are separate entries
		/// within the Vxi block.
		/// </summary>
		internal static string InstrumentVxi_DeviceResourceInfoLabel {
			get {
				return ResourceManager.GetString("InstrumentVxi_DeviceResourceInfoLabel", resourceCulture);
			}
		}
		
		internal static string InstrumentVxi_DialogSynopsis {
			get {
				return ResourceManager.GetString("InstrumentVxi_DialogSynopsis", resourceCulture);
			}
		}
		
		/// <summary>
		/// SlotNumber_MXI and SlotNumber_Unknown are two fixed strings. Which one a slot shows is
		/// not decided here.
		/// </summary>
		internal static string InstrumentVxi_SlotNumber_MXI {
			get {
				return ResourceManager.GetString("InstrumentVxi_SlotNumber_MXI", resourceCulture);
			}
		}
		
		internal static string InstrumentVxi_SlotNumber_Unknown {
			get {
				return ResourceManager.GetString("InstrumentVxi_SlotNumber_Unknown", resourceCulture);
			}
		}
		
		internal static string InstrumentVxi_ViewDescription {
			get {
				return ResourceManager.GetString("InstrumentVxi_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InstrumentVxi_ViewTitle {
			get {
				return ResourceManager.GetString("InstrumentVxi_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// There are seven AutoDiscoverTooltip keys: the generic Interface one plus Asrl, Gpib,
		/// Tcpip, Usb, Vxi and VxiGpib. None of them falls back to the generic tooltip when
		/// missing.
		/// </summary>
		internal static string Interface_AutoDiscoverTooltip {
			get {
				return ResourceManager.GetString("Interface_AutoDiscoverTooltip", resourceCulture);
			}
		}
		
		internal static string Interface_DialogSynopsis {
			get {
				return ResourceManager.GetString("Interface_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string Interface_ViewDescription {
			get {
				return ResourceManager.GetString("Interface_ViewDescription", resourceCulture);
			}
		}
		
		internal static string Interface_ViewTitle {
			get {
				return ResourceManager.GetString("Interface_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// DuplicateVisaInterfaceId and RebootRequired are the two generic interface warnings, each
		/// its own entry.
		/// </summary>
		internal static string Interface_Warnings_DuplicateVisaInterfaceId {
			get {
				return ResourceManager.GetString("Interface_Warnings_DuplicateVisaInterfaceId", resourceCulture);
			}
		}
		
		internal static string Interface_Warnings_RebootRequired {
			get {
				return ResourceManager.GetString("Interface_Warnings_RebootRequired", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InterfaceAsrl_ block has tooltip, synopsis, view description and view title keys,
		/// read one by one.
		/// </summary>
		internal static string InterfaceAsrl_AutoDiscoverTooltip {
			get {
				return ResourceManager.GetString("InterfaceAsrl_AutoDiscoverTooltip", resourceCulture);
			}
		}
		
		internal static string InterfaceAsrl_DialogSynopsis {
			get {
				return ResourceManager.GetString("InterfaceAsrl_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InterfaceAsrl_ViewDescription {
			get {
				return ResourceManager.GetString("InterfaceAsrl_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InterfaceAsrl_ViewTitle {
			get {
				return ResourceManager.GetString("InterfaceAsrl_ViewTitle", resourceCulture);
			}
		}
		
		internal static string InterfaceGpib_AutoDiscoverTooltip {
			get {
				return ResourceManager.GetString("InterfaceGpib_AutoDiscoverTooltip", resourceCulture);
			}
		}
		
		/// <summary>
		/// The two GPIB board-number conflict messages, Use3rdParty and UseAgilent, are separate
		/// entries. Choosing between them happens outside this class.
		/// </summary>
		internal static string InterfaceGpib_BoardNumberConflictMessage_Use3rdParty {
			get {
				return ResourceManager.GetString("InterfaceGpib_BoardNumberConflictMessage_Use3rdParty", resourceCulture);
			}
		}
		
		internal static string InterfaceGpib_BoardNumberConflictMessage_UseAgilent {
			get {
				return ResourceManager.GetString("InterfaceGpib_BoardNumberConflictMessage_UseAgilent", resourceCulture);
			}
		}
		
		/// <summary>
		/// The rest of the InterfaceGpib_ block follows the same per-key lookup as every other
		/// string.
		/// </summary>
		internal static string InterfaceGpib_DialogSynopsis {
			get {
				return ResourceManager.GetString("InterfaceGpib_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InterfaceGpib_ViewDescription {
			get {
				return ResourceManager.GetString("InterfaceGpib_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InterfaceGpib_ViewTitle {
			get {
				return ResourceManager.GetString("InterfaceGpib_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InterfaceTcpip_ block has the most interface keys, each resolved separately against
		/// the shared culture.
		/// </summary>
		internal static string InterfaceTcpip_AutoDiscoverTooltip {
			get {
				return ResourceManager.GetString("InterfaceTcpip_AutoDiscoverTooltip", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_DialogSynopsis {
			get {
				return ResourceManager.GetString("InterfaceTcpip_DialogSynopsis", resourceCulture);
			}
		}
		
		/// <summary>
		/// Each of the three protocol options, Auto, SiclLan and Vxi11, has a label key and a
		/// matching Tip key. A missing Tip returns null even when its label resolves.
		/// </summary>
		internal static string InterfaceTcpip_ProtocolAuto {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ProtocolAuto", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_ProtocolAutoTip {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ProtocolAutoTip", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_ProtocolSiclLan {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ProtocolSiclLan", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_ProtocolSiclLanTip {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ProtocolSiclLanTip", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_ProtocolVxi11 {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ProtocolVxi11", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_ProtocolVxi11Tip {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ProtocolVxi11Tip", resourceCulture);
			}
		}
		
		/// <summary>
		/// SiclInterfaceIdLabel and SiclInterfaceNameTooltip are independent entries despite
		/// describing related fields.
		/// </summary>
		internal static string InterfaceTcpip_SiclInterfaceIdLabel {
			get {
				return ResourceManager.GetString("InterfaceTcpip_SiclInterfaceIdLabel", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_SiclInterfaceNameTooltip {
			get {
				return ResourceManager.GetString("InterfaceTcpip_SiclInterfaceNameTooltip", resourceCulture);
			}
		}
		
		/// <summary>
		/// ViewDescription and ViewDescriptionDefault are separate keys, so the default interface
		/// and others can show different descriptions.
		/// </summary>
		internal static string InterfaceTcpip_ViewDescription {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_ViewDescriptionDefault {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ViewDescriptionDefault", resourceCulture);
			}
		}
		
		internal static string InterfaceTcpip_ViewTitle {
			get {
				return ResourceManager.GetString("InterfaceTcpip_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InterfaceUsb_ block repeats the tooltip, synopsis, view description and view title
		/// layout under its own prefix.
		/// </summary>
		internal static string InterfaceUsb_AutoDiscoverTooltip {
			get {
				return ResourceManager.GetString("InterfaceUsb_AutoDiscoverTooltip", resourceCulture);
			}
		}
		
		internal static string InterfaceUsb_DialogSynopsis {
			get {
				return ResourceManager.GetString("InterfaceUsb_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InterfaceUsb_ViewDescription {
			get {
				return ResourceManager.GetString("InterfaceUsb_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InterfaceUsb_ViewTitle {
			get {
				return ResourceManager.GetString("InterfaceUsb_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InterfaceVxi_ and InterfaceVxiGpib_ blocks are distinct prefixes. A VxiGpib key does
		/// not fall back to its Vxi counterpart.
		/// </summary>
		internal static string InterfaceVxi_AutoDiscoverTooltip {
			get {
				return ResourceManager.GetString("InterfaceVxi_AutoDiscoverTooltip", resourceCulture);
			}
		}
		
		internal static string InterfaceVxi_DialogSynopsis {
			get {
				return ResourceManager.GetString("InterfaceVxi_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InterfaceVxi_ViewDescription {
			get {
				return ResourceManager.GetString("InterfaceVxi_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InterfaceVxi_ViewTitle {
			get {
				return ResourceManager.GetString("InterfaceVxi_ViewTitle", resourceCulture);
			}
		}
		
		internal static string InterfaceVxiGpib_AutoDiscoverTooltip {
			get {
				return ResourceManager.GetString("InterfaceVxiGpib_AutoDiscoverTooltip", resourceCulture);
			}
		}
		
		internal static string InterfaceVxiGpib_DialogSynopsis {
			get {
				return ResourceManager.GetString("InterfaceVxiGpib_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string InterfaceVxiGpib_ViewDescription {
			get {
				return ResourceManager.GetString("InterfaceVxiGpib_ViewDescription", resourceCulture);
			}
		}
		
		internal static string InterfaceVxiGpib_ViewTitle {
			get {
				return ResourceManager.GetString("InterfaceVxiGpib_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// The IocAgent_ strings cover agents, board numbers, logical units, SICL ids, interface
		/// names and registry entries. Every one is a separate key.
		/// </summary>
		internal static string IocAgent_AgentNotFound {
			get {
				return ResourceManager.GetString("IocAgent_AgentNotFound", resourceCulture);
			}
		}
		
		internal static string IocAgent_Agilent488BoardNumberReconciled {
			get {
				return ResourceManager.GetString("IocAgent_Agilent488BoardNumberReconciled", resourceCulture);
			}
		}
		
		internal static string IocAgent_BoardNumberChange {
			get {
				return ResourceManager.GetString("IocAgent_BoardNumberChange", resourceCulture);
			}
		}
		
		internal static string IocAgent_BoardNumberConflict {
			get {
				return ResourceManager.GetString("IocAgent_BoardNumberConflict", resourceCulture);
			}
		}
		
		/// <summary>
		/// Duplicate board numbers use three keys: Detail1, Header and Reason. Duplicate logical
		/// units use a matching trio below. Showing one full message takes three lookups.
		/// </summary>
		internal static string IocAgent_DuplicateBoardNumberDetail1 {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateBoardNumberDetail1", resourceCulture);
			}
		}
		
		internal static string IocAgent_DuplicateBoardNumberHeader {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateBoardNumberHeader", resourceCulture);
			}
		}
		
		internal static string IocAgent_DuplicateBoardNumberReason {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateBoardNumberReason", resourceCulture);
			}
		}
		
		internal static string IocAgent_DuplicateLogicalUnitDetail1 {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateLogicalUnitDetail1", resourceCulture);
			}
		}
		
		internal static string IocAgent_DuplicateLogicalUnitHeader {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateLogicalUnitHeader", resourceCulture);
			}
		}
		
		internal static string IocAgent_DuplicateLogicalUnitReason {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateLogicalUnitReason", resourceCulture);
			}
		}
		
		/// <summary>
		/// SICL ids have DuplicateSiclIdReason, DuplicateSiclInterfaceIdDetail1 and
		/// DuplicateSiclInterfaceIdHeader. The Reason key uses the shorter SiclId form, so its
		/// literal differs from the other two.
		/// </summary>
		internal static string IocAgent_DuplicateSiclIdReason {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateSiclIdReason", resourceCulture);
			}
		}
		
		internal static string IocAgent_DuplicateSiclInterfaceIdDetail1 {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateSiclInterfaceIdDetail1", resourceCulture);
			}
		}
		
		internal static string IocAgent_DuplicateSiclInterfaceIdHeader {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateSiclInterfaceIdHeader", resourceCulture);
			}
		}
		
		/// <summary>
		/// DuplicateValuesHeader is a separate, general header, not derived from the board, unit or
		/// SICL headers.
		/// </summary>
		internal static string IocAgent_DuplicateValuesHeader {
			get {
				return ResourceManager.GetString("IocAgent_DuplicateValuesHeader", resourceCulture);
			}
		}
		
		/// <summary>
		/// There are three InterfaceNameChange keys, Friendly, Sicl and Visa, plus two
		/// InterfaceNameConflict keys. All are looked up separately.
		/// </summary>
		internal static string IocAgent_InterfaceNameChangeFriendly {
			get {
				return ResourceManager.GetString("IocAgent_InterfaceNameChangeFriendly", resourceCulture);
			}
		}
		
		internal static string IocAgent_InterfaceNameChangeSicl {
			get {
				return ResourceManager.GetString("IocAgent_InterfaceNameChangeSicl", resourceCulture);
			}
		}
		
		internal static string IocAgent_InterfaceNameChangeVisa {
			get {
				return ResourceManager.GetString("IocAgent_InterfaceNameChangeVisa", resourceCulture);
			}
		}
		
		internal static string IocAgent_InterfaceNameConflict {
			get {
				return ResourceManager.GetString("IocAgent_InterfaceNameConflict", resourceCulture);
			}
		}
		
		internal static string IocAgent_InterfaceNameConflictSicl {
			get {
				return ResourceManager.GetString("IocAgent_InterfaceNameConflictSicl", resourceCulture);
			}
		}
		
		/// <summary>
		/// InvalidInterfaceEntryMessage, InvalidRegistryEntry and RegistryEntryNotFound are
		/// distinct entries, each matched by its literal.
		/// </summary>
		internal static string IocAgent_InvalidInterfaceEntryMessage {
			get {
				return ResourceManager.GetString("IocAgent_InvalidInterfaceEntryMessage", resourceCulture);
			}
		}
		
		internal static string IocAgent_InvalidRegistryEntry {
			get {
				return ResourceManager.GetString("IocAgent_InvalidRegistryEntry", resourceCulture);
			}
		}
		
		/// <summary>
		/// LogicalUnitChange and the conflict key after it are independent. The conflict getter's
		/// literal must match the resource name exactly as spelled there.
		/// </summary>
		internal static string IocAgent_LogicalUnitChange {
			get {
				return ResourceManager.GetString("IocAgent_LogicalUnitChange", resourceCulture);
			}
		}
		
		internal static string IocAgent_LogicalUnitConfilct {
			get {
				return ResourceManager.GetString("IocAgent_LogicalUnitConfilct", resourceCulture);
			}
		}
		
		internal static string IocAgent_RegistryEntryNotFound {
			get {
				return ResourceManager.GetString("IocAgent_RegistryEntryNotFound", resourceCulture);
			}
		}
		
		/// <summary>
		/// The IocUtility_ keys parallel some IocAgent_ ones but are separate entries and can hold
		/// different text.
		/// </summary>
		internal static string IocUtility_DuplicateBoardNumber {
			get {
				return ResourceManager.GetString("IocUtility_DuplicateBoardNumber", resourceCulture);
			}
		}
		
		internal static string IocUtility_DuplicateLogicalUnit {
			get {
				return ResourceManager.GetString("IocUtility_DuplicateLogicalUnit", resourceCulture);
			}
		}
		
		internal static string IocUtility_DuplicateSiclInterfaceId {
			get {
				return ResourceManager.GetString("IocUtility_DuplicateSiclInterfaceId", resourceCulture);
			}
		}
		
		/// <summary>
		/// NoVisaNamesAvailable and the three Value keys, Duplicate, Missing and NotValid, each
		/// resolve on their own. This class returns only their text and does no checking.
		/// </summary>
		internal static string IocUtility_NoVisaNamesAvailable {
			get {
				return ResourceManager.GetString("IocUtility_NoVisaNamesAvailable", resourceCulture);
			}
		}
		
		internal static string IocUtility_ValueDuplicate {
			get {
				return ResourceManager.GetString("IocUtility_ValueDuplicate", resourceCulture);
			}
		}
		
		internal static string IocUtility_ValueMissing {
			get {
				return ResourceManager.GetString("IocUtility_ValueMissing", resourceCulture);
			}
		}
		
		internal static string IocUtility_ValueNotValid {
			get {
				return ResourceManager.GetString("IocUtility_ValueNotValid", resourceCulture);
			}
		}
		
		/// <summary>
		/// LanAddressGuessDialog_Description is returned exactly as stored, like every string here.
		/// </summary>
		internal static string LanAddressGuessDialog_Description {
			get {
				return ResourceManager.GetString("LanAddressGuessDialog_Description", resourceCulture);
			}
		}
		
		/// <summary>
		/// The two LanDiscovery_ keys are independent. HostNameDefault returns null if absent
		/// rather than any built-in default.
		/// </summary>
		internal static string LanDiscovery_DoneCheckingForInstruments {
			get {
				return ResourceManager.GetString("LanDiscovery_DoneCheckingForInstruments", resourceCulture);
			}
		}
		
		internal static string LanDiscovery_HostNameDefault {
			get {
				return ResourceManager.GetString("LanDiscovery_HostNameDefault", resourceCulture);
			}
		}
		
		/// <summary>
		/// The three LanTimeouts errors, ClientDelta, Connect and Infinite, are separate entries.
		/// No timeout value is checked in this class.
		/// </summary>
		internal static string LanTimeouts_ClientDeltaTimeoutError {
			get {
				return ResourceManager.GetString("LanTimeouts_ClientDeltaTimeoutError", resourceCulture);
			}
		}
		
		internal static string LanTimeouts_ConnectTimeoutError {
			get {
				return ResourceManager.GetString("LanTimeouts_ConnectTimeoutError", resourceCulture);
			}
		}
		
		internal static string LanTimeouts_InfiniteTimeoutError {
			get {
				return ResourceManager.GetString("LanTimeouts_InfiniteTimeoutError", resourceCulture);
			}
		}
		
		/// <summary>
		/// LogErrorsFalse and LogErrorsTrue are two string entries, not booleans; reading either
		/// returns its stored text.
		/// </summary>
		internal static string LogErrorsFalse {
			get {
				return ResourceManager.GetString("LogErrorsFalse", resourceCulture);
			}
		}
		
		internal static string LogErrorsTrue {
			get {
				return ResourceManager.GetString("LogErrorsTrue", resourceCulture);
			}
		}
		
		/// <summary>
		/// The MenuText_ keys supply menu labels one per entry. Adding a menu item means adding
		/// both an entry and a getter here.
		/// </summary>
		internal static string MenuText_AddInstrument {
			get {
				return ResourceManager.GetString("MenuText_AddInstrument", resourceCulture);
			}
		}
		
		internal static string MenuText_AddInterface {
			get {
				return ResourceManager.GetString("MenuText_AddInterface", resourceCulture);
			}
		}
		
		internal static string MenuText_AddVisaAlias {
			get {
				return ResourceManager.GetString("MenuText_AddVisaAlias", resourceCulture);
			}
		}
		
		internal static string MenuText_ChangeLabel {
			get {
				return ResourceManager.GetString("MenuText_ChangeLabel", resourceCulture);
			}
		}
		
		internal static string MenuText_ChangeProperties {
			get {
				return ResourceManager.GetString("MenuText_ChangeProperties", resourceCulture);
			}
		}
		
		internal static string MenuText_ClearWarning {
			get {
				return ResourceManager.GetString("MenuText_ClearWarning", resourceCulture);
			}
		}
		
		internal static string MenuText_Delete {
			get {
				return ResourceManager.GetString("MenuText_Delete", resourceCulture);
			}
		}
		
		internal static string MenuText_DiscoverAll {
			get {
				return ResourceManager.GetString("MenuText_DiscoverAll", resourceCulture);
			}
		}
		
		internal static string MenuText_Ignore {
			get {
				return ResourceManager.GetString("MenuText_Ignore", resourceCulture);
			}
		}
		
		internal static string MenuText_RefreshThisInstrument {
			get {
				return ResourceManager.GetString("MenuText_RefreshThisInstrument", resourceCulture);
			}
		}
		
		internal static string MenuText_RefreshThisInterface {
			get {
				return ResourceManager.GetString("MenuText_RefreshThisInterface", resourceCulture);
			}
		}
		
		/// <summary>
		/// MenuText_Separator is an ordinary string entry, fetched the same way as any label.
		/// </summary>
		internal static string MenuText_Separator {
			get {
				return ResourceManager.GetString("MenuText_Separator", resourceCulture);
			}
		}
		
		internal static string MenuText_StopIgnoring {
			get {
				return ResourceManager.GetString("MenuText_StopIgnoring", resourceCulture);
			}
		}
		
		/// <summary>
		/// Like the other Bitmap properties, this getter uses GetObject and a cast to Bitmap. A
		/// missing key gives null; an Icon or string stored under the key throws
		/// InvalidCastException here. NewPVTitle2, NewPVTitle3 and NewPVTitle31 are three separate
		/// entries.
		/// </summary>
		internal static System.Drawing.Bitmap NewPVTitle2 {
			get {
				object obj = ResourceManager.GetObject("NewPVTitle2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap NewPVTitle3 {
			get {
				object obj = ResourceManager.GetObject("NewPVTitle3", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap NewPVTitle31 {
			get {
				object obj = ResourceManager.GetObject("NewPVTitle31", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// The Progress_ strings cover address checks, IDN checks, host lists, interface scans,
		/// per-bus searches, sync and VISA discovery. Each is a standalone lookup.
		/// </summary>
		internal static string Progress_AddressCheck {
			get {
				return ResourceManager.GetString("Progress_AddressCheck", resourceCulture);
			}
		}
		
		internal static string Progress_AddressCheckDone {
			get {
				return ResourceManager.GetString("Progress_AddressCheckDone", resourceCulture);
			}
		}
		
		internal static string Progress_AddressCheckFailed {
			get {
				return ResourceManager.GetString("Progress_AddressCheckFailed", resourceCulture);
			}
		}
		
		internal static string Progress_CheckingForInstruments {
			get {
				return ResourceManager.GetString("Progress_CheckingForInstruments", resourceCulture);
			}
		}
		
		internal static string Progress_CreatingHostNameList {
			get {
				return ResourceManager.GetString("Progress_CreatingHostNameList", resourceCulture);
			}
		}
		
		internal static string Progress_CreatingIpAddressList {
			get {
				return ResourceManager.GetString("Progress_CreatingIpAddressList", resourceCulture);
			}
		}
		
		/// <summary>
		/// Progress_DefaultDescription and ProgressDescription_Default are two different keys with
		/// their words in a different order. Each getter reads only its own.
		/// </summary>
		internal static string Progress_DefaultDescription {
			get {
				return ResourceManager.GetString("Progress_DefaultDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// Found, FoundPrimary and FoundPrimaryPlusSecondary are three separate entries. Choosing
		/// among them depends on whoever reads them.
		/// </summary>
		internal static string Progress_Found {
			get {
				return ResourceManager.GetString("Progress_Found", resourceCulture);
			}
		}
		
		internal static string Progress_FoundPrimary {
			get {
				return ResourceManager.GetString("Progress_FoundPrimary", resourceCulture);
			}
		}
		
		internal static string Progress_FoundPrimaryPlusSecondary {
			get {
				return ResourceManager.GetString("Progress_FoundPrimaryPlusSecondary", resourceCulture);
			}
		}
		
		internal static string Progress_GettingHostName {
			get {
				return ResourceManager.GetString("Progress_GettingHostName", resourceCulture);
			}
		}
		
		internal static string Progress_IdnCheck {
			get {
				return ResourceManager.GetString("Progress_IdnCheck", resourceCulture);
			}
		}
		
		internal static string Progress_IdnCheckDone {
			get {
				return ResourceManager.GetString("Progress_IdnCheckDone", resourceCulture);
			}
		}
		
		internal static string Progress_IdnCheckFailed {
			get {
				return ResourceManager.GetString("Progress_IdnCheckFailed", resourceCulture);
			}
		}
		
		/// <summary>
		/// The InterfaceAutoConfig keys and the InterfaceScan keys below form two separate
		/// start/done/canceled families, each entry read on its own.
		/// </summary>
		internal static string Progress_InterfaceAutoConfigScanCanceled {
			get {
				return ResourceManager.GetString("Progress_InterfaceAutoConfigScanCanceled", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceAutoConfigureScan {
			get {
				return ResourceManager.GetString("Progress_InterfaceAutoConfigureScan", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceAutoConfigureScanDone {
			get {
				return ResourceManager.GetString("Progress_InterfaceAutoConfigureScanDone", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceAutoConfigureScanStarted {
			get {
				return ResourceManager.GetString("Progress_InterfaceAutoConfigureScanStarted", resourceCulture);
			}
		}
		
		/// <summary>
		/// InterfaceExclude and InterfaceNotIncluded are distinct keys even though they sit side by
		/// side.
		/// </summary>
		internal static string Progress_InterfaceExclude {
			get {
				return ResourceManager.GetString("Progress_InterfaceExclude", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceNotIncluded {
			get {
				return ResourceManager.GetString("Progress_InterfaceNotIncluded", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceScan {
			get {
				return ResourceManager.GetString("Progress_InterfaceScan", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceScanCanceled {
			get {
				return ResourceManager.GetString("Progress_InterfaceScanCanceled", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceScanDone {
			get {
				return ResourceManager.GetString("Progress_InterfaceScanDone", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceScanStart {
			get {
				return ResourceManager.GetString("Progress_InterfaceScanStart", resourceCulture);
			}
		}
		
		internal static string Progress_InterfaceVerify {
			get {
				return ResourceManager.GetString("Progress_InterfaceVerify", resourceCulture);
			}
		}
		
		/// <summary>
		/// The SearchingFor keys include instrument and server variants per bus, plus LAN, remote
		/// IO and VXI searches. Each resolves through its own literal.
		/// </summary>
		internal static string Progress_SearchingForAsrlInstruments {
			get {
				return ResourceManager.GetString("Progress_SearchingForAsrlInstruments", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForAsrlServers {
			get {
				return ResourceManager.GetString("Progress_SearchingForAsrlServers", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForGpibInstruments {
			get {
				return ResourceManager.GetString("Progress_SearchingForGpibInstruments", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForGpibServers {
			get {
				return ResourceManager.GetString("Progress_SearchingForGpibServers", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForInstrumentsOnLan {
			get {
				return ResourceManager.GetString("Progress_SearchingForInstrumentsOnLan", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForRemoteIoServers {
			get {
				return ResourceManager.GetString("Progress_SearchingForRemoteIoServers", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForTcpipInstruments {
			get {
				return ResourceManager.GetString("Progress_SearchingForTcpipInstruments", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForUsbInstruments {
			get {
				return ResourceManager.GetString("Progress_SearchingForUsbInstruments", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForUsbServers {
			get {
				return ResourceManager.GetString("Progress_SearchingForUsbServers", resourceCulture);
			}
		}
		
		internal static string Progress_SearchingForVxiInstruments {
			get {
				return ResourceManager.GetString("Progress_SearchingForVxiInstruments", resourceCulture);
			}
		}
		
		/// <summary>
		/// SyncConfigBegin and SyncConfigEnd are two independent entries, so translating one does
		/// not affect the other.
		/// </summary>
		internal static string Progress_SyncConfigBegin {
			get {
				return ResourceManager.GetString("Progress_SyncConfigBegin", resourceCulture);
			}
		}
		
		internal static string Progress_SyncConfigEnd {
			get {
				return ResourceManager.GetString("Progress_SyncConfigEnd", resourceCulture);
			}
		}
		
		internal static string Progress_Testing {
			get {
				return ResourceManager.GetString("Progress_Testing", resourceCulture);
			}
		}
		
		/// <summary>
		/// VisaDiscovery progress has four keys: the base message plus Canceled, Done and Start.
		/// </summary>
		internal static string Progress_VisaDiscovery {
			get {
				return ResourceManager.GetString("Progress_VisaDiscovery", resourceCulture);
			}
		}
		
		internal static string Progress_VisaDiscoveryCanceled {
			get {
				return ResourceManager.GetString("Progress_VisaDiscoveryCanceled", resourceCulture);
			}
		}
		
		internal static string Progress_VisaDiscoveryDone {
			get {
				return ResourceManager.GetString("Progress_VisaDiscoveryDone", resourceCulture);
			}
		}
		
		internal static string Progress_VisaDiscoveryStart {
			get {
				return ResourceManager.GetString("Progress_VisaDiscoveryStart", resourceCulture);
			}
		}
		
		internal static string Progress_Waiting {
			get {
				return ResourceManager.GetString("Progress_Waiting", resourceCulture);
			}
		}
		
		internal static string ProgressDescription_Default {
			get {
				return ResourceManager.GetString("ProgressDescription_Default", resourceCulture);
			}
		}
		
		/// <summary>
		/// The ProgressPhase_ keys name discovery phases. UpdatingFromConfiguration and
		/// UpdatingFromDebugConfiguration are distinct entries.
		/// </summary>
		internal static string ProgressPhase_SearchingForNewInterfaces {
			get {
				return ResourceManager.GetString("ProgressPhase_SearchingForNewInterfaces", resourceCulture);
			}
		}
		
		internal static string ProgressPhase_UpdatingFromConfiguration {
			get {
				return ResourceManager.GetString("ProgressPhase_UpdatingFromConfiguration", resourceCulture);
			}
		}
		
		internal static string ProgressPhase_UpdatingFromDebugConfiguration {
			get {
				return ResourceManager.GetString("ProgressPhase_UpdatingFromDebugConfiguration", resourceCulture);
			}
		}
		
		internal static string ProgressPhase_UpdatingFromIviConfigStore {
			get {
				return ResourceManager.GetString("ProgressPhase_UpdatingFromIviConfigStore", resourceCulture);
			}
		}
		
		internal static string ProgressPhase_VerifyingConnectedInstruments {
			get {
				return ResourceManager.GetString("ProgressPhase_VerifyingConnectedInstruments", resourceCulture);
			}
		}
		
		/// <summary>
		/// ProgressTitle_DiscoverAll and ProgressTitle_DiscoverElement are separate title keys.
		/// </summary>
		internal static string ProgressTitle_DiscoverAll {
			get {
				return ResourceManager.GetString("ProgressTitle_DiscoverAll", resourceCulture);
			}
		}
		
		internal static string ProgressTitle_DiscoverElement {
			get {
				return ResourceManager.GetString("ProgressTitle_DiscoverElement", resourceCulture);
			}
		}
		
		/// <summary>
		/// PVHeaderGradient2 and PVHeaderGradient3 are Bitmap entries, read with GetObject and cast
		/// like the NewPVTitle images.
		/// </summary>
		internal static System.Drawing.Bitmap PVHeaderGradient2 {
			get {
				object obj = ResourceManager.GetObject("PVHeaderGradient2", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap PVHeaderGradient3 {
			get {
				object obj = ResourceManager.GetObject("PVHeaderGradient3", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// The RemoteIoFindInterfacesDlg_ keys mirror the InstrumentTcpip_FindInstruments_ layout,
		/// Available, Init, Searching1, Synopsis and Title, but are separate entries.
		/// </summary>
		internal static string RemoteIoFindInterfacesDlg_ListLabel_Available {
			get {
				return ResourceManager.GetString("RemoteIoFindInterfacesDlg_ListLabel_Available", resourceCulture);
			}
		}
		
		internal static string RemoteIoFindInterfacesDlg_ListLabel_Init {
			get {
				return ResourceManager.GetString("RemoteIoFindInterfacesDlg_ListLabel_Init", resourceCulture);
			}
		}
		
		internal static string RemoteIoFindInterfacesDlg_ListLabel_Searching1 {
			get {
				return ResourceManager.GetString("RemoteIoFindInterfacesDlg_ListLabel_Searching1", resourceCulture);
			}
		}
		
		internal static string RemoteIoFindInterfacesDlg_Synopsis {
			get {
				return ResourceManager.GetString("RemoteIoFindInterfacesDlg_Synopsis", resourceCulture);
			}
		}
		
		internal static string RemoteIoFindInterfacesDlg_Title {
			get {
				return ResourceManager.GetString("RemoteIoFindInterfacesDlg_Title", resourceCulture);
			}
		}
		
		/// <summary>
		/// SiclIdNotUnique and SiclIdSyntaxError only supply text; uniqueness and syntax are not
		/// checked in this class.
		/// </summary>
		internal static string SiclAddressInput_SiclIdNotUnique {
			get {
				return ResourceManager.GetString("SiclAddressInput_SiclIdNotUnique", resourceCulture);
			}
		}
		
		internal static string SiclAddressInput_SiclIdSyntaxError {
			get {
				return ResourceManager.GetString("SiclAddressInput_SiclIdSyntaxError", resourceCulture);
			}
		}
		
		/// <summary>
		/// The System_ block has synopsis, view description and view title keys, each looked up on
		/// its own.
		/// </summary>
		internal static string System_DialogSynopsis {
			get {
				return ResourceManager.GetString("System_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string System_ViewDescription {
			get {
				return ResourceManager.GetString("System_ViewDescription", resourceCulture);
			}
		}
		
		internal static string System_ViewTitle {
			get {
				return ResourceManager.GetString("System_ViewTitle", resourceCulture);
			}
		}
		
		/// <summary>
		/// Transparent24x24 is a Bitmap entry. The cast fails with InvalidCastException if the
		/// entry under that key is stored as another type.
		/// </summary>
		internal static System.Drawing.Bitmap Transparent24x24 {
			get {
				object obj = ResourceManager.GetObject("Transparent24x24", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// The Visa64ConflictDialog_ keys include several ending in DescriptionFormat. These are
		/// returned exactly as stored; this class fills in no arguments, so any placeholder
		/// substitution happens where the text is used.
		/// </summary>
		internal static string Visa64ConflictDialog_CanBeSelected {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_CanBeSelected", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_DefaultVisa {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_DefaultVisa", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_DefaultVisaDescriptionFormat {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_DefaultVisaDescriptionFormat", resourceCulture);
			}
		}
		
		/// <summary>
		/// The four DetailMessage keys, DefaultProvider, InterfaceNotImplemented,
		/// SelectableProvider and SelectedProvider, are independent entries.
		/// </summary>
		internal static string Visa64ConflictDialog_DetailMessage_DefaultProvider {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_DetailMessage_DefaultProvider", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_DetailMessage_InterfaceNotImplemented {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_DetailMessage_InterfaceNotImplemented", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_DetailMessage_SelectableProvider {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_DetailMessage_SelectableProvider", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_DetailMessage_SelectedProvider {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_DetailMessage_SelectedProvider", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_ManuallySelectedVisa {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_ManuallySelectedVisa", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_NoPreference {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_NoPreference", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_NoVisaProviderDescriptionFormat {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_NoVisaProviderDescriptionFormat", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Checked and Unchecked DescriptionFormat keys are matched by their literals as
		/// written here, which must equal the resource names exactly.
		/// </summary>
		internal static string Visa64ConflictDialog_SeectedVisaCheckedDescriptionFormat {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_SeectedVisaCheckedDescriptionFormat", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_SeectedVisaUncheckedDescriptionFormat {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_SeectedVisaUncheckedDescriptionFormat", resourceCulture);
			}
		}
		
		internal static string Visa64ConflictDialog_SelectedVisaDescriptionFormat {
			get {
				return ResourceManager.GetString("Visa64ConflictDialog_SelectedVisaDescriptionFormat", resourceCulture);
			}
		}
		
		/// <summary>
		/// The VisaAlias_ strings cover the dialog, name errors, icon text, view and address
		/// tooltip. The four Name_ errors only supply wording and validate nothing.
		/// </summary>
		internal static string VisaAlias_DialogSynopsis {
			get {
				return ResourceManager.GetString("VisaAlias_DialogSynopsis", resourceCulture);
			}
		}
		
		internal static string VisaAlias_Name_InterfaceNameCollision {
			get {
				return ResourceManager.GetString("VisaAlias_Name_InterfaceNameCollision", resourceCulture);
			}
		}
		
		internal static string VisaAlias_Name_InvalidChar {
			get {
				return ResourceManager.GetString("VisaAlias_Name_InvalidChar", resourceCulture);
			}
		}
		
		internal static string VisaAlias_Name_LengthError {
			get {
				return ResourceManager.GetString("VisaAlias_Name_LengthError", resourceCulture);
			}
		}
		
		internal static string VisaAlias_Name_NonAscii {
			get {
				return ResourceManager.GetString("VisaAlias_Name_NonAscii", resourceCulture);
			}
		}
		
		/// <summary>
		/// VisaAlias_TextForIcon is a string key, separate from the Icon_VisaAlias_Default image
		/// above.
		/// </summary>
		internal static string VisaAlias_TextForIcon {
			get {
				return ResourceManager.GetString("VisaAlias_TextForIcon", resourceCulture);
			}
		}
		
		internal static string VisaAlias_ViewDescription {
			get {
				return ResourceManager.GetString("VisaAlias_ViewDescription", resourceCulture);
			}
		}
		
		internal static string VisaAlias_ViewTitle {
			get {
				return ResourceManager.GetString("VisaAlias_ViewTitle", resourceCulture);
			}
		}
		
		internal static string VisaAlias_VisaAddressTooltip {
			get {
				return ResourceManager.GetString("VisaAlias_VisaAddressTooltip", resourceCulture);
			}
		}
		
		/// <summary>
		/// The VisaDiscovery_ failures split into handshake and identify failures and four
		/// TcpipInstrument cases. Each is its own key.
		/// </summary>
		internal static string VisaDiscovery_HandshakeFailed {
			get {
				return ResourceManager.GetString("VisaDiscovery_HandshakeFailed", resourceCulture);
			}
		}
		
		internal static string VisaDiscovery_IdentifyFailed {
			get {
				return ResourceManager.GetString("VisaDiscovery_IdentifyFailed", resourceCulture);
			}
		}
		
		internal static string VisaDiscovery_TcpipInstrument_BadIpAddress {
			get {
				return ResourceManager.GetString("VisaDiscovery_TcpipInstrument_BadIpAddress", resourceCulture);
			}
		}
		
		internal static string VisaDiscovery_TcpipInstrument_CouldNotResolveHostname {
			get {
				return ResourceManager.GetString("VisaDiscovery_TcpipInstrument_CouldNotResolveHostname", resourceCulture);
			}
		}
		
		internal static string VisaDiscovery_TcpipInstrument_NoPingResponse {
			get {
				return ResourceManager.GetString("VisaDiscovery_TcpipInstrument_NoPingResponse", resourceCulture);
			}
		}
		
		internal static string VisaDiscovery_TcpipInstrument_UnknownError {
			get {
				return ResourceManager.GetString("VisaDiscovery_TcpipInstrument_UnknownError", resourceCulture);
			}
		}
		
		/// <summary>
		/// The VisaOpen_ keys carry a two-character case token: 00, 01, 03, 05, 08, 0b, 11, 18, 21,
		/// 22, 25, 26, 28, 2b and 2f. Nothing here turns a runtime value into one of these names;
		/// each property reads one fixed literal.
		/// </summary>
		internal static string VisaOpen_Case00_Message {
			get {
				return ResourceManager.GetString("VisaOpen_Case00_Message", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case01_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case01_Button1_Name", resourceCulture);
			}
		}
		
		/// <summary>
		/// Keys ending in _NI are separate entries from their plain partners. A missing _NI entry
		/// returns null instead of the plain text.
		/// </summary>
		internal static string VisaOpen_Case01_Button1_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case01_Button1_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case01_Button2_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case01_Button2_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case01_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case01_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case01_DetailDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case01_DetailDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case01_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case01_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case01_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case01_StatusDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// Case03 uses DetailedDescription where most other cases use DetailDescription, so its
		/// literals differ and must match the resource file as written.
		/// </summary>
		internal static string VisaOpen_Case03_DetailedDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case03_DetailedDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case03_DetailedDescription_Impossible {
			get {
				return ResourceManager.GetString("VisaOpen_Case03_DetailedDescription_Impossible", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case03_DetailedDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case03_DetailedDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case03_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case03_ShortDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// For Case05, as for each case, the button name, detail, short and status strings are four
		/// separate lookups.
		/// </summary>
		internal static string VisaOpen_Case05_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case05_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case05_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case05_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case05_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case05_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case05_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case05_StatusDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case08_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case08_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case08_DetailDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case08_DetailDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case08_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case08_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case08_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case08_StatusDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Case0b keys use a lowercase b in the token. Because lookups are case-sensitive here,
		/// a resource named with an uppercase B would not match.
		/// </summary>
		internal static string VisaOpen_Case0b_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case0b_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case0b_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case0b_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case0b_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case0b_StatusDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case11_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case11_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case11_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case11_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case11_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case11_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case11_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case11_StatusDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// For Case18, as for each case, only the entries that exist in the resource file have
		/// getters. A case without a given role, such as a second button, has no property for it.
		/// </summary>
		internal static string VisaOpen_Case18_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case18_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case18_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case18_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case18_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case18_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case18_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case18_StatusDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// Case21, Case22, Case25 and Case26 have the most variants, with plain and _NI forms for
		/// buttons and descriptions. Each variant is its own key.
		/// </summary>
		internal static string VisaOpen_Case21_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case21_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case21_Button1_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case21_Button1_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case21_Button2_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case21_Button2_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case21_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case21_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case21_DetailDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case21_DetailDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case21_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case21_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case21_ShortDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case21_ShortDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case21_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case21_StatusDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case22_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case22_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case22_Button1_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case22_Button1_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case22_Button2_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case22_Button2_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case22_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case22_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case22_DetailDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case22_DetailDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case22_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case22_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case22_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case22_StatusDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case25_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case25_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case25_Button1_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case25_Button1_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case25_Button2_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case25_Button2_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case25_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case25_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case25_DetailDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case25_DetailDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case25_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case25_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case25_ShortDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case25_ShortDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case25_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case25_StatusDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case26_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case26_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case26_Button1_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case26_Button1_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case26_Button2_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case26_Button2_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case26_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case26_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case26_DetailDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case26_DetailDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case26_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case26_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case26_ShortDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case26_ShortDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case26_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case26_StatusDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case28_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case28_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case28_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case28_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case28_DetailDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case28_DetailDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case28_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case28_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case28_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case28_StatusDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// Case2b follows the same plain/_NI layout, with its token in lowercase as written.
		/// </summary>
		internal static string VisaOpen_Case2b_Button1_Name {
			get {
				return ResourceManager.GetString("VisaOpen_Case2b_Button1_Name", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case2b_Button1_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case2b_Button1_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case2b_Button2_Name_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case2b_Button2_Name_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case2b_DetailDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case2b_DetailDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case2b_DetailDescription_NI {
			get {
				return ResourceManager.GetString("VisaOpen_Case2b_DetailDescription_NI", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case2b_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case2b_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_Case2b_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_Case2b_StatusDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// VisaOpen_Case2f_Message, like Case00_Message, is a single message key with no button or
		/// status partners.
		/// </summary>
		internal static string VisaOpen_Case2f_Message {
			get {
				return ResourceManager.GetString("VisaOpen_Case2f_Message", resourceCulture);
			}
		}
		
		/// <summary>
		/// InvalidCaseLog and the two InvalidStatus keys are separate entries. None is returned
		/// automatically when a case key is missing; that getter still returns null.
		/// </summary>
		internal static string VisaOpen_InvalidCaseLog {
			get {
				return ResourceManager.GetString("VisaOpen_InvalidCaseLog", resourceCulture);
			}
		}
		
		internal static string VisaOpen_InvalidStatus_ShortDescription {
			get {
				return ResourceManager.GetString("VisaOpen_InvalidStatus_ShortDescription", resourceCulture);
			}
		}
		
		internal static string VisaOpen_InvalidStatus_StatusDescription {
			get {
				return ResourceManager.GetString("VisaOpen_InvalidStatus_StatusDescription", resourceCulture);
			}
		}
		
		/// <summary>
		/// The VisaOpenDialog_ keys supply dialog text. Paired keys such as PassportEnabled,
		/// PassportDisabled and PassportUnknown, or ViFindRsrcYes and ViFindRsrcNo, are separate
		/// entries with no link between them in this class.
		/// </summary>
		internal static string VisaOpenDialog_AgilentOnly {
			get {
				return ResourceManager.GetString("VisaOpenDialog_AgilentOnly", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_ConflictListTemplate {
			get {
				return ResourceManager.GetString("VisaOpenDialog_ConflictListTemplate", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_Creating {
			get {
				return ResourceManager.GetString("VisaOpenDialog_Creating", resourceCulture);
			}
		}
		
		/// <summary>
		/// VisaOpenDialog_DateTime is returned as stored; no date is formatted here.
		/// </summary>
		internal static string VisaOpenDialog_DateTime {
			get {
				return ResourceManager.GetString("VisaOpenDialog_DateTime", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_ManagedbyACE {
			get {
				return ResourceManager.GetString("VisaOpenDialog_ManagedbyACE", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_ManagedbyMAX {
			get {
				return ResourceManager.GetString("VisaOpenDialog_ManagedbyMAX", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_MultiVendor_Header {
			get {
				return ResourceManager.GetString("VisaOpenDialog_MultiVendor_Header", resourceCulture);
			}
		}
		
		/// <summary>
		/// MultiVendor_Vendor1, Vendor1_1 and Vendor2 are three distinct keys alongside the
		/// MultiVendor_Header entry.
		/// </summary>
		internal static string VisaOpenDialog_MultiVendor_Vendor1 {
			get {
				return ResourceManager.GetString("VisaOpenDialog_MultiVendor_Vendor1", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_MultiVendor_Vendor1_1 {
			get {
				return ResourceManager.GetString("VisaOpenDialog_MultiVendor_Vendor1_1", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_MultiVendor_Vendor2 {
			get {
				return ResourceManager.GetString("VisaOpenDialog_MultiVendor_Vendor2", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_NoPrimaryVendor {
			get {
				return ResourceManager.GetString("VisaOpenDialog_NoPrimaryVendor", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_NoPrimaryVendorDiscussion {
			get {
				return ResourceManager.GetString("VisaOpenDialog_NoPrimaryVendorDiscussion", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_PassportDisabled {
			get {
				return ResourceManager.GetString("VisaOpenDialog_PassportDisabled", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_PassportEnabled {
			get {
				return ResourceManager.GetString("VisaOpenDialog_PassportEnabled", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_PassportUnknown {
			get {
				return ResourceManager.GetString("VisaOpenDialog_PassportUnknown", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_UndeterminedConflict {
			get {
				return ResourceManager.GetString("VisaOpenDialog_UndeterminedConflict", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_ViFindRsrcNo {
			get {
				return ResourceManager.GetString("VisaOpenDialog_ViFindRsrcNo", resourceCulture);
			}
		}
		
		internal static string VisaOpenDialog_ViFindRsrcYes {
			get {
				return ResourceManager.GetString("VisaOpenDialog_ViFindRsrcYes", resourceCulture);
			}
		}
		
		/// <summary>
		/// warning1 is the last image entry, a Bitmap read with GetObject and cast like the others.
		/// A missing key gives null and a wrong type throws InvalidCastException here.
		/// </summary>
		internal static System.Drawing.Bitmap warning1 {
			get {
				object obj = ResourceManager.GetObject("warning1", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
	#endregion // Strings

	#endregion // Class Res
}
