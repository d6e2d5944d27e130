using System;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The HTML Help (hhctrl.ocx) calls that HelpWrapper makes. HelpWrapper calls them only when the
	/// help file exists; otherwise it shows its "help unavailable" message.
	/// </summary>
	internal sealed class HelpInterop
	{
		private const int HH_DISPLAY_TOPIC = 0x0000;
		private const int HH_DISPLAY_TOC = 0x0001;
		private const int HH_DISPLAY_INDEX = 0x0002;
		private const int HH_DISPLAY_SEARCH = 0x0003;
		private const int HH_KEYWORD_LOOKUP = 0x000D;
		private const int HH_CLOSE_ALL = 0x0012;
		private const int HH_ALINK_LOOKUP = 0x0013;

		private HelpInterop()
		{
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct HH_AKLINK
		{
			public int cbStruct;
			public bool fReserved;
			public string pszKeywords;
			public string pszUrl;
			public string pszMsgText;
			public string pszMsgTitle;
			public string pszWindow;
			public bool fIndexOnFail;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct HH_FTS_QUERY
		{
			public int cbStruct;
			public bool fUniCodeStrings;
			public string pszSearchQuery;
			public int iProximity;
			public bool fStemmedSearch;
			public bool fTitleOnly;
			public bool fExecute;
			public string pszWindow;
		}

		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode)]
		private static extern IntPtr HtmlHelp(int hwndCaller, string pszFile, int uCommand, ref HH_AKLINK data);

		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode)]
		private static extern IntPtr HtmlHelp(int hwndCaller, string pszFile, int uCommand, ref HH_FTS_QUERY data);

		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode)]
		private static extern IntPtr HtmlHelp(int hwndCaller, string pszFile, int uCommand, string data);

		[DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode)]
		private static extern IntPtr HtmlHelp(int hwndCaller, string pszFile, int uCommand, int data);

		internal static void HtmlHelp_AlinkLookup(int hwnd, string file, ref HH_AKLINK link)
		{
			link.cbStruct = Marshal.SizeOf(typeof(HH_AKLINK));
			HtmlHelp(hwnd, file, HH_ALINK_LOOKUP, ref link);
		}

		internal static void HtmlHelp_KeywordLookup(int hwnd, string file, ref HH_AKLINK link)
		{
			link.cbStruct = Marshal.SizeOf(typeof(HH_AKLINK));
			HtmlHelp(hwnd, file, HH_KEYWORD_LOOKUP, ref link);
		}

		internal static void HtmlHelp_DisplaySearch(int hwnd, string file, ref HH_FTS_QUERY query)
		{
			query.cbStruct = Marshal.SizeOf(typeof(HH_FTS_QUERY));
			HtmlHelp(hwnd, file, HH_DISPLAY_SEARCH, ref query);
		}

		internal static void HtmlHelp_DisplayIndex(int hwnd, string file, string keyword)
		{
			HtmlHelp(hwnd, file, HH_DISPLAY_INDEX, keyword);
		}

		internal static void HtmlHelp_DisplayTOC(int hwnd, string file)
		{
			HtmlHelp(hwnd, file, HH_DISPLAY_TOC, 0);
		}

		internal static void HtmlHelp_DisplayTopic(int hwnd, string file)
		{
			HtmlHelp(hwnd, file, HH_DISPLAY_TOPIC, 0);
		}

		internal static void HtmlHelp_CloseAll()
		{
			HtmlHelp(0, null, HH_CLOSE_ALL, 0);
		}
	}
}
