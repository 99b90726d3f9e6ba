/*
 * Exposes localized strings as static read-only properties. Each getter looks up one resource and
 * returns it. One lazily created ResourceManager and one settable culture are shared by every
 * getter, so these two members must work before any string can be read. The resource name passed
 * to GetString is not written inline: each getter takes it from m.cr with its own numeric literal,
 * and the base name of the resource set comes from m.cr as well. The class itself stores no
 * strings. All text comes from the assembly's embedded resources at the moment a property is read.
 */
namespace Language {
    /// <summary>
    /// The debugger treats the class as non-user code, so stepping goes over these getters rather
    /// than into them. Every member is static and there are no instance fields, so an instance made
    /// through the implicit public constructor holds nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class ResourceFr {
        
        /// <summary>
        /// Cache for the single ResourceManager that every property reads through. It stays null
        /// until the ResourceManager getter first runs and is never reset afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetString call below. It starts as null, so lookups use the
        /// calling thread's CurrentUICulture until someone assigns Culture. The class name does not
        /// pin a language; only this field and the thread culture choose which satellite resources
        /// answer.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Hidden from normal IntelliSense listings, but still public, so outside code can use the
        /// manager directly, for example to call GetString with a different culture or to set
        /// IgnoreCase. Any such setting then applies to every property in this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Creates the manager on first access and returns the cached one afterwards. Each
            // string property calls this getter first, so whichever property is read first pays
            // for creating the manager.
            get {
                // The check takes no lock. If two threads reach it while the field is still null,
                // both build a manager, and the field keeps whichever assignment runs last. Both
                // callers still get a usable instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name comes from m.cr(759905278) and the resources are searched in
                    // the assembly that defines ResourceFr. If no resources exist under that base
                    // name, the constructor does not fail here; the error shows up on the first
                    // GetString call as a MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(m.cr(759905278), typeof(ResourceFr).Assembly);
                    // The new instance is built in a local and stored only once fully constructed,
                    // so a reader that sees a non-null field never gets a half-built manager.
                    resourceMan = temp;
                }
                // From here on, every property shares this one manager and its internal cache of
                // loaded resource sets, so repeated reads do not reload the resources.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Changing this culture changes the language of every property below at once, for every
        /// thread, because the field is static. Strings that callers read earlier keep their old
        /// text.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // Returns null until a culture has been assigned. Null means the properties follow
            // each thread's current UI culture rather than a fixed one.
            get {
                // This is the same field the getters pass to GetString, so what this returns is
                // exactly the culture the next lookup will use.
                return resourceCulture;
            }
            // No check is done on the value. Assigning null puts lookups back on the thread UI
            // culture. Assigning a culture with no satellite resources makes lookups fall back
            // through its parent cultures to the neutral resources.
            set {
                // The manager is not rebuilt when the culture changes. Only the argument handed to
                // GetString changes, so a switch costs nothing until a property is next read.
                resourceCulture = value;
            }
        }
        

        /// <summary>
        /// Looks up the entry named by m.cr(759906095) on every read. No value is stored in this
        /// class, so repeat reads go back to the manager, which serves them from its resource-set
        /// cache.
        /// </summary>
        public static string AccessDenied {
            get {
                // If Culture is null and the thread UI culture is fr-CA, GetString tries fr-CA,
                // then fr, then the neutral resources, and returns the first match. It returns
                // null only if none of them has the entry.
                return ResourceManager.GetString(m.cr(759906095), resourceCulture);
            }
        }


        /// <summary>
        /// Returns the entry named by m.cr(759902578). If the entry holds something other than a
        /// string, GetString throws InvalidOperationException instead of converting it.
        /// </summary>
        public static string AccountCreated {
            get {
                return ResourceManager.GetString(m.cr(759902578), resourceCulture);
            }
        }

        /// <summary>
        /// Despite the Exception in its name, this property never throws on its own. It only
        /// supplies the text stored under m.cr(759934213).
        /// </summary>
        public static string AccountExpiredException {
            get {
                return ResourceManager.GetString(m.cr(759934213), resourceCulture);
            }
        }

        /// <summary>
        /// Read-only and static. Each access calls m.cr(759925528) again to get the resource name
        /// before the lookup.
        /// </summary>
        public static string AccountInfo {
            get {
                return ResourceManager.GetString(m.cr(759925528), resourceCulture);
            }
        }

        /// <summary>
        /// Supplies the text for the name m.cr(759948040) returns. Whatever code raises or shows
        /// the matching error lives outside this class.
        /// </summary>
        public static string AccountNotActivatedException {
            get {
                return ResourceManager.GetString(m.cr(759948040), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the stored text as it is. If the text contains format placeholders, they are not
        /// filled in here.
        /// </summary>
        public static string AccountNotCreated {
            get {
                return ResourceManager.GetString(m.cr(759925225), resourceCulture);
            }
        }

        /// <summary>
        /// Each read goes through the ResourceManager getter first. Reading this before any other
        /// property is what creates the shared manager.
        /// </summary>
        public static string AccountSettings {
            get {
                return ResourceManager.GetString(m.cr(759939265), resourceCulture);
            }
        }

        /// <summary>
        /// Uses the shared resourceCulture, so a Culture set elsewhere also changes what this
        /// returns.
        /// </summary>
        public static string AccountType {
            get {
                return ResourceManager.GetString(m.cr(759938299), resourceCulture);
            }
        }

        /// <summary>
        /// Returns null rather than an empty string when no culture in the fallback chain has the
        /// entry m.cr(759946786) names.
        /// </summary>
        public static string AccountValidTo {
            get {
                return ResourceManager.GetString(m.cr(759946786), resourceCulture);
            }
        }

        /// <summary>
        /// The ACT_ group, from here to ACT_Synchronization, works the same way as every other
        /// property. The prefix has no effect on how the lookup runs.
        /// </summary>
        public static string ACT_Archivization {
            get {
                return ResourceManager.GetString(m.cr(759947551), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759948248). The default ResourceManager lookup is case-sensitive, so the
        /// exact name m.cr returns must match an entry.
        /// </summary>
        public static string ACT_Copy {
            get {
                return ResourceManager.GetString(m.cr(759948248), resourceCulture);
            }
        }

        /// <summary>
        /// The name comes from m.cr(759946513). The getter adds nothing of its own, so its result
        /// depends only on that name and resourceCulture.
        /// </summary>
        public static string ACT_Restore {
            get {
                return ResourceManager.GetString(m.cr(759946513), resourceCulture);
            }
        }

        /// <summary>
        /// Returns whatever string the resources hold for m.cr(759927663) in the active culture
        /// chain.
        /// </summary>
        public static string ACT_Synchronization {
            get {
                return ResourceManager.GetString(m.cr(759927663), resourceCulture);
            }
        }

        /// <summary>
        /// A short label entry like this is fetched the same way as long messages. Neither its
        /// length nor its content is checked here.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString(m.cr(759955226), resourceCulture);
            }
        }

        /// <summary>
        /// Reads the entry for m.cr(759945145) each time; callers that need the text often may keep
        /// their own copy, but it will not follow later Culture changes.
        /// </summary>
        public static string AddDatabasesConfiguration {
            get {
                return ResourceManager.GetString(m.cr(759945145), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up the resource named by m.cr(759951033) with the shared culture.
        /// </summary>
        public static string AddFiles {
            get {
                return ResourceManager.GetString(m.cr(759951033), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759950926). If the neutral resources cannot be found at all, this read
        /// throws MissingManifestResourceException.
        /// </summary>
        public static string AddFilter {
            get {
                return ResourceManager.GetString(m.cr(759950926), resourceCulture);
            }
        }

        /// <summary>
        /// Same pattern as AddFiles and AddFilter, but with its own literal 759951731, so the three
        /// are separate entries.
        /// </summary>
        public static string AddFolder {
            get {
                return ResourceManager.GetString(m.cr(759951731), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931299); no state changes, so reading it has no side
        /// effects beyond the first-time manager creation.
        /// </summary>
        public static string Adding {
            get {
                return ResourceManager.GetString(m.cr(759931299), resourceCulture);
            }
        }

        /// <summary>
        /// Supplies the entry for m.cr(759939829) in the culture chosen by Culture or the thread UI
        /// culture.
        /// </summary>
        public static string AddressData {
            get {
                return ResourceManager.GetString(m.cr(759939829), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the stored string for m.cr(759954968); editing the translation changes the
        /// result without code changes.
        /// </summary>
        public static string AddSchedule {
            get {
                return ResourceManager.GetString(m.cr(759954968), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759905866) through the shared manager on every access.
        /// </summary>
        public static string AddTask {
            get {
                return ResourceManager.GetString(m.cr(759905866), resourceCulture);
            }
        }

        /// <summary>
        /// Reads the entry for m.cr(759943088); null if absent in every culture tried.
        /// </summary>
        public static string AddTrigger {
            get {
                return ResourceManager.GetString(m.cr(759943088), resourceCulture);
            }
        }

        /// <summary>
        /// The ADP_ entries, down to ADP_AutoDecisionSharingFiles, are four separate lookups. Their
        /// common prefix does not link them in code.
        /// </summary>
        public static string ADP_AutoDecisionNotEnoughSpace {
            get {
                return ResourceManager.GetString(m.cr(759943220), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text stored under the name from m.cr(759953993).
        /// </summary>
        public static string ADP_AutoDecisionOverwrite {
            get {
                return ResourceManager.GetString(m.cr(759953993), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759941850); the getter does no formatting or trimming of the result.
        /// </summary>
        public static string ADP_AutoDecisionQuery {
            get {
                return ResourceManager.GetString(m.cr(759941850), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the resource named by m.cr(759947819), resolved through the culture fallback
        /// chain.
        /// </summary>
        public static string ADP_AutoDecisionSharingFiles {
            get {
                return ResourceManager.GetString(m.cr(759947819), resourceCulture);
            }
        }

        /// <summary>
        /// Base entry of a pair. AEE_AccountExpired1 below uses a different literal, 759902492, so
        /// the two are separate lookups that can hold different text.
        /// </summary>
        public static string AEE_AccountExpired {
            get {
                return ResourceManager.GetString(m.cr(759939117), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of AEE_AccountExpired. Changing the translation behind one does not change
        /// the other.
        /// </summary>
        public static string AEE_AccountExpired1 {
            get {
                return ResourceManager.GetString(m.cr(759902492), resourceCulture);
            }
        }

        /// <summary>
        /// Supplies the text for m.cr(759947560). Whether any database was found is decided
        /// elsewhere; this only returns a string.
        /// </summary>
        public static string AF_SynchronizationDatabaseNotFound {
            get {
                return ResourceManager.GetString(m.cr(759947560), resourceCulture);
            }
        }

        /// <summary>
        /// Reads the entry for m.cr(759940298) with resourceCulture.
        /// </summary>
        public static string AfterIdleTime {
            get {
                return ResourceManager.GetString(m.cr(759940298), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943244); a null Culture means the calling thread's UI
        /// culture picks the language.
        /// </summary>
        public static string AllowRemoteLogout {
            get {
                return ResourceManager.GetString(m.cr(759943244), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759951677) on each read, with no caching in this class.
        /// </summary>
        public static string AlreadyWithBackupStatus {
            get {
                return ResourceManager.GetString(m.cr(759951677), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759927282) from the shared manager.
        /// </summary>
        public static string Alternate {
            get {
                return ResourceManager.GetString(m.cr(759927282), resourceCulture);
            }
        }

        /// <summary>
        /// A short connective label fetched by m.cr(759942454). Callers joining text should allow
        /// for a null result when the entry is missing.
        /// </summary>
        public static string And {
            get {
                return ResourceManager.GetString(m.cr(759942454), resourceCulture);
            }
        }

        /// <summary>
        /// The AnotherProcessUseAPI entries, five in all, are each looked up by their own m.cr
        /// literal. Nothing here groups them.
        /// </summary>
        public static string AnotherProcessUseAPIAllowAlways {
            get {
                return ResourceManager.GetString(m.cr(759929291), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925001).
        /// </summary>
        public static string AnotherProcessUseAPIAllowDeny {
            get {
                return ResourceManager.GetString(m.cr(759925001), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940134).
        /// </summary>
        public static string AnotherProcessUseAPIAllowOnce {
            get {
                return ResourceManager.GetString(m.cr(759940134), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759931846) with the shared culture.
        /// </summary>
        public static string AnotherProcessUseAPIQuestion {
            get {
                return ResourceManager.GetString(m.cr(759931846), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759942167); the title and the question above are separate entries.
        /// </summary>
        public static string AnotherProcessUseAPITitle {
            get {
                return ResourceManager.GetString(m.cr(759942167), resourceCulture);
            }
        }

        /// <summary>
        /// The AOF_ block starts here and runs to AOF_Wednesday. Each member is a plain lookup with
        /// its own literal.
        /// </summary>
        public static string AOF_AccountSize {
            get {
                return ResourceManager.GetString(m.cr(759938337), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759955439); differs from AccountValidTo above only in its
        /// literal, so the two can hold different text.
        /// </summary>
        public static string AOF_AccountValidTo {
            get {
                return ResourceManager.GetString(m.cr(759955439), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759950247) in the active culture.
        /// </summary>
        public static string AOF_Action {
            get {
                return ResourceManager.GetString(m.cr(759950247), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the stored text for m.cr(759931001).
        /// </summary>
        public static string AOF_AddDate {
            get {
                return ResourceManager.GetString(m.cr(759931001), resourceCulture);
            }
        }

        /// <summary>
        /// Reads m.cr(759931349); MF_AdvancedOptions further down is a separate entry with its own
        /// literal.
        /// </summary>
        public static string AOF_AdvancedOptions {
            get {
                return ResourceManager.GetString(m.cr(759931349), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759932535).
        /// </summary>
        public static string AOF_AutoOverwrite {
            get {
                return ResourceManager.GetString(m.cr(759932535), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up the resource named by m.cr(759948980).
        /// </summary>
        public static string AOF_AutoRemove {
            get {
                return ResourceManager.GetString(m.cr(759948980), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941532); any setting it labels is stored elsewhere.
        /// </summary>
        public static string AOF_AutoStartBackups {
            get {
                return ResourceManager.GetString(m.cr(759941532), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759906193) through the shared manager.
        /// </summary>
        public static string AOF_AutoSynchronizationRemoval {
            get {
                return ResourceManager.GetString(m.cr(759906193), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759938891).
        /// </summary>
        public static string AOF_Change {
            get {
                return ResourceManager.GetString(m.cr(759938891), resourceCulture);
            }
        }

        /// <summary>
        /// Reads the stored text for m.cr(759945354); the getter does not check for updates itself.
        /// </summary>
        public static string AOF_CheckForUpdatesButton {
            get {
                return ResourceManager.GetString(m.cr(759945354), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759944351).
        /// </summary>
        public static string AOF_CompletionDate {
            get {
                return ResourceManager.GetString(m.cr(759944351), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759945697) with resourceCulture.
        /// </summary>
        public static string AOF_DaysLabel {
            get {
                return ResourceManager.GetString(m.cr(759945697), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955414); whether the feature is enabled is not checked
        /// here.
        /// </summary>
        public static string AOF_DbBackupFeatureNotEnabled {
            get {
                return ResourceManager.GetString(m.cr(759955414), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759906149).
        /// </summary>
        public static string AOF_EditScheduleGroupBoxText {
            get {
                return ResourceManager.GetString(m.cr(759906149), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759929628); UW_FileName later has its own literal.
        /// </summary>
        public static string AOF_FileName {
            get {
                return ResourceManager.GetString(m.cr(759929628), resourceCulture);
            }
        }

        /// <summary>
        /// Base entry of a pair with AOF_Forget1, which uses 759905632, so the two are separate
        /// lookups.
        /// </summary>
        public static string AOF_Forget {
            get {
                return ResourceManager.GetString(m.cr(759948399), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of AOF_Forget, read through the same manager and culture.
        /// </summary>
        public static string AOF_Forget1 {
            get {
                return ResourceManager.GetString(m.cr(759905632), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937986).
        /// </summary>
        public static string AOF_FreeAccount {
            get {
                return ResourceManager.GetString(m.cr(759937986), resourceCulture);
            }
        }

        /// <summary>
        /// One of seven weekday entries (AOF_Monday to AOF_Sunday), each fetched separately. Their
        /// order here is alphabetical, not weekday order.
        /// </summary>
        public static string AOF_Friday {
            get {
                return ResourceManager.GetString(m.cr(759938122), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759952763).
        /// </summary>
        public static string AOF_From {
            get {
                return ResourceManager.GetString(m.cr(759952763), resourceCulture);
            }
        }

        /// <summary>
        /// Base entry. AOF_Generate1 uses 759905662 and is looked up separately.
        /// </summary>
        public static string AOF_Generate {
            get {
                return ResourceManager.GetString(m.cr(759903965), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of AOF_Generate, a separate resource entry.
        /// </summary>
        public static string AOF_Generate1 {
            get {
                return ResourceManager.GetString(m.cr(759905662), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with AOF_GenerateKeyGroupBox1, which reads 759905610 instead.
        /// </summary>
        public static string AOF_GenerateKeyGroupBox {
            get {
                return ResourceManager.GetString(m.cr(759932379), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of AOF_GenerateKeyGroupBox.
        /// </summary>
        public static string AOF_GenerateKeyGroupBox1 {
            get {
                return ResourceManager.GetString(m.cr(759905610), resourceCulture);
            }
        }

        /// <summary>
        /// The first of two help entries. HelpLabel2 below is a separate lookup.
        /// </summary>
        public static string AOF_HelpLabel1 {
            get {
                return ResourceManager.GetString(m.cr(759955185), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945324).
        /// </summary>
        public static string AOF_HelpLabel2 {
            get {
                return ResourceManager.GetString(m.cr(759945324), resourceCulture);
            }
        }

        /// <summary>
        /// Base entry; AOF_Import1 reads 759905707.
        /// </summary>
        public static string AOF_Import {
            get {
                return ResourceManager.GetString(m.cr(759952024), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of AOF_Import.
        /// </summary>
        public static string AOF_Import1 {
            get {
                return ResourceManager.GetString(m.cr(759905707), resourceCulture);
            }
        }

        /// <summary>
        /// The False and True variants are two separate entries. Choosing between them by some flag
        /// happens in calling code, not here.
        /// </summary>
        public static string AOF_IsKeySetFalse {
            get {
                return ResourceManager.GetString(m.cr(759938708), resourceCulture);
            }
        }

        /// <summary>
        /// The True counterpart of AOF_IsKeySetFalse, looked up by 759932223.
        /// </summary>
        public static string AOF_IsKeySetTrue {
            get {
                return ResourceManager.GetString(m.cr(759932223), resourceCulture);
            }
        }

        /// <summary>
        /// Another False/True pair. The caller decides which to show.
        /// </summary>
        public static string AOF_IsPathToKeyRememberedFalse {
            get {
                return ResourceManager.GetString(m.cr(759926766), resourceCulture);
            }
        }

        /// <summary>
        /// The True counterpart, fetched by m.cr(759946374).
        /// </summary>
        public static string AOF_IsPathToKeyRememberedTrue {
            get {
                return ResourceManager.GetString(m.cr(759946374), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only a label string. No speed value is read or computed here.
        /// </summary>
        public static string AOF_MaxDownloadSpeedLabel {
            get {
                return ResourceManager.GetString(m.cr(759934338), resourceCulture);
            }
        }

        /// <summary>
        /// Upload counterpart of the download label above, looked up by 759937500.
        /// </summary>
        public static string AOF_MaxUploadSpeedLabel {
            get {
                return ResourceManager.GetString(m.cr(759937500), resourceCulture);
            }
        }

        /// <summary>
        /// Monday's entry, fetched by m.cr(759944680).
        /// </summary>
        public static string AOF_Monday {
            get {
                return ResourceManager.GetString(m.cr(759944680), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946402).
        /// </summary>
        public static string AOF_MyFilesPanelTitle {
            get {
                return ResourceManager.GetString(m.cr(759946402), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759951121).
        /// </summary>
        public static string AOF_NeedHelp {
            get {
                return ResourceManager.GetString(m.cr(759951121), resourceCulture);
            }
        }

        /// <summary>
        /// The tooltip text is a separate entry from AOF_NeedHelp, so the two can be translated
        /// independently.
        /// </summary>
        public static string AOF_NeedHelpButtonToolTip {
            get {
                return ResourceManager.GetString(m.cr(759949915), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759902681).
        /// </summary>
        public static string AOF_RunAtStartupLabel {
            get {
                return ResourceManager.GetString(m.cr(759902681), resourceCulture);
            }
        }

        /// <summary>
        /// Saturday's entry, looked up by 759927132.
        /// </summary>
        public static string AOF_Saturday {
            get {
                return ResourceManager.GetString(m.cr(759927132), resourceCulture);
            }
        }

        /// <summary>
        /// The first of two schedule group-box entries. ScheduleGroupBox2 below has its own
        /// literal.
        /// </summary>
        public static string AOF_ScheduleGroupBox1 {
            get {
                return ResourceManager.GetString(m.cr(759944657), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931153).
        /// </summary>
        public static string AOF_ScheduleGroupBox2 {
            get {
                return ResourceManager.GetString(m.cr(759931153), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759903723).
        /// </summary>
        public static string AOF_SchedulerPanelTitle {
            get {
                return ResourceManager.GetString(m.cr(759903723), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759928189).
        /// </summary>
        public static string AOF_Security {
            get {
                return ResourceManager.GetString(m.cr(759928189), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759929506).
        /// </summary>
        public static string AOF_Service {
            get {
                return ResourceManager.GetString(m.cr(759929506), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759950334). AOF_SetDefaultProfile below is a separate entry.
        /// </summary>
        public static string AOF_SetDefaultGuiProfile {
            get {
                return ResourceManager.GetString(m.cr(759950334), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952047).
        /// </summary>
        public static string AOF_SetDefaultProfile {
            get {
                return ResourceManager.GetString(m.cr(759952047), resourceCulture);
            }
        }

        /// <summary>
        /// The first of four numbered settings group-box entries, each with its own literal.
        /// </summary>
        public static string AOF_SettingsGroupBox1 {
            get {
                return ResourceManager.GetString(m.cr(759937791), resourceCulture);
            }
        }

        /// <summary>
        /// Second of the four, fetched by 759928679.
        /// </summary>
        public static string AOF_SettingsGroupBox2 {
            get {
                return ResourceManager.GetString(m.cr(759928679), resourceCulture);
            }
        }

        /// <summary>
        /// Third of the four, fetched by 759928579.
        /// </summary>
        public static string AOF_SettingsGroupBox3 {
            get {
                return ResourceManager.GetString(m.cr(759928579), resourceCulture);
            }
        }

        /// <summary>
        /// Fourth of the four, fetched by 759928623.
        /// </summary>
        public static string AOF_SettingsGroupBox4 {
            get {
                return ResourceManager.GetString(m.cr(759928623), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759902541).
        /// </summary>
        public static string AOF_Speed {
            get {
                return ResourceManager.GetString(m.cr(759902541), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759933805).
        /// </summary>
        public static string AOF_Status {
            get {
                return ResourceManager.GetString(m.cr(759933805), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948637).
        /// </summary>
        public static string AOF_StatusPanelTitle {
            get {
                return ResourceManager.GetString(m.cr(759948637), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759945224); no history setting is read here.
        /// </summary>
        public static string AOF_StoreHistoryLabel {
            get {
                return ResourceManager.GetString(m.cr(759945224), resourceCulture);
            }
        }

        /// <summary>
        /// Sunday's entry, fetched by 759946277.
        /// </summary>
        public static string AOF_Sunday {
            get {
                return ResourceManager.GetString(m.cr(759946277), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759929338). Other *_Text properties have their own literals.
        /// </summary>
        public static string AOF_Text {
            get {
                return ResourceManager.GetString(m.cr(759929338), resourceCulture);
            }
        }

        /// <summary>
        /// Thursday's entry, fetched by 759954901.
        /// </summary>
        public static string AOF_Thursday {
            get {
                return ResourceManager.GetString(m.cr(759954901), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937813); the later To property is a separate entry.
        /// </summary>
        public static string AOF_To {
            get {
                return ResourceManager.GetString(m.cr(759937813), resourceCulture);
            }
        }

        /// <summary>
        /// The AOF_ToolTip_ entries, seven in all, are independent lookups. Each can be missing on
        /// its own and return null.
        /// </summary>
        public static string AOF_ToolTip_Drive {
            get {
                return ResourceManager.GetString(m.cr(759941508), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939676).
        /// </summary>
        public static string AOF_ToolTip_Help {
            get {
                return ResourceManager.GetString(m.cr(759939676), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929988).
        /// </summary>
        public static string AOF_ToolTip_MyFiles {
            get {
                return ResourceManager.GetString(m.cr(759929988), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926071).
        /// </summary>
        public static string AOF_ToolTip_Scheduler {
            get {
                return ResourceManager.GetString(m.cr(759926071), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950399).
        /// </summary>
        public static string AOF_ToolTip_Settings {
            get {
                return ResourceManager.GetString(m.cr(759950399), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903862).
        /// </summary>
        public static string AOF_ToolTip_Status {
            get {
                return ResourceManager.GetString(m.cr(759903862), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924224).
        /// </summary>
        public static string AOF_ToolTip_Synchro {
            get {
                return ResourceManager.GetString(m.cr(759924224), resourceCulture);
            }
        }

        /// <summary>
        /// Tuesday's entry, fetched by 759928175.
        /// </summary>
        public static string AOF_Tuesday {
            get {
                return ResourceManager.GetString(m.cr(759928175), resourceCulture);
            }
        }

        /// <summary>
        /// Wednesday's entry, fetched by 759944906, the last of the AOF_ block.
        /// </summary>
        public static string AOF_Wednesday {
            get {
                return ResourceManager.GetString(m.cr(759944906), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759939197).
        /// </summary>
        public static string Appearance {
            get {
                return ResourceManager.GetString(m.cr(759939197), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759933126). AppTitle below is a different entry, so the two can differ.
        /// </summary>
        public static string AppName {
            get {
                return ResourceManager.GetString(m.cr(759933126), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933965).
        /// </summary>
        public static string AppTitle {
            get {
                return ResourceManager.GetString(m.cr(759933965), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. No update or restart logic runs here.
        /// </summary>
        public static string AppUpdatedNeedRestart {
            get {
                return ResourceManager.GetString(m.cr(759932341), resourceCulture);
            }
        }

        /// <summary>
        /// The ATEF_ block runs to ATEF_Type1 and has several base/1 pairs, each read by its own
        /// literal.
        /// </summary>
        public static string ATEF_Backup {
            get {
                return ResourceManager.GetString(m.cr(759923839), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953421).
        /// </summary>
        public static string ATEF_CreationDate {
            get {
                return ResourceManager.GetString(m.cr(759953421), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759940601).
        /// </summary>
        public static string ATEF_Directory {
            get {
                return ResourceManager.GetString(m.cr(759940601), resourceCulture);
            }
        }

        /// <summary>
        /// Base entry; ATEF_Encrypted1 uses 759905721. ATEF_NotEncrypted further down is a third,
        /// separate entry.
        /// </summary>
        public static string ATEF_Encrypted {
            get {
                return ResourceManager.GetString(m.cr(759932951), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_Encrypted.
        /// </summary>
        public static string ATEF_Encrypted1 {
            get {
                return ResourceManager.GetString(m.cr(759905721), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759949115).
        /// </summary>
        public static string ATEF_File {
            get {
                return ResourceManager.GetString(m.cr(759949115), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ATEF_FileAttributes1 at 759905683.
        /// </summary>
        public static string ATEF_FileAttributes {
            get {
                return ResourceManager.GetString(m.cr(759933851), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_FileAttributes.
        /// </summary>
        public static string ATEF_FileAttributes1 {
            get {
                return ResourceManager.GetString(m.cr(759905683), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ATEF_Filter1 at 759905768.
        /// </summary>
        public static string ATEF_Filter {
            get {
                return ResourceManager.GetString(m.cr(759951478), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_Filter.
        /// </summary>
        public static string ATEF_Filter1 {
            get {
                return ResourceManager.GetString(m.cr(759905768), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ATEF_HiddenCheckBox1 at 759905733. No checkbox state is read here.
        /// </summary>
        public static string ATEF_HiddenCheckBox {
            get {
                return ResourceManager.GetString(m.cr(759927621), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_HiddenCheckBox.
        /// </summary>
        public static string ATEF_HiddenCheckBox1 {
            get {
                return ResourceManager.GetString(m.cr(759905733), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ATEF_ModificationDate1 at 759905754.
        /// </summary>
        public static string ATEF_ModificationDate {
            get {
                return ResourceManager.GetString(m.cr(759949485), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_ModificationDate.
        /// </summary>
        public static string ATEF_ModificationDate1 {
            get {
                return ResourceManager.GetString(m.cr(759905754), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949981).
        /// </summary>
        public static string ATEF_MultiValues {
            get {
                return ResourceManager.GetString(m.cr(759949981), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759903259).
        /// </summary>
        public static string ATEF_NotEncrypted {
            get {
                return ResourceManager.GetString(m.cr(759903259), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ATEF_ReadOnlyCheckBox1 at 759904829.
        /// </summary>
        public static string ATEF_ReadOnlyCheckBox {
            get {
                return ResourceManager.GetString(m.cr(759926917), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_ReadOnlyCheckBox.
        /// </summary>
        public static string ATEF_ReadOnlyCheckBox1 {
            get {
                return ResourceManager.GetString(m.cr(759904829), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ATEF_Schedule1 at 759904784.
        /// </summary>
        public static string ATEF_Schedule {
            get {
                return ResourceManager.GetString(m.cr(759928531), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_Schedule.
        /// </summary>
        public static string ATEF_Schedule1 {
            get {
                return ResourceManager.GetString(m.cr(759904784), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902316). The name check it refers to is done by callers.
        /// </summary>
        public static string ATEF_ScheduleOrFilterNameError {
            get {
                return ResourceManager.GetString(m.cr(759902316), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ATEF_Size1 at 759904875.
        /// </summary>
        public static string ATEF_Size {
            get {
                return ResourceManager.GetString(m.cr(759938053), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_Size.
        /// </summary>
        public static string ATEF_Size1 {
            get {
                return ResourceManager.GetString(m.cr(759904875), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ATEF_Type1 at 759904890.
        /// </summary>
        public static string ATEF_Type {
            get {
                return ResourceManager.GetString(m.cr(759934911), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ATEF_Type.
        /// </summary>
        public static string ATEF_Type1 {
            get {
                return ResourceManager.GetString(m.cr(759904890), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759953178).
        /// </summary>
        public static string AtTime {
            get {
                return ResourceManager.GetString(m.cr(759953178), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759922830). RAE_AuthorizationException further down is a
        /// separate entry.
        /// </summary>
        public static string AuthorizationExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759922830), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759926085).
        /// </summary>
        public static string AutoAddDatabases {
            get {
                return ResourceManager.GetString(m.cr(759926085), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926994).
        /// </summary>
        public static string AutoDownloadRecentVersionCheckText {
            get {
                return ResourceManager.GetString(m.cr(759926994), resourceCulture);
            }
        }

        /// <summary>
        /// Supplies only the text. No size limit is checked here.
        /// </summary>
        public static string AvatarSizeExceeded {
            get {
                return ResourceManager.GetString(m.cr(759904204), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759954660); the local-list and remote-list entries below are
        /// separate.
        /// </summary>
        public static string BackupedFiles {
            get {
                return ResourceManager.GetString(m.cr(759954660), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955130).
        /// </summary>
        public static string BackupedFilesLocalList {
            get {
                return ResourceManager.GetString(m.cr(759955130), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924002).
        /// </summary>
        public static string BackupedFilesRemoteList {
            get {
                return ResourceManager.GetString(m.cr(759924002), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759944054).
        /// </summary>
        public static string BackupFilesValidationInProgress {
            get {
                return ResourceManager.GetString(m.cr(759944054), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925208).
        /// </summary>
        public static string BackupFileVerificationFailedInfo {
            get {
                return ResourceManager.GetString(m.cr(759925208), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759903316). Its tooltip below is a separate entry.
        /// </summary>
        public static string BackupNow {
            get {
                return ResourceManager.GetString(m.cr(759903316), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954843).
        /// </summary>
        public static string BackupNowTooltip {
            get {
                return ResourceManager.GetString(m.cr(759954843), resourceCulture);
            }
        }

        /// <summary>
        /// Header entry. The sub-header below is looked up separately.
        /// </summary>
        public static string BackupTasksWorkspaceHeader {
            get {
                return ResourceManager.GetString(m.cr(759951547), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926110).
        /// </summary>
        public static string BackupTasksWorkspaceSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759926110), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759934553).
        /// </summary>
        public static string BackupType {
            get {
                return ResourceManager.GetString(m.cr(759934553), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902362).
        /// </summary>
        public static string BackupVersionNotCompatibleInfo {
            get {
                return ResourceManager.GetString(m.cr(759902362), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759945222).
        /// </summary>
        public static string BeginAt {
            get {
                return ResourceManager.GetString(m.cr(759945222), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for m.cr(759945518).
        /// </summary>
        public static string BirthDate {
            get {
                return ResourceManager.GetString(m.cr(759945518), resourceCulture);
            }
        }

        /// <summary>
        /// One of two sort labels. BySize below has its own literal.
        /// </summary>
        public static string ByName {
            get {
                return ResourceManager.GetString(m.cr(759952376), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923350).
        /// </summary>
        public static string BySize {
            get {
                return ResourceManager.GetString(m.cr(759923350), resourceCulture);
            }
        }

        /// <summary>
        /// The first of the size-unit abbreviation entries. It returns only the text; no byte count
        /// is converted here.
        /// </summary>
        public static string BytesAbbrev {
            get {
                return ResourceManager.GetString(m.cr(759930088), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931216). UAF_Cancel and UW_Cancel later are separate
        /// entries.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString(m.cr(759931216), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759945413).
        /// </summary>
        public static string CancelChanges {
            get {
                return ResourceManager.GetString(m.cr(759945413), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937747).
        /// </summary>
        public static string CannotRestoreToNetworkLocation {
            get {
                return ResourceManager.GetString(m.cr(759937747), resourceCulture);
            }
        }

        /// <summary>
        /// The CE_ entries are separate lookups despite their shared prefix.
        /// </summary>
        public static string CE_ConnectionError {
            get {
                return ResourceManager.GetString(m.cr(759931747), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759922756).
        /// </summary>
        public static string CE_ErrorCode {
            get {
                return ResourceManager.GetString(m.cr(759922756), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with CE_NotConnected1 at 759947069.
        /// </summary>
        public static string CE_NotConnected {
            get {
                return ResourceManager.GetString(m.cr(759943658), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of CE_NotConnected.
        /// </summary>
        public static string CE_NotConnected1 {
            get {
                return ResourceManager.GetString(m.cr(759947069), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928788). This getter raises no exception itself.
        /// </summary>
        public static string CE_ServiceStartingException {
            get {
                return ResourceManager.GetString(m.cr(759928788), resourceCulture);
            }
        }

        /// <summary>
        /// The CEF_ group, through CEF_TypeHeader, holds labels fetched one by one.
        /// </summary>
        public static string CEF_Error {
            get {
                return ResourceManager.GetString(m.cr(759927812), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952688).
        /// </summary>
        public static string CEF_ErrorsDuringTransfers {
            get {
                return ResourceManager.GetString(m.cr(759952688), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924780).
        /// </summary>
        public static string CEF_Information {
            get {
                return ResourceManager.GetString(m.cr(759924780), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938443).
        /// </summary>
        public static string CEF_MessageHeader {
            get {
                return ResourceManager.GetString(m.cr(759938443), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947081).
        /// </summary>
        public static string CEF_TimeHeader {
            get {
                return ResourceManager.GetString(m.cr(759947081), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925973).
        /// </summary>
        public static string CEF_Title {
            get {
                return ResourceManager.GetString(m.cr(759925973), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943013).
        /// </summary>
        public static string CEF_TypeHeader {
            get {
                return ResourceManager.GetString(m.cr(759943013), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941321).
        /// </summary>
        public static string CFS_CannotRetrieveFolderDataException {
            get {
                return ResourceManager.GetString(m.cr(759941321), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the string for m.cr(759922964).
        /// </summary>
        public static string Change {
            get {
                return ResourceManager.GetString(m.cr(759922964), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937213).
        /// </summary>
        public static string ChangeAvatar {
            get {
                return ResourceManager.GetString(m.cr(759937213), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953629).
        /// </summary>
        public static string ChangeEMail {
            get {
                return ResourceManager.GetString(m.cr(759953629), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759934000). Extend further down is a separate entry.
        /// </summary>
        public static string ChangeExtend {
            get {
                return ResourceManager.GetString(m.cr(759934000), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903877).
        /// </summary>
        public static string ChangeParametersMessage {
            get {
                return ResourceManager.GetString(m.cr(759903877), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946466).
        /// </summary>
        public static string ChangePassword {
            get {
                return ResourceManager.GetString(m.cr(759946466), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932495).
        /// </summary>
        public static string ChangeProxySettings {
            get {
                return ResourceManager.GetString(m.cr(759932495), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928718).
        /// </summary>
        public static string ChooseDaysOfMonth {
            get {
                return ResourceManager.GetString(m.cr(759928718), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928234).
        /// </summary>
        public static string ChooseFilesBackupSchedule {
            get {
                return ResourceManager.GetString(m.cr(759928234), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940424).
        /// </summary>
        public static string ChooseFilter {
            get {
                return ResourceManager.GetString(m.cr(759940424), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934282). The Synchronization variant below is a separate
        /// entry.
        /// </summary>
        public static string ChooseRemoteLocation {
            get {
                return ResourceManager.GetString(m.cr(759934282), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937437).
        /// </summary>
        public static string ChooseRemoteLocationSynchronization {
            get {
                return ResourceManager.GetString(m.cr(759937437), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949134). SUF_City further down is a separate entry.
        /// </summary>
        public static string City {
            get {
                return ResourceManager.GetString(m.cr(759949134), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with CLE_ConnectionLost1 at 759928502.
        /// </summary>
        public static string CLE_ConnectionLost {
            get {
                return ResourceManager.GetString(m.cr(759926937), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of CLE_ConnectionLost.
        /// </summary>
        public static string CLE_ConnectionLost1 {
            get {
                return ResourceManager.GetString(m.cr(759928502), resourceCulture);
            }
        }

        /// <summary>
        /// New/old pair. MAF_NewSyncPlace and MAF_OldSyncPlace further down are separate entries
        /// with other literals.
        /// </summary>
        public static string CLF_NewSyncPlace {
            get {
                return ResourceManager.GetString(m.cr(759946863), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939414).
        /// </summary>
        public static string CLF_OldSyncPlace {
            get {
                return ResourceManager.GetString(m.cr(759939414), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923972).
        /// </summary>
        public static string CLI_NoDBAdded {
            get {
                return ResourceManager.GetString(m.cr(759923972), resourceCulture);
            }
        }

        /// <summary>
        /// Returns whatever string is stored. Nothing here checks that it names an existing file.
        /// </summary>
        public static string ClientBootstraperNameExe {
            get {
                return ResourceManager.GetString(m.cr(759930187), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949289).
        /// </summary>
        public static string ClientExpiredDetailedException {
            get {
                return ResourceManager.GetString(m.cr(759949289), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759922695).
        /// </summary>
        public static string CME_ConfigurationMissing {
            get {
                return ResourceManager.GetString(m.cr(759922695), resourceCulture);
            }
        }

        /// <summary>
        /// Supplies only the message. No path array is checked here.
        /// </summary>
        public static string CMIP_PathArrayEmpty {
            get {
                return ResourceManager.GetString(m.cr(759924163), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with COE_ConnectionOpeningException1 at 759905297.
        /// </summary>
        public static string COE_ConnectionOpeningException {
            get {
                return ResourceManager.GetString(m.cr(759950942), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of COE_ConnectionOpeningException.
        /// </summary>
        public static string COE_ConnectionOpeningException1 {
            get {
                return ResourceManager.GetString(m.cr(759905297), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929181).
        /// </summary>
        public static string CompanyData {
            get {
                return ResourceManager.GetString(m.cr(759929181), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927479).
        /// </summary>
        public static string CompanyLogoMessage {
            get {
                return ResourceManager.GetString(m.cr(759927479), resourceCulture);
            }
        }

        /// <summary>
        /// The first of three company-name entries, with CompanyName1 and CompanyNameText. Each has
        /// its own literal. OldCompanyName further down is a fourth.
        /// </summary>
        public static string CompanyName {
            get {
                return ResourceManager.GetString(m.cr(759941617), resourceCulture);
            }
        }

        /// <summary>
        /// Second company-name entry, fetched by 759945425.
        /// </summary>
        public static string CompanyName1 {
            get {
                return ResourceManager.GetString(m.cr(759945425), resourceCulture);
            }
        }

        /// <summary>
        /// Third company-name entry, fetched by 759951913.
        /// </summary>
        public static string CompanyNameText {
            get {
                return ResourceManager.GetString(m.cr(759951913), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925759). No compression happens here.
        /// </summary>
        public static string Compress {
            get {
                return ResourceManager.GetString(m.cr(759925759), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945483). NotCompressed further down is separate.
        /// </summary>
        public static string Compressed {
            get {
                return ResourceManager.GetString(m.cr(759945483), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905459).
        /// </summary>
        public static string Compression {
            get {
                return ResourceManager.GetString(m.cr(759905459), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944377).
        /// </summary>
        public static string CompressionPackages {
            get {
                return ResourceManager.GetString(m.cr(759944377), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948846).
        /// </summary>
        public static string CompressionZIP {
            get {
                return ResourceManager.GetString(m.cr(759948846), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930742).
        /// </summary>
        public static string CompressUsingZIP {
            get {
                return ResourceManager.GetString(m.cr(759930742), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930404). InvalidComputerName is a separate entry.
        /// </summary>
        public static string ComputerName {
            get {
                return ResourceManager.GetString(m.cr(759930404), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939044).
        /// </summary>
        public static string Configure {
            get {
                return ResourceManager.GetString(m.cr(759939044), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948083). No profile is deleted here.
        /// </summary>
        public static string ConfirmDeleteProfile {
            get {
                return ResourceManager.GetString(m.cr(759948083), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946309).
        /// </summary>
        public static string ConnectingToServerInProgress {
            get {
                return ResourceManager.GetString(m.cr(759946309), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953829).
        /// </summary>
        public static string ConnectionLostInfo {
            get {
                return ResourceManager.GetString(m.cr(759953829), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937854).
        /// </summary>
        public static string ConnectionSettings {
            get {
                return ResourceManager.GetString(m.cr(759937854), resourceCulture);
            }
        }

        /// <summary>
        /// Supplies only the label. Nothing is copied to the clipboard here.
        /// </summary>
        public static string CopyEmailToClipboard {
            get {
                return ResourceManager.GetString(m.cr(759922799), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937871).
        /// </summary>
        public static string CopyInBackgroundEnqueuedPopupInfo {
            get {
                return ResourceManager.GetString(m.cr(759937871), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940961).
        /// </summary>
        public static string CorporateAccountLabel {
            get {
                return ResourceManager.GetString(m.cr(759940961), resourceCulture);
            }
        }

        /// <summary>
        /// The first invitation-type entry. Partner and private types further down are separate.
        /// </summary>
        public static string CorporateInvitationType {
            get {
                return ResourceManager.GetString(m.cr(759943024), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933062).
        /// </summary>
        public static string Country {
            get {
                return ResourceManager.GetString(m.cr(759933062), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. This getter checks no range.
        /// </summary>
        public static string CPB_ValueArgumentNotInRange {
            get {
                return ResourceManager.GetString(m.cr(759947733), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926288).
        /// </summary>
        public static string CPF_MaxDownloadLabel {
            get {
                return ResourceManager.GetString(m.cr(759926288), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939721).
        /// </summary>
        public static string CPF_MaxUploadLabel {
            get {
                return ResourceManager.GetString(m.cr(759939721), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946960). CPF_RestoreDefaults below is separate.
        /// </summary>
        public static string CPF_Restore {
            get {
                return ResourceManager.GetString(m.cr(759946960), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926330).
        /// </summary>
        public static string CPF_RestoreDefaults {
            get {
                return ResourceManager.GetString(m.cr(759926330), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948996).
        /// </summary>
        public static string CPF_Text {
            get {
                return ResourceManager.GetString(m.cr(759948996), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940731).
        /// </summary>
        public static string CPF_Title {
            get {
                return ResourceManager.GetString(m.cr(759940731), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926584).
        /// </summary>
        public static string CR_DeleteOperationRecovery {
            get {
                return ResourceManager.GetString(m.cr(759926584), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929450).
        /// </summary>
        public static string CR_RenameOperationRecovery {
            get {
                return ResourceManager.GetString(m.cr(759929450), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942794).
        /// </summary>
        public static string CRE_EncryptionFileError {
            get {
                return ResourceManager.GetString(m.cr(759942794), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944743).
        /// </summary>
        public static string CRE_EncryptionKeyNotFound {
            get {
                return ResourceManager.GetString(m.cr(759944743), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with CRYPT_Encrypt1 at 759904841. No encryption runs here.
        /// </summary>
        public static string CRYPT_Encrypt {
            get {
                return ResourceManager.GetString(m.cr(759934450), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of CRYPT_Encrypt.
        /// </summary>
        public static string CRYPT_Encrypt1 {
            get {
                return ResourceManager.GetString(m.cr(759904841), resourceCulture);
            }
        }

        /// <summary>
        /// The first of three numbered warning entries. Each is looked up on its own, so one can be
        /// present while another returns null.
        /// </summary>
        public static string CryptKeyWarning1 {
            get {
                return ResourceManager.GetString(m.cr(759924102), resourceCulture);
            }
        }

        /// <summary>
        /// Second warning entry, fetched by 759930027.
        /// </summary>
        public static string CryptKeyWarning2 {
            get {
                return ResourceManager.GetString(m.cr(759930027), resourceCulture);
            }
        }

        /// <summary>
        /// Third warning entry, fetched by 759950374.
        /// </summary>
        public static string CryptKeyWarning3 {
            get {
                return ResourceManager.GetString(m.cr(759950374), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with CS_NotLoggedIn1 at 759940705.
        /// </summary>
        public static string CS_NotLoggedIn {
            get {
                return ResourceManager.GetString(m.cr(759948100), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of CS_NotLoggedIn.
        /// </summary>
        public static string CS_NotLoggedIn1 {
            get {
                return ResourceManager.GetString(m.cr(759940705), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905983).
        /// </summary>
        public static string CSTSE_CannotShareToSelfExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759905983), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951151).
        /// </summary>
        public static string CTP_AreYouSure {
            get {
                return ResourceManager.GetString(m.cr(759951151), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923651).
        /// </summary>
        public static string CTP_OperationNotAllowed {
            get {
                return ResourceManager.GetString(m.cr(759923651), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with CTP_TaskCreationDateColumnText1 at 759904932.
        /// </summary>
        public static string CTP_TaskCreationDateColumnText {
            get {
                return ResourceManager.GetString(m.cr(759938756), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of CTP_TaskCreationDateColumnText.
        /// </summary>
        public static string CTP_TaskCreationDateColumnText1 {
            get {
                return ResourceManager.GetString(m.cr(759904932), resourceCulture);
            }
        }

        /// <summary>
        /// Database task-type label. The files variant below is separate.
        /// </summary>
        public static string CTP_TaskTypeDatabase {
            get {
                return ResourceManager.GetString(m.cr(759902858), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926202).
        /// </summary>
        public static string CTP_TaskTypeFiles {
            get {
                return ResourceManager.GetString(m.cr(759926202), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949173).
        /// </summary>
        public static string CurrentTransfers {
            get {
                return ResourceManager.GetString(m.cr(759949173), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934873).
        /// </summary>
        public static string CypherKeyLoadingTitle {
            get {
                return ResourceManager.GetString(m.cr(759934873), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947784).
        /// </summary>
        public static string Daily {
            get {
                return ResourceManager.GetString(m.cr(759947784), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929520).
        /// </summary>
        public static string DailyNotificationsSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759929520), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927146).
        /// </summary>
        public static string DailyRepeat {
            get {
                return ResourceManager.GetString(m.cr(759927146), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923923).
        /// </summary>
        public static string DataBackup {
            get {
                return ResourceManager.GetString(m.cr(759923923), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952895). No database is checked here.
        /// </summary>
        public static string DatabaseAlreadyExistsInfo {
            get {
                return ResourceManager.GetString(m.cr(759952895), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951577).
        /// </summary>
        public static string DatabaseBackupOptions {
            get {
                return ResourceManager.GetString(m.cr(759951577), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946950).
        /// </summary>
        public static string DatabaseBackups {
            get {
                return ResourceManager.GetString(m.cr(759946950), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925080).
        /// </summary>
        public static string DatabaseBackupTooltip {
            get {
                return ResourceManager.GetString(m.cr(759925080), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939250).
        /// </summary>
        public static string DatabaseProperties {
            get {
                return ResourceManager.GetString(m.cr(759939250), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up m.cr(759902476). DatabasesFirstUppercase below is a different entry, so any
        /// capitalization difference comes from the stored text, not from code.
        /// </summary>
        public static string Databases {
            get {
                return ResourceManager.GetString(m.cr(759902476), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946772).
        /// </summary>
        public static string DatabaseServer {
            get {
                return ResourceManager.GetString(m.cr(759946772), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text as stored. No case change is applied in code.
        /// </summary>
        public static string DatabasesFirstUppercase {
            get {
                return ResourceManager.GetString(m.cr(759942086), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943325).
        /// </summary>
        public static string DatabasesListingInProgress {
            get {
                return ResourceManager.GetString(m.cr(759943325), resourceCulture);
            }
        }

        /// <summary>
        /// Returns whatever mask text is stored. No pattern matching is done here.
        /// </summary>
        public static string DatabasesMask {
            get {
                return ResourceManager.GetString(m.cr(759926422), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928423).
        /// </summary>
        public static string Date {
            get {
                return ResourceManager.GetString(m.cr(759928423), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933169).
        /// </summary>
        public static string Days {
            get {
                return ResourceManager.GetString(m.cr(759933169), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951869).
        /// </summary>
        public static string DB_ConnectionFailedException {
            get {
                return ResourceManager.GetString(m.cr(759951869), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950485).
        /// </summary>
        public static string DB_DatabaseNotFoundException {
            get {
                return ResourceManager.GetString(m.cr(759950485), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938169).
        /// </summary>
        public static string DbBackup {
            get {
                return ResourceManager.GetString(m.cr(759938169), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951948). URL_DBScheduleNotEfficient is a separate entry.
        /// </summary>
        public static string DBScheduleNotEfficient {
            get {
                return ResourceManager.GetString(m.cr(759951948), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932002).
        /// </summary>
        public static string DE_CannotAddElement {
            get {
                return ResourceManager.GetString(m.cr(759932002), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902610).
        /// </summary>
        public static string DE_DirectoryFromFile {
            get {
                return ResourceManager.GetString(m.cr(759902610), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944113).
        /// </summary>
        public static string Default {
            get {
                return ResourceManager.GetString(m.cr(759944113), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926237).
        /// </summary>
        public static string DefaultBackupFolder {
            get {
                return ResourceManager.GetString(m.cr(759926237), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948365).
        /// </summary>
        public static string DefaultDBScheduleName {
            get {
                return ResourceManager.GetString(m.cr(759948365), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951289).
        /// </summary>
        public static string DefaultFemale {
            get {
                return ResourceManager.GetString(m.cr(759951289), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941734).
        /// </summary>
        public static string DefaultFileScheduleName {
            get {
                return ResourceManager.GetString(m.cr(759941734), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949430). No deletion happens here.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString(m.cr(759949430), resourceCulture);
            }
        }

        /// <summary>
        /// The first of four delete-confirmation entries, each with its own literal.
        /// </summary>
        public static string DeleteFilterConfirmationText {
            get {
                return ResourceManager.GetString(m.cr(759951983), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924375).
        /// </summary>
        public static string DeleteScheduleConfirmationText {
            get {
                return ResourceManager.GetString(m.cr(759924375), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927999).
        /// </summary>
        public static string DeleteServerTasksConfirmationText {
            get {
                return ResourceManager.GetString(m.cr(759927999), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947694).
        /// </summary>
        public static string DeleteTaskConfirmationText {
            get {
                return ResourceManager.GetString(m.cr(759947694), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903049).
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString(m.cr(759903049), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923789).
        /// </summary>
        public static string DetailedInformations {
            get {
                return ResourceManager.GetString(m.cr(759923789), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953197).
        /// </summary>
        public static string Details {
            get {
                return ResourceManager.GetString(m.cr(759953197), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945261).
        /// </summary>
        public static string DiffDBBackupPath {
            get {
                return ResourceManager.GetString(m.cr(759945261), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It is a separate entry from Differential below.
        /// </summary>
        public static string DiffentialBackup {
            get {
                return ResourceManager.GetString(m.cr(759903105), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929048).
        /// </summary>
        public static string Differential {
            get {
                return ResourceManager.GetString(m.cr(759929048), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926807).
        /// </summary>
        public static string DiffFileNotApplicableInfo {
            get {
                return ResourceManager.GetString(m.cr(759926807), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938863).
        /// </summary>
        public static string DiffRestoreInProgress {
            get {
                return ResourceManager.GetString(m.cr(759938863), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933260).
        /// </summary>
        public static string DirectoryCreateInProgress {
            get {
                return ResourceManager.GetString(m.cr(759933260), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940779).
        /// </summary>
        public static string DirectoryWithFileOverwriteAttempt {
            get {
                return ResourceManager.GetString(m.cr(759940779), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928276).
        /// </summary>
        public static string DisableBackup {
            get {
                return ResourceManager.GetString(m.cr(759928276), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927828).
        /// </summary>
        public static string DisableSynchronizationConfirm {
            get {
                return ResourceManager.GetString(m.cr(759927828), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944495).
        /// </summary>
        public static string DisplayOptions {
            get {
                return ResourceManager.GetString(m.cr(759944495), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949193).
        /// </summary>
        public static string DoAlternateDatabaseBackup {
            get {
                return ResourceManager.GetString(m.cr(759949193), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926903).
        /// </summary>
        public static string DoDuringEvery {
            get {
                return ResourceManager.GetString(m.cr(759926903), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945937).
        /// </summary>
        public static string DoFromDuringEvery {
            get {
                return ResourceManager.GetString(m.cr(759945937), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942392).
        /// </summary>
        public static string DoFullBackup {
            get {
                return ResourceManager.GetString(m.cr(759942392), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938372).
        /// </summary>
        public static string DontShowInFuture {
            get {
                return ResourceManager.GetString(m.cr(759938372), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905369).
        /// </summary>
        public static string DoOneFullBackup {
            get {
                return ResourceManager.GetString(m.cr(759905369), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948496).
        /// </summary>
        public static string DoOnlyDifferentialDBBackup {
            get {
                return ResourceManager.GetString(m.cr(759948496), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948189).
        /// </summary>
        public static string DoOnlyFullDBBackup {
            get {
                return ResourceManager.GetString(m.cr(759948189), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929502).
        /// </summary>
        public static string Download {
            get {
                return ResourceManager.GetString(m.cr(759929502), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952214).
        /// </summary>
        public static string DownloadData {
            get {
                return ResourceManager.GetString(m.cr(759952214), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939978).
        /// </summary>
        public static string DownloadDiffInfo {
            get {
                return ResourceManager.GetString(m.cr(759939978), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931590).
        /// </summary>
        public static string DownloadFullInfo {
            get {
                return ResourceManager.GetString(m.cr(759931590), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933050).
        /// </summary>
        public static string DownloadSpeedLimit {
            get {
                return ResourceManager.GetString(m.cr(759933050), resourceCulture);
            }
        }

        /// <summary>
        /// The DRBF_ entries, down to DRBF_UncompletedOperationDescription, supply separate labels.
        /// No recovery logic runs here.
        /// </summary>
        public static string DRBF_CancelAll {
            get {
                return ResourceManager.GetString(m.cr(759953707), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938531).
        /// </summary>
        public static string DRBF_CancelAndDelete {
            get {
                return ResourceManager.GetString(m.cr(759938531), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931770).
        /// </summary>
        public static string DRBF_DoNothing {
            get {
                return ResourceManager.GetString(m.cr(759931770), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955237).
        /// </summary>
        public static string DRBF_RecoverAll {
            get {
                return ResourceManager.GetString(m.cr(759955237), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932883).
        /// </summary>
        public static string DRBF_RecoverWithOverwrite {
            get {
                return ResourceManager.GetString(m.cr(759932883), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933560).
        /// </summary>
        public static string DRBF_RecoveryPrompt {
            get {
                return ResourceManager.GetString(m.cr(759933560), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939583).
        /// </summary>
        public static string DRBF_UncompletedOperationDescription {
            get {
                return ResourceManager.GetString(m.cr(759939583), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924185).
        /// </summary>
        public static string Drive {
            get {
                return ResourceManager.GetString(m.cr(759924185), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940017).
        /// </summary>
        public static string DuringOnIdleTime {
            get {
                return ResourceManager.GetString(m.cr(759940017), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946213).
        /// </summary>
        public static string DuringTransfer {
            get {
                return ResourceManager.GetString(m.cr(759946213), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927858).
        /// </summary>
        public static string E_Error {
            get {
                return ResourceManager.GetString(m.cr(759927858), resourceCulture);
            }
        }

        /// <summary>
        /// The EC_ entries form three base/1 pairs, six separate lookups in all.
        /// </summary>
        public static string EC_ClientLangVersionExpired {
            get {
                return ResourceManager.GetString(m.cr(759930552), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of EC_ClientLangVersionExpired, fetched by 759953852.
        /// </summary>
        public static string EC_ClientLangVersionExpired1 {
            get {
                return ResourceManager.GetString(m.cr(759953852), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953356).
        /// </summary>
        public static string EC_ClientLangVersionNotExists {
            get {
                return ResourceManager.GetString(m.cr(759953356), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of EC_ClientLangVersionNotExists, fetched by 759953215.
        /// </summary>
        public static string EC_ClientLangVersionNotExists1 {
            get {
                return ResourceManager.GetString(m.cr(759953215), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953149).
        /// </summary>
        public static string EC_ClientVersionNotExists {
            get {
                return ResourceManager.GetString(m.cr(759953149), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of EC_ClientVersionNotExists, fetched by 759946687.
        /// </summary>
        public static string EC_ClientVersionNotExists1 {
            get {
                return ResourceManager.GetString(m.cr(759946687), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929583).
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString(m.cr(759929583), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942460).
        /// </summary>
        public static string EditDataButtonText {
            get {
                return ResourceManager.GetString(m.cr(759942460), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927368).
        /// </summary>
        public static string EditInvitation {
            get {
                return ResourceManager.GetString(m.cr(759927368), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927643).
        /// </summary>
        public static string EditSchedule {
            get {
                return ResourceManager.GetString(m.cr(759927643), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927310).
        /// </summary>
        public static string ElementIsSynchronizedWarning {
            get {
                return ResourceManager.GetString(m.cr(759927310), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928669).
        /// </summary>
        public static string ElementRemovalConfirm {
            get {
                return ResourceManager.GetString(m.cr(759928669), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903975).
        /// </summary>
        public static string EmailSended {
            get {
                return ResourceManager.GetString(m.cr(759903975), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. No password is checked here.
        /// </summary>
        public static string EmptyPassword {
            get {
                return ResourceManager.GetString(m.cr(759948877), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930703).
        /// </summary>
        public static string EnableAnimations {
            get {
                return ResourceManager.GetString(m.cr(759930703), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948889).
        /// </summary>
        public static string EnableOverlays {
            get {
                return ResourceManager.GetString(m.cr(759948889), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948276).
        /// </summary>
        public static string EnableProxyCheckbox {
            get {
                return ResourceManager.GetString(m.cr(759948276), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947901).
        /// </summary>
        public static string EnableShadows {
            get {
                return ResourceManager.GetString(m.cr(759947901), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928834). TT_EnableTransparency further down is separate.
        /// </summary>
        public static string EnableTransparency {
            get {
                return ResourceManager.GetString(m.cr(759928834), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952260).
        /// </summary>
        public static string EncryptionNotAvailable {
            get {
                return ResourceManager.GetString(m.cr(759952260), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924586).
        /// </summary>
        public static string EncryptionTipMessage {
            get {
                return ResourceManager.GetString(m.cr(759924586), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950899).
        /// </summary>
        public static string EnterEMail {
            get {
                return ResourceManager.GetString(m.cr(759950899), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927459). E_Error, FE_Error, MF_Error and UW_Error are
        /// separate entries.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString(m.cr(759927459), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928753).
        /// </summary>
        public static string ErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759928753), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759906220).
        /// </summary>
        public static string ErrorReport {
            get {
                return ResourceManager.GetString(m.cr(759906220), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933407).
        /// </summary>
        public static string ErrorReportMessage {
            get {
                return ResourceManager.GetString(m.cr(759933407), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941035).
        /// </summary>
        public static string ErrorsOccured {
            get {
                return ResourceManager.GetString(m.cr(759941035), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the stored wrapper text. Any message placed into it is inserted by the caller.
        /// </summary>
        public static string ET_SystemMessageWrapper {
            get {
                return ResourceManager.GetString(m.cr(759931318), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929077).
        /// </summary>
        public static string Every {
            get {
                return ResourceManager.GetString(m.cr(759929077), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902905).
        /// </summary>
        public static string EveryDay {
            get {
                return ResourceManager.GetString(m.cr(759902905), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938069).
        /// </summary>
        public static string EveryMonth {
            get {
                return ResourceManager.GetString(m.cr(759938069), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928154).
        /// </summary>
        public static string EveryWeek {
            get {
                return ResourceManager.GetString(m.cr(759928154), resourceCulture);
            }
        }

        /// <summary>
        /// The EX_ entries are plain strings. This getter raises nothing.
        /// </summary>
        public static string EX_CachedFileSystemExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759926162), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943788).
        /// </summary>
        public static string EX_CannotShareTwoFilesWithEqualNameToOneUserException {
            get {
                return ResourceManager.GetString(m.cr(759943788), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947496).
        /// </summary>
        public static string EX_IncorrectInputParameters {
            get {
                return ResourceManager.GetString(m.cr(759947496), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942117).
        /// </summary>
        public static string EX_SessionForciblyClosed {
            get {
                return ResourceManager.GetString(m.cr(759942117), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903604).
        /// </summary>
        public static string EX_SessionLimitExceeded {
            get {
                return ResourceManager.GetString(m.cr(759903604), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926451).
        /// </summary>
        public static string EX_UnknownErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759926451), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905853).
        /// </summary>
        public static string EX_UnknownInternalPriorityExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759905853), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928460).
        /// </summary>
        public static string EX_UnknownPriorityExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759928460), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951428).
        /// </summary>
        public static string Example {
            get {
                return ResourceManager.GetString(m.cr(759951428), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930395).
        /// </summary>
        public static string ExceptionDuringReadText {
            get {
                return ResourceManager.GetString(m.cr(759930395), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942471).
        /// </summary>
        public static string Expand {
            get {
                return ResourceManager.GetString(m.cr(759942471), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934746).
        /// </summary>
        public static string Extend {
            get {
                return ResourceManager.GetString(m.cr(759934746), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947054).
        /// </summary>
        public static string Extensions {
            get {
                return ResourceManager.GetString(m.cr(759947054), resourceCulture);
            }
        }

        /// <summary>
        /// The ExtTTState_ entries, seven in all, each return one label. No state value is mapped
        /// to them here.
        /// </summary>
        public static string ExtTTState_Completed {
            get {
                return ResourceManager.GetString(m.cr(759926264), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944554).
        /// </summary>
        public static string ExtTTState_Connecting {
            get {
                return ResourceManager.GetString(m.cr(759944554), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939477).
        /// </summary>
        public static string ExtTTState_EvaluatingStreamSize {
            get {
                return ResourceManager.GetString(m.cr(759939477), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927797).
        /// </summary>
        public static string ExtTTState_Stopped {
            get {
                return ResourceManager.GetString(m.cr(759927797), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933230).
        /// </summary>
        public static string ExtTTState_Transferring {
            get {
                return ResourceManager.GetString(m.cr(759933230), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953397).
        /// </summary>
        public static string ExtTTState_Waiting {
            get {
                return ResourceManager.GetString(m.cr(759953397), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946748).
        /// </summary>
        public static string ExtTTState_WaitingForStream {
            get {
                return ResourceManager.GetString(m.cr(759946748), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937094).
        /// </summary>
        public static string FacadeNotLoggedIn {
            get {
                return ResourceManager.GetString(m.cr(759937094), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953878).
        /// </summary>
        public static string Facebook {
            get {
                return ResourceManager.GetString(m.cr(759953878), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FADE_FileAccessDenied1 at 759932850.
        /// </summary>
        public static string FADE_FileAccessDenied {
            get {
                return ResourceManager.GetString(m.cr(759948759), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FADE_FileAccessDenied.
        /// </summary>
        public static string FADE_FileAccessDenied1 {
            get {
                return ResourceManager.GetString(m.cr(759932850), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FADE_FunctionAccessDenied1 at 759934507.
        /// </summary>
        public static string FADE_FunctionAccessDenied {
            get {
                return ResourceManager.GetString(m.cr(759930646), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FADE_FunctionAccessDenied.
        /// </summary>
        public static string FADE_FunctionAccessDenied1 {
            get {
                return ResourceManager.GetString(m.cr(759934507), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FAEE_FileAlreadyExists1 at 759949765.
        /// </summary>
        public static string FAEE_FileAlreadyExists {
            get {
                return ResourceManager.GetString(m.cr(759925509), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FAEE_FileAlreadyExists.
        /// </summary>
        public static string FAEE_FileAlreadyExists1 {
            get {
                return ResourceManager.GetString(m.cr(759949765), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952547).
        /// </summary>
        public static string FAQHeader {
            get {
                return ResourceManager.GetString(m.cr(759952547), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903950).
        /// </summary>
        public static string FAQMessage {
            get {
                return ResourceManager.GetString(m.cr(759903950), resourceCulture);
            }
        }

        /// <summary>
        /// The FE_ block runs to FE_UserNotFound. Each entry is its own lookup.
        /// </summary>
        public static string FE_AccessDenied {
            get {
                return ResourceManager.GetString(m.cr(759903522), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FE_AccountQuotaExceeded1 at 759947804.
        /// </summary>
        public static string FE_AccountQuotaExceeded {
            get {
                return ResourceManager.GetString(m.cr(759931487), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FE_AccountQuotaExceeded.
        /// </summary>
        public static string FE_AccountQuotaExceeded1 {
            get {
                return ResourceManager.GetString(m.cr(759947804), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925278).
        /// </summary>
        public static string FE_Default {
            get {
                return ResourceManager.GetString(m.cr(759925278), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902405).
        /// </summary>
        public static string FE_Error {
            get {
                return ResourceManager.GetString(m.cr(759902405), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FE_FileNotFound1 at 759946891.
        /// </summary>
        public static string FE_FileNotFound {
            get {
                return ResourceManager.GetString(m.cr(759929705), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FE_FileNotFound.
        /// </summary>
        public static string FE_FileNotFound1 {
            get {
                return ResourceManager.GetString(m.cr(759946891), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927604).
        /// </summary>
        public static string FE_InvalidFileName {
            get {
                return ResourceManager.GetString(m.cr(759927604), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FE_InvalidPath1 at 759947970.
        /// </summary>
        public static string FE_InvalidPath {
            get {
                return ResourceManager.GetString(m.cr(759952736), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FE_InvalidPath.
        /// </summary>
        public static string FE_InvalidPath1 {
            get {
                return ResourceManager.GetString(m.cr(759947970), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930067).
        /// </summary>
        public static string FE_ParentNotFound {
            get {
                return ResourceManager.GetString(m.cr(759930067), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FE_PathTooLong1 at 759944635. No path length is measured here.
        /// </summary>
        public static string FE_PathTooLong {
            get {
                return ResourceManager.GetString(m.cr(759932739), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FE_PathTooLong.
        /// </summary>
        public static string FE_PathTooLong1 {
            get {
                return ResourceManager.GetString(m.cr(759944635), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940007).
        /// </summary>
        public static string FE_UserNotFound {
            get {
                return ResourceManager.GetString(m.cr(759940007), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929948).
        /// </summary>
        public static string FileBackup {
            get {
                return ResourceManager.GetString(m.cr(759929948), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950099).
        /// </summary>
        public static string FileBackupTooltip {
            get {
                return ResourceManager.GetString(m.cr(759950099), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938148).
        /// </summary>
        public static string FileGroupPermissions {
            get {
                return ResourceManager.GetString(m.cr(759938148), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954944).
        /// </summary>
        public static string FileIsUncompleted {
            get {
                return ResourceManager.GetString(m.cr(759954944), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927531).
        /// </summary>
        public static string FileMask {
            get {
                return ResourceManager.GetString(m.cr(759927531), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946548).
        /// </summary>
        public static string FileOrDirectoryAlreadyExists {
            get {
                return ResourceManager.GetString(m.cr(759946548), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927160).
        /// </summary>
        public static string FileOthersPermissions {
            get {
                return ResourceManager.GetString(m.cr(759927160), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759906234).
        /// </summary>
        public static string FileRemovalWarning {
            get {
                return ResourceManager.GetString(m.cr(759906234), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951683).
        /// </summary>
        public static string FilesBackup {
            get {
                return ResourceManager.GetString(m.cr(759951683), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945060).
        /// </summary>
        public static string FilesBackupWizardTitle {
            get {
                return ResourceManager.GetString(m.cr(759945060), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953741).
        /// </summary>
        public static string FilesFoldersGroup {
            get {
                return ResourceManager.GetString(m.cr(759953741), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939060).
        /// </summary>
        public static string FileSharingLinkTooltip {
            get {
                return ResourceManager.GetString(m.cr(759939060), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759933543).
        /// </summary>
        public static string FileSizeExceededExcepton {
            get {
                return ResourceManager.GetString(m.cr(759933543), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946179).
        /// </summary>
        public static string FilesSynchronizationWizardTitle {
            get {
                return ResourceManager.GetString(m.cr(759946179), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937076).
        /// </summary>
        public static string FileTransfers {
            get {
                return ResourceManager.GetString(m.cr(759937076), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943538).
        /// </summary>
        public static string FileWithDirectoryOverwriteAttempt {
            get {
                return ResourceManager.GetString(m.cr(759943538), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948301).
        /// </summary>
        public static string FilterNameAlreadyExists {
            get {
                return ResourceManager.GetString(m.cr(759948301), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948541).
        /// </summary>
        public static string FilterNameCannotBeNull {
            get {
                return ResourceManager.GetString(m.cr(759948541), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938200).
        /// </summary>
        public static string FiltersWorkspaceHeader {
            get {
                return ResourceManager.GetString(m.cr(759938200), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932821).
        /// </summary>
        public static string FiltersWorkspaceSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759932821), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940683).
        /// </summary>
        public static string Finish {
            get {
                return ResourceManager.GetString(m.cr(759940683), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FNFOSE_FileNotFound1 at 759947593.
        /// </summary>
        public static string FNFOSE_FileNotFound {
            get {
                return ResourceManager.GetString(m.cr(759947775), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FNFOSE_FileNotFound.
        /// </summary>
        public static string FNFOSE_FileNotFound1 {
            get {
                return ResourceManager.GetString(m.cr(759947593), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954886).
        /// </summary>
        public static string FolderName {
            get {
                return ResourceManager.GetString(m.cr(759954886), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931051).
        /// </summary>
        public static string FolderPathIsInvalid {
            get {
                return ResourceManager.GetString(m.cr(759931051), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941881).
        /// </summary>
        public static string FolderSharingLinkTooltip {
            get {
                return ResourceManager.GetString(m.cr(759941881), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905516).
        /// </summary>
        public static string ForceHashsumCheckboxText {
            get {
                return ResourceManager.GetString(m.cr(759905516), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928374). ForceVSSCheckboxText below is separate.
        /// </summary>
        public static string ForceVSS {
            get {
                return ResourceManager.GetString(m.cr(759928374), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951268).
        /// </summary>
        public static string ForceVSSCheckboxText {
            get {
                return ResourceManager.GetString(m.cr(759951268), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948857).
        /// </summary>
        public static string ForgetCypherKeyWarnInfo {
            get {
                return ResourceManager.GetString(m.cr(759948857), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931110).
        /// </summary>
        public static string FPF_Added {
            get {
                return ResourceManager.GetString(m.cr(759931110), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928957).
        /// </summary>
        public static string FPF_LocalPathLabel {
            get {
                return ResourceManager.GetString(m.cr(759928957), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933184).
        /// </summary>
        public static string FPF_NameLabel {
            get {
                return ResourceManager.GetString(m.cr(759933184), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934255).
        /// </summary>
        public static string FPF_RemotePathLabel {
            get {
                return ResourceManager.GetString(m.cr(759934255), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930940).
        /// </summary>
        public static string FPF_VersionNumberColumnName {
            get {
                return ResourceManager.GetString(m.cr(759930940), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923536).
        /// </summary>
        public static string FromTime {
            get {
                return ResourceManager.GetString(m.cr(759923536), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FSE_OverflowException1 at 759934178. No arithmetic happens here.
        /// </summary>
        public static string FSE_OverflowException {
            get {
                return ResourceManager.GetString(m.cr(759948441), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FSE_OverflowException.
        /// </summary>
        public static string FSE_OverflowException1 {
            get {
                return ResourceManager.GetString(m.cr(759934178), resourceCulture);
            }
        }

        /// <summary>
        /// The FSM_ block runs to FSM_UnsupportedTransferAction, with one base/1 pair in the
        /// middle.
        /// </summary>
        public static string FSM_CannotAddFile {
            get {
                return ResourceManager.GetString(m.cr(759944972), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949673).
        /// </summary>
        public static string FSM_CannotOverwriteFolder {
            get {
                return ResourceManager.GetString(m.cr(759949673), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954564).
        /// </summary>
        public static string FSM_CannotRestartTransfer {
            get {
                return ResourceManager.GetString(m.cr(759954564), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926341).
        /// </summary>
        public static string FSM_CannotSynchronize {
            get {
                return ResourceManager.GetString(m.cr(759926341), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941636).
        /// </summary>
        public static string FSM_FileExistsOnLocalFS {
            get {
                return ResourceManager.GetString(m.cr(759941636), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923419).
        /// </summary>
        public static string FSM_FileNotFound {
            get {
                return ResourceManager.GetString(m.cr(759923419), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952424).
        /// </summary>
        public static string FSM_MovingToItself {
            get {
                return ResourceManager.GetString(m.cr(759952424), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932975).
        /// </summary>
        public static string FSM_MovingToOthersSharedDirectory {
            get {
                return ResourceManager.GetString(m.cr(759932975), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FSM_MovingToSubdirectory1 at 759932609.
        /// </summary>
        public static string FSM_MovingToSubdirectory {
            get {
                return ResourceManager.GetString(m.cr(759926467), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FSM_MovingToSubdirectory.
        /// </summary>
        public static string FSM_MovingToSubdirectory1 {
            get {
                return ResourceManager.GetString(m.cr(759932609), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759944711).
        /// </summary>
        public static string FSM_OverwritngIncompatibleElement {
            get {
                return ResourceManager.GetString(m.cr(759944711), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943420). FSM_ParentNotFoundException2 below is separate.
        /// </summary>
        public static string FSM_ParentNotFound {
            get {
                return ResourceManager.GetString(m.cr(759943420), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949731).
        /// </summary>
        public static string FSM_ParentNotFoundException2 {
            get {
                return ResourceManager.GetString(m.cr(759949731), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924905).
        /// </summary>
        public static string FSM_SourceParentNotFound {
            get {
                return ResourceManager.GetString(m.cr(759924905), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933654).
        /// </summary>
        public static string FSM_UnsupportedTransferAction {
            get {
                return ResourceManager.GetString(m.cr(759933654), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759906130).
        /// </summary>
        public static string FTP_InvalidPath {
            get {
                return ResourceManager.GetString(m.cr(759906130), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928288).
        /// </summary>
        public static string FTP_TaskType {
            get {
                return ResourceManager.GetString(m.cr(759928288), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932581).
        /// </summary>
        public static string Full {
            get {
                return ResourceManager.GetString(m.cr(759932581), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933478).
        /// </summary>
        public static string FullDBBackupPath {
            get {
                return ResourceManager.GetString(m.cr(759933478), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942854).
        /// </summary>
        public static string FullRestoreInProgress {
            get {
                return ResourceManager.GetString(m.cr(759942854), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942640).
        /// </summary>
        public static string FunctionUnavailableChangePlan {
            get {
                return ResourceManager.GetString(m.cr(759942640), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940486).
        /// </summary>
        public static string FunctionUnavailableError {
            get {
                return ResourceManager.GetString(m.cr(759940486), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924732).
        /// </summary>
        public static string FUVC_FileUnderVersionControlException {
            get {
                return ResourceManager.GetString(m.cr(759924732), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930155).
        /// </summary>
        public static string FVNFOSE_VersionNotFound {
            get {
                return ResourceManager.GetString(m.cr(759930155), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941108).
        /// </summary>
        public static string FW_CannotReassignId {
            get {
                return ResourceManager.GetString(m.cr(759941108), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940663).
        /// </summary>
        public static string FW_FileNotFound {
            get {
                return ResourceManager.GetString(m.cr(759940663), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FW_UnknownRecoveryState1 at 759923742.
        /// </summary>
        public static string FW_UnknownRecoveryState {
            get {
                return ResourceManager.GetString(m.cr(759940583), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FW_UnknownRecoveryState.
        /// </summary>
        public static string FW_UnknownRecoveryState1 {
            get {
                return ResourceManager.GetString(m.cr(759923742), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with FW_UnknownStatus1 at 759938249.
        /// </summary>
        public static string FW_UnknownStatus {
            get {
                return ResourceManager.GetString(m.cr(759923456), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of FW_UnknownStatus.
        /// </summary>
        public static string FW_UnknownStatus1 {
            get {
                return ResourceManager.GetString(m.cr(759938249), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with General1 at 759904910.
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString(m.cr(759933306), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of General.
        /// </summary>
        public static string General1 {
            get {
                return ResourceManager.GetString(m.cr(759904910), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924277).
        /// </summary>
        public static string GeneralOptions {
            get {
                return ResourceManager.GetString(m.cr(759924277), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the text. No key is generated here.
        /// </summary>
        public static string GenerateCypherKeyText {
            get {
                return ResourceManager.GetString(m.cr(759941149), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939629).
        /// </summary>
        public static string GenerateLink {
            get {
                return ResourceManager.GetString(m.cr(759939629), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930712).
        /// </summary>
        public static string GigabytesAbbrev {
            get {
                return ResourceManager.GetString(m.cr(759930712), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949832).
        /// </summary>
        public static string GoToPreviousFolder {
            get {
                return ResourceManager.GetString(m.cr(759949832), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951514).
        /// </summary>
        public static string GotoWWW {
            get {
                return ResourceManager.GetString(m.cr(759951514), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944550).
        /// </summary>
        public static string Group {
            get {
                return ResourceManager.GetString(m.cr(759944550), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943287).
        /// </summary>
        public static string Groups {
            get {
                return ResourceManager.GetString(m.cr(759943287), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953055).
        /// </summary>
        public static string GuiInitializationSplashText {
            get {
                return ResourceManager.GetString(m.cr(759953055), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759906300).
        /// </summary>
        public static string HelloInvocation {
            get {
                return ResourceManager.GetString(m.cr(759906300), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934434).
        /// </summary>
        public static string HelpInfo1 {
            get {
                return ResourceManager.GetString(m.cr(759934434), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905322).
        /// </summary>
        public static string HelpInfo2 {
            get {
                return ResourceManager.GetString(m.cr(759905322), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940401).
        /// </summary>
        public static string HelpWorkspaceHeader {
            get {
                return ResourceManager.GetString(m.cr(759940401), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934383).
        /// </summary>
        public static string HelpWorkspaceSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759934383), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940999).
        /// </summary>
        public static string HiddenFilesDeny {
            get {
                return ResourceManager.GetString(m.cr(759940999), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942934).
        /// </summary>
        public static string HideWindow {
            get {
                return ResourceManager.GetString(m.cr(759942934), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948326).
        /// </summary>
        public static string Host {
            get {
                return ResourceManager.GetString(m.cr(759948326), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759930054).
        /// </summary>
        public static string GalraRixDrive {
            get {
                return ResourceManager.GetString(m.cr(759930054), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928109).
        /// </summary>
        public static string IBardDrive {
            get {
                return ResourceManager.GetString(m.cr(759928109), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. No path is checked here.
        /// </summary>
        public static string IBardPathNotExist {
            get {
                return ResourceManager.GetString(m.cr(759932044), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943994).
        /// </summary>
        public static string IBLogin {
            get {
                return ResourceManager.GetString(m.cr(759943994), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941779).
        /// </summary>
        public static string IBPassword {
            get {
                return ResourceManager.GetString(m.cr(759941779), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with IE_BasicMessage1 at 759940564.
        /// </summary>
        public static string IE_BasicMessage {
            get {
                return ResourceManager.GetString(m.cr(759953670), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of IE_BasicMessage.
        /// </summary>
        public static string IE_BasicMessage1 {
            get {
                return ResourceManager.GetString(m.cr(759940564), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944815).
        /// </summary>
        public static string IE_InternalError {
            get {
                return ResourceManager.GetString(m.cr(759944815), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952173).
        /// </summary>
        public static string IETempBackupDeny {
            get {
                return ResourceManager.GetString(m.cr(759952173), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947661).
        /// </summary>
        public static string IfDifferentialDBBackupNotPossibleDoFull {
            get {
                return ResourceManager.GetString(m.cr(759947661), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939803).
        /// </summary>
        public static string IfDifferentialDBBackupNotPossibleSkip {
            get {
                return ResourceManager.GetString(m.cr(759939803), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938417).
        /// </summary>
        public static string Ignore {
            get {
                return ResourceManager.GetString(m.cr(759938417), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932917).
        /// </summary>
        public static string ILM_FileNotExist {
            get {
                return ResourceManager.GetString(m.cr(759932917), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953117).
        /// </summary>
        public static string Including {
            get {
                return ResourceManager.GetString(m.cr(759953117), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923952).
        /// </summary>
        public static string IncompatibleFamilyInfo {
            get {
                return ResourceManager.GetString(m.cr(759923952), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942032).
        /// </summary>
        public static string Info {
            get {
                return ResourceManager.GetString(m.cr(759942032), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924965).
        /// </summary>
        public static string InstallMajorVersion {
            get {
                return ResourceManager.GetString(m.cr(759924965), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951786).
        /// </summary>
        public static string InvalidComputerName {
            get {
                return ResourceManager.GetString(m.cr(759951786), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands, as a separate entry from the other invitation-type
        /// properties.
        /// </summary>
        public static string InvitaionType {
            get {
                return ResourceManager.GetString(m.cr(759953488), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903193).
        /// </summary>
        public static string InvitationPreview {
            get {
                return ResourceManager.GetString(m.cr(759903193), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949317).
        /// </summary>
        public static string InvitationRecipientNotSetOrIncorrectInfo {
            get {
                return ResourceManager.GetString(m.cr(759949317), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943466).
        /// </summary>
        public static string InviteFriend {
            get {
                return ResourceManager.GetString(m.cr(759943466), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937598).
        /// </summary>
        public static string IsVersioning {
            get {
                return ResourceManager.GetString(m.cr(759937598), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923203).
        /// </summary>
        public static string KeyStatusPhrase {
            get {
                return ResourceManager.GetString(m.cr(759923203), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with KGENF_Title1 at 759904927.
        /// </summary>
        public static string KGENF_Title {
            get {
                return ResourceManager.GetString(m.cr(759947305), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of KGENF_Title.
        /// </summary>
        public static string KGENF_Title1 {
            get {
                return ResourceManager.GetString(m.cr(759904927), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933312).
        /// </summary>
        public static string KGENF_Warning {
            get {
                return ResourceManager.GetString(m.cr(759933312), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949395).
        /// </summary>
        public static string KilobytesAbbrev {
            get {
                return ResourceManager.GetString(m.cr(759949395), resourceCulture);
            }
        }

        /// <summary>
        /// The L_ entries, four in all, are separate lookups.
        /// </summary>
        public static string L_ErrorMsg {
            get {
                return ResourceManager.GetString(m.cr(759949814), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934414).
        /// </summary>
        public static string L_ThreadException {
            get {
                return ResourceManager.GetString(m.cr(759934414), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930802).
        /// </summary>
        public static string L_Type {
            get {
                return ResourceManager.GetString(m.cr(759930802), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923984).
        /// </summary>
        public static string L_TypeToString {
            get {
                return ResourceManager.GetString(m.cr(759923984), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930967).
        /// </summary>
        public static string LackOfPermissionsInfo {
            get {
                return ResourceManager.GetString(m.cr(759930967), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928428). It does not change the culture; the Culture
        /// property does that.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString(m.cr(759928428), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930380).
        /// </summary>
        public static string LastBackup {
            get {
                return ResourceManager.GetString(m.cr(759930380), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926389).
        /// </summary>
        public static string LearnMore {
            get {
                return ResourceManager.GetString(m.cr(759926389), resourceCulture);
            }
        }

        /// <summary>
        /// The LF_ block runs to LF_UserNameLabelText, each entry with its own literal.
        /// </summary>
        public static string LF_CantRemoveLoggedUser {
            get {
                return ResourceManager.GetString(m.cr(759929352), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759904148).
        /// </summary>
        public static string LF_CreateAccountButtonText {
            get {
                return ResourceManager.GetString(m.cr(759904148), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953278).
        /// </summary>
        public static string LF_DefaultProfileCheckBox {
            get {
                return ResourceManager.GetString(m.cr(759953278), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928445).
        /// </summary>
        public static string LF_DefaultText {
            get {
                return ResourceManager.GetString(m.cr(759928445), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931733).
        /// </summary>
        public static string LF_DeleteProfile {
            get {
                return ResourceManager.GetString(m.cr(759931733), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948948).
        /// </summary>
        public static string LF_LoginFailedMessage {
            get {
                return ResourceManager.GetString(m.cr(759948948), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902658).
        /// </summary>
        public static string LF_LogOnButtonText {
            get {
                return ResourceManager.GetString(m.cr(759902658), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952494).
        /// </summary>
        public static string LF_PasswordLabelText {
            get {
                return ResourceManager.GetString(m.cr(759952494), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928916).
        /// </summary>
        public static string LF_RememberPasswordCheckBox {
            get {
                return ResourceManager.GetString(m.cr(759928916), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950441).
        /// </summary>
        public static string LF_RetrievePasswordButtonText {
            get {
                return ResourceManager.GetString(m.cr(759950441), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948331).
        /// </summary>
        public static string LF_RunAtStartupCheckBox {
            get {
                return ResourceManager.GetString(m.cr(759948331), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903821).
        /// </summary>
        public static string LF_SettingsText {
            get {
                return ResourceManager.GetString(m.cr(759903821), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933108).
        /// </summary>
        public static string LF_Text {
            get {
                return ResourceManager.GetString(m.cr(759933108), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948424).
        /// </summary>
        public static string LF_Title {
            get {
                return ResourceManager.GetString(m.cr(759948424), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952003).
        /// </summary>
        public static string LF_UserNameLabelText {
            get {
                return ResourceManager.GetString(m.cr(759952003), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942845).
        /// </summary>
        public static string LFMC_Address {
            get {
                return ResourceManager.GetString(m.cr(759942845), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927024).
        /// </summary>
        public static string LFS_ElementAlreadyExist {
            get {
                return ResourceManager.GetString(m.cr(759927024), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953299).
        /// </summary>
        public static string LFS_ForbidenForBackuped {
            get {
                return ResourceManager.GetString(m.cr(759953299), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926631).
        /// </summary>
        public static string LFS_IncompatibleElement {
            get {
                return ResourceManager.GetString(m.cr(759926631), resourceCulture);
            }
        }

        /// <summary>
        /// Despite the LINK_ prefix, it returns the stored text unchanged and does not open or
        /// check anything.
        /// </summary>
        public static string LINK_HelpEMail {
            get {
                return ResourceManager.GetString(m.cr(759932419), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942071).
        /// </summary>
        public static string ListingServerDatabasesInProgress {
            get {
                return ResourceManager.GetString(m.cr(759942071), resourceCulture);
            }
        }

        /// <summary>
        /// The LMFC_ block runs to LMFC_UnknownStatusText, each entry with its own literal.
        /// </summary>
        public static string LMFC_AutoStatusText {
            get {
                return ResourceManager.GetString(m.cr(759924401), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947478).
        /// </summary>
        public static string LMFC_BackupColumnHeader {
            get {
                return ResourceManager.GetString(m.cr(759947478), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946980).
        /// </summary>
        public static string LMFC_BackupToIBardLabel {
            get {
                return ResourceManager.GetString(m.cr(759946980), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932771).
        /// </summary>
        public static string LMFC_BackupToIBardToolTip {
            get {
                return ResourceManager.GetString(m.cr(759932771), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928023).
        /// </summary>
        public static string LMFC_CannotOpenPath {
            get {
                return ResourceManager.GetString(m.cr(759928023), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931916).
        /// </summary>
        public static string LMFC_CopyStatusText {
            get {
                return ResourceManager.GetString(m.cr(759931916), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926945).
        /// </summary>
        public static string LMFC_CopyToIBardLabel {
            get {
                return ResourceManager.GetString(m.cr(759926945), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932153).
        /// </summary>
        public static string LMFC_CopyToIBardToolTip {
            get {
                return ResourceManager.GetString(m.cr(759932153), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945048).
        /// </summary>
        public static string LMFC_GoToParentDirectory {
            get {
                return ResourceManager.GetString(m.cr(759945048), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945655).
        /// </summary>
        public static string LMFC_NameColumnHeader {
            get {
                return ResourceManager.GetString(m.cr(759945655), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938085).
        /// </summary>
        public static string LMFC_ProcessingStatusText {
            get {
                return ResourceManager.GetString(m.cr(759938085), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939380).
        /// </summary>
        public static string LMFC_RemoveFromIBardLabel {
            get {
                return ResourceManager.GetString(m.cr(759939380), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950421).
        /// </summary>
        public static string LMFC_RemoveFromIBardToolTip {
            get {
                return ResourceManager.GetString(m.cr(759950421), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954592).
        /// </summary>
        public static string LMFC_SizeColumnHeader {
            get {
                return ResourceManager.GetString(m.cr(759954592), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927403).
        /// </summary>
        public static string LMFC_SynchronizeToIBardLabel {
            get {
                return ResourceManager.GetString(m.cr(759927403), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931822).
        /// </summary>
        public static string LMFC_SynchronizeToIBardToolTip {
            get {
                return ResourceManager.GetString(m.cr(759931822), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937939).
        /// </summary>
        public static string LMFC_TypeColumnHeader {
            get {
                return ResourceManager.GetString(m.cr(759937939), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951744).
        /// </summary>
        public static string LMFC_UnknownStatusText {
            get {
                return ResourceManager.GetString(m.cr(759951744), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925357).
        /// </summary>
        public static string Load {
            get {
                return ResourceManager.GetString(m.cr(759925357), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949696).
        /// </summary>
        public static string LocalFileNotFoundUnderPathException {
            get {
                return ResourceManager.GetString(m.cr(759949696), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929878).
        /// </summary>
        public static string Localization {
            get {
                return ResourceManager.GetString(m.cr(759929878), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954800).
        /// </summary>
        public static string LockingDatabaseInProgress {
            get {
                return ResourceManager.GetString(m.cr(759954800), resourceCulture);
            }
        }

        /// <summary>
        /// The LOE_ block runs to LOE_SidNumberExceed1 and has several base/1 pairs, each looked up
        /// separately.
        /// </summary>
        public static string LOE_AccountExpired {
            get {
                return ResourceManager.GetString(m.cr(759949067), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with LOE_AccountNotActivated1 at 759942357.
        /// </summary>
        public static string LOE_AccountNotActivated {
            get {
                return ResourceManager.GetString(m.cr(759941288), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of LOE_AccountNotActivated.
        /// </summary>
        public static string LOE_AccountNotActivated1 {
            get {
                return ResourceManager.GetString(m.cr(759942357), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with LOE_AccountNotFound1 at 759940933.
        /// </summary>
        public static string LOE_AccountNotFound {
            get {
                return ResourceManager.GetString(m.cr(759923245), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of LOE_AccountNotFound.
        /// </summary>
        public static string LOE_AccountNotFound1 {
            get {
                return ResourceManager.GetString(m.cr(759940933), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930010).
        /// </summary>
        public static string LOE_Default {
            get {
                return ResourceManager.GetString(m.cr(759930010), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It is separate from the login-only and password-only
        /// entries below.
        /// </summary>
        public static string LOE_IncorectLoginOrPassword {
            get {
                return ResourceManager.GetString(m.cr(759951174), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934829).
        /// </summary>
        public static string LOE_IncorrectLogin {
            get {
                return ResourceManager.GetString(m.cr(759934829), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945869).
        /// </summary>
        public static string LOE_IncorrectPassword {
            get {
                return ResourceManager.GetString(m.cr(759945869), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with LOE_IncorrectSid1 at 759943152.
        /// </summary>
        public static string LOE_IncorrectSid {
            get {
                return ResourceManager.GetString(m.cr(759939291), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of LOE_IncorrectSid.
        /// </summary>
        public static string LOE_IncorrectSid1 {
            get {
                return ResourceManager.GetString(m.cr(759943152), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903170).
        /// </summary>
        public static string LOE_InvalidSession {
            get {
                return ResourceManager.GetString(m.cr(759903170), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with LOE_LicenceNotAccepted1 at 759954299.
        /// </summary>
        public static string LOE_LicenceNotAccepted {
            get {
                return ResourceManager.GetString(m.cr(759950799), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of LOE_LicenceNotAccepted.
        /// </summary>
        public static string LOE_LicenceNotAccepted1 {
            get {
                return ResourceManager.GetString(m.cr(759954299), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902734).
        /// </summary>
        public static string LOE_LogOnError {
            get {
                return ResourceManager.GetString(m.cr(759902734), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with LOE_SidAlreadyRegistered1 at 759937632.
        /// </summary>
        public static string LOE_SidAlreadyRegistered {
            get {
                return ResourceManager.GetString(m.cr(759944398), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of LOE_SidAlreadyRegistered.
        /// </summary>
        public static string LOE_SidAlreadyRegistered1 {
            get {
                return ResourceManager.GetString(m.cr(759937632), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with LOE_SidNumberExceed1 at 759903143.
        /// </summary>
        public static string LOE_SidNumberExceed {
            get {
                return ResourceManager.GetString(m.cr(759938678), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of LOE_SidNumberExceed.
        /// </summary>
        public static string LOE_SidNumberExceed1 {
            get {
                return ResourceManager.GetString(m.cr(759903143), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the text. No browser is started here.
        /// </summary>
        public static string LOF_ErrorOpeningBrowser {
            get {
                return ResourceManager.GetString(m.cr(759930663), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902939).
        /// </summary>
        public static string LOF_ListDefaultProfilePostfix {
            get {
                return ResourceManager.GetString(m.cr(759902939), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943199).
        /// </summary>
        public static string LoggingSplashText {
            get {
                return ResourceManager.GetString(m.cr(759943199), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954185).
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString(m.cr(759954185), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938723).
        /// </summary>
        public static string LoginOrEmail {
            get {
                return ResourceManager.GetString(m.cr(759938723), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925622).
        /// </summary>
        public static string LogsSendingFailedMessage {
            get {
                return ResourceManager.GetString(m.cr(759925622), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944438).
        /// </summary>
        public static string LogsSendingFinish {
            get {
                return ResourceManager.GetString(m.cr(759944438), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946292).
        /// </summary>
        public static string LogsSendingInProgress {
            get {
                return ResourceManager.GetString(m.cr(759946292), resourceCulture);
            }
        }

        /// <summary>
        /// The MAF_ entries, six in all, are separate lookups.
        /// </summary>
        public static string MAF_Move {
            get {
                return ResourceManager.GetString(m.cr(759925362), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953550).
        /// </summary>
        public static string MAF_NewSyncPlace {
            get {
                return ResourceManager.GetString(m.cr(759953550), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937051).
        /// </summary>
        public static string MAF_OldSyncPlace {
            get {
                return ResourceManager.GetString(m.cr(759937051), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951524).
        /// </summary>
        public static string MAF_SelectDistInfo {
            get {
                return ResourceManager.GetString(m.cr(759951524), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905593).
        /// </summary>
        public static string MAF_Text {
            get {
                return ResourceManager.GetString(m.cr(759905593), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928327).
        /// </summary>
        public static string MAF_Title {
            get {
                return ResourceManager.GetString(m.cr(759928327), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942556).
        /// </summary>
        public static string MajorVersionAvaliable {
            get {
                return ResourceManager.GetString(m.cr(759942556), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938012).
        /// </summary>
        public static string ManageSubaccounts {
            get {
                return ResourceManager.GetString(m.cr(759938012), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759929933).
        /// </summary>
        public static string MangeProxy {
            get {
                return ResourceManager.GetString(m.cr(759929933), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928513).
        /// </summary>
        public static string MaxSize {
            get {
                return ResourceManager.GetString(m.cr(759928513), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905485).
        /// </summary>
        public static string MC_DisableSynchronizationRootRequiredQuestion {
            get {
                return ResourceManager.GetString(m.cr(759905485), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946008).
        /// </summary>
        public static string MegabytesAbbrev {
            get {
                return ResourceManager.GetString(m.cr(759946008), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937140). Messages below is separate.
        /// </summary>
        public static string Message {
            get {
                return ResourceManager.GetString(m.cr(759937140), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903388).
        /// </summary>
        public static string Messages {
            get {
                return ResourceManager.GetString(m.cr(759903388), resourceCulture);
            }
        }

        /// <summary>
        /// The MF_ block runs to MF_TransferInProgressQuestion, each entry with its own literal.
        /// </summary>
        public static string MF_AdvancedOptions {
            get {
                return ResourceManager.GetString(m.cr(759939163), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945611).
        /// </summary>
        public static string MF_CloseApplication {
            get {
                return ResourceManager.GetString(m.cr(759945611), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952399).
        /// </summary>
        public static string MF_ConfirmQuittingQuestion {
            get {
                return ResourceManager.GetString(m.cr(759952399), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951070).
        /// </summary>
        public static string MF_Error {
            get {
                return ResourceManager.GetString(m.cr(759951070), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929010).
        /// </summary>
        public static string MF_IBardMessages {
            get {
                return ResourceManager.GetString(m.cr(759929010), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933534).
        /// </summary>
        public static string MF_LogOffText {
            get {
                return ResourceManager.GetString(m.cr(759933534), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933906).
        /// </summary>
        public static string MF_LogOnText {
            get {
                return ResourceManager.GetString(m.cr(759933906), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942892).
        /// </summary>
        public static string MF_NoConnection {
            get {
                return ResourceManager.GetString(m.cr(759942892), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940329).
        /// </summary>
        public static string MF_Progress {
            get {
                return ResourceManager.GetString(m.cr(759940329), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952922).
        /// </summary>
        public static string MF_Show {
            get {
                return ResourceManager.GetString(m.cr(759952922), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905987).
        /// </summary>
        public static string MF_TransferInProgressQuestion {
            get {
                return ResourceManager.GetString(m.cr(759905987), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954932).
        /// </summary>
        public static string Minutes {
            get {
                return ResourceManager.GetString(m.cr(759954932), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937600).
        /// </summary>
        public static string MissingArsRegulations {
            get {
                return ResourceManager.GetString(m.cr(759937600), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939765).
        /// </summary>
        public static string MonthlyOnSelectedDays {
            get {
                return ResourceManager.GetString(m.cr(759939765), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923744).
        /// </summary>
        public static string MonthlyRepeat {
            get {
                return ResourceManager.GetString(m.cr(759923744), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932083).
        /// </summary>
        public static string More {
            get {
                return ResourceManager.GetString(m.cr(759932083), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923281).
        /// </summary>
        public static string MoreFilesRemovalWarning {
            get {
                return ResourceManager.GetString(m.cr(759923281), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903469).
        /// </summary>
        public static string MostRecentRunTime {
            get {
                return ResourceManager.GetString(m.cr(759903469), resourceCulture);
            }
        }

        /// <summary>
        /// The MP_ entries, seven in all, return message text only. Whether a move is allowed is
        /// decided elsewhere.
        /// </summary>
        public static string MP_CantMoveBackupedFolderToNotRelatedBackupedFolder {
            get {
                return ResourceManager.GetString(m.cr(759929550), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938996).
        /// </summary>
        public static string MP_CantMoveFilesNotMyFiles {
            get {
                return ResourceManager.GetString(m.cr(759938996), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943055).
        /// </summary>
        public static string MP_CantMoveFilesOverIntoNotOwnedLocation {
            get {
                return ResourceManager.GetString(m.cr(759943055), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925405).
        /// </summary>
        public static string MP_CantMoveNonbackupedFolderToBackuped {
            get {
                return ResourceManager.GetString(m.cr(759925405), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932024).
        /// </summary>
        public static string MP_CantMoveTransferedElement {
            get {
                return ResourceManager.GetString(m.cr(759932024), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951875).
        /// </summary>
        public static string MP_CantOverwriteNotYoursFiles {
            get {
                return ResourceManager.GetString(m.cr(759951875), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955013).
        /// </summary>
        public static string MP_Error_TryRewriteBackupedChildOfNonbackupedElement {
            get {
                return ResourceManager.GetString(m.cr(759955013), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the text. No running instance is detected here.
        /// </summary>
        public static string MSG_ApplicationAlreadyRunning {
            get {
                return ResourceManager.GetString(m.cr(759937338), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938819).
        /// </summary>
        public static string MSG_ConnectionFailed {
            get {
                return ResourceManager.GetString(m.cr(759938819), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952629).
        /// </summary>
        public static string MSSQLServers {
            get {
                return ResourceManager.GetString(m.cr(759952629), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943979).
        /// </summary>
        public static string MyComputer {
            get {
                return ResourceManager.GetString(m.cr(759943979), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949154).
        /// </summary>
        public static string MyData {
            get {
                return ResourceManager.GetString(m.cr(759949154), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951298).
        /// </summary>
        public static string MyDataWorkspaceHeader {
            get {
                return ResourceManager.GetString(m.cr(759951298), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927720).
        /// </summary>
        public static string MyDataWorkspaceSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759927720), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903164).
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString(m.cr(759903164), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934774).
        /// </summary>
        public static string NameAndSurname {
            get {
                return ResourceManager.GetString(m.cr(759934774), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950262).
        /// </summary>
        public static string NetworkBackup {
            get {
                return ResourceManager.GetString(m.cr(759950262), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934149).
        /// </summary>
        public static string NetworkBackupHasDedicatedWizard {
            get {
                return ResourceManager.GetString(m.cr(759934149), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946043).
        /// </summary>
        public static string NetworkLocationBackupTooltip {
            get {
                return ResourceManager.GetString(m.cr(759946043), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938906).
        /// </summary>
        public static string NewDatabaseName {
            get {
                return ResourceManager.GetString(m.cr(759938906), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903429).
        /// </summary>
        public static string NewerVersionAvailableMessage {
            get {
                return ResourceManager.GetString(m.cr(759903429), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941066).
        /// </summary>
        public static string NewestVersion {
            get {
                return ResourceManager.GetString(m.cr(759941066), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952451).
        /// </summary>
        public static string NewVersionNeedInstallInfo {
            get {
                return ResourceManager.GetString(m.cr(759952451), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951214).
        /// </summary>
        public static string NextBackupRunTime {
            get {
                return ResourceManager.GetString(m.cr(759951214), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929604).
        /// </summary>
        public static string NFSM_StartMessage {
            get {
                return ResourceManager.GetString(m.cr(759929604), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944259).
        /// </summary>
        public static string NFSM_SynchImportQuestion {
            get {
                return ResourceManager.GetString(m.cr(759944259), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942656).
        /// </summary>
        public static string NI_LoggingInProgress {
            get {
                return ResourceManager.GetString(m.cr(759942656), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759945348).
        /// </summary>
        public static string NIP {
            get {
                return ResourceManager.GetString(m.cr(759945348), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948839). UW_No is a separate entry.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString(m.cr(759948839), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933356).
        /// </summary>
        public static string NoBackupFilesSelected {
            get {
                return ResourceManager.GetString(m.cr(759933356), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953026). MF_NoConnection is separate.
        /// </summary>
        public static string NoConnection {
            get {
                return ResourceManager.GetString(m.cr(759953026), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933610).
        /// </summary>
        public static string NoCurrentTransfers {
            get {
                return ResourceManager.GetString(m.cr(759933610), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945848).
        /// </summary>
        public static string NoDayOfTheMonthSelectedInTrigger {
            get {
                return ResourceManager.GetString(m.cr(759945848), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903574).
        /// </summary>
        public static string NoDayOfTheWeekSelectedInTrigger {
            get {
                return ResourceManager.GetString(m.cr(759903574), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950644).
        /// </summary>
        public static string NoDestinationFolderSelected {
            get {
                return ResourceManager.GetString(m.cr(759950644), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939031).
        /// </summary>
        public static string NoDownloads {
            get {
                return ResourceManager.GetString(m.cr(759939031), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942474).
        /// </summary>
        public static string NoFilter {
            get {
                return ResourceManager.GetString(m.cr(759942474), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941858).
        /// </summary>
        public static string NoPreviousVersions {
            get {
                return ResourceManager.GetString(m.cr(759941858), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930906).
        /// </summary>
        public static string NoPrivilagesToOpenFileInfo {
            get {
                return ResourceManager.GetString(m.cr(759930906), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941676).
        /// </summary>
        public static string NotAcceptablePath {
            get {
                return ResourceManager.GetString(m.cr(759941676), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929734).
        /// </summary>
        public static string NoTasksDefined {
            get {
                return ResourceManager.GetString(m.cr(759929734), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942419).
        /// </summary>
        public static string NotCompressed {
            get {
                return ResourceManager.GetString(m.cr(759942419), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943838).
        /// </summary>
        public static string NotCorrectLoginData {
            get {
                return ResourceManager.GetString(m.cr(759943838), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. No number is validated here.
        /// </summary>
        public static string NotCorrectMSISDN {
            get {
                return ResourceManager.GetString(m.cr(759948607), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927438).
        /// </summary>
        public static string NotEmptyFolderRemovalConfirm {
            get {
                return ResourceManager.GetString(m.cr(759927438), resourceCulture);
            }
        }

        /// <summary>
        /// The NotificationBackup entries, ending with NotificationBackupTitle, are eleven separate
        /// lookups.
        /// </summary>
        public static string NotificationBackupEmailHeader {
            get {
                return ResourceManager.GetString(m.cr(759927689), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938319).
        /// </summary>
        public static string NotificationBackupFinishedDelayed2Label {
            get {
                return ResourceManager.GetString(m.cr(759938319), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905004).
        /// </summary>
        public static string NotificationBackupFinishedDelayedLabel {
            get {
                return ResourceManager.GetString(m.cr(759905004), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944225).
        /// </summary>
        public static string NotificationBackupFinishedErrorLabel {
            get {
                return ResourceManager.GetString(m.cr(759944225), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925765).
        /// </summary>
        public static string NotificationBackupFinishedOkLabel {
            get {
                return ResourceManager.GetString(m.cr(759925765), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925329).
        /// </summary>
        public static string NotificationBackupFinishedWarningLabel {
            get {
                return ResourceManager.GetString(m.cr(759925329), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950227).
        /// </summary>
        public static string NotificationBackupInformHeader {
            get {
                return ResourceManager.GetString(m.cr(759950227), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943620).
        /// </summary>
        public static string NotificationBackupSmsHeader {
            get {
                return ResourceManager.GetString(m.cr(759943620), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949858).
        /// </summary>
        public static string NotificationBackupStartDelayedLabel {
            get {
                return ResourceManager.GetString(m.cr(759949858), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923229).
        /// </summary>
        public static string NotificationBackupStartLabel {
            get {
                return ResourceManager.GetString(m.cr(759923229), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947639).
        /// </summary>
        public static string NotificationBackupTitle {
            get {
                return ResourceManager.GetString(m.cr(759947639), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949605).
        /// </summary>
        public static string Notifications {
            get {
                return ResourceManager.GetString(m.cr(759949605), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943884).
        /// </summary>
        public static string NotificationsHeaderTooltip {
            get {
                return ResourceManager.GetString(m.cr(759943884), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923481).
        /// </summary>
        public static string NotifyPartnerOption {
            get {
                return ResourceManager.GetString(m.cr(759923481), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940067).
        /// </summary>
        public static string NotifyPartnerSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759940067), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924037).
        /// </summary>
        public static string NotifyPartnerTooltip {
            get {
                return ResourceManager.GetString(m.cr(759924037), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948686).
        /// </summary>
        public static string NoTimeLimitAccount {
            get {
                return ResourceManager.GetString(m.cr(759948686), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940295).
        /// </summary>
        public static string NotSet {
            get {
                return ResourceManager.GetString(m.cr(759940295), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902295).
        /// </summary>
        public static string NoUploads {
            get {
                return ResourceManager.GetString(m.cr(759902295), resourceCulture);
            }
        }

        /// <summary>
        /// The OBCKP_ block is the largest prefix group, running to OBCKP_WindowsAuthentication.
        /// Every entry is looked up independently.
        /// </summary>
        public static string OBCKP_AddAllDatabases {
            get {
                return ResourceManager.GetString(m.cr(759926001), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926851).
        /// </summary>
        public static string OBCKP_AddDatabaseNameButton {
            get {
                return ResourceManager.GetString(m.cr(759926851), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937470).
        /// </summary>
        public static string OBCKP_AddDatabaseNameLabel {
            get {
                return ResourceManager.GetString(m.cr(759937470), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953331).
        /// </summary>
        public static string OBCKP_AddSelectedDatabase {
            get {
                return ResourceManager.GetString(m.cr(759953331), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943353).
        /// </summary>
        public static string OBCKP_AdvancedTabName {
            get {
                return ResourceManager.GetString(m.cr(759943353), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944892).
        /// </summary>
        public static string OBCKP_AuthenticationGroupBoxLabel {
            get {
                return ResourceManager.GetString(m.cr(759944892), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944016).
        /// </summary>
        public static string OBCKP_AvailableDatabases {
            get {
                return ResourceManager.GetString(m.cr(759944016), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903347).
        /// </summary>
        public static string OBCKP_BackupDifferential {
            get {
                return ResourceManager.GetString(m.cr(759903347), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931658).
        /// </summary>
        public static string OBCKP_BackupFull {
            get {
                return ResourceManager.GetString(m.cr(759931658), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932586).
        /// </summary>
        public static string OBCKP_BackupTypeGroupBoxLabel {
            get {
                return ResourceManager.GetString(m.cr(759932586), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923508).
        /// </summary>
        public static string OBCKP_Comment {
            get {
                return ResourceManager.GetString(m.cr(759923508), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955266).
        /// </summary>
        public static string OBCKP_ConnectionViewTabLabel {
            get {
                return ResourceManager.GetString(m.cr(759955266), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923584).
        /// </summary>
        public static string OBCKP_CopyLimit {
            get {
                return ResourceManager.GetString(m.cr(759923584), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759904014).
        /// </summary>
        public static string OBCKP_CopyLimitErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759904014), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926600).
        /// </summary>
        public static string OBCKP_DatabaseNameLabel {
            get {
                return ResourceManager.GetString(m.cr(759926600), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932734).
        /// </summary>
        public static string OBCKP_DatabasesSelectionViewTabLabel {
            get {
                return ResourceManager.GetString(m.cr(759932734), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902510).
        /// </summary>
        public static string OBCKP_IBardPathErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759902510), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931091).
        /// </summary>
        public static string OBCKP_LagDaysLabel {
            get {
                return ResourceManager.GetString(m.cr(759931091), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927563).
        /// </summary>
        public static string OBCKP_LagErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759927563), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945287).
        /// </summary>
        public static string OBCKP_LagHoursLabel {
            get {
                return ResourceManager.GetString(m.cr(759945287), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931386).
        /// </summary>
        public static string OBCKP_LagLabel {
            get {
                return ResourceManager.GetString(m.cr(759931386), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927198).
        /// </summary>
        public static string OBCKP_LagMinutesLabel {
            get {
                return ResourceManager.GetString(m.cr(759927198), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939694).
        /// </summary>
        public static string OBCKP_LocalPathErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759939694), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940517).
        /// </summary>
        public static string OBCKP_PathsGroupBoxLabel {
            get {
                return ResourceManager.GetString(m.cr(759940517), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925824).
        /// </summary>
        public static string OBCKP_PropertiesTabName {
            get {
                return ResourceManager.GetString(m.cr(759925824), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949508).
        /// </summary>
        public static string OBCKP_RemoveAllDatabases {
            get {
                return ResourceManager.GetString(m.cr(759949508), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938137).
        /// </summary>
        public static string OBCKP_RemoveSelectedDatabase {
            get {
                return ResourceManager.GetString(m.cr(759938137), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923617).
        /// </summary>
        public static string OBCKP_ScheduleViewTabLabel {
            get {
                return ResourceManager.GetString(m.cr(759923617), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952601).
        /// </summary>
        public static string OBCKP_SelectButton {
            get {
                return ResourceManager.GetString(m.cr(759952601), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925591).
        /// </summary>
        public static string OBCKP_SelectedDatabases {
            get {
                return ResourceManager.GetString(m.cr(759925591), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902803).
        /// </summary>
        public static string OBCKP_SelectedDatabasesErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759902803), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952073).
        /// </summary>
        public static string OBCKP_SelectIBardPath {
            get {
                return ResourceManager.GetString(m.cr(759952073), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923032).
        /// </summary>
        public static string OBCKP_SelectLocalDatabaseFolderInfo {
            get {
                return ResourceManager.GetString(m.cr(759923032), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926729).
        /// </summary>
        public static string OBCKP_SelectLocalPath {
            get {
                return ResourceManager.GetString(m.cr(759926729), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946174).
        /// </summary>
        public static string OBCKP_SelectLogin {
            get {
                return ResourceManager.GetString(m.cr(759946174), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941583).
        /// </summary>
        public static string OBCKP_SelectPassword {
            get {
                return ResourceManager.GetString(m.cr(759941583), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923322).
        /// </summary>
        public static string OBCKP_SelectServer {
            get {
                return ResourceManager.GetString(m.cr(759923322), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933937).
        /// </summary>
        public static string OBCKP_ServerErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759933937), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944506).
        /// </summary>
        public static string OBCKP_ServerLoginErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759944506), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759906108).
        /// </summary>
        public static string OBCKP_ServerPasswordErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759906108), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941364).
        /// </summary>
        public static string OBCKP_SQLServerLabel {
            get {
                return ResourceManager.GetString(m.cr(759941364), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940813).
        /// </summary>
        public static string OBCKP_Title {
            get {
                return ResourceManager.GetString(m.cr(759940813), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924326).
        /// </summary>
        public static string OBCKP_UserAuthentication {
            get {
                return ResourceManager.GetString(m.cr(759924326), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923434).
        /// </summary>
        public static string OBCKP_WindowsAuthentication {
            get {
                return ResourceManager.GetString(m.cr(759923434), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937371).
        /// </summary>
        public static string OBEIF_InformationLabel {
            get {
                return ResourceManager.GetString(m.cr(759937371), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902347).
        /// </summary>
        public static string OBEIF_Text {
            get {
                return ResourceManager.GetString(m.cr(759902347), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951596).
        /// </summary>
        public static string OCLF_MigrationProgress {
            get {
                return ResourceManager.GetString(m.cr(759951596), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925059).
        /// </summary>
        public static string OF_NoToAllButtonText {
            get {
                return ResourceManager.GetString(m.cr(759925059), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948234).
        /// </summary>
        public static string OF_Question {
            get {
                return ResourceManager.GetString(m.cr(759948234), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943290).
        /// </summary>
        public static string OF_Text {
            get {
                return ResourceManager.GetString(m.cr(759943290), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937722).
        /// </summary>
        public static string OF_YesToAllButtonText {
            get {
                return ResourceManager.GetString(m.cr(759937722), resourceCulture);
            }
        }

        /// <summary>
        /// The Of* entries, eight in all, are separate lookups, each with its own literal.
        /// </summary>
        public static string OfDatabases {
            get {
                return ResourceManager.GetString(m.cr(759942181), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933064).
        /// </summary>
        public static string OfDatabasesBackup {
            get {
                return ResourceManager.GetString(m.cr(759933064), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937118).
        /// </summary>
        public static string OfDirectorySynchronization {
            get {
                return ResourceManager.GetString(m.cr(759937118), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902633).
        /// </summary>
        public static string OfFiles {
            get {
                return ResourceManager.GetString(m.cr(759902633), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949903).
        /// </summary>
        public static string OfFilesBackup {
            get {
                return ResourceManager.GetString(m.cr(759949903), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938363).
        /// </summary>
        public static string OfSmb {
            get {
                return ResourceManager.GetString(m.cr(759938363), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942973).
        /// </summary>
        public static string OfWindowsNetwork {
            get {
                return ResourceManager.GetString(m.cr(759942973), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949617).
        /// </summary>
        public static string OfWindowsNetworkBackup {
            get {
                return ResourceManager.GetString(m.cr(759949617), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937816).
        /// </summary>
        public static string OldCompanyName {
            get {
                return ResourceManager.GetString(m.cr(759937816), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with ONAE_OperationNotAllowedException1 at 759929141.
        /// </summary>
        public static string ONAE_OperationNotAllowedException {
            get {
                return ResourceManager.GetString(m.cr(759930757), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of ONAE_OperationNotAllowedException.
        /// </summary>
        public static string ONAE_OperationNotAllowedException1 {
            get {
                return ResourceManager.GetString(m.cr(759929141), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941553).
        /// </summary>
        public static string OnIdle {
            get {
                return ResourceManager.GetString(m.cr(759941553), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953988).
        /// </summary>
        public static string Only {
            get {
                return ResourceManager.GetString(m.cr(759953988), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926310).
        /// </summary>
        public static string OpenFilesLocalization {
            get {
                return ResourceManager.GetString(m.cr(759926310), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951084).
        /// </summary>
        public static string OperationFailedCriticalExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759951084), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947289).
        /// </summary>
        public static string OperationFailedExceptionBecauseOfConnectionLostMessage {
            get {
                return ResourceManager.GetString(m.cr(759947289), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954865).
        /// </summary>
        public static string OperationFailedExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759954865), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948827).
        /// </summary>
        public static string Options {
            get {
                return ResourceManager.GetString(m.cr(759948827), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948943).
        /// </summary>
        public static string OrIn {
            get {
                return ResourceManager.GetString(m.cr(759948943), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939512).
        /// </summary>
        public static string OtherOptions {
            get {
                return ResourceManager.GetString(m.cr(759939512), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927920).
        /// </summary>
        public static string Others {
            get {
                return ResourceManager.GetString(m.cr(759927920), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931569).
        /// </summary>
        public static string OverwriteDatabaseIfExists {
            get {
                return ResourceManager.GetString(m.cr(759931569), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925440).
        /// </summary>
        public static string OverwriteVersionedFileWithDifferentEncryptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759925440), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948739).
        /// </summary>
        public static string Owner {
            get {
                return ResourceManager.GetString(m.cr(759948739), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759904108).
        /// </summary>
        public static string PartnerInvitationType {
            get {
                return ResourceManager.GetString(m.cr(759904108), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932478). It is unrelated to System.IO.Path despite the
        /// name.
        /// </summary>
        public static string Path {
            get {
                return ResourceManager.GetString(m.cr(759932478), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926649).
        /// </summary>
        public static string PathToFile {
            get {
                return ResourceManager.GetString(m.cr(759926649), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924559).
        /// </summary>
        public static string Permissions {
            get {
                return ResourceManager.GetString(m.cr(759924559), resourceCulture);
            }
        }

        /// <summary>
        /// The Permissions* entries, five in all, are label lookups only. No access is checked
        /// here.
        /// </summary>
        public static string PermissionsCheckRead {
            get {
                return ResourceManager.GetString(m.cr(759931009), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947948).
        /// </summary>
        public static string PermissionsCheckWrite {
            get {
                return ResourceManager.GetString(m.cr(759947948), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945907).
        /// </summary>
        public static string PermissionsNone {
            get {
                return ResourceManager.GetString(m.cr(759945907), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933782).
        /// </summary>
        public static string PermissionsRead {
            get {
                return ResourceManager.GetString(m.cr(759933782), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924987).
        /// </summary>
        public static string PermissionsReadWrite {
            get {
                return ResourceManager.GetString(m.cr(759924987), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930681).
        /// </summary>
        public static string PersonalData {
            get {
                return ResourceManager.GetString(m.cr(759930681), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934863).
        /// </summary>
        public static string PetabytesAbbrev {
            get {
                return ResourceManager.GetString(m.cr(759934863), resourceCulture);
            }
        }

        /// <summary>
        /// The PGF_ block runs to PGF_VersionLabel, each entry with its own literal.
        /// </summary>
        public static string PGF_AdvancedButton {
            get {
                return ResourceManager.GetString(m.cr(759902651), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759904042).
        /// </summary>
        public static string PGF_DownloadingPaused {
            get {
                return ResourceManager.GetString(m.cr(759904042), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955337).
        /// </summary>
        public static string PGF_DownloadingText {
            get {
                return ResourceManager.GetString(m.cr(759955337), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945788).
        /// </summary>
        public static string PGF_File {
            get {
                return ResourceManager.GetString(m.cr(759945788), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943112).
        /// </summary>
        public static string PGF_Finished {
            get {
                return ResourceManager.GetString(m.cr(759943112), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931884).
        /// </summary>
        public static string PGF_PauseButton {
            get {
                return ResourceManager.GetString(m.cr(759931884), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939642).
        /// </summary>
        public static string PGF_QuickDownloadText {
            get {
                return ResourceManager.GetString(m.cr(759939642), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944998).
        /// </summary>
        public static string PGF_ResumeButton {
            get {
                return ResourceManager.GetString(m.cr(759944998), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950755).
        /// </summary>
        public static string PGF_TransfersFinished {
            get {
                return ResourceManager.GetString(m.cr(759950755), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948167).
        /// </summary>
        public static string PGF_UploadingPaused {
            get {
                return ResourceManager.GetString(m.cr(759948167), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943924).
        /// </summary>
        public static string PGF_UploadingText {
            get {
                return ResourceManager.GetString(m.cr(759943924), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944298).
        /// </summary>
        public static string PGF_VersionLabel {
            get {
                return ResourceManager.GetString(m.cr(759944298), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924441).
        /// </summary>
        public static string Phone {
            get {
                return ResourceManager.GetString(m.cr(759924441), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932878).
        /// </summary>
        public static string Port {
            get {
                return ResourceManager.GetString(m.cr(759932878), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934811).
        /// </summary>
        public static string PrivateInvitationType {
            get {
                return ResourceManager.GetString(m.cr(759934811), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923168).
        /// </summary>
        public static string ProblemDescription {
            get {
                return ResourceManager.GetString(m.cr(759923168), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923583).
        /// </summary>
        public static string ProfilesMigrationProblem {
            get {
                return ResourceManager.GetString(m.cr(759923583), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940375).
        /// </summary>
        public static string Properties {
            get {
                return ResourceManager.GetString(m.cr(759940375), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947172).
        /// </summary>
        public static string Proxy {
            get {
                return ResourceManager.GetString(m.cr(759947172), resourceCulture);
            }
        }

        /// <summary>
        /// The PROXY_ block has four base/1 pairs. Each member of a pair is fetched by its own
        /// literal.
        /// </summary>
        public static string PROXY_Authenticate {
            get {
                return ResourceManager.GetString(m.cr(759922871), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of PROXY_Authenticate.
        /// </summary>
        public static string PROXY_Authenticate1 {
            get {
                return ResourceManager.GetString(m.cr(759904991), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925805).
        /// </summary>
        public static string PROXY_AuthFailure {
            get {
                return ResourceManager.GetString(m.cr(759925805), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951567).
        /// </summary>
        public static string PROXY_Exception {
            get {
                return ResourceManager.GetString(m.cr(759951567), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with PROXY_GroupSettingsComment1 at 759905077.
        /// </summary>
        public static string PROXY_GroupSettingsComment {
            get {
                return ResourceManager.GetString(m.cr(759927509), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of PROXY_GroupSettingsComment.
        /// </summary>
        public static string PROXY_GroupSettingsComment1 {
            get {
                return ResourceManager.GetString(m.cr(759905077), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with PROXY_NoProxy1 at 759905043.
        /// </summary>
        public static string PROXY_NoProxy {
            get {
                return ResourceManager.GetString(m.cr(759930341), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of PROXY_NoProxy.
        /// </summary>
        public static string PROXY_NoProxy1 {
            get {
                return ResourceManager.GetString(m.cr(759905043), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with PROXY_Settings1 at 759905134.
        /// </summary>
        public static string PROXY_Settings {
            get {
                return ResourceManager.GetString(m.cr(759902771), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of PROXY_Settings.
        /// </summary>
        public static string PROXY_Settings1 {
            get {
                return ResourceManager.GetString(m.cr(759905134), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947165).
        /// </summary>
        public static string ProxyChangeWarning {
            get {
                return ResourceManager.GetString(m.cr(759947165), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903090).
        /// </summary>
        public static string ProxyGlobalWarning {
            get {
                return ResourceManager.GetString(m.cr(759903090), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. No port number is checked here.
        /// </summary>
        public static string ProxyPortIsInvalid {
            get {
                return ResourceManager.GetString(m.cr(759951391), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902711).
        /// </summary>
        public static string ProxyTypeLabel {
            get {
                return ResourceManager.GetString(m.cr(759902711), resourceCulture);
            }
        }

        /// <summary>
        /// The PSF_ block runs to PSF_Title. No password is compared or stored here.
        /// </summary>
        public static string PSF_CurrentPasswordIncorrect {
            get {
                return ResourceManager.GetString(m.cr(759934611), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759904091).
        /// </summary>
        public static string PSF_CurrentPasswordLabel {
            get {
                return ResourceManager.GetString(m.cr(759904091), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928392).
        /// </summary>
        public static string PSF_IncorrectPasswordFormat {
            get {
                return ResourceManager.GetString(m.cr(759928392), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951341).
        /// </summary>
        public static string PSF_NewPasswordLabel {
            get {
                return ResourceManager.GetString(m.cr(759951341), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759939348).
        /// </summary>
        public static string PSF_PasswordChangedSuccessufully {
            get {
                return ResourceManager.GetString(m.cr(759939348), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950515).
        /// </summary>
        public static string PSF_PasswordsDoNotMatch {
            get {
                return ResourceManager.GetString(m.cr(759950515), resourceCulture);
            }
        }

        /// <summary>
        /// A separate entry from PSF_RepeatNewPasswordLabel below, even though the names differ
        /// only by Label.
        /// </summary>
        public static string PSF_RepeatNewPassword {
            get {
                return ResourceManager.GetString(m.cr(759934474), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954445).
        /// </summary>
        public static string PSF_RepeatNewPasswordLabel {
            get {
                return ResourceManager.GetString(m.cr(759954445), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952331).
        /// </summary>
        public static string PSF_Text {
            get {
                return ResourceManager.GetString(m.cr(759952331), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939614).
        /// </summary>
        public static string PSF_Title {
            get {
                return ResourceManager.GetString(m.cr(759939614), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952803).
        /// </summary>
        public static string PTC_LogonFailed {
            get {
                return ResourceManager.GetString(m.cr(759952803), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950303).
        /// </summary>
        public static string PTC_LogonFailedFormatHint {
            get {
                return ResourceManager.GetString(m.cr(759950303), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940051).
        /// </summary>
        public static string PW_Synchronized {
            get {
                return ResourceManager.GetString(m.cr(759940051), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939148).
        /// </summary>
        public static string PW_SyncOFF {
            get {
                return ResourceManager.GetString(m.cr(759939148), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759906114).
        /// </summary>
        public static string PW_SyncON {
            get {
                return ResourceManager.GetString(m.cr(759906114), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903911).
        /// </summary>
        public static string Q_ShareSynchronizedForWrite {
            get {
                return ResourceManager.GetString(m.cr(759903911), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951446).
        /// </summary>
        public static string QEF_Message {
            get {
                return ResourceManager.GetString(m.cr(759951446), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940954).
        /// </summary>
        public static string QEF_Text {
            get {
                return ResourceManager.GetString(m.cr(759940954), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938663).
        /// </summary>
        public static string QPFD_Retry {
            get {
                return ResourceManager.GetString(m.cr(759938663), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950835).
        /// </summary>
        public static string QPFD_Transfer {
            get {
                return ResourceManager.GetString(m.cr(759950835), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with RAE_AuthenticationException1 at 759923859.
        /// </summary>
        public static string RAE_AuthenticationException {
            get {
                return ResourceManager.GetString(m.cr(759954205), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of RAE_AuthenticationException.
        /// </summary>
        public static string RAE_AuthenticationException1 {
            get {
                return ResourceManager.GetString(m.cr(759923859), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with RAE_AuthorizationException1 at 759946654.
        /// </summary>
        public static string RAE_AuthorizationException {
            get {
                return ResourceManager.GetString(m.cr(759954358), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of RAE_AuthorizationException.
        /// </summary>
        public static string RAE_AuthorizationException1 {
            get {
                return ResourceManager.GetString(m.cr(759946654), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. The range named in the property is not enforced here.
        /// </summary>
        public static string RangeFrom1To1000ExceededError {
            get {
                return ResourceManager.GetString(m.cr(759925696), resourceCulture);
            }
        }

        /// <summary>
        /// Also returns only the message. The range in its name is not enforced here either.
        /// </summary>
        public static string RangeFrom1To100ExceededError {
            get {
                return ResourceManager.GetString(m.cr(759931126), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with RCSSE_ConcurrentSharingAndSynchronizationException1 at 759949139.
        /// </summary>
        public static string RCSSE_ConcurrentSharingAndSynchronizationException {
            get {
                return ResourceManager.GetString(m.cr(759943733), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of RCSSE_ConcurrentSharingAndSynchronizationException.
        /// </summary>
        public static string RCSSE_ConcurrentSharingAndSynchronizationException1 {
            get {
                return ResourceManager.GetString(m.cr(759949139), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939808).
        /// </summary>
        public static string Read {
            get {
                return ResourceManager.GetString(m.cr(759939808), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942692).
        /// </summary>
        public static string RecentVersionUpdateInProgress {
            get {
                return ResourceManager.GetString(m.cr(759942692), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955398).
        /// </summary>
        public static string Recommend {
            get {
                return ResourceManager.GetString(m.cr(759955398), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947455).
        /// </summary>
        public static string RecommendViaFaceBook {
            get {
                return ResourceManager.GetString(m.cr(759947455), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952359).
        /// </summary>
        public static string RecoveryDatabaseSettings {
            get {
                return ResourceManager.GetString(m.cr(759952359), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759930493).
        /// </summary>
        public static string RecoverySucesfullyCompleted {
            get {
                return ResourceManager.GetString(m.cr(759930493), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949268).
        /// </summary>
        public static string Refresh {
            get {
                return ResourceManager.GetString(m.cr(759949268), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759950986).
        /// </summary>
        public static string RefreshSheduleAndFilter {
            get {
                return ResourceManager.GetString(m.cr(759950986), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946493).
        /// </summary>
        public static string RegisterWindowTitle {
            get {
                return ResourceManager.GetString(m.cr(759946493), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932258).
        /// </summary>
        public static string RegistrationFailedMessage {
            get {
                return ResourceManager.GetString(m.cr(759932258), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940256).
        /// </summary>
        public static string RelayCommandFailedInformation {
            get {
                return ResourceManager.GetString(m.cr(759940256), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952156).
        /// </summary>
        public static string RemarksHeader {
            get {
                return ResourceManager.GetString(m.cr(759952156), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924058).
        /// </summary>
        public static string RemarksMessage {
            get {
                return ResourceManager.GetString(m.cr(759924058), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927548).
        /// </summary>
        public static string RememberFilePath {
            get {
                return ResourceManager.GetString(m.cr(759927548), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924295).
        /// </summary>
        public static string RemoteLocalization {
            get {
                return ResourceManager.GetString(m.cr(759924295), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944798).
        /// </summary>
        public static string RemoteLogout {
            get {
                return ResourceManager.GetString(m.cr(759944798), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939503).
        /// </summary>
        public static string RemoteProperties {
            get {
                return ResourceManager.GetString(m.cr(759939503), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944156).
        /// </summary>
        public static string RemotingErrorInfo {
            get {
                return ResourceManager.GetString(m.cr(759944156), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947996).
        /// </summary>
        public static string RemoveAfterSuccess {
            get {
                return ResourceManager.GetString(m.cr(759947996), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903243).
        /// </summary>
        public static string RemoveAll {
            get {
                return ResourceManager.GetString(m.cr(759903243), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944067).
        /// </summary>
        public static string RemoveFiles {
            get {
                return ResourceManager.GetString(m.cr(759944067), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932705).
        /// </summary>
        public static string RemoveFilter {
            get {
                return ResourceManager.GetString(m.cr(759932705), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924874).
        /// </summary>
        public static string RemoveSchedule {
            get {
                return ResourceManager.GetString(m.cr(759924874), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952535).
        /// </summary>
        public static string RemoveTask {
            get {
                return ResourceManager.GetString(m.cr(759952535), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928083).
        /// </summary>
        public static string RemoveTrigger {
            get {
                return ResourceManager.GetString(m.cr(759928083), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943535).
        /// </summary>
        public static string Rename {
            get {
                return ResourceManager.GetString(m.cr(759943535), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945023).
        /// </summary>
        public static string RenameFailed {
            get {
                return ResourceManager.GetString(m.cr(759945023), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948021).
        /// </summary>
        public static string RepeatDuring {
            get {
                return ResourceManager.GetString(m.cr(759948021), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928563).
        /// </summary>
        public static string RepeatEvery {
            get {
                return ResourceManager.GetString(m.cr(759928563), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902422).
        /// </summary>
        public static string ReportMessageHint {
            get {
                return ResourceManager.GetString(m.cr(759902422), resourceCulture);
            }
        }

        /// <summary>
        /// The first of three numbered entries. Each is looked up separately, so the set can be
        /// partly missing.
        /// </summary>
        public static string ReportSendingProblem1 {
            get {
                return ResourceManager.GetString(m.cr(759933982), resourceCulture);
            }
        }

        /// <summary>
        /// Second of the three, fetched by 759951647.
        /// </summary>
        public static string ReportSendingProblem2 {
            get {
                return ResourceManager.GetString(m.cr(759951647), resourceCulture);
            }
        }

        /// <summary>
        /// Third of the three, fetched by 759938522.
        /// </summary>
        public static string ReportSendingProblem3 {
            get {
                return ResourceManager.GetString(m.cr(759938522), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928202).
        /// </summary>
        public static string ReportSendingPrompt {
            get {
                return ResourceManager.GetString(m.cr(759928202), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands, including its trailing underscore. It returns the text
        /// for m.cr(759928138).
        /// </summary>
        public static string Resource_ {
            get {
                return ResourceManager.GetString(m.cr(759928138), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933839).
        /// </summary>
        public static string RestartAppNow {
            get {
                return ResourceManager.GetString(m.cr(759933839), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949032).
        /// </summary>
        public static string RestartNeeded {
            get {
                return ResourceManager.GetString(m.cr(759949032), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with Restore1 at 759903780. CPF_Restore is a third, separate entry.
        /// </summary>
        public static string Restore {
            get {
                return ResourceManager.GetString(m.cr(759922922), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of Restore.
        /// </summary>
        public static string Restore1 {
            get {
                return ResourceManager.GetString(m.cr(759903780), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928971).
        /// </summary>
        public static string RestoreFromIBard {
            get {
                return ResourceManager.GetString(m.cr(759928971), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933705).
        /// </summary>
        public static string RestoreFromLocalFiles {
            get {
                return ResourceManager.GetString(m.cr(759933705), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945181).
        /// </summary>
        public static string Retry {
            get {
                return ResourceManager.GetString(m.cr(759945181), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with RHF_UnknownId1 at 759938039.
        /// </summary>
        public static string RHF_UnknownId {
            get {
                return ResourceManager.GetString(m.cr(759940827), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of RHF_UnknownId.
        /// </summary>
        public static string RHF_UnknownId1 {
            get {
                return ResourceManager.GetString(m.cr(759938039), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with RSPIVRE_NonnegativeValueExpected1 at 759933503. No value is checked here.
        /// </summary>
        public static string RSPIVRE_NonnegativeValueExpected {
            get {
                return ResourceManager.GetString(m.cr(759942740), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of RSPIVRE_NonnegativeValueExpected.
        /// </summary>
        public static string RSPIVRE_NonnegativeValueExpected1 {
            get {
                return ResourceManager.GetString(m.cr(759933503), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with RSPIVRE_RSyncProtocolInvalidValueReceived1 at 759933569.
        /// </summary>
        public static string RSPIVRE_RSyncProtocolInvalidValueReceived {
            get {
                return ResourceManager.GetString(m.cr(759945953), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of RSPIVRE_RSyncProtocolInvalidValueReceived.
        /// </summary>
        public static string RSPIVRE_RSyncProtocolInvalidValueReceived1 {
            get {
                return ResourceManager.GetString(m.cr(759933569), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with RSSIE_RSyncServerInternalError1 at 759939857.
        /// </summary>
        public static string RSSIE_RSyncServerInternalError {
            get {
                return ResourceManager.GetString(m.cr(759950070), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of RSSIE_RSyncServerInternalError.
        /// </summary>
        public static string RSSIE_RSyncServerInternalError1 {
            get {
                return ResourceManager.GetString(m.cr(759939857), resourceCulture);
            }
        }

        /// <summary>
        /// The SAF_ block runs to SAF_RestoreSyncToFolderText, each entry with its own literal.
        /// </summary>
        public static string SAF_Add {
            get {
                return ResourceManager.GetString(m.cr(759945889), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948722).
        /// </summary>
        public static string SAF_AddFolder {
            get {
                return ResourceManager.GetString(m.cr(759948722), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949550).
        /// </summary>
        public static string SAF_AddToFolderText {
            get {
                return ResourceManager.GetString(m.cr(759949550), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903989).
        /// </summary>
        public static string SAF_ChooseButton {
            get {
                return ResourceManager.GetString(m.cr(759903989), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927071).
        /// </summary>
        public static string SAF_ChooseNode {
            get {
                return ResourceManager.GetString(m.cr(759927071), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954743).
        /// </summary>
        public static string SAF_ImportKeyToEncrypt {
            get {
                return ResourceManager.GetString(m.cr(759954743), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951419).
        /// </summary>
        public static string SAF_InvalidFolderName {
            get {
                return ResourceManager.GetString(m.cr(759951419), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927898).
        /// </summary>
        public static string SAF_MoveToFolderText {
            get {
                return ResourceManager.GetString(m.cr(759927898), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929205).
        /// </summary>
        public static string SAF_NewFolderName {
            get {
                return ResourceManager.GetString(m.cr(759929205), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944647).
        /// </summary>
        public static string SAF_PathTooLong {
            get {
                return ResourceManager.GetString(m.cr(759944647), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942994).
        /// </summary>
        public static string SAF_RestoreSyncToFolderText {
            get {
                return ResourceManager.GetString(m.cr(759942994), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925673).
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString(m.cr(759925673), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940038).
        /// </summary>
        public static string SavePassword {
            get {
                return ResourceManager.GetString(m.cr(759940038), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955148).
        /// </summary>
        public static string SavingInProgress {
            get {
                return ResourceManager.GetString(m.cr(759955148), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950973).
        /// </summary>
        public static string Schedule {
            get {
                return ResourceManager.GetString(m.cr(759950973), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941975).
        /// </summary>
        public static string ScheduleNameAlreadyExists {
            get {
                return ResourceManager.GetString(m.cr(759941975), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945031).
        /// </summary>
        public static string ScheduleNameCannotBeNull {
            get {
                return ResourceManager.GetString(m.cr(759945031), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. No length limit is enforced here.
        /// </summary>
        public static string ScheduleNameLenghtLimitExceededError {
            get {
                return ResourceManager.GetString(m.cr(759937273), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931955).
        /// </summary>
        public static string ScheduleNotFound {
            get {
                return ResourceManager.GetString(m.cr(759931955), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953817).
        /// </summary>
        public static string Scheduler_alert {
            get {
                return ResourceManager.GetString(m.cr(759953817), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903765).
        /// </summary>
        public static string SchedulesWorkspaceHeader {
            get {
                return ResourceManager.GetString(m.cr(759903765), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939209).
        /// </summary>
        public static string SchedulesWorkspaceSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759939209), resourceCulture);
            }
        }

        /// <summary>
        /// The SCM_ entries, ten in all, return message text only. No shadow copy is made or
        /// queried here.
        /// </summary>
        public static string SCM_NotEnoughDiskSpaceToCreateSnapshot {
            get {
                return ResourceManager.GetString(m.cr(759924742), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929081).
        /// </summary>
        public static string SCM_ShadowCopyManipulation {
            get {
                return ResourceManager.GetString(m.cr(759929081), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943514).
        /// </summary>
        public static string SCM_SnapshotDoesntContainFile {
            get {
                return ResourceManager.GetString(m.cr(759943514), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930459).
        /// </summary>
        public static string SCM_UnableToAccessShadowCopy {
            get {
                return ResourceManager.GetString(m.cr(759930459), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945498).
        /// </summary>
        public static string SCM_UnableToCreateWorkingCopy {
            get {
                return ResourceManager.GetString(m.cr(759945498), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954133).
        /// </summary>
        public static string SCM_UserDecidedNotToDoShadowCopies {
            get {
                return ResourceManager.GetString(m.cr(759954133), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932132).
        /// </summary>
        public static string SCM_VSSNotRecognized {
            get {
                return ResourceManager.GetString(m.cr(759932132), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953246).
        /// </summary>
        public static string SCM_VSSOutOfResource {
            get {
                return ResourceManager.GetString(m.cr(759953246), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759906017).
        /// </summary>
        public static string SCM_WaitingForResources {
            get {
                return ResourceManager.GetString(m.cr(759906017), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947356).
        /// </summary>
        public static string SCM_WorkingCopyAborted {
            get {
                return ResourceManager.GetString(m.cr(759947356), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928343).
        /// </summary>
        public static string Searching {
            get {
                return ResourceManager.GetString(m.cr(759928343), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954236).
        /// </summary>
        public static string SearchResult {
            get {
                return ResourceManager.GetString(m.cr(759954236), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. No minimum length is checked here.
        /// </summary>
        public static string SearchStringTooShort {
            get {
                return ResourceManager.GetString(m.cr(759940098), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953580).
        /// </summary>
        public static string SelectComputersToLogout {
            get {
                return ResourceManager.GetString(m.cr(759953580), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931615).
        /// </summary>
        public static string SelectDirectoryToSynchronize {
            get {
                return ResourceManager.GetString(m.cr(759931615), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945725).
        /// </summary>
        public static string SelectFilesToBackup {
            get {
                return ResourceManager.GetString(m.cr(759945725), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940884).
        /// </summary>
        public static string SelectFolder {
            get {
                return ResourceManager.GetString(m.cr(759940884), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952291).
        /// </summary>
        public static string SelectTempFolderLocation {
            get {
                return ResourceManager.GetString(m.cr(759952291), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902557).
        /// </summary>
        public static string SelectToStart {
            get {
                return ResourceManager.GetString(m.cr(759902557), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923721).
        /// </summary>
        public static string Send {
            get {
                return ResourceManager.GetString(m.cr(759923721), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927328).
        /// </summary>
        public static string SendInvitationFailedMessage {
            get {
                return ResourceManager.GetString(m.cr(759927328), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952614).
        /// </summary>
        public static string SendReport {
            get {
                return ResourceManager.GetString(m.cr(759952614), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940390).
        /// </summary>
        public static string SER_AdminError {
            get {
                return ResourceManager.GetString(m.cr(759940390), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930246).
        /// </summary>
        public static string ServerConnectionFailedInfo {
            get {
                return ResourceManager.GetString(m.cr(759930246), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943948).
        /// </summary>
        public static string ServiceInitializationSplashText {
            get {
                return ResourceManager.GetString(m.cr(759943948), resourceCulture);
            }
        }

        /// <summary>
        /// The first of two tip entries. ServiceNotStartedTip2 below has its own literal.
        /// </summary>
        public static string ServiceNotStartedTip1 {
            get {
                return ResourceManager.GetString(m.cr(759902375), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932766).
        /// </summary>
        public static string ServiceNotStartedTip2 {
            get {
                return ResourceManager.GetString(m.cr(759932766), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948909).
        /// </summary>
        public static string SessionLoggedOutException {
            get {
                return ResourceManager.GetString(m.cr(759948909), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941536).
        /// </summary>
        public static string SetLogin {
            get {
                return ResourceManager.GetString(m.cr(759941536), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929774).
        /// </summary>
        public static string SettingsGroupText {
            get {
                return ResourceManager.GetString(m.cr(759929774), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954411).
        /// </summary>
        public static string SettingsNetworkParameters {
            get {
                return ResourceManager.GetString(m.cr(759954411), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759906262).
        /// </summary>
        public static string SettingsRunningOption {
            get {
                return ResourceManager.GetString(m.cr(759906262), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954089).
        /// </summary>
        public static string SettingsSyncHistoryOptions {
            get {
                return ResourceManager.GetString(m.cr(759954089), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943558).
        /// </summary>
        public static string SettingsWorkspaceHeader {
            get {
                return ResourceManager.GetString(m.cr(759943558), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923143).
        /// </summary>
        public static string SettingsWorkspaceSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759923143), resourceCulture);
            }
        }

        /// <summary>
        /// The SFF_ block runs to SFF_UserAlreadyAddedMessage. Nothing is shared from here.
        /// </summary>
        public static string SFF_AddButton {
            get {
                return ResourceManager.GetString(m.cr(759937326), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952232).
        /// </summary>
        public static string SFF_CannotShareFileToMyself {
            get {
                return ResourceManager.GetString(m.cr(759952232), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759954540).
        /// </summary>
        public static string SFF_CannotShareSynchornizedFileWithWriteAccessMessage {
            get {
                return ResourceManager.GetString(m.cr(759954540), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951843).
        /// </summary>
        public static string SFF_CloseButton {
            get {
                return ResourceManager.GetString(m.cr(759951843), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929825).
        /// </summary>
        public static string SFF_RemoveAllButton {
            get {
                return ResourceManager.GetString(m.cr(759929825), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934721).
        /// </summary>
        public static string SFF_RemoveButton {
            get {
                return ResourceManager.GetString(m.cr(759934721), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924149).
        /// </summary>
        public static string SFF_Text {
            get {
                return ResourceManager.GetString(m.cr(759924149), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930329).
        /// </summary>
        public static string SFF_UserAlreadyAddedMessage {
            get {
                return ResourceManager.GetString(m.cr(759930329), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948568).
        /// </summary>
        public static string SharedByMeDataWorkspaceHeader {
            get {
                return ResourceManager.GetString(m.cr(759948568), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953954).
        /// </summary>
        public static string SharedByMeDataWorkspaceSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759953954), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923047).
        /// </summary>
        public static string SharedByMeSubMenuTitle {
            get {
                return ResourceManager.GetString(m.cr(759923047), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933026).
        /// </summary>
        public static string SharedInsideTitle {
            get {
                return ResourceManager.GetString(m.cr(759933026), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950727).
        /// </summary>
        public static string SharedMenuTitle {
            get {
                return ResourceManager.GetString(m.cr(759950727), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955101).
        /// </summary>
        public static string SharedOutsideCopyLink {
            get {
                return ResourceManager.GetString(m.cr(759955101), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923066).
        /// </summary>
        public static string SharedOutsideExpirationDate {
            get {
                return ResourceManager.GetString(m.cr(759923066), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942511).
        /// </summary>
        public static string SharedOutsideLink {
            get {
                return ResourceManager.GetString(m.cr(759942511), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931785).
        /// </summary>
        public static string SharedOutsideLinkLabel {
            get {
                return ResourceManager.GetString(m.cr(759931785), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940609).
        /// </summary>
        public static string SharedOutsideLinkPassword {
            get {
                return ResourceManager.GetString(m.cr(759940609), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954379).
        /// </summary>
        public static string SharedWithMeDataWorkspaceHeader {
            get {
                return ResourceManager.GetString(m.cr(759954379), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924466).
        /// </summary>
        public static string SharedWithMeDataWorkspaceSubHeader {
            get {
                return ResourceManager.GetString(m.cr(759924466), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924808).
        /// </summary>
        public static string SharedWithMeSubMenuTitle {
            get {
                return ResourceManager.GetString(m.cr(759924808), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932566).
        /// </summary>
        public static string ShareInsideCommand {
            get {
                return ResourceManager.GetString(m.cr(759932566), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940755).
        /// </summary>
        public static string ShareInsideEmail {
            get {
                return ResourceManager.GetString(m.cr(759940755), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903218).
        /// </summary>
        public static string ShareList {
            get {
                return ResourceManager.GetString(m.cr(759903218), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943576).
        /// </summary>
        public static string Sharing {
            get {
                return ResourceManager.GetString(m.cr(759943576), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928039).
        /// </summary>
        public static string ShowInvitation {
            get {
                return ResourceManager.GetString(m.cr(759928039), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925180).
        /// </summary>
        public static string ShowOnMyComputer {
            get {
                return ResourceManager.GetString(m.cr(759925180), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949588).
        /// </summary>
        public static string ShowPreviousVersions {
            get {
                return ResourceManager.GetString(m.cr(759949588), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929351).
        /// </summary>
        public static string ShowSize {
            get {
                return ResourceManager.GetString(m.cr(759929351), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928050).
        /// </summary>
        public static string SIDTT_ConnectionLost {
            get {
                return ResourceManager.GetString(m.cr(759928050), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924318).
        /// </summary>
        public static string SkipDifferentialBackup {
            get {
                return ResourceManager.GetString(m.cr(759924318), resourceCulture);
            }
        }

        /// <summary>
        /// The SMB_ block runs to SMB_WizardTitle and is looked up entry by entry. No network call
        /// is made from here.
        /// </summary>
        public static string SMB_AccessDenied {
            get {
                return ResourceManager.GetString(m.cr(759932446), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934632).
        /// </summary>
        public static string SMB_AnotherConnectionsConflict {
            get {
                return ResourceManager.GetString(m.cr(759934632), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928124).
        /// </summary>
        public static string SMB_Authentication {
            get {
                return ResourceManager.GetString(m.cr(759928124), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759904188).
        /// </summary>
        public static string SMB_ChooseSmbPath {
            get {
                return ResourceManager.GetString(m.cr(759904188), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948773).
        /// </summary>
        public static string SMB_ConnectionOK {
            get {
                return ResourceManager.GetString(m.cr(759948773), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938736).
        /// </summary>
        public static string SMB_ConnectionProblem {
            get {
                return ResourceManager.GetString(m.cr(759938736), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924611).
        /// </summary>
        public static string SMB_ConnectionTestFailed {
            get {
                return ResourceManager.GetString(m.cr(759924611), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942195).
        /// </summary>
        public static string SMB_ConnectionTesting {
            get {
                return ResourceManager.GetString(m.cr(759942195), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924127).
        /// </summary>
        public static string SMB_Credentials {
            get {
                return ResourceManager.GetString(m.cr(759924127), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937400).
        /// </summary>
        public static string SMB_ImpersonationError {
            get {
                return ResourceManager.GetString(m.cr(759937400), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903693).
        /// </summary>
        public static string SMB_ImpersonationErrorEmptyPassword {
            get {
                return ResourceManager.GetString(m.cr(759903693), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954698).
        /// </summary>
        public static string SMB_ImpersonationErrorNoCredentials {
            get {
                return ResourceManager.GetString(m.cr(759954698), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with SMB_InvalidPath1 at 759905144.
        /// </summary>
        public static string SMB_InvalidPath {
            get {
                return ResourceManager.GetString(m.cr(759930573), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of SMB_InvalidPath.
        /// </summary>
        public static string SMB_InvalidPath1 {
            get {
                return ResourceManager.GetString(m.cr(759905144), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937547).
        /// </summary>
        public static string SMB_LocalCredentials {
            get {
                return ResourceManager.GetString(m.cr(759937547), resourceCulture);
            }
        }

        /// <summary>
        /// The first of four numbered variants (plain, 1, 2, 3). Each has its own literal, and
        /// callers pick among them.
        /// </summary>
        public static string SMB_LocalCredentialsNotSetMessage {
            get {
                return ResourceManager.GetString(m.cr(759943431), resourceCulture);
            }
        }

        /// <summary>
        /// Variant 1, fetched by 759954158.
        /// </summary>
        public static string SMB_LocalCredentialsNotSetMessage1 {
            get {
                return ResourceManager.GetString(m.cr(759954158), resourceCulture);
            }
        }

        /// <summary>
        /// Variant 2, fetched by 759948449.
        /// </summary>
        public static string SMB_LocalCredentialsNotSetMessage2 {
            get {
                return ResourceManager.GetString(m.cr(759948449), resourceCulture);
            }
        }

        /// <summary>
        /// Variant 3, fetched by 759950716.
        /// </summary>
        public static string SMB_LocalCredentialsNotSetMessage3 {
            get {
                return ResourceManager.GetString(m.cr(759950716), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945534).
        /// </summary>
        public static string SMB_Location {
            get {
                return ResourceManager.GetString(m.cr(759945534), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929417).
        /// </summary>
        public static string SMB_LocationPath {
            get {
                return ResourceManager.GetString(m.cr(759929417), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759904243).
        /// </summary>
        public static string SMB_NotFoundPath {
            get {
                return ResourceManager.GetString(m.cr(759904243), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the label. No credential is read here.
        /// </summary>
        public static string SMB_Password {
            get {
                return ResourceManager.GetString(m.cr(759923772), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924509).
        /// </summary>
        public static string SMB_Protocol {
            get {
                return ResourceManager.GetString(m.cr(759924509), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937700).
        /// </summary>
        public static string SMB_SaveCredentials {
            get {
                return ResourceManager.GetString(m.cr(759937700), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950154).
        /// </summary>
        public static string SMB_TaskType {
            get {
                return ResourceManager.GetString(m.cr(759950154), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933746).
        /// </summary>
        public static string SMB_TestConnection {
            get {
                return ResourceManager.GetString(m.cr(759933746), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932408).
        /// </summary>
        public static string SMB_TooManyConnections {
            get {
                return ResourceManager.GetString(m.cr(759932408), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931272).
        /// </summary>
        public static string SMB_UnknownProblem {
            get {
                return ResourceManager.GetString(m.cr(759931272), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946813).
        /// </summary>
        public static string SMB_UseCredentials {
            get {
                return ResourceManager.GetString(m.cr(759946813), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905913).
        /// </summary>
        public static string SMB_User {
            get {
                return ResourceManager.GetString(m.cr(759905913), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902745).
        /// </summary>
        public static string SMB_WizardTitle {
            get {
                return ResourceManager.GetString(m.cr(759902745), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928317).
        /// </summary>
        public static string SomethingWentWrong {
            get {
                return ResourceManager.GetString(m.cr(759928317), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942591).
        /// </summary>
        public static string SortBy {
            get {
                return ResourceManager.GetString(m.cr(759942591), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759903396).
        /// </summary>
        public static string SourceLocationNotExisiting {
            get {
                return ResourceManager.GetString(m.cr(759903396), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934311).
        /// </summary>
        public static string SpeedLimit {
            get {
                return ResourceManager.GetString(m.cr(759934311), resourceCulture);
            }
        }

        /// <summary>
        /// One of two unit labels. SpeedUnitkBOnSec below differs in name only by case but is a
        /// separate entry with its own literal.
        /// </summary>
        public static string SpeedUnitkbitOnSec {
            get {
                return ResourceManager.GetString(m.cr(759925185), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951697).
        /// </summary>
        public static string SpeedUnitkBOnSec {
            get {
                return ResourceManager.GetString(m.cr(759951697), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902238).
        /// </summary>
        public static string SplashTitle {
            get {
                return ResourceManager.GetString(m.cr(759902238), resourceCulture);
            }
        }

        /// <summary>
        /// The SQL_ entries, eight in all, return text only. No database is contacted here.
        /// </summary>
        public static string SQL_BackupFiles {
            get {
                return ResourceManager.GetString(m.cr(759930125), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931537).
        /// </summary>
        public static string SQL_BackupGetDatabasesListButtonText {
            get {
                return ResourceManager.GetString(m.cr(759931537), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944530).
        /// </summary>
        public static string SQL_DBConnectionExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759944530), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945309).
        /// </summary>
        public static string SQL_DifferentialBackupsNumberLabel {
            get {
                return ResourceManager.GetString(m.cr(759945309), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945113).
        /// </summary>
        public static string SQL_MissingFullBackupMessage {
            get {
                return ResourceManager.GetString(m.cr(759945113), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943840).
        /// </summary>
        public static string SQL_OutOfTempSpaceMessage {
            get {
                return ResourceManager.GetString(m.cr(759943840), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944932).
        /// </summary>
        public static string SQL_SMONotInstalledExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759944932), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903515).
        /// </summary>
        public static string SQL_TaskNotFound {
            get {
                return ResourceManager.GetString(m.cr(759903515), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942222).
        /// </summary>
        public static string SQLListEmptyErrorMsg {
            get {
                return ResourceManager.GetString(m.cr(759942222), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934140).
        /// </summary>
        public static string SQLRestoreTool {
            get {
                return ResourceManager.GetString(m.cr(759934140), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925299).
        /// </summary>
        public static string SQLServerAdditionsNotAvailable {
            get {
                return ResourceManager.GetString(m.cr(759925299), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949433).
        /// </summary>
        public static string SQLServerConfig {
            get {
                return ResourceManager.GetString(m.cr(759949433), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929667).
        /// </summary>
        public static string SQLServerInheritedScheduleName {
            get {
                return ResourceManager.GetString(m.cr(759929667), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925649).
        /// </summary>
        public static string SQLServersListingInProgress {
            get {
                return ResourceManager.GetString(m.cr(759925649), resourceCulture);
            }
        }

        /// <summary>
        /// The SSF_ entries, five in all, are label lookups. No service is started from here.
        /// </summary>
        public static string SSF_ServiceNotFound {
            get {
                return ResourceManager.GetString(m.cr(759932386), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933128).
        /// </summary>
        public static string SSF_StartingService {
            get {
                return ResourceManager.GetString(m.cr(759933128), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942757).
        /// </summary>
        public static string SSF_StartServiceButton {
            get {
                return ResourceManager.GetString(m.cr(759942757), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955062).
        /// </summary>
        public static string SSF_Status {
            get {
                return ResourceManager.GetString(m.cr(759955062), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949470).
        /// </summary>
        public static string SSF_Title {
            get {
                return ResourceManager.GetString(m.cr(759949470), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942104).
        /// </summary>
        public static string SSILE_SynchronizationSubtreeIsLockedExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759942104), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931453).
        /// </summary>
        public static string SSNLE_SynchronizationSubtreeNotLockedExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759931453), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902257).
        /// </summary>
        public static string SSOAccountLocked {
            get {
                return ResourceManager.GetString(m.cr(759902257), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948612).
        /// </summary>
        public static string ST_EmptyIconList {
            get {
                return ResourceManager.GetString(m.cr(759948612), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759950112).
        /// </summary>
        public static string ST_IServiceAdministratorUnavabileError {
            get {
                return ResourceManager.GetString(m.cr(759950112), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926498).
        /// </summary>
        public static string ST_ServiceUnavabileError {
            get {
                return ResourceManager.GetString(m.cr(759926498), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902218).
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString(m.cr(759902218), resourceCulture);
            }
        }

        /// <summary>
        /// The Status_ entries, three in all, are separate labels.
        /// </summary>
        public static string Status_Files {
            get {
                return ResourceManager.GetString(m.cr(759902790), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932069).
        /// </summary>
        public static string Status_Left {
            get {
                return ResourceManager.GetString(m.cr(759932069), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940702).
        /// </summary>
        public static string Status_Saved {
            get {
                return ResourceManager.GetString(m.cr(759940702), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924490).
        /// </summary>
        public static string Street {
            get {
                return ResourceManager.GetString(m.cr(759924490), resourceCulture);
            }
        }

        /// <summary>
        /// The SUF_ block runs to SUF_UsersNotFoundMessage. No search runs here.
        /// </summary>
        public static string SUF_City {
            get {
                return ResourceManager.GetString(m.cr(759932226), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929799).
        /// </summary>
        public static string SUF_FirstName {
            get {
                return ResourceManager.GetString(m.cr(759929799), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941492).
        /// </summary>
        public static string SUF_LastName {
            get {
                return ResourceManager.GetString(m.cr(759941492), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941258).
        /// </summary>
        public static string SUF_SearchButton {
            get {
                return ResourceManager.GetString(m.cr(759941258), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923610).
        /// </summary>
        public static string SUF_SearchCriteriaInvalidMessage {
            get {
                return ResourceManager.GetString(m.cr(759923610), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930284).
        /// </summary>
        public static string SUF_ShareButton {
            get {
                return ResourceManager.GetString(m.cr(759930284), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944875).
        /// </summary>
        public static string SUF_Text {
            get {
                return ResourceManager.GetString(m.cr(759944875), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950187).
        /// </summary>
        public static string SUF_UserNotSelectedMessage {
            get {
                return ResourceManager.GetString(m.cr(759950187), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934677).
        /// </summary>
        public static string SUF_UsersNotFoundMessage {
            get {
                return ResourceManager.GetString(m.cr(759934677), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941233).
        /// </summary>
        public static string SuggestionsDescription {
            get {
                return ResourceManager.GetString(m.cr(759941233), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952716).
        /// </summary>
        public static string SuggestionsMessage {
            get {
                return ResourceManager.GetString(m.cr(759952716), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953057).
        /// </summary>
        public static string SuggestionsSendingFailed {
            get {
                return ResourceManager.GetString(m.cr(759953057), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941726).
        /// </summary>
        public static string SuggestionsSendingFinish {
            get {
                return ResourceManager.GetString(m.cr(759941726), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940236).
        /// </summary>
        public static string SuggestionsSendingInProgress {
            get {
                return ResourceManager.GetString(m.cr(759940236), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952578). No shortcut is created here.
        /// </summary>
        public static string SyncFolderShortcut {
            get {
                return ResourceManager.GetString(m.cr(759952578), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953004).
        /// </summary>
        public static string SyncFolderShortcutDescription {
            get {
                return ResourceManager.GetString(m.cr(759953004), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903548).
        /// </summary>
        public static string SyncFolderShortcutProfiled {
            get {
                return ResourceManager.GetString(m.cr(759903548), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941987).
        /// </summary>
        public static string SyncFolderShortcutProfiledDescription {
            get {
                return ResourceManager.GetString(m.cr(759941987), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933680).
        /// </summary>
        public static string SynchronizationPath {
            get {
                return ResourceManager.GetString(m.cr(759933680), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934585).
        /// </summary>
        public static string SynchronizationProperties {
            get {
                return ResourceManager.GetString(m.cr(759934585), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759922769).
        /// </summary>
        public static string SynchronizationRoot {
            get {
                return ResourceManager.GetString(m.cr(759922769), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943379).
        /// </summary>
        public static string SynchronizeContent {
            get {
                return ResourceManager.GetString(m.cr(759943379), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924075).
        /// </summary>
        public static string SystemFilesDeny {
            get {
                return ResourceManager.GetString(m.cr(759924075), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929745).
        /// </summary>
        public static string TaskCount {
            get {
                return ResourceManager.GetString(m.cr(759929745), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933009).
        /// </summary>
        public static string TaskName {
            get {
                return ResourceManager.GetString(m.cr(759933009), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924201).
        /// </summary>
        public static string TasksInProgress {
            get {
                return ResourceManager.GetString(m.cr(759924201), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942530).
        /// </summary>
        public static string TasksParameters {
            get {
                return ResourceManager.GetString(m.cr(759942530), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950210).
        /// </summary>
        public static string TaskType {
            get {
                return ResourceManager.GetString(m.cr(759950210), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947271).
        /// </summary>
        public static string TE_NewProfileNameFiller {
            get {
                return ResourceManager.GetString(m.cr(759947271), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with TEF_Next1 at 759905105.
        /// </summary>
        public static string TEF_Next {
            get {
                return ResourceManager.GetString(m.cr(759923353), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of TEF_Next.
        /// </summary>
        public static string TEF_Next1 {
            get {
                return ResourceManager.GetString(m.cr(759905105), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with TEF_Prev1 at 759905185.
        /// </summary>
        public static string TEF_Prev {
            get {
                return ResourceManager.GetString(m.cr(759929060), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of TEF_Prev.
        /// </summary>
        public static string TEF_Prev1 {
            get {
                return ResourceManager.GetString(m.cr(759905185), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938840).
        /// </summary>
        public static string TempFolder {
            get {
                return ResourceManager.GetString(m.cr(759938840), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938182).
        /// </summary>
        public static string TemporaryDownloadFolder {
            get {
                return ResourceManager.GetString(m.cr(759938182), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953509).
        /// </summary>
        public static string TerabytesAbbrev {
            get {
                return ResourceManager.GetString(m.cr(759953509), resourceCulture);
            }
        }

        /// <summary>
        /// The first of three numbered thank-you entries, each fetched separately.
        /// </summary>
        public static string ThanksForReport1 {
            get {
                return ResourceManager.GetString(m.cr(759952968), resourceCulture);
            }
        }

        /// <summary>
        /// Second of the three, fetched by 759937475.
        /// </summary>
        public static string ThanksForReport2 {
            get {
                return ResourceManager.GetString(m.cr(759937475), resourceCulture);
            }
        }

        /// <summary>
        /// Third of the three, fetched by 759903363.
        /// </summary>
        public static string ThanksForReport3 {
            get {
                return ResourceManager.GetString(m.cr(759903363), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932088).
        /// </summary>
        public static string Tiles {
            get {
                return ResourceManager.GetString(m.cr(759932088), resourceCulture);
            }
        }

        /// <summary>
        /// Returns only the message. No time values are compared here.
        /// </summary>
        public static string TimeIntervalMustBeLongerThenTimePeriodError {
            get {
                return ResourceManager.GetString(m.cr(759928806), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759922712). AOF_To is a separate entry.
        /// </summary>
        public static string To {
            get {
                return ResourceManager.GetString(m.cr(759922712), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759922994).
        /// </summary>
        public static string TooManyCommandsExecuted {
            get {
                return ResourceManager.GetString(m.cr(759922994), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with TQTS_InvalidStatus1 at 759950558.
        /// </summary>
        public static string TQTS_InvalidStatus {
            get {
                return ResourceManager.GetString(m.cr(759927875), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of TQTS_InvalidStatus.
        /// </summary>
        public static string TQTS_InvalidStatus1 {
            get {
                return ResourceManager.GetString(m.cr(759950558), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949093).
        /// </summary>
        public static string TransferStoppedInfo {
            get {
                return ResourceManager.GetString(m.cr(759949093), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944214).
        /// </summary>
        public static string TranslationChangeHint {
            get {
                return ResourceManager.GetString(m.cr(759944214), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933820).
        /// </summary>
        public static string TriggerNotFound {
            get {
                return ResourceManager.GetString(m.cr(759933820), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941347).
        /// </summary>
        public static string Triggers {
            get {
                return ResourceManager.GetString(m.cr(759941347), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905900).
        /// </summary>
        public static string TriggersList {
            get {
                return ResourceManager.GetString(m.cr(759905900), resourceCulture);
            }
        }

        /// <summary>
        /// The TT_ block runs to TT_ZIPCompressionCheckBox_FS. Each tooltip text is its own lookup.
        /// </summary>
        public static string TT_AddFilterButton {
            get {
                return ResourceManager.GetString(m.cr(759903003), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937162).
        /// </summary>
        public static string TT_AddingNormalElementToSynchronizedFolder {
            get {
                return ResourceManager.GetString(m.cr(759937162), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933340).
        /// </summary>
        public static string TT_AddScheduleButton {
            get {
                return ResourceManager.GetString(m.cr(759933340), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952119).
        /// </summary>
        public static string TT_AutoLoginCheckBox_FS {
            get {
                return ResourceManager.GetString(m.cr(759952119), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934929).
        /// </summary>
        public static string TT_AutoLoginGuiCheckBox_FS {
            get {
                return ResourceManager.GetString(m.cr(759934929), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759905409).
        /// </summary>
        public static string TT_AutoStartBackupsCheckBox_FS {
            get {
                return ResourceManager.GetString(m.cr(759905409), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952897).
        /// </summary>
        public static string TT_BackupToIBard {
            get {
                return ResourceManager.GetString(m.cr(759952897), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924573).
        /// </summary>
        public static string TT_CantShareSynchronizedFileToWrite {
            get {
                return ResourceManager.GetString(m.cr(759924573), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937694).
        /// </summary>
        public static string TT_ConfirmNewPasswordBox {
            get {
                return ResourceManager.GetString(m.cr(759937694), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759904064).
        /// </summary>
        public static string TT_CopyToIBard {
            get {
                return ResourceManager.GetString(m.cr(759904064), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759931505).
        /// </summary>
        public static string TT_CryptograhicKeyTextBlock {
            get {
                return ResourceManager.GetString(m.cr(759931505), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932123).
        /// </summary>
        public static string TT_CurrentPasswordBox {
            get {
                return ResourceManager.GetString(m.cr(759932123), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951834).
        /// </summary>
        public static string TT_DatabaseBackupMenuItemOnDisabled {
            get {
                return ResourceManager.GetString(m.cr(759951834), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759922910).
        /// </summary>
        public static string TT_EditScheduleButton {
            get {
                return ResourceManager.GetString(m.cr(759922910), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952829).
        /// </summary>
        public static string TT_EnableTransparency {
            get {
                return ResourceManager.GetString(m.cr(759952829), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945683).
        /// </summary>
        public static string TT_EncryptCheckBox_FS {
            get {
                return ResourceManager.GetString(m.cr(759945683), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926658).
        /// </summary>
        public static string TT_EncryptCheckBox_OnDisabled {
            get {
                return ResourceManager.GetString(m.cr(759926658), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942263).
        /// </summary>
        public static string TT_FiltersComboBox {
            get {
                return ResourceManager.GetString(m.cr(759942263), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940844).
        /// </summary>
        public static string TT_IBardDriveProgressBar {
            get {
                return ResourceManager.GetString(m.cr(759940844), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929955).
        /// </summary>
        public static string TT_IBardDriveReverseProgressBar {
            get {
                return ResourceManager.GetString(m.cr(759929955), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954030).
        /// </summary>
        public static string TT_IBardPathTextBox {
            get {
                return ResourceManager.GetString(m.cr(759954030), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946098).
        /// </summary>
        public static string TT_MaximumDBBackupsNumericUpDown {
            get {
                return ResourceManager.GetString(m.cr(759946098), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759953680).
        /// </summary>
        public static string TT_MaximumDifferentialDBBcakupsNumericUpDown {
            get {
                return ResourceManager.GetString(m.cr(759953680), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953605).
        /// </summary>
        public static string TT_NewPasswordBox {
            get {
                return ResourceManager.GetString(m.cr(759953605), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927097).
        /// </summary>
        public static string TT_NoWritePrivilage {
            get {
                return ResourceManager.GetString(m.cr(759927097), resourceCulture);
            }
        }

        /// <summary>
        /// Checked and unchecked tooltips are two separate entries. Picking one by button state is
        /// left to the caller.
        /// </summary>
        public static string TT_PlayPauseButton_CheckedArgs {
            get {
                return ResourceManager.GetString(m.cr(759955263), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930861).
        /// </summary>
        public static string TT_PlayPauseButton_UncheckedArgs {
            get {
                return ResourceManager.GetString(m.cr(759930861), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939963).
        /// </summary>
        public static string TT_PlayPauseDownloadButton_FS {
            get {
                return ResourceManager.GetString(m.cr(759939963), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953639).
        /// </summary>
        public static string TT_PlayPauseUploadButton_FS {
            get {
                return ResourceManager.GetString(m.cr(759953639), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954768).
        /// </summary>
        public static string TT_RefreshAccountDetails {
            get {
                return ResourceManager.GetString(m.cr(759954768), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927234).
        /// </summary>
        public static string TT_RefreshDatabasesList {
            get {
                return ResourceManager.GetString(m.cr(759927234), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949935).
        /// </summary>
        public static string TT_RefreshOwnersAndGroups {
            get {
                return ResourceManager.GetString(m.cr(759949935), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934326).
        /// </summary>
        public static string TT_RefreshUserProfile {
            get {
                return ResourceManager.GetString(m.cr(759934326), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929259).
        /// </summary>
        public static string TT_SchedulesComboBox {
            get {
                return ResourceManager.GetString(m.cr(759929259), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925694).
        /// </summary>
        public static string TT_ServersListComboBox {
            get {
                return ResourceManager.GetString(m.cr(759925694), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946872).
        /// </summary>
        public static string TT_ShowHideTransferedFilesToggleButton_FS {
            get {
                return ResourceManager.GetString(m.cr(759946872), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942491).
        /// </summary>
        public static string TT_StopDownloadButton {
            get {
                return ResourceManager.GetString(m.cr(759942491), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944824).
        /// </summary>
        public static string TT_StopUploadButton {
            get {
                return ResourceManager.GetString(m.cr(759944824), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759928857).
        /// </summary>
        public static string TT_SynchronizeToIBard {
            get {
                return ResourceManager.GetString(m.cr(759928857), resourceCulture);
            }
        }

        /// <summary>
        /// The TT_ToggleButton entries, four in all, are separate lookups for checked and unchecked
        /// states.
        /// </summary>
        public static string TT_ToggleButton_DefaultCheckedArgs {
            get {
                return ResourceManager.GetString(m.cr(759930598), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927209).
        /// </summary>
        public static string TT_ToggleButton_DefaultUncheckedArgs {
            get {
                return ResourceManager.GetString(m.cr(759927209), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950610).
        /// </summary>
        public static string TT_ToggleButton_HideCheckedArgs {
            get {
                return ResourceManager.GetString(m.cr(759950610), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925922).
        /// </summary>
        public static string TT_ToggleButton_ShowCheckedArgs {
            get {
                return ResourceManager.GetString(m.cr(759925922), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951253).
        /// </summary>
        public static string TT_UseVSSCheckBox {
            get {
                return ResourceManager.GetString(m.cr(759951253), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923894).
        /// </summary>
        public static string TT_ZIPCompressionCheckBox_FS {
            get {
                return ResourceManager.GetString(m.cr(759923894), resourceCulture);
            }
        }

        /// <summary>
        /// The UAF_ block runs to UAF_WrongCopyTarget, each entry with its own literal.
        /// </summary>
        public static string UAF_AlreadyMoveInThisPlace {
            get {
                return ResourceManager.GetString(m.cr(759941441), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930353).
        /// </summary>
        public static string UAF_AttemptToAddToSynchronizedDir {
            get {
                return ResourceManager.GetString(m.cr(759930353), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948149).
        /// </summary>
        public static string UAF_Cancel {
            get {
                return ResourceManager.GetString(m.cr(759948149), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954672).
        /// </summary>
        public static string UAF_CantBackupTargetFolderContainsBackupedElements {
            get {
                return ResourceManager.GetString(m.cr(759954672), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930215).
        /// </summary>
        public static string UAF_CantBackupToTargetFolderException {
            get {
                return ResourceManager.GetString(m.cr(759930215), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929811).
        /// </summary>
        public static string UAF_CantOverwriteBackupedElementsException {
            get {
                return ResourceManager.GetString(m.cr(759929811), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940919).
        /// </summary>
        public static string UAF_ChooseTargetRestorePlace {
            get {
                return ResourceManager.GetString(m.cr(759940919), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950578).
        /// </summary>
        public static string UAF_ConfirmLocalElementRename {
            get {
                return ResourceManager.GetString(m.cr(759950578), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925900).
        /// </summary>
        public static string UAF_ConfirmRemoveAllPreviousVersions {
            get {
                return ResourceManager.GetString(m.cr(759925900), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926027).
        /// </summary>
        public static string UAF_CopyAttemptToSynchronizedDir {
            get {
                return ResourceManager.GetString(m.cr(759926027), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940199).
        /// </summary>
        public static string UAF_DefaultProfile {
            get {
                return ResourceManager.GetString(m.cr(759940199), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931178).
        /// </summary>
        public static string UAF_ElementBackupForbiddenByFilter {
            get {
                return ResourceManager.GetString(m.cr(759931178), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946920).
        /// </summary>
        public static string UAF_ElementDoesntExist {
            get {
                return ResourceManager.GetString(m.cr(759946920), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759903664).
        /// </summary>
        public static string UAF_FileAcessedByOtherProcess {
            get {
                return ResourceManager.GetString(m.cr(759903664), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942293).
        /// </summary>
        public static string UAF_FolderContainsSynchronizedChildren {
            get {
                return ResourceManager.GetString(m.cr(759942293), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947136).
        /// </summary>
        public static string UAF_MoveFile {
            get {
                return ResourceManager.GetString(m.cr(759947136), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932653).
        /// </summary>
        public static string UAF_OK {
            get {
                return ResourceManager.GetString(m.cr(759932653), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944181).
        /// </summary>
        public static string UAF_SourceAndDestinationAreTheSame {
            get {
                return ResourceManager.GetString(m.cr(759944181), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947127).
        /// </summary>
        public static string UAF_SynchronizationLost {
            get {
                return ResourceManager.GetString(m.cr(759947127), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938963).
        /// </summary>
        public static string UAF_Text {
            get {
                return ResourceManager.GetString(m.cr(759938963), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942620).
        /// </summary>
        public static string UAF_Title {
            get {
                return ResourceManager.GetString(m.cr(759942620), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932168).
        /// </summary>
        public static string UAF_UserProfile {
            get {
                return ResourceManager.GetString(m.cr(759932168), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926361).
        /// </summary>
        public static string UAF_WindowTitle {
            get {
                return ResourceManager.GetString(m.cr(759926361), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759940170).
        /// </summary>
        public static string UAF_WrongCopyTarget {
            get {
                return ResourceManager.GetString(m.cr(759940170), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931253).
        /// </summary>
        public static string UECE_UnknownErrorCodeException {
            get {
                return ResourceManager.GetString(m.cr(759931253), resourceCulture);
            }
        }

        /// <summary>
        /// The UIF_ block runs to UIF_TitleHeader. No version check runs here.
        /// </summary>
        public static string UIF_ClientExpired {
            get {
                return ResourceManager.GetString(m.cr(759953461), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929216).
        /// </summary>
        public static string UIF_ClientExpiredLinkMessage {
            get {
                return ResourceManager.GetString(m.cr(759929216), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925141).
        /// </summary>
        public static string UIF_ClientExpiredQuit {
            get {
                return ResourceManager.GetString(m.cr(759925141), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954056).
        /// </summary>
        public static string UIF_CurrentIsNewest {
            get {
                return ResourceManager.GetString(m.cr(759954056), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933856).
        /// </summary>
        public static string UIF_CurrentIsNewestDetails {
            get {
                return ResourceManager.GetString(m.cr(759933856), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953931).
        /// </summary>
        public static string UIF_DownloadNewVersion {
            get {
                return ResourceManager.GetString(m.cr(759953931), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931375).
        /// </summary>
        public static string UIF_NewVersion {
            get {
                return ResourceManager.GetString(m.cr(759931375), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952656).
        /// </summary>
        public static string UIF_Title {
            get {
                return ResourceManager.GetString(m.cr(759952656), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941437).
        /// </summary>
        public static string UIF_TitleHeader {
            get {
                return ResourceManager.GetString(m.cr(759941437), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947849).
        /// </summary>
        public static string UITT_IsFolderException {
            get {
                return ResourceManager.GetString(m.cr(759947849), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946451).
        /// </summary>
        public static string UITT_RemotePathException {
            get {
                return ResourceManager.GetString(m.cr(759946451), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939660).
        /// </summary>
        public static string UntilTime {
            get {
                return ResourceManager.GetString(m.cr(759939660), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925380).
        /// </summary>
        public static string UploadSpeedLimit {
            get {
                return ResourceManager.GetString(m.cr(759925380), resourceCulture);
            }
        }

        /// <summary>
        /// The URL_ entries, through URL_SQLListEmptyFaqURL, return the stored string unchanged.
        /// The getter does not parse, check or open it.
        /// </summary>
        public static string URL_AutoLogin {
            get {
                return ResourceManager.GetString(m.cr(759942776), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of URL_AutoLogin, fetched by 759934574.
        /// </summary>
        public static string URL_AutoLogin1 {
            get {
                return ResourceManager.GetString(m.cr(759934574), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930838).
        /// </summary>
        public static string URL_CreateAccount {
            get {
                return ResourceManager.GetString(m.cr(759930838), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759924841).
        /// </summary>
        public static string URL_DBScheduleNotEfficient {
            get {
                return ResourceManager.GetString(m.cr(759924841), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925041).
        /// </summary>
        public static string URL_DownloadIBard {
            get {
                return ResourceManager.GetString(m.cr(759925041), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955375).
        /// </summary>
        public static string URL_EmptySQLServerDatabasesList {
            get {
                return ResourceManager.GetString(m.cr(759955375), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930417).
        /// </summary>
        public static string URL_FaqWebPage {
            get {
                return ResourceManager.GetString(m.cr(759930417), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937907). LINK_HelpEMail is a separate entry.
        /// </summary>
        public static string URL_HELP_MAIL {
            get {
                return ResourceManager.GetString(m.cr(759937907), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945839).
        /// </summary>
        public static string URL_IBardWebPage {
            get {
                return ResourceManager.GetString(m.cr(759945839), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759951162).
        /// </summary>
        public static string URL_InvitationHelp {
            get {
                return ResourceManager.GetString(m.cr(759951162), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945158).
        /// </summary>
        public static string URL_InvitationInfo {
            get {
                return ResourceManager.GetString(m.cr(759945158), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946607).
        /// </summary>
        public static string URL_QuickRegister {
            get {
                return ResourceManager.GetString(m.cr(759946607), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947904).
        /// </summary>
        public static string URL_RecoverIBardPassword {
            get {
                return ResourceManager.GetString(m.cr(759947904), resourceCulture);
            }
        }

        /// <summary>
        /// The name is used as it stands. It returns the text for m.cr(759929588).
        /// </summary>
        public static string URL_RsyncAdress {
            get {
                return ResourceManager.GetString(m.cr(759929588), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the stored format text. Any link values are inserted by the caller.
        /// </summary>
        public static string URL_SharingLinkFormat {
            get {
                return ResourceManager.GetString(m.cr(759926564), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759927756).
        /// </summary>
        public static string URL_SQLListEmptyFaqURL {
            get {
                return ResourceManager.GetString(m.cr(759927756), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929165).
        /// </summary>
        public static string UrlMarket {
            get {
                return ResourceManager.GetString(m.cr(759929165), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946134).
        /// </summary>
        public static string UrlPricing {
            get {
                return ResourceManager.GetString(m.cr(759946134), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942329).
        /// </summary>
        public static string UrlProfileAPI {
            get {
                return ResourceManager.GetString(m.cr(759942329), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948414).
        /// </summary>
        public static string UseCreator {
            get {
                return ResourceManager.GetString(m.cr(759948414), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902395).
        /// </summary>
        public static string UserGuide {
            get {
                return ResourceManager.GetString(m.cr(759902395), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902835).
        /// </summary>
        public static string UseRMB {
            get {
                return ResourceManager.GetString(m.cr(759902835), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939319).
        /// </summary>
        public static string UserMenuProfile {
            get {
                return ResourceManager.GetString(m.cr(759939319), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938397).
        /// </summary>
        public static string UseVSSCheckboxText {
            get {
                return ResourceManager.GetString(m.cr(759938397), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952863).
        /// </summary>
        public static string UseVSSGroupText {
            get {
                return ResourceManager.GetString(m.cr(759952863), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932243).
        /// </summary>
        public static string UTT_ParentPathNotExists {
            get {
                return ResourceManager.GetString(m.cr(759932243), resourceCulture);
            }
        }

        /// <summary>
        /// The UW_ block runs to UW_Yes and holds short labels, each with its own literal.
        /// </summary>
        public static string UW_Apply {
            get {
                return ResourceManager.GetString(m.cr(759933152), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949013).
        /// </summary>
        public static string UW_Cancel {
            get {
                return ResourceManager.GetString(m.cr(759949013), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903267).
        /// </summary>
        public static string UW_Close {
            get {
                return ResourceManager.GetString(m.cr(759903267), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759953261).
        /// </summary>
        public static string UW_Error {
            get {
                return ResourceManager.GetString(m.cr(759953261), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939183).
        /// </summary>
        public static string UW_FileName {
            get {
                return ResourceManager.GetString(m.cr(759939183), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945450).
        /// </summary>
        public static string UW_Information {
            get {
                return ResourceManager.GetString(m.cr(759945450), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939076).
        /// </summary>
        public static string UW_Login {
            get {
                return ResourceManager.GetString(m.cr(759939076), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947176).
        /// </summary>
        public static string UW_NewElementName {
            get {
                return ResourceManager.GetString(m.cr(759947176), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948001).
        /// </summary>
        public static string UW_No {
            get {
                return ResourceManager.GetString(m.cr(759948001), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759931708).
        /// </summary>
        public static string UW_NoLimits {
            get {
                return ResourceManager.GetString(m.cr(759931708), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923874).
        /// </summary>
        public static string UW_OK {
            get {
                return ResourceManager.GetString(m.cr(759923874), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946025).
        /// </summary>
        public static string UW_Omit {
            get {
                return ResourceManager.GetString(m.cr(759946025), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926132).
        /// </summary>
        public static string UW_Retry {
            get {
                return ResourceManager.GetString(m.cr(759926132), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950033).
        /// </summary>
        public static string UW_Warning {
            get {
                return ResourceManager.GetString(m.cr(759950033), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946224).
        /// </summary>
        public static string UW_Yes {
            get {
                return ResourceManager.GetString(m.cr(759946224), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759933212).
        /// </summary>
        public static string ValidatesOnExceptionMessage {
            get {
                return ResourceManager.GetString(m.cr(759933212), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938796).
        /// </summary>
        public static string ValidUntilMessage {
            get {
                return ResourceManager.GetString(m.cr(759938796), resourceCulture);
            }
        }

        /// <summary>
        /// The VD_ entries include three base/1 pairs, each fetched separately.
        /// </summary>
        public static string VD_MySharedFilesDirName {
            get {
                return ResourceManager.GetString(m.cr(759928699), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of VD_MySharedFilesDirName.
        /// </summary>
        public static string VD_MySharedFilesDirName1 {
            get {
                return ResourceManager.GetString(m.cr(759924944), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with VD_OthersSharedFilesDirName1 at 759924525.
        /// </summary>
        public static string VD_OthersSharedFilesDirName {
            get {
                return ResourceManager.GetString(m.cr(759950850), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of VD_OthersSharedFilesDirName.
        /// </summary>
        public static string VD_OthersSharedFilesDirName1 {
            get {
                return ResourceManager.GetString(m.cr(759924525), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with VD_Root1 at 759932656.
        /// </summary>
        public static string VD_Root {
            get {
                return ResourceManager.GetString(m.cr(759926053), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of VD_Root.
        /// </summary>
        public static string VD_Root1 {
            get {
                return ResourceManager.GetString(m.cr(759932656), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923086).
        /// </summary>
        public static string VD_WriteOperationDenied {
            get {
                return ResourceManager.GetString(m.cr(759923086), resourceCulture);
            }
        }

        /// <summary>
        /// The VerbalStatus entries, three in all, are separate labels.
        /// </summary>
        public static string VerbalStatusAnalyzing {
            get {
                return ResourceManager.GetString(m.cr(759944081), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759946348).
        /// </summary>
        public static string VerbalStatusIdle {
            get {
                return ResourceManager.GetString(m.cr(759946348), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947030).
        /// </summary>
        public static string VerbalStatusTransferring {
            get {
                return ResourceManager.GetString(m.cr(759947030), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759942874).
        /// </summary>
        public static string VersionDisabledMessage {
            get {
                return ResourceManager.GetString(m.cr(759942874), resourceCulture);
            }
        }

        /// <summary>
        /// Pairs with VersionInfoWindowTitle1 at 759905201.
        /// </summary>
        public static string VersionInfoWindowTitle {
            get {
                return ResourceManager.GetString(m.cr(759941009), resourceCulture);
            }
        }

        /// <summary>
        /// Counterpart of VersionInfoWindowTitle.
        /// </summary>
        public static string VersionInfoWindowTitle1 {
            get {
                return ResourceManager.GetString(m.cr(759905201), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759930915).
        /// </summary>
        public static string Versioning_Title {
            get {
                return ResourceManager.GetString(m.cr(759930915), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939453).
        /// </summary>
        public static string VersionIsExpired {
            get {
                return ResourceManager.GetString(m.cr(759939453), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948798).
        /// </summary>
        public static string View {
            get {
                return ResourceManager.GetString(m.cr(759948798), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949641).
        /// </summary>
        public static string VssErrorMessage {
            get {
                return ResourceManager.GetString(m.cr(759949641), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923400).
        /// </summary>
        public static string Weekly {
            get {
                return ResourceManager.GetString(m.cr(759923400), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949441).
        /// </summary>
        public static string WeeklyRepeat {
            get {
                return ResourceManager.GetString(m.cr(759949441), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759925315).
        /// </summary>
        public static string WeeksInDays {
            get {
                return ResourceManager.GetString(m.cr(759925315), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938636).
        /// </summary>
        public static string WelcomeInfoMessage {
            get {
                return ResourceManager.GetString(m.cr(759938636), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759954482).
        /// </summary>
        public static string WelcomeMessage {
            get {
                return ResourceManager.GetString(m.cr(759954482), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938484).
        /// </summary>
        public static string WelcomeWindowTitle {
            get {
                return ResourceManager.GetString(m.cr(759938484), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939855).
        /// </summary>
        public static string WF_Text {
            get {
                return ResourceManager.GetString(m.cr(759939855), resourceCulture);
            }
        }

        /// <summary>
        /// The WFGP_ block runs to WFGP_UnableToDeleteFile and supplies text only.
        /// </summary>
        public static string WFGP_AttentionMessage {
            get {
                return ResourceManager.GetString(m.cr(759941204), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759947252).
        /// </summary>
        public static string WFGP_CloseOpenedLaterConfirmDeleteWindow {
            get {
                return ResourceManager.GetString(m.cr(759947252), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945542).
        /// </summary>
        public static string WFGP_CloseOpenedLaterConfirmRenameWindow {
            get {
                return ResourceManager.GetString(m.cr(759945542), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759934039).
        /// </summary>
        public static string WFGP_CloseOpenedLaterSelectAddWindow {
            get {
                return ResourceManager.GetString(m.cr(759934039), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759922940).
        /// </summary>
        public static string WFGP_ConfirmDeleteFiles {
            get {
                return ResourceManager.GetString(m.cr(759922940), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759948127).
        /// </summary>
        public static string WFGP_ConfirmDownloadCrashRecovery {
            get {
                return ResourceManager.GetString(m.cr(759948127), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759929902).
        /// </summary>
        public static string WFGP_ConfirmDownloadWithOverwrite {
            get {
                return ResourceManager.GetString(m.cr(759929902), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759938552).
        /// </summary>
        public static string WFGP_CrashRecoveryTitle {
            get {
                return ResourceManager.GetString(m.cr(759938552), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759945741).
        /// </summary>
        public static string WFGP_DownloadQueryTitle {
            get {
                return ResourceManager.GetString(m.cr(759945741), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759950011).
        /// </summary>
        public static string WFGP_RestoreDescription {
            get {
                return ResourceManager.GetString(m.cr(759950011), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759937382).
        /// </summary>
        public static string WFGP_UnableToDeleteFile {
            get {
                return ResourceManager.GetString(m.cr(759937382), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902983).
        /// </summary>
        public static string WhenComputerIsIdleFor {
            get {
                return ResourceManager.GetString(m.cr(759902983), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759926831).
        /// </summary>
        public static string WhenDifferentialBackupNotPossible {
            get {
                return ResourceManager.GetString(m.cr(759926831), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903797).
        /// </summary>
        public static string WhichBackupWizardQuestion {
            get {
                return ResourceManager.GetString(m.cr(759903797), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759952785).
        /// </summary>
        public static string WpfInitializationSplashText {
            get {
                return ResourceManager.GetString(m.cr(759952785), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759944526).
        /// </summary>
        public static string Write {
            get {
                return ResourceManager.GetString(m.cr(759944526), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759955296).
        /// </summary>
        public static string WrongBackupFileTypeInfo {
            get {
                return ResourceManager.GetString(m.cr(759955296), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759902918).
        /// </summary>
        public static string WrongCredentialsInfo {
            get {
                return ResourceManager.GetString(m.cr(759902918), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759903644).
        /// </summary>
        public static string WrongEmail {
            get {
                return ResourceManager.GetString(m.cr(759903644), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759923379).
        /// </summary>
        public static string WrongGUIPrincipalError {
            get {
                return ResourceManager.GetString(m.cr(759923379), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759949375). UW_Yes is a separate entry.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString(m.cr(759949375), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759941909).
        /// </summary>
        public static string YourAccount {
            get {
                return ResourceManager.GetString(m.cr(759941909), resourceCulture);
            }
        }

        /// <summary>
        /// A separate entry from YourFilesAreSafe below. The caller decides which one to show.
        /// </summary>
        public static string YourFilesAreNotSafe {
            get {
                return ResourceManager.GetString(m.cr(759941752), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759932297).
        /// </summary>
        public static string YourFilesAreSafe {
            get {
                return ResourceManager.GetString(m.cr(759932297), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759939093).
        /// </summary>
        public static string YourPlanMessage {
            get {
                return ResourceManager.GetString(m.cr(759939093), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text for m.cr(759943808).
        /// </summary>
        public static string YourVersion {
            get {
                return ResourceManager.GetString(m.cr(759943808), resourceCulture);
            }
        }

        /// <summary>
        /// The last property. Like every other one, it returns null if the entry is absent in the
        /// culture chain and throws only when the resources themselves cannot be found or the entry
        /// is not a string.
        /// </summary>
        public static string ZipFileDecompressErrorInfo {
            get {
                return ResourceManager.GetString(m.cr(759946567), resourceCulture);
            }
        }
    }
}
