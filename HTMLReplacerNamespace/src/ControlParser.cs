/*
 * Turns page components into preview HTML strings. Parse chooses a type-specific parser, most
 * results wrapped by the master page placeholder replacement, and ParseControl fills default-value
 * placeholders and records each control's source, type, format and default in the caller's
 * componentInfo dictionary, which is changed in place and shared across calls. Include failures
 * accumulate in the static ID.ErrorMsg. MenuItem builds nested list HTML from a tree of items
 * found by name prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;
using CCPROJECTLib;

namespace HTMLReplacerNamespace {
	[ComVisible(false),]
    public class Logger {
        public static void Log(string msg) {
        }

        /// <summary>
        /// Prefixes each item with a backslash after the root text: ["a","b"] gives root\\a\b.
        /// </summary>
        public static string ListToString(List<string> path) {
			string str = "root\\";

			foreach (var item in path) {
				str += "\\" + item;
			}

			return str;
		}
    }

	[ComVisible(false),]
    class ControlParser {
		/// <summary>
		/// Same as the full overload with default values applied.
		/// </summary>
		public static string Parse(CCComponent component, string componentString, CCComponent contentPage, Dictionary<string, Dictionary<string, string>> componentInfo) {
			return Parse(component, componentString, contentPage, componentInfo, true);
		}
		public static string Parse(CCComponent component, string componentString, CCComponent contentPage, Dictionary<string, Dictionary<string, string>> componentInfo, bool applyDefValue) {
			// An invisible component yields an empty string before its type is looked at, so
			// nothing inside it is parsed or recorded.
			if (!Helpers.IsVisible(component.getProperty("visible"))) {
				return "";
			}

			switch (component.Type) {
				case "EditableGrid":
				case "Grid": {
					// Grid and EditableGrid share a branch; the wizardGridType property picks the
					// gallery or the grid parser.
					if (component.getProperty("wizardGridType") == "Gallery") {
						return Helpers.ReplaceMstrPgPlcHldrInComponent(component, GalleryParser.Parse(component, componentString));
					} else {
						return Helpers.ReplaceMstrPgPlcHldrInComponent(component, GridParser.Parse(component, componentString));
					}
				}
				case "Report": {
					return Helpers.ReplaceMstrPgPlcHldrInComponent(component, ReportParser.Parse(component, componentString));
				}
				case "ListBox": {
					// ListBox output also goes through ParseControl, so its default value is
					// applied and its info recorded.
					return Helpers.ReplaceMstrPgPlcHldrInComponent(component, ParseControl(component, ListBoxParser.Parse(component, componentString), componentInfo, applyDefValue));
				}
				case "Record": {
					return Helpers.ReplaceMstrPgPlcHldrInComponent(component, RecordParser.Parse(component, componentString));
				}
				case "Menu": {
					return Helpers.ReplaceMstrPgPlcHldrInComponent(component, MenuParser.Parse(component, componentString));
				}
				case "Panel": {
					// Panel and Page are not wrapped in the master page replacement; they get
					// componentInfo to pass it on to nested components.
					return PanelParser.Parse(component, componentString, componentInfo);
				}
				case "Page": {
					return IncludablePageParser.Parse(component, componentString, contentPage, componentInfo);
				}

				case "IncludePage": {
					// The included page is looked for first beside the page that holds the
					// component's page, then in the project folder, then beside the component's
					// own page; the last candidate is kept even if missing and checked next.
					string includablePagePath = Helpers.GetFolderName(Helpers.GetComponentPage(component.page as CCComponent).Path) + "\\" + component.getProperty("page");
					if (!File.Exists(includablePagePath)) {
						includablePagePath = Helpers.GetFolderName(Helpers.Project.Path) + "\\" + component.getProperty("page");
					}

					includablePagePath = File.Exists(includablePagePath) ? includablePagePath : Helpers.GetFolderName(Helpers.GetComponentPage(component).Path) + "\\" + component.getProperty("page");
					
					if (File.Exists(includablePagePath)) {
						ICCPage page = Helpers.Project.pages.Load(includablePagePath);

						if (page != null) {
							// The page is generated and synchronized before its HTML is requested.
							Helpers.GeneratePage(page);

							page.synchronize();

							string str = HTMLReplacer.GetPageHTMLString(page);
							// With no HTML, the raw template content is used with its NUL
							// characters removed.
							str = str == null ? page.get_TemplateContent(false).Replace("\0", "") : str;
							string pagePath = Helpers.GetFolderName(page.Path).Replace("\\", "/");
							// The current-page path placeholder gets the page folder with forward
							// slashes.
							str = Helpers.ReplacePath(str, "{page:PathToCurrentPage}", pagePath);

							return str;
						} else {
							// Failures append a translated message and a line break to the shared
							// error text, and the component renders as an empty string.
							ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_INCLUDABLE_PAGE_LOADING_ERROR").GetParametrizedString(component.getProperty("page"), component.Name) + "\r\n";
						}
					} else {
						ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_INCLUDABLE_PAGE_WAS_NOT_FOUND").GetParametrizedString(component.getProperty("page"), component.Name) + "\r\n";
					}


					return "";
				}

				case "Calendar": {
					// Calendar, Captcha, CheckBox and FlashChart skip ParseControl, so they leave
					// no componentInfo entry.
					return CalendarParser.Parse(component, componentString);
				}
				case "Button": {
					return ParseControl(component, ParseButton(component, componentString), componentInfo, applyDefValue);
				}
				case "Captcha": {
					return ParseCaptcha(component, componentString);
				}
				case "TextBox": {
					return Helpers.ReplaceMstrPgPlcHldrInComponent(component, ParseControl(component, ParseTextBox(component, componentString), componentInfo, applyDefValue));
				}
				case "Link": {
					return Helpers.ReplaceMstrPgPlcHldrInComponent(component, ParseControl(component, ParseLink(component, componentString, componentInfo), componentInfo, applyDefValue));
				}
				case "CheckBox": {
					return ParseCheckBox(component, componentString, applyDefValue);
				}
				case "FlashChart": {
					return ParseFlashChart(component, componentString);
				}
				default: {
					return Helpers.ReplaceMstrPgPlcHldrInComponent(component, ParseControl(component, componentString, componentInfo, applyDefValue));
				}
			}
		}

		static string ParseFlashChart(CCComponent component, string componentString) {
			// The chart is shown as a fixed placeholder image whose folder comes from an install
			// directory value in the local machine registry.
			Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.LocalMachine;
			string yesPath = (string)myKey.OpenSubKey("SOFTWARE\\YesSoftware\\CodeChargeStudio5").GetValue("Directory");
			yesPath = "file://localhost/" + yesPath.Replace("\\", "/");

			componentString = "<img src=\"{path}/Components/Icons/IconFlashChart.gif\" width=\"385\" heigth=\"291\">".Replace("{path}", yesPath);
			return componentString;
		}

		static string ParseCheckBox(CCComponent component, string componentString, bool applyDefValue) {
			// DBFormat takes precedence; format is used only when it is empty.
			string format = component.getProperty("DBFormat");
			format = string.IsNullOrEmpty(format) ? component.getProperty("format") : format;

			// The name placeholder is replaced even when default values are off.
			componentString = componentString.Replace("{" + component.Name + "_Name}", component.Name);

			if (!applyDefValue) {
				return componentString;
			}

			string defaultValue = Helpers.FormatValue(component.getProperty("defaultValue"), format, component.getProperty("dataType"));

			// A non-empty formatted default becomes a checked attribute; otherwise the value
			// placeholder is removed.
			if (!string.IsNullOrEmpty(defaultValue)) {
				return componentString.Replace("{" + component.Name + "}", " checked=\"" + defaultValue + "\" ");
			}

			return componentString.Replace("{" + component.Name + "}", "");
		}

		static string ParseButton(CCComponent component, string componentString) {
			// The begin and end markers of the button are removed, leaving only its inner markup.
			return componentString.Replace("{Button_Name}", component.Name)
				.Replace(Helpers.BeginComponentStr(component.Type, component.Name), "")
				.Replace(Helpers.EndComponentStr(component.Type, component.Name), "");
		}

		static string ParseTextBox(CCComponent component, string componentString) {
			return componentString.Replace("{" + component.Name + "_Name}", component.Name);			
		}

		static string ParseLink(CCComponent component, string componentString, Dictionary<string, Dictionary<string, string>> componentInfo) {
			// Matches target="_blank" in any case, with optional spaces around the equals sign.
			Regex re = new Regex("target(\\s*)=(\\s*)\"_blank\"", RegexOptions.IgnoreCase);
			MatchCollection mc = re.Matches(componentString);

			// Removing from the last match backwards keeps the indexes of earlier matches valid.
			for (int i = mc.Count - 1; i >= 0; i--) {
				Match foundMatch = mc[i];
				componentString = componentString.Remove(foundMatch.Index, foundMatch.Length);
			}

			// A database link records its href source once, under the name with an _Src suffix,
			// with an empty format.
			if (component.getProperty("hrefType") == "Database" && componentInfo != null && !componentInfo.ContainsKey(component.Name + "_Src")) {
				Dictionary<string, string> locInfo = new Dictionary<string, string>();
				locInfo.Add("source", component.getProperty("hrefSource"));
				locInfo.Add("format", "");
				locInfo.Add("dataType", component.getProperty("dataType"));

				componentInfo.Add(component.Name + "_Src", locInfo);
			}

			return componentString;
		}

		static string ParseCaptcha(CCComponent component, string componentString) {
			componentString = componentString.Replace("{" + component.Name + "_Name}", component.Name)
				.Replace("{Width}", component.getProperty("width"))
				.Replace("{Height}", component.getProperty("height"));
			
			return componentString;
		}

		static string ParseControl(CCComponent component, string componentString, Dictionary<string, Dictionary<string, string>> componentInfo, bool applyDefValue) {
			string defaultValue = component.getProperty("defaultValue");
			string dataType = component.getProperty("dataType");
			string dbFormat = component.getProperty("format");

			string fieldSourceType = component.getProperty("fieldSourceType");
			
			// Database-bound controls return unchanged: no default is applied and nothing is
			// recorded.
			if (fieldSourceType == "DBColumn") {
				return componentString;
			}
			if (applyDefValue) {

				defaultValue = Helpers.FormatDefaultValue(defaultValue, dataType, dbFormat);
				// A null formatted default clears the placeholder.
				if (defaultValue != null) {
					componentString = componentString.Replace("{" + component.Name + "}", defaultValue);
				} else {
					componentString = componentString.Replace("{" + component.Name + "}", "");
				}
			}

			if (componentInfo != null) {
				// An existing entry is reused and only its missing keys are added, so the first
				// values recorded win.
				Dictionary<string, string> locInfo = componentInfo.ContainsKey(component.Name) ? componentInfo[component.Name] : new Dictionary<string, string>();

				if (!locInfo.ContainsKey("dataType")) {
					locInfo.Add("dataType", dataType);
				}
				if (!locInfo.ContainsKey("source")) {
					string source = component.getProperty("fieldSource");
					// The source falls back from fieldSource to source to the component name.
					source = string.IsNullOrEmpty(source) ? component.getProperty("source") : source;
					source = string.IsNullOrEmpty(source) ? component.Name : source;

					locInfo.Add("source", source);
				}
				if (!locInfo.ContainsKey("format")) {
					string format = component.getProperty("DBFormat");
					format = string.IsNullOrEmpty(format) ? dbFormat : format;

					locInfo.Add("format", format);
				}
				if (!locInfo.ContainsKey("defaultValue")) {
					// With applyDefValue the stored default is the formatted one; otherwise it is
					// the raw property.
					locInfo.Add("defaultValue", defaultValue);
				}

				if (!componentInfo.ContainsKey(component.Name)) {
					componentInfo.Add(component.Name, locInfo);
				}
			}

			return componentString;
		}
    };

	//---------------------------------------------------------------------------------
	[ComVisible(false),]
	public class ID {
		/// <summary>
		/// Markers that open and close panel sections in the template text.
		/// </summary>
		public const string BEGIN_PANEL_TAG = "<!-- BEGIN Panel ";
		public const string END_PANEL_TAG = "<!-- END Panel ";
		public const string CLOSE_TAG = " -->";
		public const int GRID_ITEMS_COUNT = 20;

		public const int TIME_ONLY = 2;
		public const int DATE_ONLY = 1;
		public const int DATE_TIME = 0;

		/// <summary>
		/// Shared across all parsing and only appended to here.
		/// </summary>
		public static string ErrorMsg;
		public static string WarningMsg;


		public const string CCS_PATH_TO_MASTER_PAGE = "{CCS_PathToMasterPage}";
		public const string YahooTabbedTab = "YahooTabbedTab";
		public const string YahooTabbedView = "YahooTabbedView";
		
	}

	[ComVisible(false),]
	public class ReplaceInfo {
		/// <summary>
		/// StartIdx and EndIdx give the span of text to be replaced by NewString.
		/// </summary>
		public int StartIdx;
		public int EndIdx;
		public string NewString;

		public ReplaceInfo(int start, int end, string str) {
			StartIdx = start;
			EndIdx = end;
			NewString = str;
		}

		public override string ToString() {
			return "{" + StartIdx + ", " + EndIdx + "}";
		}
	}

	[ComVisible(false),]
	public class ReplaceInfoComparer : IComparer<ReplaceInfo> {
		int _direction = +1;

		public ReplaceInfoComparer() {
		}

		public ReplaceInfoComparer(int direction) {
			_direction = direction;
		}

		/// <summary>
		/// Equal starts compare as 0; otherwise x sorts after y when x ends past y's start, e.g.
		/// {10,20} against {5,8} gives +1, and a direction of -1 reverses the order.
		/// </summary>
		public int Compare(ReplaceInfo x, ReplaceInfo y) {
			if (x.StartIdx == y.StartIdx) {
				return 0;
			}
			if (x.EndIdx > y.StartIdx) {
				return _direction;
			}
			return _direction * -1;
		}
    }


	[ComVisible(false),]
	public class MenuItem {
		public string Name;

		private string _titleEl = "";
		public string Title {
			get { return _titleEl; }
			set { _titleEl = value; }
		}

		private string _urlEl = "";
		public string Href {
			get { return _urlEl; }
			set { _urlEl = value; }
		}

		private string _targetEl = "";
		public string Target {
			get { return _targetEl; }
			set { _targetEl = value; }
		}

		private string _captionEl = "";
		public string Caption {
			get { return _captionEl; }
			set { _captionEl = value; }
		}

		public CCBase MenuInfo {
			set {
				// Missing properties become empty strings.
				this.Title = value.getProperty("title") ?? "";
				this.Href = value.getProperty("url") ?? "";
				this.Target = value.getProperty("target") ?? "";
				this.Caption = value.getProperty("caption") ?? "";
			}
		}

		public string LinkTemplate;
		public string LinkName;
		public string ComponentName;

		/// <summary>
		/// The list opening markup for nested items may carry an item level placeholder.
		/// </summary>
		public string UlTemplate = "<ul>";

		public int Level = 2;
		public List<MenuItem> SubItems = new List<MenuItem>();
		public Dictionary<string, string> Attributes = new Dictionary<string, string>();

		public MenuItem(string lnkTemplate, string lnkName, string menuComponentName) {
			this.LinkTemplate = lnkTemplate;
			this.LinkName = lnkName;
			this.ComponentName = menuComponentName;
		}

		public string GetHTML() {
			return GetHTML(false);
		}

		/// <summary>
		/// A leaf gives one list item with its filled link; otherwise the children's HTML, built
		/// recursively, is nested in a list inside this item, and the li tags are left out when
		/// doNotAddLiTags is set.
		/// </summary>
		public string GetHTML(bool doNotAddLiTags) {
			string liTagBgn = doNotAddLiTags ? "" : "<li>";
			string liTagEnd = doNotAddLiTags ? "" : "</li>";

			if (this.SubItems.Count == 0) {
				return "\r\n " + liTagBgn + FillTemplateStr(this.LinkTemplate) + liTagEnd + " \r\n";
			}

			string html = "";
			foreach (MenuItem item in this.SubItems) {
				string subItems = item.GetHTML(doNotAddLiTags);
				html += subItems;
			}

			// The result is stored back in UlTemplate, so the level is fixed by the first call.
			UlTemplate = UlTemplate.Replace("{" + ComponentName + ":Item_Level}", Level.ToString());

			return "\r\n " + liTagBgn 
				+ FillTemplateStr(this.LinkTemplate) 
				+ (!string.IsNullOrEmpty(html)? "\r\n" + UlTemplate + html + "</ul>\r\n" : "")
				+ liTagEnd + " \r\n";
		}

		public MenuItem FindItemByName(string itemName) {
			if (itemName == Name) {
				return this;
			}

			// Children are searched only when this item's name is a prefix of the wanted one, e.g.
			// looking for M_1_2 from M_1 descends, from M_2 it does not.
			if (itemName.StartsWith(Name)) {
				foreach (MenuItem item in this.SubItems) {
					MenuItem result = item.FindItemByName(itemName);
					if (result != null) {
						return result;
					}
				}
			}

			return null;
		}

		string FillTemplateStr(string template) {
			// Attribute placeholders are filled before target, title, caption and the submenu
			// marker, which is set only for items with children.
			string newTemplate = template.Replace("{" + LinkName + "_Src}", Href);
			foreach (var item in Attributes) {
				newTemplate = newTemplate.Replace("{" + ComponentName + ":" + item.Key + "}", item.Value);
			}
			
			newTemplate = newTemplate.Replace("{" + ComponentName + ":Target}", Target);
			newTemplate = newTemplate.Replace("{" + ComponentName + ":Title}", Title);
			newTemplate = newTemplate.Replace("{" + LinkName + "}", Caption);
			newTemplate = newTemplate.Replace("{" + ComponentName + ":Submenu}", SubItems.Count != 0 ? "submenu" : "");

			return Helpers.ReplaceByRegEx("target(\\s*)=(\\s*)\"_blank\"", newTemplate, "");
		}

		/// <summary>
		/// Roots are tried in list order; the first match is returned.
		/// </summary>
		public static MenuItem GetParentItem(string name, List<MenuItem> items) {
			foreach (MenuItem item in items) {
				MenuItem res = item.FindItemByName(name);
				if (res != null) {
					return res;
				}
			}

			return null;
		}
		/// <summary>
		/// Searches the roots in order just as GetParentItem does.
		/// </summary>
		public static MenuItem GetBaseItem(string name, List<MenuItem> items) {
			foreach (MenuItem item in items) {
				MenuItem res = item.FindItemByName(name);
				if (res != null) {
					return res;
				}
			}

			return null;
		}
		/// <summary>
		/// Unlike FindItemByName, this item's name is not checked as a prefix; the children are
		/// still searched with the prefix rule.
		/// </summary>
		public MenuItem FindItemByNameBase(string itemName) {
			if (itemName == Name) {
				return this;
			}

			foreach (MenuItem item in this.SubItems) {
				MenuItem result = item.FindItemByName(itemName);
				if (result != null) {
					return result;
				}
			}

			return null;
		}
	}
}
