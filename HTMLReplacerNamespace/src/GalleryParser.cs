/*
 * Turns the HTML template of a list box or grid component into markup by filling placeholders with
 * values from component properties and, when a data source is set, from query records. Each parser
 * is built around one component and its HTML fragment, and the static Parse entry point creates it
 * and runs its instance Parse once. The grid parser first scans the fragment for Row and AltRow
 * marker blocks and child controls and queues position-based replacements. It then builds one row
 * string per record or static row, applies row styles and numbering, and splices the rows back in.
 * A final pass fills form-wide paging placeholders and strips the component markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace HTMLReplacerNamespace
{
    /// <summary>
    /// Fills a list box template: the "{Name_Options}" placeholder becomes option tags built from a
    /// semicolon list or from query rows, and "{Name_Name}" becomes the component name.
    /// </summary>
    class ListBoxParser
    {
        /// <summary>
        /// Component whose properties and Name drive every replacement; it is set once in the
        /// constructor.
        /// </summary>
        private CCPROJECTLib.CCComponent _listBoxComponent;

        /// <summary>
        /// HTML fragment for the component; Parse works on local copies and never changes this
        /// field.
        /// </summary>
        private String resultStr;

        public ListBoxParser(CCPROJECTLib.CCComponent component, String resultStr1)
        {
            _listBoxComponent = component;
            resultStr = resultStr1;
        }

        /// <summary>
        /// Each call builds a fresh parser, so no state carries over between components.
        /// </summary>
        public static String Parse(CCPROJECTLib.CCComponent comp, String resultStr) {
            ListBoxParser parser = new ListBoxParser(comp, resultStr);
            return parser.Parse();
        }

        public String Parse()
        {
            // Only the exact string "False" hides the list box, and an empty result removes the
            // whole fragment from the output; other spellings such as "false" fall through.
            if ( _listBoxComponent.getProperty("visible") == "False" ) {
                return "";
            }
            // Components that are not list boxes come back untouched, without even the name
            // replacement.
            if (_listBoxComponent.Type != "ListBox") {
                return resultStr;
            }
            string resultHTML = resultStr;
            string sourceType = _listBoxComponent.getProperty("sourceType");
            // Without a source type no options are generated, but the name placeholder is still
            // filled.
            if (string.IsNullOrEmpty(sourceType))
            {
                return PerformAllReplases(resultStr);
            }
            int listBoxPosStart = _listBoxComponent.startIdx;
            int listBoxPosEnd = _listBoxComponent.endIdx;
            // Options go into this placeholder; when the fragment lacks it there is nowhere to put
            // them, so the data source is never read.
            string strOptionsString = "{" + _listBoxComponent.Name + "_Options}";
            String replString = "";
            if (!resultHTML.Contains(strOptionsString)) {
                return PerformAllReplases(resultStr);
            }
            switch (sourceType) {
                case "ListOfValues":
                    string listOfValues = _listBoxComponent.getProperty("dataSource");
                    if (!string.IsNullOrEmpty(listOfValues))
                    {
                        // The list alternates value and text: "1;One;2;" splits into
                        // ["1","One","2",""], giving value 1 with text One, then value 2 whose
                        // empty text falls back to 2.
                        string[] kvp = listOfValues.Split(';');
                        for (int i = 0; i < kvp.Length; i += 2)
                        {
                            string value = kvp[i];
                            string text = value;
                            // The index check keeps an odd-length list from reading past the end;
                            // a trailing value with no partner uses itself as text.
                            if (i != kvp.Length - 1 && !string.IsNullOrEmpty(kvp[i + 1]) ) {
                                text = kvp[i + 1];
                            }

                            // Each pair becomes one option line ending in CRLF, with value and
                            // text inserted as written.
                            replString += "<option value=\"" + value + "\">" + text + "</option>\r\n";
                        }
                    }
                    break;
                case "Table":
                case "Procedure":
                case "SQL":
                    string boundCol = "";
                    string textCol = "";
                    Query query = Helpers.GetQuery(100, _listBoxComponent);
                    // A null query means no data can be read; the options placeholder then stays
                    // in the fragment and only the name is replaced.
                    if (query == null) {
                        return PerformAllReplases(resultHTML);
                    }
                    // Besides the rows, GetRowsWithData reports the first column and the first
                    // column matching the list box data type; these serve as fallbacks when
                    // boundColumn or textColumn is not set.
                    List<Dictionary<String, String>> rows = GetRowsWithData(query, ref boundCol, ref textCol);
                    string boundColumn = _listBoxComponent.getProperty("boundColumn");
                    if (string.IsNullOrEmpty(boundColumn)) {
                        boundColumn = boundCol;
                    }
                    string textColumn = _listBoxComponent.getProperty("textColumn");
                    if (string.IsNullOrEmpty(textColumn))
                    {
                        textColumn = textCol;
                    }
                    int rowsCounter = 1;
                    foreach (Dictionary<String, String> row in rows)
                    {
                        // When no bound column applies, the option value is the 1-based row
                        // position, so three rows get values 1, 2 and 3.
                        string boundValue = rowsCounter.ToString();
                        if (!string.IsNullOrEmpty(boundColumn) && row.ContainsKey(boundColumn)) {
                            boundValue = row[boundColumn];
                        }
                        // A missing text column yields an empty option label rather than skipping
                        // the row.
                        string textValue = "";
                        if (!string.IsNullOrEmpty(textColumn) && row.ContainsKey(textColumn))
                        {
                            textValue = row[textColumn];
                        }
                        rowsCounter++;
                        replString += "<option value=\"" + boundValue + "\">" + textValue + "</option>\r\n";
                    }

                    break;
                default:
                    // Unknown source types leave the options placeholder in place.
                    return PerformAllReplases(resultHTML);
            }
            resultHTML = resultHTML.Replace(strOptionsString, replString);
            return PerformAllReplases(resultHTML);
        }

        /// <summary>
        /// Only the "{Name_Name}" placeholder is handled here; every exit of Parse after the
        /// visibility and type checks passes through it.
        /// </summary>
        private string PerformAllReplases(string resultHTML) {
            resultHTML = resultHTML.Replace("{" + _listBoxComponent.Name + "_Name}", _listBoxComponent.Name);
            return resultHTML;
        }

        /// <summary>
        /// Reads the query's records into dictionaries keyed by column name and reports default
        /// column names through the ref parameters, which are cleared first so no earlier value
        /// carries through.
        /// </summary>
        private List<Dictionary<string, string>> GetRowsWithData(Query query, ref string boundCol, ref string textCol)
        {
            boundCol = "";
            textCol = "";
            // This type name is compared with each field's simple type, mapped through
            // Helpers.GetType, to pick the default text column.
            string itemtype = _listBoxComponent.getProperty("dataType");
            List<Dictionary<string, string>> rowsWithData = new List<Dictionary<string, string>>();
            query.MoveFirst();
            List<string> columns = new List<string>();
            CCDB.IDefFields fields = query.Fields;
            if (fields != null)
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    CCDB.IDefField field = fields[i];
                    columns.Add(field.Name);
                    string type = Helpers.GetType(field.SimpleType);
                    // Only the first matching field is taken; later fields of the same type are
                    // ignored.
                    if (string.IsNullOrEmpty(textCol) && type == itemtype) {
                        textCol = field.Name;
                    }
                    // The first column is the default bound column even when it also became the
                    // text column.
                    if (i == 0) {
                        boundCol = field.Name;
                    }
                }
                // Reading starts after a MoveNext that follows MoveFirst and stops once Eof turns
                // non-zero.
                if (query.Eof == 0)
                {
                    query.MoveNext();
                    while (query.Eof == 0)
                    {
                        CCDB.IDefFields row = query.Fields;
                        Dictionary<String, String> data = new Dictionary<string, string>();
                        for (int i = 0; i < row.Count; i++)
                        {
                            // Values are matched to column names by position, so a record's field
                            // order must equal the one read above; duplicate column names make
                            // Dictionary.Add throw.
                            data.Add(columns[i], row[i].Value);
                        }
                        rowsWithData.Add(data);
                        query.MoveNext();
                    }
                }
            }
            // The recordset is closed on every normal exit, including when Fields is null and the
            // list stays empty.
            query.CloseRecordset();
            return rowsWithData;
        }
    }



    /// <summary>
    /// Fills a grid template with sorter, navigator, panel and control output, expands the
    /// Row/AltRow blocks into one string per record or static row, and fills grid-wide paging
    /// placeholders. An instance is meant for one Parse call, which sets the style table, alt-row
    /// flag, marker indices and total count that the helper methods read.
    /// </summary>
    [ComVisible(false)]
    class GalleryParser
    {
        /// <summary>
        /// Grid component supplying properties, child components, server events and the Name used
        /// to build placeholders.
        /// </summary>
        private CCPROJECTLib.CCComponent _gridComponent;

        private string _resultStr;

        /// <summary>
        /// Record count set by GetRowsWithData; it stays 0 when no query runs, which makes the
        /// total pages fall back to 1.
        /// </summary>
        private int _totalCount;
        /// <summary>
        /// Page size used for the total-pages division; Parse overwrites it before any replacement
        /// runs.
        /// </summary>
        private int _itemsPerPage = 1;

        /// <summary>
        /// Maps a row style name to its list of CSS class names, filled by LoadStyles from Set Row
        /// Style actions.
        /// </summary>
        private Dictionary<string, List<string>> _styles = new Dictionary<string, List<string>>();

        /// <summary>
        /// Marker positions in the grid fragment, set by ParseSorterNavigator: start indices point
        /// just past the BEGIN markers, end indices at the first character of the END markers, and
        /// -1 means not found.
        /// </summary>
        private int rowStartIndex = -1;
        private int rowEndIndex = -1;
        private int rowAltStartIndex = -1;
        private int rowAltEndIndex = -1;

        private String _altRecord;

        private String _altRecordType = "style";

        /// <summary>
        /// True only when the alternate record type is controls and the alternate record flag is
        /// true; rows then come in Row/AltRow pairs and row styles are skipped.
        /// </summary>
        private bool _useAltRow;

        public GalleryParser(CCPROJECTLib.CCComponent comp, string resultStr)
        {
            _gridComponent = comp;
            _resultStr = resultStr;
        }

        public static string Parse(CCPROJECTLib.CCComponent comp, string resultStr) {
            GalleryParser parser = new GalleryParser(comp, resultStr);
            return parser.Parse();
        }


        public string Parse()
        {
            // A hidden grid contributes nothing to the output.
            if ( !Helpers.IsVisible(_gridComponent.getProperty("visible")) ) {
                return "";
            }

            string itemsPerPageSource = _gridComponent.getProperty("defaultPageSize");
            int itemsPerPage;
            // A missing or non-numeric page size falls back to 20, and larger values are capped:
            // "50" becomes 20, "5" stays 5.
            if (!int.TryParse(itemsPerPageSource, out itemsPerPage))
            {
                itemsPerPage = 20;
            }
            itemsPerPage = Math.Min(itemsPerPage, 20);
            _itemsPerPage = itemsPerPage;

            List<ReplaceInfo> replaceInfo = new List<ReplaceInfo>();

            _altRecordType = _gridComponent.getProperty("wizardAltRecordType");
            _altRecord = _gridComponent.getProperty("wizardAltRecord");

            // Style mode and alt-row mode exclude each other: styles are loaded only in style
            // mode, and the alt-row flag is set only in controls mode.
            if ( _altRecordType.ToLower() == "style") {
                LoadStyles();
            }
            else if( _altRecordType.ToLower() == "controls" && _altRecord.ToLower() == "true") {
                _useAltRow = true;
            }

            Dictionary<string, Dictionary<string, string>> componentInfo = new Dictionary<string, Dictionary<string, string>>();

            // Queues sorter, navigator, panel and outside-row control replacements into
            // replaceInfo and returns the Row template and, if present, the AltRow template.
            List<string> rowStrings = ParseSorterNavigator(replaceInfo, _gridComponent, _resultStr, componentInfo);

            // Without a row template there is nothing to repeat, so only the grid-wide
            // placeholders are handled and the queued replacements are not applied.
            if (rowStrings.Count == 0 || string.IsNullOrEmpty(rowStrings[0]) ) {
                return PerformAllReplases(_resultStr);
            }

            string rowString = rowStrings[0];
            string altRowString = rowString;
            // With a single template the alternate row reuses the normal row.
            if (rowStrings.Count == 2) {
                altRowString = rowStrings[1];
            }

            _altRecordType = _gridComponent.getProperty("wizardAltRecordType");

            string replaceString = "";

            if (!string.IsNullOrEmpty(_gridComponent.getProperty("dataSource")))
            {
                // Field collection that Helpers.GetAlias uses to map a field source to its alias.
                CCPROJECTLib.CCCollection columns = _gridComponent.get_Collection("Fields");
                Dictionary<String, GridInfoItem> dataInfo = new Dictionary<string, GridInfoItem>();

                

                // Builds dataInfo, keyed by component name, which tells which query column feeds
                // each child component and how to format it; the COM collection is indexed from 1.
                for (int i = 1; i <= _gridComponent.components.Count; i++)
                {
                    CCPROJECTLib.CCComponent component = (CCPROJECTLib.CCComponent)_gridComponent.components[i];
                    string fieldSource = component.getProperty("fieldSource");
                    string dataType = component.getProperty("dataType");
                    string format = component.getProperty("DBFormat");

                    // The database format wins over the display format when both are set.
                    format = String.IsNullOrEmpty(format)?component.getProperty("format"):format;

                    if (string.IsNullOrEmpty(fieldSource)) {
                        fieldSource = component.getProperty("source");
                    }

                    // A child with no field source falls back to its default value: a value that
                    // formats to non-null text goes straight into the templates, while a null
                    // result registers the component with its own name as field source.
                    if (string.IsNullOrEmpty(fieldSource)) {
                        fieldSource = Helpers.FormatDefaultValue(component.getProperty("defaultValue"), dataType, format);
                        if ( fieldSource == null ) {
                            fieldSource = component.getProperty("name");
                            dataInfo.Add(fieldSource, new GridInfoItem(fieldSource, fieldSource,format, dataType));
                        } else {
                            rowString = rowString.Replace("{" + component.getProperty("name") + "}", fieldSource);
                            if (_useAltRow) {
                                altRowString = altRowString.Replace("{" + component.getProperty("name") + "}", fieldSource);
                            }
                        }
                    } else {
                        fieldSource = Helpers.GetAlias(columns, fieldSource);
                        // Dictionary.Add throws if two child components share a name.
                        dataInfo.Add(component.Name, new GridInfoItem(component.Name, fieldSource, format, dataType));
                    }
                }

                // Entries from panel and control parsing are added only when neither
                // Helpers.GetFieldInfoByName nor the key lookup already finds them, so entries
                // from child components stay as they are.
                foreach(var item in componentInfo) {
                    string fieldSource = Helpers.GetAlias(columns, item.Value["source"]);
                    if (Helpers.GetFieldInfoByName(item.Key, dataInfo) == null && !dataInfo.ContainsKey(item.Key)) {
                        dataInfo.Add(item.Key, new GridInfoItem(item.Key, fieldSource, item.Value["format"], item.Value["dataType"]));
                    }
                }
                // The query is limited by the same page size used for the row templates.
                Query query = Helpers.GetQuery(itemsPerPage, _gridComponent);
                if (query == null)
                {
                    return PerformAllReplases(Helpers.ReplaceItemsInStr(_resultStr, replaceInfo));
                }
                List<string> rowsStr = GetRowsWithData(query, itemsPerPage, rowString, altRowString, dataInfo);
                if (rowsStr == null)
                {
                    return PerformAllReplases(Helpers.ReplaceItemsInStr(_resultStr, replaceInfo)); ;
                }
                // Styles cycle with the 0-based row index: with styles "odd;even", rows 0, 1 and 2
                // get odd, even and odd.
                int realRowsCount = 0;
                foreach (string rowStr in rowsStr)
                {
                    replaceString += SetRowStyle(rowStr, realRowsCount);
                    realRowsCount++;
                }
               
                // Editable grids add blank input rows after the data; these copies lose every
                // placeholder except errors, resources and the row number.
                if( _gridComponent.Type == "EditableGrid") {
                    int i = 1;
                    int emptyRows;
                    if (!int.TryParse(_gridComponent.getProperty("emptyRows"), out emptyRows)) {
                        emptyRows = 3;
                    }

                    rowString = ReplacePlaceHolders(rowString, _gridComponent.Name);
                    if (_useAltRow)
                    {
                        altRowString = ReplacePlaceHolders(altRowString, _gridComponent.Name);
                        i = 2;
                    }
                    // With alternate rows the loop advances by two and appends a pair each time,
                    // so 3 empty rows become 4 strings (j = 0 and 2); without them 3 stays 3.
                    for (int j = 0; j < emptyRows; j += i) {
                        replaceString += SetRowStyle(rowString, realRowsCount);
                        realRowsCount++;
                        if (_useAltRow)
                        {
                            replaceString += SetRowStyle(altRowString, realRowsCount);
                            realRowsCount++;
                        }
                    }
                }

            }
            else
            {
                string staticRows = "";
           
                // With no data source, each default value collected from panels and controls
                // replaces its placeholder.
                foreach(var item in componentInfo) {
                    string defaultValue = item.Value["defaultValue"];
                    if (defaultValue != null)
                    {
                        rowString = rowString.Replace("{" + item.Key + "}", defaultValue);
                        if (_useAltRow) {
                            altRowString = altRowString.Replace("{" + item.Key + "}", defaultValue);
                        }
                    }
                }

                // All remaining braces are stripped, leaving placeholder names as visible text, so
                // "{Title}" shows as Title.
                rowString = rowString.Replace("{", "").Replace("}", "");
                if (_useAltRow)
                {
                    altRowString = altRowString.Replace("{", "").Replace("}", "");
                }

               int step = 1;
                if (_useAltRow)
                {
                    step = 2;
                }

                int realRowsCounter = 0;

                // Without a wizard type only one static row, or one pair when alternate rows are
                // used, is produced.
                if (string.IsNullOrEmpty(_gridComponent.getProperty("wizardType"))) {
                    itemsPerPage = 1;
                }

                // Same pairing as for empty rows: page size 5 with alternate rows gives i = 0, 2
                // and 4, that is 6 strings.
                for (int i = 0; i < itemsPerPage; i += step)
                {
                    staticRows += SetRowStyle(rowString, realRowsCounter);
                    realRowsCounter++;
                    if (_useAltRow)
                    {
                        staticRows += SetRowStyle(altRowString, realRowsCounter);
                        realRowsCounter++;
                    }
                }

                replaceString = staticRows;
            }

            // Without a Row marker the built rows are discarded and only the other replacements
            // apply.
            if (rowStartIndex != -1)
            {
                int startPos = rowStartIndex;
                // In alt-row mode the span runs from after the BEGIN Row marker through the end of
                // the END AltRow marker, replacing both templates and the markers between them;
                // otherwise it stops at the END Row marker, which stays in the output.
                int endPos = _useAltRow ? rowAltEndIndex + "<!-- END AltRow -->".Length : rowEndIndex;
                replaceInfo.Add(new ReplaceInfo(startPos, endPos, replaceString));
            }

            return PerformAllReplases(Helpers.ReplaceItemsInStr(_resultStr, replaceInfo));
        }



        /// <summary>
        /// Replace all placeholders involved in component template
        /// </summary>
        /// <param name="strToFix">Template</param>
        /// <param name="gridName">Component Name</param>
        /// <returns></returns>
        private static string ReplacePlaceHolders(string strToFix, string gridName) {
            // The row-number placeholder is kept so SetRowStyle can later number the blank row.
            string currRowNumberStr = "{" + gridName + ":rowNumber}";

            Regex re = new Regex(@"{([^}]+)}");
            MatchCollection matches = re.Matches(strToFix);
            // Matches are removed from last to first so earlier match indices stay valid after
            // each removal; {error} in any letter case and {res:...} placeholders are kept.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                Match match = matches[i];
                if (match.Value.ToLower() != "{error}" && !match.Value.StartsWith("{res:") && match.Value != currRowNumberStr)
                {
                    strToFix = strToFix.Remove(match.Index, match.Length);
                }
            }

            return strToFix;
        }



        private void LoadStyles() {
            // Styles load only once per instance; later calls do nothing once the table has
            // entries.
            if (_styles.Count == 0) {
                for (int i = 1; i <= _gridComponent.ServerEvents.Count; i++)
                {
                    CCPROJECTLib.ComponentEvent ev = _gridComponent.ServerEvents.get_ItemByIndex(i);
                    for (int j = 1; j <= ev.actions.Count; j++)
                    {
                        CCPROJECTLib.CCAction action = ev.actions[j];
                        // Only actions named Set Row Style contribute; their styles property is a
                        // semicolon-separated list of class names.
                        if (action.Name == "Set Row Style")
                        {
                            string name = action.getProperty("name");
                            string styles = action.getProperty("styles");

                            string[] styleArr = styles.Split(';');

                            // When two actions use the same style name, the first one wins.
                            if (!_styles.ContainsKey(name))
                            {
                                _styles.Add(name, new List<string>(styleArr));
                            }
                        }
                    }
                }
            }
        }

        private string SetRowStyle(string rowToFix, int rowIndex) {
            // Alternate-row mode gets neither style classes nor row numbers here.
            if (_useAltRow) {
                return rowToFix;
            }

            foreach (KeyValuePair<string, List<string>> kvp in _styles)
            {
                // Each "{Grid:styleName}" placeholder becomes a class attribute, with the class
                // picked by rowIndex modulo the number of styles.
                rowToFix = rowToFix.Replace("{" + _gridComponent.Name + ":" + kvp.Key + "}", "class=\"" + kvp.Value[rowIndex % kvp.Value.Count] + "\"");
            }

            // Numbers written here are 1-based; data rows already had theirs filled by
            // ReplaceRowPlaceHolders, so this reaches only templates that still hold the
            // placeholder, such as the empty rows of an editable grid.
            return rowToFix.Replace("{" + _gridComponent.Name + ":rowNumber}", (rowIndex+1).ToString());
        }







        /// <summary>
        /// Replace all sorter or navigator templates with corresponding values
        /// </summary>
        /// <param name="replaceInfo">List of replacements in resultStr</param>
        /// <param name="gridComponent">Grid componjent which is under processing</param>
        /// <param name="resultStr">Grid html contrent</param>
        /// <param name="componentInfo">A hash where key is component name and value is webcomponent</param>
        /// <returns>Row and alternate row templates</returns>
        private List<String> ParseSorterNavigator(List<ReplaceInfo> replaceInfo, CCPROJECTLib.CCComponent gridComponent, string resultStr, Dictionary<string, Dictionary<string, string>> componentInfo) {
            int gridStartPos = gridComponent.startIdx;

            // Markers are searched in the whole grid fragment, and the first occurrence is used.
            rowStartIndex = resultStr.IndexOf("<!-- BEGIN Row -->");
            rowEndIndex   = resultStr.IndexOf("<!-- END Row -->");
            // The start moves past the marker text so the row template excludes the BEGIN marker.
            if(rowStartIndex != -1) 
                rowStartIndex = rowStartIndex + "<!-- BEGIN Row -->".Length;

            rowAltStartIndex = resultStr.IndexOf("<!-- BEGIN AltRow -->");
            rowAltEndIndex = resultStr.IndexOf("<!-- END AltRow -->");
            if (rowAltStartIndex != -1)
                rowAltStartIndex = rowAltStartIndex + "<!-- BEGIN AltRow -->".Length;



            List<ReplaceInfo> rowReplacements = new List<ReplaceInfo>();
            List<ReplaceInfo> altRowReplacements = new List<ReplaceInfo>();

            for (int i = 1; i <= gridComponent.components.Count; i++)
            {
                CCPROJECTLib.CCComponent compref = (CCPROJECTLib.CCComponent)gridComponent.components[i];
                // Children without a position in the template are skipped.
                if (compref.startIdx == -1) {
                    continue;
                }

                // Positions are made relative to the grid fragment; a child outside it adds a
                // translated warning to ID.WarningMsg and is skipped.
                if ( !Helpers.CheckControlPosition(compref.startIdx - gridStartPos, compref.endIdx - gridStartPos, resultStr.Length) ) {
                    ID.WarningMsg = ID.WarningMsg + Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND").GetParametrizedString(compref.Type, compref.Name) + "\r\n";
                    continue;
                }
                switch(compref.Type) {
                    case "Sorter": {
                            int startPos = compref.startIdx - gridStartPos;
                            int finishPos = compref.endIdx - gridStartPos;
                            string sorterStr = resultStr.Substring(startPos, finishPos - startPos);
                            string resultSorterStr = sorterStr;
                            // Each listed block is removed from its BEGIN marker through the end
                            // of its END marker; only the first occurrence goes, and a block
                            // missing either marker is left alone.
                            foreach ( string itemsForRemove in Helpers.SorterItemsForRemove ) {
                                startPos = resultSorterStr.IndexOf("<!-- BEGIN " + itemsForRemove + " -->");
                                finishPos = resultSorterStr.IndexOf("<!-- END " + itemsForRemove + " -->");
                                if (startPos != -1 && finishPos != -1)
                                {
                                    resultSorterStr = resultSorterStr.Remove(startPos, finishPos - startPos + ("<!-- END " + itemsForRemove + " -->").Length);
                                }
                            }

                            replaceInfo.Add(new ReplaceInfo(compref.startIdx - gridStartPos,
                                compref.endIdx - gridStartPos,
                                resultSorterStr));
                            break;
                        }
                    case "Navigator": {
                            int startPos = compref.startIdx - gridStartPos;
                            int finishPos = compref.endIdx - gridStartPos;
                            string navigatorStr = resultStr.Substring(startPos, finishPos - startPos);
                            string resultNavigatorStr = navigatorStr;
                            foreach (string itemsForRemove in Helpers.NavigatorItemsForRemove)
                            {
                                startPos = resultNavigatorStr.IndexOf("<!-- BEGIN " + itemsForRemove + " -->");
                                finishPos = resultNavigatorStr.IndexOf("<!-- END " + itemsForRemove + " -->");
                                if (startPos != -1 && finishPos != -1)
                                {
                                    resultNavigatorStr = resultNavigatorStr.Remove(startPos, finishPos - startPos + ("<!-- END " + itemsForRemove + " -->").Length);

                                }
                            }

                            //setting pagesize droplist
                            string strPageSizes = compref.getProperty("pageSizes");
                            // The page size list is built only when sizes are configured and the
                            // placeholder exists; the option equal to size, or to "10" when size
                            // is empty, is marked selected, so "10;20" with no size selects 10.
                            if (!String.IsNullOrEmpty(strPageSizes) && resultNavigatorStr.IndexOf("{PageSize_Options}") != -1)
                            {
                                string[] arrPageSizes = strPageSizes.Split(';');
                                String strOptions = "";
                                String strSelectedOption = compref.getProperty("size");
                                if( String.IsNullOrEmpty(strSelectedOption) ) {
                                    strSelectedOption = "10";
                                }

                                for (int k = 0; k < arrPageSizes.Length; k++)
                                {
                                    String strOption = arrPageSizes[k];
                                    strOptions += "<option value=\"" + strOption + "\"" + (strSelectedOption == strOption ? " selected " : "") + ">" + strOption + "</option>\r\n";
                                }
                                // Inside this block the page number is fixed at 1;
                                // PerformAllReplases repeats the same replacement for the whole
                                // fragment.
                                resultNavigatorStr = resultNavigatorStr.Replace("{Page_Number}", "1");

                                resultNavigatorStr = resultNavigatorStr.Replace("{PageSize_Options}", strOptions);
                            }
                            
                            replaceInfo.Add(new ReplaceInfo(compref.startIdx - gridStartPos,
                                compref.endIdx - gridStartPos,
                                resultNavigatorStr));

                            break;
                        }
                    case "Panel": {
                            int startPos = compref.startIdx - gridStartPos;
                            int finishPos = compref.endIdx - gridStartPos;
                            string panelStr = resultStr.Substring(startPos, finishPos - startPos);
                            string resultPanelStr = PanelParser.Parse(compref, panelStr, componentInfo);
                            // Panels wholly inside the Row block are recorded relative to the row
                            // start so they apply to the extracted template, the same holds for
                            // AltRow, and all other panels, including ones crossing a boundary,
                            // apply to the whole fragment.
                            if (startPos >= rowStartIndex && finishPos <= rowEndIndex)
                            {
                                rowReplacements.Add(new ReplaceInfo(startPos - rowStartIndex,
                                finishPos - rowStartIndex, resultPanelStr));
                            }
                            else if (startPos >= rowAltStartIndex && finishPos <= rowAltEndIndex)
                            {
                                altRowReplacements.Add(new ReplaceInfo(startPos - rowAltStartIndex,
                                finishPos - rowAltStartIndex, resultPanelStr));
                            }
                            else
                            {
                                replaceInfo.Add(new ReplaceInfo(startPos,
                                finishPos, resultPanelStr));
                            }
                            break;
                        }
                    default:{
                int startPos = compref.startIdx - gridStartPos;
                        int finishPos = compref.endIdx - gridStartPos;
                        string controlStr = resultStr.Substring(startPos, finishPos - startPos);
                        string resultControlStr = ControlParser.Parse(compref, controlStr, (CCPROJECTLib.CCComponent)Helpers.GetComponentPage(compref), componentInfo);
                        // Controls are queued only when they lie wholly before the Row block or
                        // wholly after the last row block; the parsed output of any other control
                        // is discarded here.
                        int lastPossibleRow = _useAltRow ? rowAltEndIndex : rowEndIndex;
                        if( startPos < rowStartIndex && finishPos < rowStartIndex || startPos > lastPossibleRow && finishPos > lastPossibleRow) {
                            if (resultControlStr != controlStr)//To do not replace any string once again
                            {
                                replaceInfo.Add(new ReplaceInfo(startPos,
                                finishPos, resultControlStr));
                            }
                        }
                        break;
                    }
                }
            }

            List<string> rowsStr = new List<string>();

            // Queued panel replacements are applied to each extracted template; the Row template
            // comes first, so with only AltRow markers the alternate template becomes the first
            // entry.
            if (rowStartIndex != -1 && rowEndIndex != -1)
            {
                string row = resultStr.Substring(rowStartIndex, rowEndIndex - rowStartIndex);
                rowsStr.Add(Helpers.ReplaceItemsInStr(row, rowReplacements));
            }
            if (rowAltStartIndex != -1 && rowAltEndIndex != -1)
            {
                string altRow = resultStr.Substring(rowAltStartIndex, rowAltEndIndex - rowAltStartIndex);
                rowsStr.Add(Helpers.ReplaceItemsInStr(altRow, altRowReplacements));
            }
            return rowsStr;
        }



        
        /// <summary>
        /// Replace all placeholders which could be created for the whole grid component(which is displayed dynamic in place where grid tag is)
        /// </summary>
        /// <param name="resultStr"></param>
        /// <returns></returns>
        private String PerformAllReplases(String resultStr) {
            // Both form-name placeholders map to the grid name.
            resultStr = resultStr.Replace("{FormName}", _gridComponent.Name);
            resultStr = resultStr.Replace("{HTMLFormName}", _gridComponent.Name);
            resultStr = resultStr.Replace("{" + _gridComponent.Name + "_TotalRecords}", _totalCount.ToString());

            // Total pages is a ceiling division: 45 records at 20 per page gives (45 + 19) / 20 =
            // 3; zero records gives 0, which is raised to 1.
            int totalPages = _itemsPerPage == 0 ? 0 : (_totalCount + _itemsPerPage - 1) / _itemsPerPage;
            if(totalPages == 0){
                totalPages = 1;
            }
           //To delete any data which is between {Page_On} tags
            Regex re = new Regex(@"<!-- BEGIN Page_On -->.*<!-- END Page_On -->");
            // Without RegexOptions.Singleline the dot stops at line breaks, so only Page_On blocks
            // on one line are removed, and the greedy match spans from the first BEGIN to the last
            // END on that line.
            resultStr = re.Replace(resultStr, "");

            //And other one is {Page_Number}
            resultStr = resultStr.Replace("{Page_Number}", "1");

            resultStr = resultStr.Replace( "{Total_Pages}", totalPages.ToString() );

            //Replace onchange event if there is any
            Regex reOnChanges = new Regex(@"onchange(\s*)=(\s*)""([^""]+)""");
            // Each double-quoted onchange attribute is removed, last match first so earlier
            // indices stay valid.
            MatchCollection matches = reOnChanges.Matches(resultStr);
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                Match match = matches[i];
                resultStr = resultStr.Remove(match.Index, match.Length);
            }

            // The grid's own begin and end component markers are removed last.
            resultStr = resultStr.Replace(Helpers.BeginComponentStr(_gridComponent.Type, _gridComponent.Name), "").Replace(Helpers.EndComponentStr(_gridComponent.Type, _gridComponent.Name), "");

            return resultStr;
        }




        /// <summary>
        /// Fills up to pageSize row strings from the query: templates are prepared first, then each
        /// record fills one of them. Values of columns described in dataInfo are formatted and
        /// written into the component placeholder, others go straight into the column placeholder.
        /// Also sets _totalCount by counting the remaining records.
        /// </summary>
        private List<string> GetRowsWithData(Query query, int pageSize, string row, string altRow, Dictionary<string, GridInfoItem> dataInfo)
        {
            int itemsLeft = pageSize;
            query.MoveFirst();

            List<string> columns = new List<string>();
            List<string> rows = new List<string>();
            // Templates are pre-built in Row/AltRow pairs, so page size 5 with alternate rows
            // creates 6 copies.
            int step = _useAltRow ? 2 : 1;
            for (int i = 0; i < pageSize; i += step)
            {
                rows.Add(row);
                if (_useAltRow) {
                    rows.Add(altRow);
                }
            }

            CCDB.IDefFields fields = query.Fields;
            if (fields != null)
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    columns.Add(fields[i].Name);
                }
                // A non-zero Eof right after MoveFirst means an empty result: no row is filled and
                // the trimming below removes every template.
                if (query.Eof == 0)
                {
                    query.MoveNext();
                    int realRowsCounter = 0;
                    // Stops after pageSize records or when an advance reaches Eof.
                    while (itemsLeft != 0)
                    {
                        CCDB.IDefFields fieldsData = query.Fields;
                        Dictionary<string, string> strPlusValues = new Dictionary<string, string>();
                        for (int i = 0; i < fieldsData.Count; i++)
                        {
                            string colValue = fieldsData[i].Value;
                            // Columns known to dataInfo are kept for formatting below; others are
                            // substituted raw, using the Alt_ prefixed placeholder at odd
                            // positions in alt-row mode, where the AltRow templates sit.
                            GridInfoItem infoItem = Helpers.GetFieldInfoByName(columns[i], dataInfo);
                            if (infoItem != null) {
                                // Dictionary.Add throws if the query returns two columns with the
                                // same name.
                                strPlusValues.Add(columns[i], colValue);
                            }
                            else if (_useAltRow && realRowsCounter % 2 == 1)
                            {
                                rows[realRowsCounter] = rows[realRowsCounter].Replace("{Alt_" + columns[i] + "}", colValue);
                            }
                            else {
                                rows[realRowsCounter] = rows[realRowsCounter].Replace("{" + columns[i] + "}", colValue);
                            }

                            // For an ImageLink child named like the column, the _Src placeholder
                            // also receives the raw value.
                            CCPROJECTLib.CCComponent comp = _gridComponent.getComponentByName(columns[i]);
                            if (comp != null && comp.Type.Trim().ToLower() == "imagelink" )
                            {
                                if (_useAltRow && realRowsCounter % 2 == 1)
                                {
                                    rows[realRowsCounter] = rows[realRowsCounter].Replace("{Alt_" + columns[i] + "_Src}", colValue);
                                }
                                else
                                {
                                    rows[realRowsCounter] = rows[realRowsCounter].Replace("{" + columns[i] + "_Src}", colValue);
                                }
                            }
                        }

                        foreach (KeyValuePair<string, GridInfoItem> kvp in dataInfo) {
                            GridInfoItem item = kvp.Value;
                            if (strPlusValues.ContainsKey(item.FieldName))
                            {
                                CCPROJECTLib.CCComponent component = null;
                                // Finds the child whose name property equals the field name; the
                                // first match is used.
                                foreach (CCPROJECTLib.CCComponent comp in _gridComponent.components)
                                {
                                    if (comp.getProperty("name").Equals(item.FieldName))
                                    {
                                        component = comp;
                                        break;
                                    }
                                }

                                string colValue = strPlusValues[item.FieldName];
                                colValue = Helpers.FormatValue(colValue, item.Format, item.DataType);
                                if (component != null && colValue != null && !string.IsNullOrEmpty(component.getProperty("html"))) {
                                    // Unless the html property marks the value as HTML, it is
                                    // encoded: < and > become entities and line breaks become
                                    // <br/>. An empty html property skips this, and any value
                                    // other than Text, True or False makes bool.Parse throw.
                                    if (component.getProperty("html") == "Text" || !bool.Parse(component.getProperty("html"))) {
                                        colValue = colValue.Replace("<", "&lt;");
                                        colValue = colValue.Replace(">", "&gt;");
                                        colValue = colValue.Replace("\r\n", "<br/>");
                                        colValue = colValue.Replace("\n", "<br/>");
                                    }
                                }

                                // The formatted value fills the placeholder named after the
                                // component, not the column.
                                rows[realRowsCounter] = rows[realRowsCounter].Replace("{" + item.ComponentName +  "}", colValue);
                            }
                        }

                        itemsLeft--;
                        query.MoveNext();
                        realRowsCounter++;
                        // Eof is checked after each advance so the loop ends at the last record
                        // even when page slots remain.
                        if (query.Eof != 0)
                        {
                            break;
                        }
                    }

                    // Skips the records beyond the page and counts each advance, so _totalCount
                    // covers the rows read plus the ones skipped.
                    while (query.Eof == 0)
                    {
                        query.MoveNext();
                        realRowsCounter++;
                    }
                    _totalCount = realRowsCounter;
                    Logger.Log("FieldsCount = " + realRowsCounter);
                }
            }
            query.CloseRecordset();
            // itemsLeft counts unused page slots, so pageSize minus it is the number of filled
            // rows.
            int filledRows = pageSize - itemsLeft;
            if (rows.Count > filledRows)
            {
                // Drops unused template rows from the end. Page size 20 with 7 records leaves
                // 7 filled rows, so the remaining 13 copies are removed. Only filled rows are
                // kept, even when the templates were built in pairs.
                rows.RemoveRange(filledRows, rows.Count - filledRows);
            }

            // Row numbers are filled here, before Parse applies row styles.
            ReplaceRowPlaceHolders(rows);

            return rows;
        }

        private void ReplaceRowPlaceHolders(List<string> rows) {
            string currRowNumberStr = "{" + _gridComponent.Name + ":rowNumber}";
            for (int i = 0; i < rows.Count; i++)
            {
                // Indices start at 0, so the first row shows 0, unlike the 1-based numbers
                // SetRowStyle writes.
                rows[i] = rows[i].Replace(currRowNumberStr, i.ToString());
            }
        }
    }
}
