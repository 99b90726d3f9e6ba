/*
 * Holds fixed GUIDs used as identifiers, string constants with the same values for some of them,
 * and a helper that renders a GUID as a C-style structure initializer. Only const strings can be
 * used where C# needs a compile-time constant, such as an attribute argument, which a static Guid
 * field cannot supply. Each string constant equals the Guid field of matching name, and
 * ApiSecuredInterfaceStr pairs with ApiSecuredInterfaceFactory. Changing a value means changing
 * both.
 */
using System;

namespace galraRix
{
	public class BrandingGuids
	{
		/// <summary>
		/// new Guid(string) parses the hyphenated form case-insensitively, so upper and lower case
		/// hex digits give the same value. A malformed string would make the type initializer fail,
		/// since every field here is set by a static initializer.
		/// </summary>
		public static Guid VirtualDrive = new Guid(@"D1AE4496-FC86-4584-B156-5C018D217F92");
		public static Guid ContextMenu = new Guid(@"5E2121EE-0300-11D4-8D3B-444553540000");
        public static Guid SynchronizedOverlay = new Guid("08AD9864-E486-4cdb-8781-D507026CF5D7");
        public static Guid SynchronizationPendingOverlay = new Guid("08AD9864-E486-4cdb-8781-D507026CF5D6");
        public static Guid IB24Marker = new Guid("31143382-DE51-4c8d-A002-7E8EAF40A690");
        public static Guid IB24ColumnProvider = new Guid("063378B8-B253-4194-AB8D-588D0D4BF269");
        public static Guid IB24ShellView = new Guid("6AE3313F-F08A-4137-9D4C-608595F66C94");

	    public static Guid QuickLaunchShortcut = new Guid("6E052E2A-2FDA-4ab1-87CD-5630E13720FC");
	    /// <summary>
	    /// Some values differ from another only in the last hex digit, as AppDataCaltario and
	    /// AppDataCaltarioOther do. They are still distinct GUIDs.
	    /// </summary>
	    public static Guid AppDataCaltario = new Guid(@"B83C4996-31FD-43F7-95F4-6DFEDD578766");
	    public static Guid AppDataCaltarioOther = new Guid(@"B83C4996-31FD-43F7-95F4-6DFEDD578767");
	    public static Guid PendingTransfers = new Guid(@"C8F46241-AEF9-4482-BC98-C9B2977D60A0");
	    public static Guid ExecuteLocally = new Guid(@"F4D08822-AFE9-4e40-B4E2-911672B7CDA3");

        public static Guid ProgramFilesCaltario = new Guid(@"7ACBBC4D-30DF-4C98-BF4D-0EFAEF853BCB");
        public static Guid ProgramFilesCaltarioProduct = new Guid(@"7ACBBC4D-30DF-4C98-BF4D-0EFAEF853BCC");
        public static Guid ExecAndDlls = new Guid(@"719DDD0B-F677-43e4-83E8-189CC4086D23");
        public static Guid Dlls32 = new Guid(@"A9AEB2A7-AA1F-4EF7-866C-F4E6F033B5CD");
        public static Guid Dlls64 = new Guid(@"4B29C53E-CD62-42EC-ACD9-7751E563E0AF");
        public static Guid Service = new Guid(@"C1D0913A-4D68-41c1-A436-0847F5E9FF5A");
        public static Guid AutoUpdater = new Guid(@"8E036D52-FB5C-4EBC-98F0-034F7BE91417");
        public static Guid Shell64 = new Guid(@"E2B7976F-6FCF-4889-8956-87FD9824E3EC");
        public static Guid Shell32 = new Guid(@"B082C401-14EF-4963-A524-861828F310E8");
        public static Guid Starters = new Guid(@"925890CE-8531-4723-B63F-8DC2F63C2A5E");
        public static Guid GacProgramFiles = new Guid(@"17784B7A-8CF9-4C02-BFCD-FC4B23B0A35F");
        
        public static Guid ApiComTlb = new Guid(@"8A258914-C771-421E-AB2B-B0A126E11929");
        public static Guid ApiComRegasm = new Guid(@"17784B7A-8CF9-4D02-BFCD-FC4B23B0A35E");
        public static Guid ApiGac = new Guid(@"17784B7A-8CF9-4C02-BFCD-FC4B23B0A35E");

        public static Guid DesktopAppShortcut = new Guid(@"6E052E2A-2FDA-4ab1-87CD-5630E13720FB");
        public static Guid DesktopVDShortcut = new Guid(@"19F8D708-4BD9-4e62-9B0D-14E580E48D13");
        public static Guid MenuStartShortcut = new Guid(@"53233172-7C2E-4876-ADDE-85DDB9B0CF18");
        public static Guid OverlayEntries = new Guid(@"647891C6-6F19-463b-907B-2FE88E1FE0DB");
        public static Guid RegistryApplicationSettings = new Guid(@"48586120-D3EF-4cf8-83EA-E4FFEEDCF335");
        public static Guid Autorun = new Guid(@"48940A90-2A2A-01CA-BAAB-E8624094A560");

        public static Guid UpgradeCode = new Guid(@"ca07bd56-d2e1-4809-a46e-3e5ddee84e93");

        public static Guid ApiInterface = new Guid("E3C5CB32-8712-4606-8153-8F1454CC097D");
        public static Guid ApiFactoryInterface = new Guid("19C12725-06CC-4DD7-8626-DBC8B6B6A49D");
        public static Guid ApiFactory = new Guid("49BF02D1-93FE-4704-9CDF-EDCFB7AE6500");
        public static Guid ApiSecuredInterfaceFactory = new Guid("81266F96-51AB-4918-982B-72CBF6EFCC08");

        public static Guid INetItemInfo = new Guid("6A448E26-2F50-4E35-AEE6-E7DDE41CF2F1");
        public static Guid NetFolderInfo = new Guid("F2D70059-C1FA-4A01-B5E9-7803A169F22D");
        public static Guid NetFileInfo = new Guid("AF6BC04C-F781-4EFE-A3B5-A06365632C3F");

        public static Guid IFileVersion = new Guid("7C981E31-D6F4-4166-B36A-C512D6805718");
        public static Guid FileVersion = new Guid("A75DD4A5-5738-4CAD-B077-5F39BFAA0E9C");

        public static Guid ApiWrapper = new Guid("DEEC6440-C867-474E-A1F8-A6F6AFA130C3");
        
        /// <summary>
        /// Holds the same value as ApiInterface, written again rather than derived from it, so an
        /// edit to one must be repeated in the other.
        /// </summary>
        public const string ApiInterfaceStr = "E3C5CB32-8712-4606-8153-8F1454CC097D";
        public const string ApiFactoryInterfaceStr = "19C12725-06CC-4DD7-8626-DBC8B6B6A49D";
        public const string ApiFactoryStr = "49BF02D1-93FE-4704-9CDF-EDCFB7AE6500";
        /// <summary>
        /// Pairs with ApiSecuredInterfaceFactory, whose name differs.
        /// </summary>
        public const string ApiSecuredInterfaceStr = "81266F96-51AB-4918-982B-72CBF6EFCC08";

        public const string INetItemInfoStr = "6A448E26-2F50-4E35-AEE6-E7DDE41CF2F1";
        public const string NetFolderInfoStr = "F2D70059-C1FA-4A01-B5E9-7803A169F22D";
        public const string NetFileInfoStr = "AF6BC04C-F781-4EFE-A3B5-A06365632C3F";

        public const string IFileVersionStr = "7C981E31-D6F4-4166-B36A-C512D6805718";
        public const string FileVersionStr = "A75DD4A5-5738-4CAD-B077-5F39BFAA0E9C";

        public const string ApiWrapperStr = "DEEC6440-C867-474E-A1F8-A6F6AFA130C3";

        /// <summary>
        /// Format "N" gives 32 lowercase hex digits without hyphens or braces. The substrings split
        /// them 8, 4, 4 and then eight pairs of 2, matching the three integer fields and the
        /// eight-byte array of the GUID structure. Example: ApiWrapper, whose N form is
        /// deec6440c867474ea1f8a6f6afa130c3, yields { 0xdeec6440, 0xc867, 0x474e, { 0xa1, 0xf8,
        /// 0xa6, 0xf6, 0xaf, 0xa1, 0x30, 0xc3 } }.
        /// </summary>
        public static string ToVerboseForm(Guid g)
        {
            var raw = g.ToString("N");
            // Doubled braces in the format string produce literal braces, while a single brace
            // around a number is a placeholder.
            return String.Format("{{ 0x{0}, 0x{1}, 0x{2}, {{ 0x{3}, 0x{4}, 0x{5}, 0x{6}, 0x{7}, 0x{8}, 0x{9}, 0x{10} }} }}",
                raw.Substring(0, 8), raw.Substring(8, 4), raw.Substring(12, 4), raw.Substring(16, 2), raw.Substring(18, 2),
                raw.Substring(20, 2), raw.Substring(22, 2), raw.Substring(24, 2), raw.Substring(26, 2), raw.Substring(28, 2),
                raw.Substring(30, 2));
        }

    }
}
