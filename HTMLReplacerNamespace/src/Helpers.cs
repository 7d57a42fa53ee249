/*
 * Turns code-generator page templates into previewable HTML and formats design-time values for
 * them, all through static members of one helper class. A caller sets Project, and Translations
 * through InitTranslations, before anything else, since nearly every method reads project
 * properties, paths or resources from it. Page text flows through PerormAllReplacing, which
 * resolves script includes, root and master-page paths, {res:...} translations, inline ClientI18N
 * scripts, styles and menu control IDs, then injects helper scripts once GeneratePage has set
 * NeedIncludes. Value formatting runs FormatDefaultValue into FormatValue and then the date,
 * numeric (Tokenize, MatchCondition, Compare) or boolean formatters, while GetQuery opens the
 * component's connection to fetch design-time data. Many problems are appended to ID.WarningMsg or
 * ID.ErrorMsg and logged rather than thrown.
 */
#region Common Using

using System;
using System.Text;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;

using CCOPTIONSLib;
using CCPROJECTLib;
using CCDB;

using SQLCREATORLib;

#endregion Common Using

namespace HTMLReplacerNamespace
{
	/// <summary>
	/// Holds only static state, so everything set here (Project, NeedIncludes, GeneratedPages) is
	/// shared by all callers until it is reassigned.
	/// </summary>
	[ComVisible(false)]
	internal class Helpers
	{
		/// <summary>
		/// Set to true by GeneratePage once any page has needed code generation, and never cleared
		/// in this class; while it is false, ScriptInsert returns its input unchanged.
		/// </summary>
		public static bool NeedIncludes;
		/// <summary>
		/// Paths of pages already generated; GeneratePage checks and adds to this list, so each
		/// path is generated at most once while the list is kept.
		/// </summary>
		public static List<string> GeneratedPages = new List<string>();
		/// <summary>
		/// Backing store for NavigatorItemsForRemove, filled lazily on first read.
		/// </summary>
		private static List<string> _navigatorItemsForRemove = new List<string>();
		private static List<string> _sorterItemsForRemove = new List<string>();

		/// <summary>
		/// Project being previewed; it must be assigned before almost any other member is called,
		/// because they read its path, properties, pages, resources and connections.
		/// </summary>
		public static CCProject Project;
		/// <summary>
		/// Source of the warning and error texts; filled by InitTranslations.
		/// </summary>
		public static Translations Translations;

		/// <summary>
		/// Uses the application's "Paths/Components" option as the key passed to
		/// Translations.GetTranslation, so Project must already be set.
		/// </summary>
		public static void InitTranslations()
		{
			string Languages = Convert.ToString(((OptionsData)Project.Application.options).get_item("Paths", "Components"));
			Translations = Translations.GetTranslation(Languages);
		}
		/// <summary>
		/// Fills the list with four navigator state names the first time it is read, or whenever a
		/// caller has emptied it. The same list instance is returned each time, so changes a caller
		/// makes are seen by every later reader.
		/// </summary>
		public static List<string> NavigatorItemsForRemove {
			get {
				if (_navigatorItemsForRemove.Count == 0) {
					_navigatorItemsForRemove.Add("First_On");
					_navigatorItemsForRemove.Add("Prev_On");
					_navigatorItemsForRemove.Add("Next_Off");
					_navigatorItemsForRemove.Add("Last_Off");
				}
				return _navigatorItemsForRemove;
			}
		}
		/// <summary>
		/// Same lazy pattern as NavigatorItemsForRemove, with two sorter state names.
		/// </summary>
		public static List<string> SorterItemsForRemove {
			get {
				if (_sorterItemsForRemove.Count == 0) {
					_sorterItemsForRemove.Add("Asc_Off");
					_sorterItemsForRemove.Add("Desc_On");
				}
				return _sorterItemsForRemove;
			}
		}

		/// <summary>
		/// Returns the directory part of a file path with trailing backslashes removed, e.g.
		/// "C:\proj\site.ccs" gives "C:\proj"; callers append "\" themselves.
		/// </summary>
		public static string GetFolderName(string fileName)
		{
			string path = System.IO.Path.GetDirectoryName(fileName);
			return NormalizePath(path);
		}

		/// <summary>
		/// Strips every trailing backslash, so "C:\a\\" becomes "C:\a"; forward slashes are kept.
		/// </summary>
		public static string NormalizePath(string path)
		{
			string result_path = path;
			while (result_path.EndsWith("\\")) {
				result_path = result_path.Remove(result_path.Length - 1);
			}
			return result_path;
		}

		/// <summary>
		/// Resolves a master page reference to a backslash path. With the {CCS_PathToMasterPage}
		/// placeholder, the project's design folder is used; otherwise the reference is taken
		/// relative to the content page's folder, falling back to the project folder.
		/// </summary>
		public static string GetMPPath(string masterPageRelativePath, string pathToContentPage)
		{
			string mp_path = masterPageRelativePath;

			if (mp_path.Contains("{CCS_PathToMasterPage}")) {
				// Builds project folder + designFolder + defaultDesign, adding a backslash only
				// before non-empty parts. Example: a project at C:\proj\site.ccs with designFolder
				// "designs/" and defaultDesign "basic" gives C:\proj\designs\basic.
				string project_folder = GetFolderName(Project.Path);
				string raw_design_folder = Project.getProperty("designFolder");
				string design_folder = (raw_design_folder ?? "").TrimEnd('\\').TrimEnd('/');
				string raw_def_design = Project.getProperty("defaultDesign") ?? "";

				string def_design;
				string mp_path1;

				// A default design of exactly "/" means the design sits directly in the project
				// folder, and the design folder is not added.
				if (raw_def_design == "/") {
					mp_path1 = project_folder;
				} else {
					def_design = raw_def_design.TrimEnd('\\').TrimEnd('/');

					mp_path1 = project_folder + (string.IsNullOrEmpty(design_folder) ? "" : "\\")
							+ design_folder + (string.IsNullOrEmpty(def_design) ? "" : "\\") + def_design;
				}

				mp_path = mp_path.Replace("{CCS_PathToMasterPage}", mp_path1);
			} else {
				// pathToContentPage is used only in this branch, so callers that pass the
				// placeholder, as PerormAllReplacing does, may pass an empty page path.
				mp_path = GetFolderName(pathToContentPage) + "\\" + masterPageRelativePath;
				// The project-folder fallback is taken without checking that this path exists.
				if (!File.Exists(mp_path))
					mp_path = GetFolderName(Project.Path) + "\\" + masterPageRelativePath;
			}
			// Any forward slashes left in the reference or coming from the project properties
			// become backslashes.
			return mp_path.Replace("/", "\\");
		}

		/// <summary>
		/// Replaces {CCS_PathToMasterPage} in a component's markup with the folder of the master
		/// page set on the nearest Panel ancestor. The markup comes back unchanged when it has no
		/// placeholder, when no such Panel is found before the Page, or when the Panel's masterPage
		/// value itself uses the placeholder.
		/// </summary>
		public static string ReplaceMstrPgPlcHldrInComponent(CCComponent component, string componentStr)
		{
			if (componentStr.IndexOf("{CCS_PathToMasterPage}") == -1)
				return componentStr;

			CCComponent parentComponent = GetParentCompByType(component, "Panel");
			if (parentComponent == null)
				return componentStr;

			string mp_path = parentComponent.getProperty("masterPage");
			if (string.IsNullOrEmpty(mp_path))
				return componentStr;

			if (mp_path.IndexOf("{CCS_PathToMasterPage}") != -1)
				return componentStr;

			ICCPage compPage = GetComponentPage(component);

			string pathToContentPage = compPage != null ? compPage.Path : Project.Path;
			// Example: masterPage "MasterPages/Main.html" on a page at C:\proj\Sub\p.ccp resolves
			// to C:\proj\Sub\MasterPages\Main.html when that file exists, which gives
			// "C:/proj/Sub/MasterPages/" with a trailing slash.
			mp_path = GetFolderName(GetMPPath(mp_path, pathToContentPage)).Replace("\\", "/") + "/";

			return componentStr.Replace("{CCS_PathToMasterPage}", mp_path);
		}

		/// <summary>
		/// Splits siteLanguage at the first hyphen, so "en-US" gives lang "en" and country "US".
		/// The lookup order is project (lang, country), project (lang only), application (lang,
		/// country), then application (lang only); the result is null if none exists.
		/// replaceTranslations repeats this lookup inline.
		/// </summary>
		public static ResLanguage getCurrentLanguage()
		{
			string lang = Convert.ToString(Project.getProperty("siteLanguage"));
			string country = "";

			if (lang.IndexOf("-") != -1) {
				country = lang.Substring(lang.IndexOf("-") + 1);
				lang = lang.Substring(0, lang.IndexOf("-"));
			}

			ResLanguage rlang = Project.Resources.Languages.get_ItemByLangAndCountry(lang, country);
			if ((rlang == null) && (!string.IsNullOrEmpty(country)))
				rlang = Project.Resources.Languages.get_ItemByLangAndCountry(lang, "");

			if (rlang == null)
				rlang = Project.Application.Resources.Languages.get_ItemByLangAndCountry(lang, country);

			if ((rlang == null) && (!string.IsNullOrEmpty(country)))
				rlang = Project.Application.Resources.Languages.get_ItemByLangAndCountry(lang, "");

			return rlang;
		}

		/// <summary>
		/// Fills {res:key} tokens from the site language found by the same lookup as
		/// getCurrentLanguage. Empty input, or no language found, leaves the text unchanged.
		/// </summary>
		public static string replaceTranslations(string htmltofix)
		{
			string result_html = htmltofix;

			string lang = Convert.ToString(Project.getProperty("siteLanguage"));
			string country = "";

			if (lang.IndexOf("-") != -1) {
				country = lang.Substring(lang.IndexOf("-") + 1);
				lang = lang.Substring(0, lang.IndexOf("-"));
			}

			ResLanguage rlang = Project.Resources.Languages.get_ItemByLangAndCountry(lang, country);
			if ((rlang == null) && (!string.IsNullOrEmpty(country)))
				rlang = Project.Resources.Languages.get_ItemByLangAndCountry(lang, "");

			if (rlang == null)
				rlang = Project.Application.Resources.Languages.get_ItemByLangAndCountry(lang, country);

			if ((rlang == null) && (!string.IsNullOrEmpty(country)))
				rlang = Project.Application.Resources.Languages.get_ItemByLangAndCountry(lang, "");

			if (!string.IsNullOrEmpty(result_html) && (rlang != null)) {
				// Only the language part is written, so "en-US" writes "en".
				result_html = result_html.Replace("{res:CCS_LanguageID}", lang);

				Regex reg1 = new Regex("<script.+ClientI18N.+</script>", RegexOptions.IgnoreCase);
				Match match_clientI18N = reg1.Match(result_html);
				result_html.Remove(match_clientI18N.Index, match_clientI18N.Length);

				Regex reg2 = new Regex(@"{res:([^}]+)}", RegexOptions.IgnoreCase);
				MatchCollection matches = reg2.Matches(result_html);

				// Replacing from the last match back keeps the Index of earlier matches valid,
				// since each replacement changes the length of the text after it.
				for (int i = matches.Count - 1; i >= 0; i--) {
					Match r = matches[i];
					string r_value = r.Value;
					// Drops the 5-character "{res:" prefix and the closing brace, so "{res:Title}"
					// gives key "Title". A key with no translation keeps its whole token.
					string r_key = r_value.Substring(5, r_value.Length - 6).Trim();
					object trans_item = rlang.Translations.get_ItemByKey(r_key);
					string transl_str = r.Value;
					if (trans_item != null) {
						transl_str = ((IResTranslation)trans_item).Value;
					}
					result_html = result_html.Remove(r.Index, r.Length);
					result_html = result_html.Insert(r.Index, transl_str);
				}
			}
			return result_html;
		}

		/// <summary>
		/// Replaces each ClientI18N script tag with an inline script holding the text of the
		/// referenced file, working from the last tag back so match indexes stay valid. A tag whose
		/// file reference cannot be resolved or found is replaced by an empty string.
		/// </summary>
		public static string ScriptPaths(string htmlToFix)
		{
			Regex reg2 = new Regex("<script ([^>]+)ClientI18N([^>]+)></script>", RegexOptions.IgnoreCase);
			MatchCollection match_script = reg2.Matches(htmlToFix);
			string projectFolder = GetFolderName(Project.Path);

			for (int i = match_script.Count - 1; i >= 0; i--) {
				Match r = match_script[i];
				string script_txt = "";

				// The file name runs from "file=" to the first ".js" found after it; the loop
				// steps past any ".js" that occurs earlier in the tag.
				int file_ind = r.Value.IndexOf("file=");
				if (file_ind != -1) {
					int js_ind = 0;
					while (js_ind != -1 && js_ind < file_ind)
						js_ind = r.Value.IndexOf(".js", js_ind += 1);

					if (js_ind != -1) {
						// Example: a tag containing file=i18n.js yields "i18n.js", which is then
						// taken relative to the project folder.
						string email_js_file = r.Value.Substring(file_ind, js_ind - file_ind + 3).Substring(5);

						string js_file_path = projectFolder + "\\" + email_js_file;
						if (File.Exists(js_file_path)) {
							script_txt = "<script language=\"JavaScript\" type=\"text/javascript\">\n";
							string script_file_text = File.ReadAllText(js_file_path);

							// With formatting.txt present, the file text is added only when a line
							// starts with the current language's CCS_LocaleID followed by "|", and
							// that whole line replaces {res:CCS_FormatInfo}. If no line matches,
							// the tag becomes an empty script element.
							if (File.Exists(projectFolder + "\\formatting.txt")) {
								string[] arJSFileSettings = File.ReadAllLines(projectFolder + "\\formatting.txt");
								ResLanguage currLang = getCurrentLanguage();
								foreach (string sJSFileSettings in arJSFileSettings) {
									if (sJSFileSettings.StartsWith(((IResTranslation)currLang.Translations.get_ItemByKey("CCS_LocaleID")).Value + "|")) {
										script_file_text = script_file_text.Replace("{res:CCS_FormatInfo}", sJSFileSettings);
										script_txt += script_file_text;
										break;
									}
								}
							} else {
								script_txt += script_file_text;
							}
							script_txt += "\n</script>";
						} else {
							// A missing file only adds a warning; the tag is still replaced, with
							// an empty string.
							ID.WarningMsg += Translations.GetString("MESSAGE_SCRIPT_FILE_NOT_FOUND").GetParametrizedString(js_file_path) + "\r\n";
						}
					}
				}
				htmlToFix = htmlToFix.Remove(r.Index, r.Length);
				htmlToFix = htmlToFix.Insert(r.Index, script_txt);
			}

			return htmlToFix;
		}

		/// <summary>
		/// Runs the page-level replacement chain in a fixed order. Script includes come first
		/// because they emit {page:pathToRoot} tokens that the next step resolves, and paths are
		/// resolved before translations. ScriptInsert runs last so its tags land in the finished
		/// head. pageCurrentPath should use forward slashes, since ReplacePath adds "/" after it.
		/// </summary>
		public static string PerormAllReplacing(string htmlToFix, string pageCurrentPath)
		{
			string rootPath = GetFolderName(Project.Path).Replace("\\", "/");
			string newPageCurrentPath = "";

			newPageCurrentPath = ReplaceScriptIncludes(htmlToFix);
			newPageCurrentPath = ReplacePath(newPageCurrentPath, "{page:pathToRoot}", rootPath);
			newPageCurrentPath = ReplacePath(newPageCurrentPath, "{page:PathToCurrentPage}", pageCurrentPath);
			// The placeholder branch of GetMPPath ignores the content-page path, so the empty
			// string passed here is never read.
			newPageCurrentPath = ReplacePath(newPageCurrentPath, "{CCS_PathToMasterPage}", GetMPPath("{CCS_PathToMasterPage}", "").Replace("\\", "/"));
			newPageCurrentPath = replaceTranslations(newPageCurrentPath);
			newPageCurrentPath = ScriptPaths(newPageCurrentPath);
			newPageCurrentPath = ReplaceStyles(newPageCurrentPath);
			newPageCurrentPath = MenuReplaser(newPageCurrentPath);
			newPageCurrentPath = ScriptInsert(newPageCurrentPath);

			return newPageCurrentPath;
		}

		/// <summary>
		/// Expands {page:scriptIncludes} into one script tag per listed file, in list order, each
		/// src prefixed by {page:pathToRoot} for the caller to resolve.
		/// </summary>
		private static string ReplaceScriptIncludes(string resultHTML)
		{
			string scriptIncludes = "\n";
			scriptIncludes += "{js/jquery/jquery.js}";
			scriptIncludes += "{js/jquery/event-manager.js}";
			scriptIncludes += "{js/jquery/selectors.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.core.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.widget.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.datepicker.js}";
			scriptIncludes += "{js/jquery/datepicker/ccs-date-timepicker.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.mouse.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.slider.js}";
			scriptIncludes += "{js/jquery/slider/ccs-slider.js}";
			scriptIncludes += "{js/jquery/external/jquery.mousewheel.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.button.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.spinner.js}";
			scriptIncludes += "{js/jquery/spinner/ccs-numeric-up-down.js}";
			scriptIncludes += "{js/jquery/external/jquery.cookie.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.tabs.js}";
			scriptIncludes += "{js/jquery/tab/ccs-tabs.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.autocomplete.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.dialog.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.draggable.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.menu.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.position.js}";
			scriptIncludes += "{js/jquery/ui/jquery.ui.resizable.js}";
			scriptIncludes += "{js/jquery/autocomplete/ccs-autocomplete.js}";
			scriptIncludes += "{js/jquery/autofill/ccs-auto-fill.js}";
			scriptIncludes += "{js/jquery/datasheetview/ccs-data-sheet-view.js}";
			scriptIncludes += "{js/jquery/dependentlistbox/ccs-dependent-listbox.js}";
			scriptIncludes += "{js/jquery/dialog/ccs-dialog.js}";
			scriptIncludes += "{js/jquery/updatepanel/ccs-update-panel.js}";

			// Braces become tag parts before the {page:pathToRoot} prefix is added; in the other
			// order the prefix's own braces would be turned into tag text.
			scriptIncludes = scriptIncludes.Replace("{", "<script src=\"");
			scriptIncludes = scriptIncludes.Replace("}", "\" type=\"text/javascript\"></script>\r\n");

			// Example: "{js/jquery/jquery.js}" becomes <script
			// src="{page:pathToRoot}js/jquery/jquery.js" type="text/javascript"></script>.
			scriptIncludes = scriptIncludes.Replace("js/jquery", "{page:pathToRoot}js/jquery");

			return resultHTML.Replace("{page:scriptIncludes}", scriptIncludes);
		}

		/// <summary>
		/// Turns a Panel's BEGIN/END comment markers into a div whose id is the PathID property, or
		/// the component name when PathID is empty; other component types pass through unchanged.
		/// The markers are found by component name, not by PathID.
		/// </summary>
		public static string PanelToDiv(ICCComponent subComponent, string panelResStr)
		{
			if (subComponent.Type != "Panel")
				return panelResStr;

			string panelName = subComponent.getProperty("PathID");
			if (string.IsNullOrEmpty(panelName))
				panelName = subComponent.Name;

			panelResStr = panelResStr.Replace("<!-- BEGIN Panel " + subComponent.Name + " -->", "<div id=\"" + panelName + "\">");
			panelResStr = panelResStr.Replace("<!-- END Panel " + subComponent.Name + " -->", "</div>");
			return panelResStr;
		}

		/// <summary>
		/// An unset defaultStyle turns {CCS_Style} into an empty string.
		/// </summary>
		public static string ReplaceStyles(string htmlToFix)
		{
			string strSytle = Project.getProperty("defaultStyle") ?? "";
			return htmlToFix.Replace("{CCS_Style}", strSytle);
		}

		/// <summary>
		/// Splices each item's NewString over StartIdx..EndIdx after sorting with
		/// ReplaceInfoComparer. The indexes refer to the string as it was, so they stay valid only
		/// if later ranges are applied first and no ranges overlap. An out-of-range index is logged
		/// and rethrown.
		/// </summary>
		public static string ReplaceItemsInStr(string str, List<ReplaceInfo> replaceInfo)
		{
			string resultStr = str;
			replaceInfo.Sort(new ReplaceInfoComparer(-1));
			try {
				foreach (ReplaceInfo replaceItem in replaceInfo) {
					string startStr = resultStr.Substring(0, replaceItem.StartIdx);
					string endStr = resultStr.Substring(replaceItem.EndIdx);

					resultStr = startStr + replaceItem.NewString + endStr;
				}
			} catch (Exception ex) {
				Logger.Log("ReplaceItemsInStr::ERROR:" + ex.Message);
				throw ex;
			}
			return resultStr;
		}

		/// <summary>
		/// The tag is used as a case-insensitive regular expression. Every match becomes newStr
		/// plus "/", so "{page:pathToRoot}js/x.js" with root "C:/proj" gives "C:/proj/js/x.js".
		/// Matches are handled from the end so indexes stay stable.
		/// </summary>
		public static string ReplacePath(string resultStr, string strTagToReplace, string newStr)
		{
			Regex reg = new Regex(strTagToReplace, RegexOptions.IgnoreCase);

			MatchCollection match = reg.Matches(resultStr);

			for (int i = match.Count - 1; i >= 0; i--) {
				Match r = match[i];
				resultStr = resultStr.Remove(r.Index, r.Length);
				resultStr = resultStr.Insert(r.Index, newStr + "/");
			}
			return resultStr;
		}

		/// <summary>
		/// Walks Parent links from the component itself upward and returns null when no Page is
		/// found.
		/// </summary>
		public static ICCPage GetComponentPage(CCComponent component)
		{
			for (ICCBase item = component; item != null; item = item.Parent) {
				if (item.Type == "Page")
					return (ICCPage)item;
			}
			return null;
		}
		/// <summary>
		/// Converts a designer mask to a .NET pattern, then formats the time. AM/PM markers are
		/// first written as "AI_"/"PI_" so that no M reaches the pattern as a month specifier, and
		/// "I_" is swapped for "M" after formatting, so "tt" before noon prints "AM". preVal 1
		/// keeps date parts only, 2 keeps time parts only, and 0 keeps both.
		/// </summary>
		public static string FormatCurrentDate(DateTime time, string mask, int preVal)
		{
			string additionalFormat = GetFormatFromMT(mask, preVal);
			additionalFormat = additionalFormat.Replace("tt", (time.Hour >= 0 && time.Hour < 12) ? "AI_" : "PI_");
			additionalFormat = additionalFormat.Replace("t", (time.Hour >= 0 && time.Hour < 12) ? "I_" : "P");
			return FormatSimpleDate(time, preVal, additionalFormat).Replace("I_", "M");
		}
		/// <summary>
		/// Four fixed patterns are checked first, and an empty format gives "True"/"False". Any
		/// other format is split on ';', with the first part used for true and the second for
		/// false; false gives "" when there is no second part. Example: "On;Off" with false gives
		/// "Off".
		/// </summary>
		public static string FormatBool(bool value, string format)
		{

			switch (format) {
				case "Yes;No":
					if (value) return "Yes";
					return "No";
				case "Yes;":
					if (value) return "Yes";
					return "";
				case "Y;N":
					if (value) return "Y";
					return "N";
				case "1;0":
					if (value) return "1";
					return "0";
				default:
					break;
			}

			if (string.IsNullOrEmpty(format)) {
				if (!value) return "False";
				return "True";
			}

			string[] boolSplit = format.Split(new char[] { ';' });
			if (boolSplit.Length > 0) {
				if (value) return boolSplit[0];//true

				if (boolSplit.Length > 1) return boolSplit[1];//false

				return "";
			}

			if (!value) return "False";
			return "True";//Standard
		}

		/// <summary>
		/// Closes every open project page whose lowercased path is not in pagesList, so list
		/// entries must be lowercase to keep a page open. The collection is 1-based and shrinks on
		/// each close, which is why the index steps back. A failure on one page is logged, and the
		/// remaining pages are still tried.
		/// </summary>
		public static void ClosePages(List<string> pagesList)
		{
			try {
				for (int i = 1; i <= Project.pages.Count; i++) {
					CCPage cur_page = (CCPage)Project.pages[i];
					string cur_page_path = cur_page.Path.ToLower();
					if (!(pagesList.Contains(cur_page_path))) {
						try {
							Project.pages.close(cur_page);
							i -= 1; //because we close already current page and the count of pages decreased
						} catch (Exception ex) {
							Logger.Log("Error while closing page::" + cur_page.Name);
						}
					}
				}
			} catch (Exception ex) {
				Logger.Log("Error while closing pages::" + ex.Message + " " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Parses the value as an int or a double and formats it with a custom pattern rebuilt from
		/// the designer format by Tokenize, using the separators Tokenize returns. Unparsable input
		/// comes back unchanged (for doubles a warning is also added), and when no sub-format
		/// applies the value falls back to "#,###.######".
		/// </summary>
		public static string FormatNumericValue(string defaultValue, string propDataFormat, string typeData)
		{
			object objValue;
			bool bNegativeValue = false;
			// A clone is used because NumberFormatInfo.CurrentInfo is read-only and the separators
			// are changed below.
			NumberFormatInfo numberInfoClone = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();

			if (typeData.ToLower() == "integer") {
				int intValue;

				if (!int.TryParse(defaultValue, out intValue))
					return defaultValue;

				// Any value below 1, including 0 and fractions, sets this flag; the value is
				// multiplied by the sub-format's multiplier at index 7 only when the flag is set.
				if (intValue < 1)
					bNegativeValue = true;
				objValue = intValue;
			} else {
				double doubleValue;

				try {
					doubleValue = Convert.ToDouble(defaultValue, numberInfoClone);
				} catch (Exception ex) {
					ID.WarningMsg += (string)Translations.GetString("MESSAGE_UNABLE_TO_CONVERT_BASE_VALUE") + "\r\n";
					return defaultValue;
				}

				if (doubleValue < 1)
					bNegativeValue = true;
				objValue = doubleValue;
			}

			string decimalSep = "";
			string groupSep = "";
			object[] tokenizedFormat = Tokenize(propDataFormat, defaultValue, typeData, out decimalSep, out groupSep);
			numberInfoClone.NumberDecimalSeparator = !string.IsNullOrEmpty(decimalSep) ? decimalSep : NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
			numberInfoClone.NumberGroupSeparator = !string.IsNullOrEmpty(groupSep) ? groupSep : NumberFormatInfo.CurrentInfo.NumberGroupSeparator;

			if (tokenizedFormat != null) {
				string col = (string)tokenizedFormat[9];
				List<string> frontPart = (List<string>)tokenizedFormat[5];
				List<string> aftePart = (List<string>)tokenizedFormat[6];
				// Builds the literal text before the digits, then "{0:", the integer digits with a
				// grouping comma, ".", the fraction digits and "}", then the trailing literals.
				// Example: "#,##0.00" gives left tokens #,#,#,0 and right tokens 0,0, so the
				// pattern is "{0:#,##0.00}".
				propDataFormat = Concat(frontPart, true) + "{0:" + Concat(frontPart, false, true) + "." + Concat(aftePart, false) + "}" + Concat(aftePart, true);
				defaultValue = !string.IsNullOrEmpty(propDataFormat) ? string.Format(numberInfoClone, propDataFormat, (objValue is double ? (((double)objValue)) : (((int)objValue))) * (bNegativeValue ? (int)tokenizedFormat[7] : 1)) : objValue.ToString();
				// A colour given in square brackets in the format wraps the result in a coloured
				// span.
				if (!string.IsNullOrEmpty(col))
					return "<span style=\"color: " + col + "\">" + defaultValue + "</span>";
			} else {
				if (objValue is int) {
					defaultValue = string.Format(numberInfoClone, "{0:#,###.######}", objValue);
				} else if (objValue is double) {
					double dVal = (double)(objValue);
					defaultValue = string.Format(numberInfoClone, "{0:#,###.######}", dVal);
				}
			}
			return defaultValue;
		}

		/// <summary>
		/// Splits a ';'-separated designer format into positional sub-formats at positions 0-3 and
		/// decimal and group separators at positions 4 and 5. It returns the tokens of the first
		/// sub-format that applies, or null. The result holds, in order: true, decimal present,
		/// decimal separator, grouping present, group separator, left tokens, right tokens,
		/// multiplier, true, colour, and brackets present.
		/// </summary>
		public static object[] Tokenize(string strFormat, string value, string typeData, out string desimalSep, out string periodSeparator)
		{
			desimalSep = "";
			periodSeparator = "";
			//parameters description
			string strFormatTmp = strFormat;
			// Color			-- number
			// Decimals		-- number if exists, -1 if not exists
			// Decimals separator
			// Periods		-- number if exists, -1 if not exists
			// Periods separator
			// Left part tokens
			// Right part tokens
			// Multyplier		-- number
			// True if we had tokenized somthing, and not return copy of value
			// Format settings formats for some value
			object[] tokenizedValue;

			string[] arrSubFormats = strFormatTmp.Split(new char[] { ';' });
			List<string> arrSubFormat = new List<string>();
			List<int> typeSubFormat = new List<int>();

			//main array has 6 items. 4 for format and 2 specific!
			string decimalSeparator = "";
			string periodSeparator1 = "";

			int numSubFormat = arrSubFormats.Length;
			int n = 0;

			// Empty positions are skipped, so later sub-formats move up in the list; their place
			// in the positive, negative and zero order is counted among the non-empty ones only.
			if (arrSubFormats[0] != "") {
				typeSubFormat.Add(0); //to know the subformat type
				n += 1;//to know the subformat index
				arrSubFormat.Add(arrSubFormats[0]);
			}
			if (numSubFormat > 1 && arrSubFormats[1] != "") {
				typeSubFormat.Add(1); //to know the subformat type
				n += 1; //to know the subformat index
				arrSubFormat.Add(arrSubFormats[1]);
			}
			if (numSubFormat > 2 && arrSubFormats[2] != "") {
				typeSubFormat.Add(2); //to know the subformat type
				arrSubFormat.Add(arrSubFormats[2]);
				n += 1; //to know the subformat index
			}
			if (numSubFormat > 3 && arrSubFormats[3] != "") {
				typeSubFormat.Add(3); //to know the subformat type
				arrSubFormat.Add(arrSubFormats[3]);
				n += 1; //to know the subformat index
			}
			int decimalSepInd = 4;
			int periodSepInd = 5;
			// With more than seven parts, the parts from index 4 up to three before the end are
			// added as further sub-formats, and the separators are read from the third- and
			// second-to-last parts.
			if (numSubFormat > 7) {
				decimalSepInd = numSubFormat - 3;
				periodSepInd = numSubFormat - 2;
				for (int i = 4; i < numSubFormat - 3; i++) {
					typeSubFormat.Add(i);
					arrSubFormat.Add(arrSubFormats[i]);
					n += 1;
				}
			}

			if (numSubFormat > decimalSepInd && arrSubFormats[decimalSepInd] != "")
				desimalSep = decimalSeparator = arrSubFormats[decimalSepInd];
			if (numSubFormat > periodSepInd && arrSubFormats[periodSepInd] != "")
				periodSeparator = periodSeparator1 = arrSubFormats[periodSepInd];

			int arrSFCounts = arrSubFormat.Count;
			int scTypeSubFormat = 0;
			n = 0;

			for (; n < arrSFCounts; n++) {
				strFormat = arrSubFormat[n];
				int countChars = strFormat.Length;
				List<string> left = new List<string>();
				List<string> right = new List<string>();
				bool isDecimalExists = false, isPeriodExists = false;
				string col = "", condition = "", stringForReplace = "";
				int multyplier = 1;
				bool containsBrackets = false;
				for (int i = 0; i < countChars; i++) {
					char c = strFormat[i];
					int inL = -1;
					// '#' and '0' are digit tokens. Literal text gathered before one is stored as
					// its own token, on the left before a '.' and on the right after it.
					if (c == '#') {
						inL = 1;
					} else if (c == '0') {
						inL = 0;
					} else if (c == ',') {
						isPeriodExists = true;
					} else if (c == '.') {
						// A second '.' in one sub-format makes the whole format invalid, and null
						// is returned.
						if (!isDecimalExists)
							isDecimalExists = true;
						else
							return null;
					} else if (c == '\\') {
						// A backslash escapes the next character. An escaped '#' or '0' keeps its
						// backslash so that Concat can tell it from a digit token and restore it
						// as literal text.
						if ((i + 1) != countChars) {
							i++;
							string cmp = strFormat[i].ToString();
							if (cmp == "#")
								cmp = "\\#";
							else if (cmp == "0")
								cmp = "\\0";

							stringForReplace += cmp;
						} else {
							stringForReplace += "\\";
						}
					} else if (c == '[') {
						// The colour in "[colour]" runs up to the first "]" in the sub-format; a
						// missing "]" makes the format invalid.
						int closedT = strFormat.IndexOf("]");
						if (closedT != -1) {
							col = strFormat.Substring(i + 1, closedT - i - 1);
							i = closedT;
						} else {
							return null;
						}
					} else if (c == '{') {
						// The condition in "{condition}" runs up to the first "}". The sub-format
						// then applies only when MatchCondition accepts the value, e.g. "{$ >
						// 100}".
						int closedB = strFormat.IndexOf("}");
						if (closedB != -1) {
							condition = strFormat.Substring(i + 1, closedB - i - 1);
							i = closedB;
						} else {
							return null;
						}
					} else if (c == '%') {
						// Each '%' multiplies the value by 100 when FormatNumericValue applies the
						// multiplier, and the '%' stays in the output as literal text.
						multyplier *= 100;
						stringForReplace += "%";
					} else if (c == '(') {
						containsBrackets = true;
						stringForReplace += "(";
					} else {
						stringForReplace += strFormat[i];
					}
					if (inL != -1) {
						if (isDecimalExists) {
							if (stringForReplace.Length > 0) {
								right.Add(stringForReplace);
								stringForReplace = "";
							}
							right.Add(c.ToString());
						} else {
							if (stringForReplace.Length > 0) {
								left.Add(stringForReplace);
								stringForReplace = "";
							}
							left.Add(c.ToString());
						}
					}
				}
				//now check rest stringForReplace
				if (stringForReplace.Length > 0) {
					if (isDecimalExists) {
						right.Add(stringForReplace);
					} else {
						left.Add(stringForReplace);
					}
				}

				//set the separators data to return variable
				if ((decimalSeparator != "" || periodSeparator1 != "")) {
					// Separators given in the format mark decimals and grouping as present for
					// every sub-format.
					if (!(decimalSeparator == "")) {
						isDecimalExists = true;
					}
					if (!(periodSeparator1 == "")) {
						isPeriodExists = true;
					}
				}

				// The right list is the same instance that the padding below extends, so the
				// padding shows up in the returned array.
				tokenizedValue = new object[] {
                        (true), (isDecimalExists), decimalSeparator, isPeriodExists,
                        periodSeparator1, left, right, multyplier, (true), col, (containsBrackets)
                    };

				//if just one format item set for subformat, like '#,###'
				if (right.Count == 1) {
					// With a single right-hand token, ten optional '#' digits are added: "0.0"
					// becomes "0.0##########", which allows up to eleven decimals.
					for (int i = 0; i < 10; i++)
						right.Add("#");
				}
				//if we have a condition
				if (!string.IsNullOrEmpty(condition)) {
					// A sub-format whose condition fails is skipped without advancing the
					// positional counter, so conditional sub-formats never take a positive,
					// negative or zero slot.
					if (MatchCondition(condition, value, typeData))
						return tokenizedValue;
					else
						continue;
				}

				// Without a condition, a lone sub-format applies to every value. Otherwise the
				// position of the sub-format decides: the first applies
				// to positive values, the second to negative, the third to zero. The fourth never
				// matches here, so a value falling through all of them yields null.
				if (arrSFCounts == 1 ||
                    (scTypeSubFormat == 0 && MatchCondition("$ > 0", value, typeData)) ||
                    (scTypeSubFormat == 1 && MatchCondition("$ < 0", value, typeData)) ||
                    (scTypeSubFormat == 2 && MatchCondition("$ == 0", value, typeData)))//hide characters for type_subformat = 3
					return tokenizedValue;

				scTypeSubFormat += 1;
			}
			return null;
		}

		/// <summary>
		/// Formats a design-time default by data type. Dates, the three numeric types and booleans
		/// are handled; other types and empty values come back unchanged.
		/// </summary>
		public static string FormatValue(string defaultValue, string propDataFormat, string propDataType)
		{
			if (!string.IsNullOrEmpty(defaultValue)) {
				switch (propDataType) {
					case "Date":
						DateTime curentTime = DateTime.Now;
						switch (defaultValue) {
							// CurrentDate and CurrentTime fall back to the culture's short date or
							// short time text when there is no format, while CurrentDateTime
							// always goes through FormatCurrentDate.
							case "CurrentDate":
								if (string.IsNullOrEmpty(propDataFormat))
									defaultValue = curentTime.ToShortDateString();
								else
									defaultValue = FormatCurrentDate(curentTime, propDataFormat, 1);
								break;
							case "CurrentTime":
								if (string.IsNullOrEmpty(propDataFormat))
									defaultValue = curentTime.ToShortTimeString();
								else
									defaultValue = FormatCurrentDate(curentTime, propDataFormat, 2);
								break;
							case "CurrentDateTime":
								defaultValue = FormatCurrentDate(curentTime, propDataFormat, 0);
								break;
							default:
								// A value that cannot be parsed as a date is returned as it is.
								if (DateTime.TryParse(defaultValue, out curentTime))
									defaultValue = FormatCurrentDate(curentTime, propDataFormat, 0);
								break;
						}
						break;
					case "Float":
					case "Single":
					case "Integer":
						defaultValue = FormatNumericValue(defaultValue, propDataFormat, propDataType);
						break;
					case "Boolean":
						bool bValue;
						// Besides "true"/"false", the pairs yes/no, y/n and 1/0 are accepted in
						// any case; any other text is returned unformatted.
						if (bool.TryParse(defaultValue, out bValue) == false) {
							if (defaultValue.ToLower() == "yes" || defaultValue.ToLower() == "no")
								bValue = defaultValue.ToLower() == "yes";
							else if (defaultValue.ToLower() == "y" || defaultValue.ToLower() == "n" || defaultValue == "")
								bValue = (defaultValue.ToLower() == "y");
							else if (defaultValue.ToLower() == "1" || defaultValue.ToLower() == "0")
								bValue = (defaultValue.ToLower() == "1");
							else
								return defaultValue;
						}
						defaultValue = String.IsNullOrEmpty(propDataFormat) ? bValue.ToString() : FormatBool(bValue, propDataFormat);
						break;
				}
			}
			return defaultValue;
		}

		/// <summary>
		/// Returns null for an empty value. A value wrapped in double quotes is a literal and is
		/// returned without its quotes, and a value containing a {res:...} token is only
		/// translated, not formatted.
		/// </summary>
		public static string FormatDefaultValue(string defaultValue, string propDataType, string propDataFormat)
		{
			if (!string.IsNullOrEmpty(defaultValue)) {
				if (defaultValue.StartsWith("\"") && defaultValue.EndsWith("\"")) {
					defaultValue = defaultValue.Substring(1, defaultValue.Length - 2);
					return defaultValue;
				}

				Regex rg_res = new Regex("{res:([^}]+)}", RegexOptions.IgnoreCase);
				if (rg_res.IsMatch(defaultValue)) {
					defaultValue = replaceTranslations(defaultValue);
					return defaultValue;
				}

				defaultValue = FormatValue(defaultValue, propDataFormat, propDataType);
			} else
				return null;
			return defaultValue;
		}

		/// <summary>
		/// Markers built here have the same form that GetComponentPosition and PanelToDiv search
		/// for, so the spacing must match the templates exactly.
		/// </summary>
		public static string BeginComponentStr(string componentType, string componentName)
		{
			return "<!-- BEGIN " + componentType + " " + componentName + " -->";
		}

		public static string EndComponentStr(string componentType, string componentName)
		{
			return "<!-- END " + componentType + " " + componentName + " -->";
		}

		public static string BeginComponentStr(string componentType)
		{
			return "<!-- BEGIN " + componentType + " -->";
		}

		public static string EndComponentStr(string componentType)
		{
			return "<!-- END " + componentType + " -->";
		}

		/// <summary>
		/// True when the index lies after the start of the first "&lt;head&gt;" and no later than
		/// the start of the first "&lt;/head&gt;", compared case-insensitively. A head tag that
		/// carries attributes is not found, which gives false.
		/// </summary>
		public static bool IndexInsideHeadTag(string contentStr, int componentStartIndex)
		{
			int start_index = contentStr.ToLower().IndexOf("<head>");
			int end_index = contentStr.ToLower().IndexOf("</head>");

			if (start_index == -1)
				return false;

			if ((start_index < componentStartIndex) && (componentStartIndex <= end_index))
				return true;

			return false;
		}

		/// <summary>
		/// Only names containing a space change: surrounding backticks are removed and square
		/// brackets are added where missing, so "`order id`" becomes "[order id]".
		/// </summary>
		public static string NormalizeName(string name)
		{
			if (name.Contains(" ")) {
				name = name.Trim('`');
				if (!name.StartsWith("[")) name = "[" + name;
				if (!name.EndsWith("]")) name = name + "]";
			}
			return name;
		}

		/// <summary>
		/// Unrecognized text such as "maybe" gives false, and a null value throws at ToLower.
		/// </summary>
		public static bool ParseBoolValue(string strValue)
		{
			bool bValue;
			if (bool.TryParse(strValue, out bValue))
				return bValue;

			switch (strValue.ToLower()) {
				case "yes":
				case "true":
				case "1":
				case "y":
					return true;
				case "no":
				case "false":
				case "0":
				case "n":
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Empty and "dynamic" count as visible; everything else goes through ParseBoolValue, so
		/// unknown text means hidden.
		/// </summary>
		public static bool IsVisible(string visibleProperty)
		{
			if (string.IsNullOrEmpty(visibleProperty))
				return true;

			if (visibleProperty.ToLower() == "dynamic")
				return true;

			return ParseBoolValue(visibleProperty);
		}

		/// <summary>
		/// Adds helper script tags to the page head once code generation has run (NeedIncludes).
		/// The search for "&lt;/head&gt;" is case-sensitive, and a page without it is returned
		/// unchanged.
		/// </summary>
		public static string ScriptInsert(string HTMLForFix)
		{
			if (!NeedIncludes)
				return HTMLForFix;

			if (Project.getProperty("language") == "C#InMotion") {
				string project_path = GetFolderName(Project.Path);

				int headEndInd = HTMLForFix.IndexOf("</head>");
				if (headEndInd == -1)
					return HTMLForFix;

				// All tags go in at the same index, so each one lands before the previous one and
				// they appear in the reverse of this order. A script already named in the page, or
				// missing on disk, is not added; a missing one adds a warning.
				foreach (string scriptName in new[] { "InMotionPageHelper.js", "DatePicker.js", "Functions.js" }) {
					if (!HTMLForFix.Contains(scriptName)) {
						string script_path = project_path + "\\" + scriptName;

						if (!File.Exists(script_path)) {
							ID.WarningMsg += Translations.GetString("MESSAGE_SCRIPT_FILE_NOT_FOUND").GetParametrizedString(script_path) + "\r\n";
						} else {
							string script = "<script language=\"JavaScript\" src=\"" + script_path.Replace("\\", "/") + "\" type=\"text/javascript\" ></script>\r\n";
							HTMLForFix = HTMLForFix.Insert(headEndInd, script);
						}
					}
				}
			}

			if (Project.getProperty("language") == "CFML") {
				string project_path = GetFolderName(Project.Path);

				int headEndInd = HTMLForFix.IndexOf("</head>");
				if (headEndInd == -1)
					return HTMLForFix;

				try {
					// Only the first match is checked. Since '.' does not match a newline, the
					// match stays on one line; when it names Functions.js, the whole match is
					// replaced with one tag for the project's Functions.js, even if that file is
					// missing.
					Regex reg1 = new Regex(@"<script.*>.*</script>", RegexOptions.IgnoreCase);
					Match match = reg1.Match(HTMLForFix);
					if (match.Success && match.Value.Contains("Functions.js")) {
						string js_file_path = project_path + "\\Functions.js";
						if (!File.Exists(js_file_path))
							ID.WarningMsg += Translations.GetString("MESSAGE_SCRIPT_FILE_NOT_FOUND").GetParametrizedString(js_file_path) + "\r\n";
						string script = "<script language=\"JavaScript\" src=\"" + js_file_path.Replace("\\", "/") + "\" type=\"text/javascript\" ></script>\r\n";
						HTMLForFix = HTMLForFix.Replace(match.Value, script);
					}
				} catch (ArgumentException ex) {
					//New Regex(...) will throw ArgumentException if a reg expression has uncorrect format
				}
			}
			return HTMLForFix;
		}

		/// <summary>
		/// Runs a full project generation at most once, when any helper script the preview needs is
		/// missing from the project folder.
		/// </summary>
		public static void PerformCodeGeneration()
		{
			string project_path = GetFolderName(Project.Path);

			foreach (string scriptName in ((Project.getProperty("language") == "C#InMotion") ? new[] { "InMotionPageHelper.js", "DatePicker.js", "Functions.js" } : new[] { "DatePicker.js", "Functions.js" })) {
				string script_path = project_path + "\\" + scriptName;
				if (!File.Exists(script_path)) {
					Project.generate();
					break;
				}
			}
		}

		/// <summary>
		/// Skips the current page while it is shown in code design mode, and skips pages already in
		/// GeneratedPages. Otherwise, when the page holds a component that needs scripts, it
		/// triggers project and page generation and records the page path.
		/// </summary>
		public static void GeneratePage(ICCPage page)
		{
			if ((page == Project.CurrentPage) &&
              (page.DesignMode == DesignMode.ccDesignMode_Code)) {
				return;
			}

			if (GeneratedPages.Contains(page.Path)) {
				return;
			}

			if (NeedGeneration(page)) {
				NeedIncludes = true;
				PerformCodeGeneration();
				page.generate();
				GeneratedPages.Add(page.Path);
			}
		}

		/// <summary>
		/// For C#InMotion projects, replaces each &lt;%# GetControl("Name").ClientID %&gt;
		/// expression with "NameContainer", working from the last match back.
		/// </summary>
		public static string MenuReplaser(string HTMLForFix)
		{
			if (Project.getProperty("language") == "C#InMotion") {
				Regex reg = new Regex("<%# GetControl\\(\"([^}]+)\"\\)\\.ClientID %>", RegexOptions.IgnoreCase);

				MatchCollection match = reg.Matches(HTMLForFix);

				for (int i = match.Count - 1; i >= 0; i--) {
					Match r = match[i];
					string curName = "";
					if (r.Groups.Count > 1)
						curName = r.Groups[1].Value + "Container";
					HTMLForFix = HTMLForFix.Remove(r.Index, r.Length);
					HTMLForFix = HTMLForFix.Insert(r.Index, curName);
				}
			}
			return HTMLForFix;
		}

		/// <summary>
		/// Finds a component's BEGIN..END marker block in the parent markup, using the markers as
		/// case-insensitive regular expressions. A position is returned only when there is exactly
		/// one BEGIN and one END, and the range runs from the start of BEGIN to the end of END;
		/// otherwise the result holds -1, -1 and an empty string.
		/// </summary>
		public static ReplaceInfo GetComponentPosition(string componentName, string componentType, string parentComponentStr)
		{
			ReplaceInfo bodyInfo = new ReplaceInfo(-1, -1, "");
			string bodyStartTag = BeginComponentStr(componentType, componentName);
			string bodyEndTag = EndComponentStr(componentType, componentName);

			Regex regStart = new Regex(bodyStartTag, RegexOptions.IgnoreCase);
			Regex regEnd = new Regex(bodyEndTag, RegexOptions.IgnoreCase);

			MatchCollection matchStart = regStart.Matches(parentComponentStr);
			MatchCollection matchEnd = regEnd.Matches(parentComponentStr);

			// if we haven't this comonents in our template
			// then it is not Exception
			if (matchStart.Count == 0 || matchEnd.Count == 0)
				return bodyInfo;

			// if we haven't several comments tags in our template
			// then it is also not Exception. This is non-correct template.
			if (matchStart.Count == 1 && matchEnd.Count == 1) {
				int startBodyInd = matchStart[0].Index;
				int endBodyInd = matchEnd[0].Index + matchEnd[0].Length;

				return new ReplaceInfo(startBodyInd, endBodyInd, parentComponentStr.Substring(startBodyInd, endBodyInd - startBodyInd));
			}
			return bodyInfo;
		}

		/// <summary>
		/// Checks only that neither index is past strLen; negative indexes pass.
		/// </summary>
		public static bool CheckControlPosition(int start, int end, int strLen)
		{
			if (strLen < start || strLen < end)
				return false;
			return true;
		}

		/// <summary>
		/// Every match of the case-insensitive pattern becomes newValue, applied from the end so
		/// earlier indexes hold.
		/// </summary>
		public static string ReplaceByRegEx(string regExp, string sourceStr, string newValue)
		{
			Regex reg = new Regex(regExp, RegexOptions.IgnoreCase);
			MatchCollection match = reg.Matches(sourceStr);

			for (int i = match.Count - 1; i >= 0; i--) {
				Match r = match[i];
				sourceStr = sourceStr.Remove(r.Index, r.Length);
				sourceStr = sourceStr.Insert(r.Index, newValue);
			}
			return sourceStr;
		}

		/// <summary>
		/// Searches by each item's FieldName, not by dictionary key, and returns the first hit in
		/// enumeration order, or null.
		/// </summary>
		public static GridInfoItem GetFieldInfoByName(string fieldName, Dictionary<string, GridInfoItem> dataInfo)
		{
			foreach (KeyValuePair<string, GridInfoItem> gridInfoItem in dataInfo)
				if (gridInfoItem.Value.FieldName == fieldName)
					return gridInfoItem.Value;
			return null;
		}

		/// <summary>
		/// The collection is 1-based, hence the +1. Returns the field's alias, or fieldName itself
		/// when the field is absent or its alias is empty.
		/// </summary>
		public static string GetAlias(ICCCollection fields, string fieldName)
		{
			for (int fieldsCounter = 0; fieldsCounter < fields.Count; fieldsCounter++) {
				CCBase collectionField = (CCBase)fields[fieldsCounter + 1];
				string name = collectionField.getProperty("fieldName");
				if (name == fieldName) {
					string alias = collectionField.getProperty("alias");
					if (string.IsNullOrEmpty(alias))
						return fieldName;
					return alias;
				}
			}
			return fieldName;
		}

		/// <summary>
		/// Opens the component's connection and builds a Query over its table, SQL or stored
		/// procedure source to get design-time data. A connection problem adds a warning and a data
		/// problem adds an error; both return null.
		/// </summary>
		public static Query GetQuery(int pageSize, CCComponent component)
		{
			string componentType = component.getProperty("sourceType");
			string dataSource = component.getProperty("dataSource");
			Connections connections = (Connections)Project.connections;

			string connectionName = component.getProperty("connection");

			IConnection connection;
			try {
				// Open takes the project, so the component's connection name is passed through the
				// project's "connection" property, which keeps that value afterward.
				Project.putProperty("connection", connectionName);
				connection = connections.Open(Project);
			} catch (Exception ex) {
				ID.WarningMsg += Translations.GetString("MESSAGE_ERROR_OPEN_CONNECTION").GetParametrizedString(connectionName) + "\r\n";
				Logger.Log("GridParser.Parse::Unable to Open Connection '" + connectionName + "' ErrorMsg = '" + ex.Message + "'");
				return null;
			}
			if (connection == null || connection.State != ConnectionStates.Open) {
				ID.WarningMsg += Translations.GetString("MESSAGE_UNABLE_TO_OPEN_CONNECTION").GetParametrizedString(connectionName) + "\r\n";
				Logger.Log("GridParser.Parse::Unable to Open Connection '" + connectionName + "'");
				return null;
			}

			// For tables, the SQL is generated from the component XML and limited to pageSize
			// rows.
			if (componentType == "Table") {
				ISQLCreator sqlCreator = (ISQLCreator)connections.SQLCreator;
				sqlCreator.RowCount = pageSize;
				sqlCreator.component = component;
				sqlCreator.ZeroCounter();
				dataSource = sqlCreator.SQLQueryRunTimeFromXML(component, component.XML);
			}

			Query query;
			try {
				if (componentType == "Procedure") /*StoredProc*/{
					Logger.Log("GridParser.Parse::begin procedure open");

					string procName = component.getProperty("dataSource");
					int activeResultSet;
					// A missing or non-numeric activeResultSet selects result set 0.
					if (!int.TryParse(component.getProperty("activeResultSet"), out activeResultSet))
						activeResultSet = 0;
					string activeCollection = component.getProperty("activeCollection");

					connection.OpenSchema(OpenSchemaType.DBSchemaProcedures);

					var store_proc = connection.Procedures[procName];
					store_proc.OpenSchema();

					// Parameters come from the collection named by activeCollection, and only
					// names the procedure declares receive their designDefaultValue.
					var item_col1 = component.get_Collection(activeCollection);

					if (item_col1 != null) {
						for (int item_i = 1; item_i <= item_col1.Count; item_i++) {
							var item = (CCBase)item_col1[item_i];
							string param_name = item.getProperty("parameterName");
							if (store_proc.Parameters.Contains(param_name))
								store_proc.Parameters[param_name].Value = item.getProperty("designDefaultValue");
						}
					}

					store_proc.Execute();
					store_proc.SetActiveRecordSet(activeResultSet);

					query = new Query(store_proc);
					Logger.Log("GridParser.Parse::end procedure open");
				} else {
					Logger.Log("GridParser.Parse::begin sql or table");
					IDefSQL sql = connection.SQL;
					query = new Query(sql);
					sql.SQLStatment = dataSource;
					sql.ParameterType = (componentType != "SQL" ? SQLParameterType.SQLParameterFromTable : SQLParameterType.SQLParameterFromSQL);
					if (componentType == "SQL") {
						CCCollection parameters_col = component.get_Collection("SQLParameters");

						if ((parameters_col != null) && (parameters_col.Count > 0)) {
							for (int param_i = 1; param_i <= parameters_col.Count; param_i++) {
								CCBase item = (CCBase)parameters_col[param_i];
								string val = item.getProperty("designDefaultValue");
								if (val.Length == 0) {
									val = item.getProperty("defaultValue");
								}
								// Parameters are substituted as text into {variable} tokens, using
								// designDefaultValue or, when that is empty, defaultValue.
								dataSource = dataSource.Replace("{" + item.getProperty("variable") + "}", val);
							}

							sql.SQLStatment = dataSource;
						}

						sql.Prepare();
						sql.OpenSchemaDesign();
					} else {
						sql.OpenSchema();
					}
					// CCDB's DefSQL keeps a failed statement's error in Exception instead of throwing it.
					if (!string.IsNullOrEmpty(sql.Exception))
						throw new Exception(sql.Exception);

					Logger.Log("GridParser.Parse::end sql or table");
				}
			} catch (Exception ex) {
				ID.ErrorMsg += Translations.GetString("MESSAGE_UNABLE_TO_RECEIVE_DATA").GetParametrizedString(connectionName, ex.Message) + "\r\n";
				Logger.Log("GridParser.Parse::Unable to receive Grid data for Connection '" + connectionName + "'");
				return null;
			}
			return query;
		}

		/// <summary>
		/// Maps a parameter type to the data-type names that FormatValue switches on. Date,
		/// datetime and time all become "Date", and unknown types become "Text".
		/// </summary>
		public static string GetType(CCParameterTypes ccType)
		{
			CCParameterTypes localccParameterTypes = ccType;
			switch (localccParameterTypes) {
				case CCParameterTypes.CCText:
					return "Text";
				case CCParameterTypes.CCInteger:
					return "Integer";
				case CCParameterTypes.CCFloat:
					return "Float";
				case CCParameterTypes.CCSingle:
					return "Single";
				case CCParameterTypes.CCDate:
				case CCParameterTypes.CCDateTime:
				case CCParameterTypes.CCTime:
					return "Date";
				case CCParameterTypes.CCBoolean:
					return "Boolean";
				case CCParameterTypes.CCMemo:
					return "Memo";
				default:
					return "Text";
			}
		}

		/// <summary>
		/// True when any descendant is a ContentPlaceholder. It does not look inside Panels that
		/// set their own masterPage, since those placeholders belong to another master page.
		/// </summary>
		public static bool ContainsPlaceHolders(CCComponent panelComponent)
		{
			for (int i = 1; i <= panelComponent.components.Count; i++) {
				CCComponent subComponent = (CCComponent)panelComponent.components[i];

				if (subComponent.Type == "ContentPlaceholder")
					return true;

				if ((subComponent.Type == "Panel") && (!string.IsNullOrEmpty(subComponent.getProperty("masterPage"))))
					continue;

				if (Helpers.ContainsPlaceHolders(subComponent))
					return true;
			}
			return false;
		}

		/// <summary>
		/// For each direct child Panel, resolves the masterPage of that Panel and of each ancestor
		/// up to the Page against this page's path. It reports whether any result equals
		/// masterPagePath, using exact string equality.
		/// </summary>
		public static bool ContainsPHContent(CCComponent panelComponent, string masterPagePath)
		{
			ICCPage thisPage = GetComponentPage(panelComponent);
			for (int i = 1; i <= panelComponent.components.Count; i++) {
				CCComponent subComponent = (CCComponent)panelComponent.components[i];

				if (subComponent.Type == "Panel") {
					//check all parent cc controls for masterPage property
					for (CCComponent curComponent = subComponent; curComponent != null; curComponent = curComponent.Parent as CCComponent) {
						string cur_mp = curComponent.getProperty("masterPage");
						//check for match between current content placeholder and current master page
						String cur_page_path = thisPage.Path;
						String full_MP_path = GetMPPath(cur_mp, cur_page_path);
						if (full_MP_path == masterPagePath)
							return true;
						else if (curComponent.Type == "Page")
							break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds " WHERE " plus one condition per TableParameters item, or "" when there are none;
		/// trailing spaces are trimmed.
		/// </summary>
		public static string ParseWhereParameters(CCComponent component)
		{
			var item_col = component.get_Collection("TableParameters");

			if (item_col.Count == 0) return "";

			string whereCondition = " WHERE ";
			foreach (CCBase item in item_col) {
				string parsedItemStr = ParseWhereCondition(item_col, item);
				whereCondition += parsedItemStr;
			}
			return whereCondition.TrimEnd();
		}

		//generate sql where condition part from item collection
		private static string ParseWhereCondition(CCCollection items, CCBase item)
		{
			//add a field
			string query_condition = item.getProperty("field");

			//check if Use IS NULL
			if (Boolean.Parse(item.getProperty("useIsNull"))) {
				// With useIsNull true, the item becomes just "field IS NULL", with no brackets or
				// logic operator. useIsNull must read "True" or "False" in any case, or
				// Boolean.Parse throws.
				return query_condition + " IS NULL";
			}

			//generate the comparison operator
			query_condition += parseWhereConditionType(item.getProperty("searchConditionType"), item.getProperty("parameterSource"));

			//add close brackets
			if (!string.IsNullOrEmpty(item.getProperty("rightBrackets"))) {
				// Closing brackets are appended before the operator and opening brackets prefixed,
				// which mirrors the designer's bracket counts.
				int brackets_count = int.Parse(item.getProperty("rightBrackets"));
				if (brackets_count > 0)
					query_condition += (new string(')', brackets_count));
			}

			//unless it is the last parameter generate the logic operator
			if (items[items.Count] != item) {
				// Items are compared by reference with the collection's last element (1-based),
				// and that last element gets no logic operator.
				query_condition += (" " + item.getProperty("logicOperator") + " ");
			}

			//add open brackets
			if (!string.IsNullOrEmpty(item.getProperty("leftBrackets"))) {
				int brackets_count = int.Parse(item.getProperty("leftBrackets"));
				if (brackets_count > 0)
					query_condition = (new string('(', brackets_count)) + query_condition;
			}

			// Example: field "a", condition Equal, source "1", one left bracket, logic "AND", not
			// the last item gives "(a = 1  AND  ".
			return query_condition + " ";
		}

		/// <summary>
		/// Builds the operator text with the value inserted verbatim; the LIKE forms wrap it in
		/// quotes with % wildcards. An unknown condition gives a single space.
		/// </summary>
		public static string parseWhereConditionType(string condition, string value)
		{
			string condition_str = " ";
			switch (condition) {
				case "Equal":
					condition_str += ("= " + value);
					break;
				case "NotEqual":
					condition_str += ("<> " + value);
					break;
				case "LessThan":
					condition_str += ("< " + value);
					break;
				case "LessThanOrEqual":
					condition_str += ("<= " + value);
					break;
				case "GreaterThan":
					condition_str += ("> " + value);
					break;
				case "GreaterThanOrEqual":
					condition_str += (">= " + value);
					break;
				case "BeginsWith":
					condition_str += "like '" + value + "%'";
					break;
				case "NotBeginsWith":
					condition_str += "not like '" + value + "%'";
					break;
				case "EndsWith":
					condition_str += "like '%" + value + "'";
					break;
				case "NotEndsWith":
					condition_str += "not like '%" + value + "'";
					break;
				case "Contains":
					condition_str += "like '%" + value + "%'";
					break;
				case "NotContains":
					condition_str += "not like '%" + value + "%'";
					break;
				case "NotNull":
					condition_str += "IS NOT NULL";
					break;
				case "IsNull":
					condition_str += "IS NULL";
					break;
				default:
					condition_str = "";
					break;
			}
			return condition_str + " ";
		}

		/// <summary>
		/// Maps named formats to designer masks, then turns the mask into a .NET date pattern. "m"
		/// becomes "M" before "n" becomes "m", so month and minute do not collide. Example:
		/// GeneralDate gives M\/d\/yy hh\:mm\:ss tt.
		/// </summary>
		private static string GetFormatFromMT(string format, int preVal)
		{
			switch (format) {
				case "LongDate":
					format = "dddd, mmmm dd, yyyy";
					break;
				case "GeneralDate":
					format = "m/d/yy hh:nn:ss AM/PM";
					break;
				case "ShortDate":
					format = "m/d/yy";
					break;
				case "LongTime":
					format = "h:nn:ss AM/PM";
					break;
				case "ShortTime":
					format = "H:nn";
					break;
			}

			format = format.Replace("AM/PM", "tt");
			format = format.Replace("M/P", "t");
			format = format.Replace(":", "\\:");
			format = format.Replace("/", "\\/");
			format = format.Replace("m", "M");
			format = format.Replace("n", "m");

			// preVal 1 removes time letters and 2 removes date letters, then non-letters are
			// trimmed from both ends. Example: ShortDate with preVal 2 leaves only separators,
			// which trim to "", so FormatSimpleDate falls back to the short time text.
			if (preVal != 0) {
				if (preVal == 1) {
					format = format.Replace("m", "");
					format = format.Replace("s", "");
					format = format.Replace("h", "");
					format = format.Replace("H", "");
					format = format.Replace("h", "");
					format = format.Replace("t", "");
				} else {
					format = format.Replace("y", "");
					format = format.Replace("M", "");
					format = format.Replace("d", "");
				}
				while (format.Length > 0 && !char.IsLetter(format[0])) {
					format = format.Remove(0, 1);
				}
				while (format.Length > 0 && !char.IsLetter(format[format.Length - 1])) {
					format = format.Remove(format.Length - 1);
				}
			}
			return format;
		}

		private static string FormatSimpleDate(DateTime dateToFormat, int preVal, string mask)
		{
			if (string.IsNullOrEmpty(mask)) {
				if (preVal == 2)//ShortTime
					return dateToFormat.ToShortTimeString();
				if (preVal == 1)//ShortDate
					return dateToFormat.ToShortDateString();
				return dateToFormat.ToString(); //default date
			}

			// .NET would read a lone "m" or "d" as a standard format, so the "%" prefix forces the
			// custom meaning.
			if (mask == "m" || mask == "d")
				mask = "%" + mask;
			return String.Format("{0:" + mask + "}", dateToFormat);
		}

		private static string Concat(List<String> ar, bool letters)
		{
			return Concat(ar, letters, false);
		}

		/// <summary>
		/// With letters true, joins the literal tokens and restores escaped "\#" and "\0";
		/// otherwise joins the digit tokens. With isGrouSep, a comma is inserted three characters
		/// from the end, turning "###0" into "#,##0".
		/// </summary>
		private static string Concat(List<String> ar, bool letters, bool isGrouSep)
		{
			string result = "";
			foreach (string s in ar) {
				if (!letters) {
					if (s.StartsWith("#") || s.StartsWith("0")) result += s;
				}
				if (letters && !s.StartsWith("#") && !s.StartsWith("0")) result += s;
			}
			if (letters)
				result = result.Replace("\\#", "#").Replace("\\0", "0");
			if (isGrouSep && (result.Length > 3)) result = result.Insert(result.Length - 3, ",");
			return result;
		}

		/// <summary>
		/// Splits a condition into numbers, comparison operators and the value in place of '$'.
		/// Three tokens are compared once and five are compared twice as a range; any other count
		/// gives false. Example: "10 &lt; $ &lt;= 20" with value 15 gives 10, &lt;, 15, &lt;=, 20,
		/// and both checks are true. "=&lt;" and "=&gt;" are read as "&lt;=" and "&gt;=".
		/// </summary>
		private static bool MatchCondition(string condition, string value, string typeData)
		{
			List<String> args = new List<string>();
			for (int i = 0; i < condition.Length; i++) {
				if (Char.IsDigit(condition[i])) {
					int start = i;
					int ll = 0;
					for (; i < condition.Length && (condition[i] == '.' || Char.IsDigit(condition[i])); i++) {
						ll++;
					}
					args.Add(condition.Substring(start, ll));
				} else {
					if (condition[i] == '<' || condition[i] == '>' || condition[i] == '=') {
						if (i != condition.Length - 1) {
							if (condition[i + 1] == '=') {
								args.Add(condition[i] + "=");
								i++;
								continue;
							} else if (condition[i] == '=') {
								if (condition[i + 1] == '<' || condition[i + 1] == '>') {
									args.Add(condition[i + 1] + "=");
									i++;
									continue;
								}
							}
						}
						args.Add(condition[i].ToString());
					}
					if (condition[i] == '$')
						args.Add(value);
				}
			}
			//just compare value with number
			if (args.Count == 3) {
				return Compare(args[0], args[2], args[1], typeData);
			} else {
				if ((args.Count == 5)) {
					bool condFirstPart = Compare(args[0], args[2], args[1], typeData);
					condFirstPart &= Compare(args[2], args[4], args[3], typeData);
					return condFirstPart;
				}
			}
			return false;
		}

		/// <summary>
		/// For integer data, an unparsable A gives false and an unparsable B counts as 0. Otherwise
		/// each side is retried with '.' replaced by the culture's decimal separator before giving
		/// up.
		/// </summary>
		private static bool Compare(string A, string B, string op, string dataType)
		{
			int intValueA, intValueB;
			if (dataType.ToLower() == "integer") {
				//parsing int numbers
				if (!int.TryParse(A, out intValueA))
					return false;

				if (!int.TryParse(B, out intValueB))
					intValueB = 0;

				return Compare(intValueA, intValueB, op);
			}
        
			double valueA, valueB;
        
			if (!double.TryParse(A, out valueA)) {
				A = A.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
				if (!double.TryParse(A, out valueA))
					return false;
			}
        
			if (!double.TryParse(B, out valueB)) {
				B = B.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
				if (!double.TryParse(B, out valueB))
					return false;
			}
			return Compare(valueA, valueB, op);
		}

		/// <summary>
		/// Unknown operators, including a single "=", give false.
		/// </summary>
		private static bool Compare(double A, double B, string op)
		{
			switch (op) {
				case "<":
					return A < B;
				case ">":
					return A > B;
				case "<=":
					return A <= B;
				case ">=":
					return A >= B;
				case "==":
					return A == B;
			}
			return false;
		}

		private static bool Compare(int A, int B, string op)
		{
			switch (op) {
				case "<":
					return A < B;
				case ">":
					return A > B;
				case "<=":
					return A <= B;
				case ">=":
					return A >= B;
				case "==":
					return A == B;
			}
			return false;
		}

		/// <summary>
		/// Depth-first search that returns true as soon as any descendant is a Menu or DatePicker
		/// or has any features.
		/// </summary>
		private static bool NeedGeneration(ICCComponent component)
		{
			string[] jsObjects = { "Menu", "DatePicker" };
			List<string> jsObjectsList = new List<string>(jsObjects);

			if (component.components.Count != 0) {
				for (int i = 1; i <= component.components.Count; i++) {
					CCComponent child = (CCComponent)component.components[i];
					if (jsObjectsList.Contains(child.Type))
						return true;
					else {
						if (child.features.Count != 0)
							return true;
						bool bres = NeedGeneration(child);
						if (bres)
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Walks upward from the component itself and returns the first ancestor of the given type
		/// that sets masterPage, stopping with null at the Page.
		/// </summary>
		private static CCComponent GetParentCompByType(CCComponent component, string type)
		{
			for (ICCBase current = component; current != null; current = current.Parent) {
				if ((current.Type == type) && (!string.IsNullOrEmpty(current.getProperty("masterPage")))) {
					return (CCComponent)current;
				} else {
					if (current.Type == "Page") {
						return null;
					}
				}
			}
			return null;
		}
	}
}
