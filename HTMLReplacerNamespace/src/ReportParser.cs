/*
 * Expands a report template's HTML into rendered output by reading rows from a database. The group
 * header and detail sections are repeated once per row, and group footers with their totals are
 * inserted wherever a group value changes. The instance Parse must first run ParseSection over
 * every section: that pass collects the column list, registers the footer counters and captures
 * the page-break and page-header HTML that LoadBase, FillSections and GetFooter use afterwards.
 * HTML positions come from each component's startIdx and endIdx, taken relative to the enclosing
 * component. The counter field tracks lines on the current print page and _totalPageCounter tracks
 * lines emitted overall against the page size limit; every step shares both. Edits are gathered as
 * ReplaceInfo ranges and applied with one Helpers.ReplaceItemsInStr call per string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;


using Microsoft;
using Microsoft.Win32;
using CCPROJECTLib;
using SQLCREATORLib;

namespace HTMLReplacerNamespace
{
    /// <summary>
    /// Holds the state of a single parse run; the collected lists and counters are never cleared,
    /// which is why the static Parse builds a new instance for each report.
    /// </summary>
    class ReportParser
    { 
        /// <summary>
        /// Lines allowed on one page before a page break is added in print view; Parse overwrites
        /// this from the linesPerPhysicalPage or linesPerWebPage property.
        /// </summary>
        private int _linesCount =               40;//lines per physical page
        /// <summary>
        /// Used both as the row limit in the generated SQL and as the cap on lines emitted,
        /// compared with _totalPageCounter; Parse overwrites it from pageSizeLimit.
        /// </summary>
        private int _maxLinesCount =            100;
        /// <summary>
        /// One dictionary per loaded row, keyed by the column name the recordset reports, in the
        /// order the query returned the rows.
        /// </summary>
        private List<Dictionary<string, string>> _dataBaseInfo =  new List<Dictionary<string, string>>();
        /// <summary>
        /// Distinct normalized column names, with the table prefix when one is set, in the order
        /// ParseSection met the labels; joined with commas they become the SELECT list.
        /// </summary>
        private List<string> _fields =  new List<string>();
        /// <summary>
        /// Normalized sqlField of each report group, in collection order; FillSections uses the
        /// first entry to find the outermost group header.
        /// </summary>
        private List<string> _groupFields =  new List<string>();
        /// <summary>
        /// Maps a group's normalized sqlField to the group's name, which prefixes its _Header and
        /// _Footer section names.
        /// </summary>
        private Dictionary<string, string> _groupNames =  new Dictionary<string, string>();
        /// <summary>
        /// For each field, positions in _totalCounter's key list of the report-level totals that
        /// read that column.
        /// </summary>
        private Dictionary<string, List<int>> _fieldsCountersTotal = new Dictionary<string, List<int>>();
        /// <summary>
        /// For each field, positions inside a group's counter dictionary; FillSectionLine applies
        /// the same position to every group dictionary in _counter.
        /// </summary>
        private Dictionary<string, List<int>> _fieldsCounters =  new Dictionary<string, List<int>>();
        /// <summary>
        /// Group-level aggregates: resetAt group name, then label name, then accumulator;
        /// FillSectionLine fills them row by row and GetFooter reads and clears them.
        /// </summary>
        private Dictionary<string, Dictionary<string, FieldFunctionsInfo>> _counter =  new Dictionary<string, Dictionary<string, FieldFunctionsInfo>>();
        /// <summary>
        /// Report-level aggregates keyed by label name; LoadBase feeds them while rows load and
        /// GetFooter("Report") reads them.
        /// </summary>
        private Dictionary<string, FieldFunctionsInfo> _totalCounter =  new Dictionary<string, FieldFunctionsInfo>();
        /// <summary>
        /// HTML appended when a print page fills up; taken from the PageBreak panel, with the print
        /// page header added after all sections are parsed.
        /// </summary>
        private string _pageBreaker =           "";
        /// <summary>
        /// Rendered Page_Header section, kept only in print view so each page break can repeat it.
        /// </summary>
        private string _sectionPageHeader =     "";
        #region ReportComponent Property
        private CCComponent _reportComponent;
        public CCComponent ReportComponent
        {
            get
            {
                return _reportComponent;
            }
            set
            {
                _reportComponent = value;
            }
        }
        #endregion
        #region Instance
        /// <summary>
        /// Each call gets a fresh instance, so every counter and list starts from its initial
        /// value.
        /// </summary>
        public static string Parse(CCComponent reportComponent, string reportStr)
        {
            ReportParser instance = new ReportParser();
            instance.ReportStr =        reportStr;
            instance.ReportComponent =  reportComponent;
            return instance.Parse();
        }
        #endregion
        
        /// <summary>
        /// Template HTML for the whole report; component positions are made relative to
        /// ReportComponent.startIdx, so this string must begin where the report component begins.
        /// </summary>
        public string ReportStr;
        private bool LayoutTypeIsLeft;
        /// <summary>
        /// Lines placed on the current print page; restarts at 1 after each page break.
        /// </summary>
        private int counter =               0;
        /// <summary>
        /// Lines emitted overall, counting navigators, rendered sections and footers; once it
        /// reaches _maxLinesCount, no further rows or footers are produced.
        /// </summary>
        private int _totalPageCounter =     0;
        private List<string> _totalCounterIndexes;
        private bool _isPrintView;

        /// <summary>
        /// ReportComponent and ReportStr must both be set before this is called.
        /// </summary>
        public string Parse()
        {
            // A hidden report renders as an empty string.
            if (!Helpers.IsVisible(ReportComponent.getProperty("visible")))
            {
                return "";
            }
            string layoutType =         ReportComponent.getProperty("wizardLayoutType");
            // The layout type decides where sorter links are stripped (ParseSection for these
            // layouts, FillSectionLine for the others) and starts both line counters at one.
            LayoutTypeIsLeft =          layoutType == "GroupLeftAbove" || layoutType == "GroupLeft" || layoutType == "Tabular";
            _isPrintView =              ReportComponent.getProperty("showMode") == "Print";
            
            if (LayoutTypeIsLeft)
            {
                counter++;
                _totalPageCounter++;
            }
            // int.TryParse sets its out value to 0 when the text is missing or not a number, so
            // the initial 40 and 100 are replaced in that case too; a limit of 0 makes
            // FillSections stop before the first row.
            string lineCountStr =       _isPrintView ? ReportComponent.getProperty("linesPerPhysicalPage") : ReportComponent.getProperty("linesPerWebPage");
            string maxLinesCountStr =   ReportComponent.getProperty("pageSizeLimit");
            int.TryParse(maxLinesCountStr, out _maxLinesCount);
            int.TryParse(lineCountStr, out _linesCount);
            if (_isPrintView)
            {
                // Print pages take two lines fewer than configured; for example, 40 lines per
                // physical page becomes 38.
                _linesCount -= 2;
            }
            int startIndex =            ReportComponent.startIdx;
            string footer =             "";
            List<ReplaceInfo> replaceItems =  new List<ReplaceInfo>();
            // When the report has no position, the whole block is skipped and the template is
            // returned without replacements.
            if (startIndex != -1)
            {
                // The components collection is indexed from 1.
                for (int i = 1; i <= ReportComponent.components.Count; i++)
                {
                    CCComponent component = (CCComponent)ReportComponent.components[i];
                    if (component.startIdx != -1)
                    {
                        // A child whose range does not fit inside the template only adds a warning
                        // and is left untouched.
                        if (!Helpers.CheckControlPosition(component.startIdx - startIndex, component.endIdx - startIndex, ReportStr.Length))
                        {
                            ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(component.Type, component.Name) + "\r\n";
                            continue;
                        }
                        // Child positions are absolute, so subtracting the report's startIdx gives
                        // offsets into ReportStr.
                        string currentSection = ReportStr.Substring(component.startIdx - startIndex, component.endIdx - component.startIdx);
                        string newSectionStr =  currentSection;
                        if (component.Type == "Section")
                        {
                            newSectionStr =     ParseSection(component, currentSection);
                        }
                        // The page footer is remembered here so it can be moved below the report
                        // footer at the end; in print view ParseSection returns "" for it, so
                        // nothing is moved.
                        if (newSectionStr.IndexOf("<!-- BEGIN Section Page_Footer -->") > -1)
                        {
                            footer = newSectionStr;
                        }
                        if (newSectionStr != currentSection)
                        {
                            replaceItems.Add(new ReplaceInfo(component.startIdx - startIndex, component.endIdx - startIndex, newSectionStr));
                        }
                    }
                }
                // Taken after every section has been parsed, when all report-level totals are
                // registered.
                _totalCounterIndexes =  new List<string>(_totalCounter.Keys);
                if (_isPrintView)
                {
                    // In print view each page break also repeats the page header, which the loop
                    // above captured while parsing Page_Header.
                    _pageBreaker +=     _sectionPageHeader;
                }
                // LoadBase needs the _fields list built by ParseSection, and it fills _groupNames,
                // which FillSections and the footer handling below rely on.
                LoadBase();
                int start =             -1;
                int end =               -1;


                // FillSections returns the repeated rows and the template range they replace; -1
                // in either bound means the range was not found and nothing is replaced.
                string data =           FillSections(out start, out end);
                if (start != -1 && end != -1)
                {
                    replaceItems.Add(new ReplaceInfo(start, end, data));
                }

                // The range runs from the last group's footer begin marker to the first group's
                // footer end marker; it covers every group footer when the innermost footer comes
                // first in the template.
                if (_groupNames.Count != 0)
                {
                    List<string> groupKeys =  new List<string>(_groupNames.Keys);
                    int startIndex2 =       ReportStr.IndexOf(Helpers.BeginComponentStr("Section", _groupNames[groupKeys[groupKeys.Count - 1]] + "_Footer"));
                    int endIndex2 =         ReportStr.IndexOf(Helpers.EndComponentStr("Section", _groupNames[groupKeys[0]] + "_Footer"));
                    if (startIndex2 != -1 && endIndex2 != -1)
                    {
                        string footerStr =  "";
                        // Runs after the last row: each group's footer is put in front of those
                        // already built, so the last group enumerated ends up first.
                        foreach (KeyValuePair<string, string> groupItem in _groupNames)
                        {
                            footerStr =     GetFooter(groupItem.Value) + footerStr;
                        }
                        replaceItems.Add(new ReplaceInfo(startIndex2, endIndex2 + Helpers.EndComponentStr("Section", _groupNames[groupKeys[0]] + "_Footer").Length, footerStr));
                    }
                    startIndex2 =           ReportStr.IndexOf(Helpers.BeginComponentStr("Section", "Report_Footer"));
                    endIndex2 =             ReportStr.IndexOf(Helpers.EndComponentStr("Section", "Report_Footer"));
                    if (startIndex2 != -1 && endIndex2 != -1)
                    {
                        string footerStr =  "";
                        // The report footer is emitted only if the current page still has room;
                        // otherwise its template block is replaced with nothing.
                        if (counter < _linesCount)
                        {
                            footerStr =     GetFooter("Report");
                        }
                        replaceItems.Add(new ReplaceInfo(startIndex2, endIndex2 + Helpers.EndComponentStr("Section", "Report_Footer").Length, footerStr));
                    }
                }
            }
            // Only the length of this result is used, to decide on removing the NoRecords panel;
            // the call still adds a line to both counters and clears the report totals it reads.
            string reportFooter =       GetFooter("Report");
            string result =             Helpers.ReplaceItemsInStr(ReportStr, replaceItems);
            if (footer.Length > 0)
            {
                // Every copy of the page footer is removed, then one copy is put back after the
                // Report_Footer end marker or, failing that, before the closing table markup that
                // precedes the report's end marker.
                result =                result.Replace(footer, "");
                if (result.IndexOf("<!-- END Section Report_Footer -->") > -1)
                {
                    result =            result.Replace("<!-- END Section Report_Footer -->", "<!-- END Section Report_Footer -->" + footer);
                }
                else
                {
                    // $& reinserts the whole match, so the footer lands directly in front of it;
                    // the match is case-insensitive and allows whitespace between the tags.
                    result =            Regex.Replace(result, @"</table>\s+?</td>\s+?</tr>\s+?</table>\s+?<!-- END Report", footer + "$&", RegexOptions.IgnoreCase);
                }
            }

            if (reportFooter.Length > 0 && _dataBaseInfo.Count > 0)
            {
                // Once rows exist and a report footer was rendered, the NoRecords panel is
                // dropped; the greedy pattern spans from the first begin marker to the last end
                // marker.
                result =                Regex.Replace(result, "(<!-- BEGIN Panel NoRecords -->)([.\\s\\S]+)(<!-- END Panel NoRecords -->)", "", RegexOptions.IgnoreCase);
            }

            return result;
        }
        /// <summary>
        /// Adjusts one section's HTML and, as side effects, registers columns and footer counters
        /// and captures the page-break and page-header HTML. Child positions are relative to the
        /// section's startIdx.
        /// </summary>
        private string ParseSection(CCComponent sectionComponent, string sectionStr)
        {
            int startIndex =            sectionComponent.startIdx;
            // Set when the section holds a navigator, so that the navigator's line can be taken
            // back if a print-view page footer is dropped.
            bool hi_have_navigator =    false;
            List<ReplaceInfo> replaceItems =  new List<ReplaceInfo>();
            for (int i = 1; i <= sectionComponent.components.Count; i++)
            {
                CCComponent component = (CCComponent)sectionComponent.components[i];
                if (component.startIdx != -1)
                {
                    if (!Helpers.CheckControlPosition(component.startIdx - startIndex, component.endIdx - startIndex, ReportStr.Length))
                    {
                        ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(component.Type, component.Name) + "\r\n";
                        continue;
                    }
                    string currentComponent = sectionStr.Substring(component.startIdx - startIndex, component.endIdx - component.startIdx);
                    string newComponentStr =    currentComponent;
                    switch (component.Type)
                    {
                        case "Sorter":
                            // Left layouts strip sorter links once here, in the header section;
                            // removal covers the first occurrence of each item, markers included,
                            // then drops the sorter's own markers.
                            if (LayoutTypeIsLeft)
                            {
                                foreach (string sorterLinkItem in Helpers.SorterItemsForRemove)
                                {
                                    int firstIndex =    newComponentStr.IndexOf(Helpers.BeginComponentStr(sorterLinkItem));
                                    int secondIndex =   newComponentStr.IndexOf(Helpers.EndComponentStr(sorterLinkItem));
                                    if (firstIndex != -1 && secondIndex != -1)
                                    {
                                        newComponentStr =  newComponentStr.Remove(firstIndex, secondIndex - firstIndex + Helpers.EndComponentStr(sorterLinkItem).Length);
                                    }
                                }
                                newComponentStr =   newComponentStr.Replace(Helpers.BeginComponentStr("Sorter", component.Name), "");
                                newComponentStr =   newComponentStr.Replace(Helpers.EndComponentStr("Sorter", component.Name), "");
                            }
                            break;
                        case "ReportLabel":
                        case "ImageLink":
                        case "Image":
                            if (component.getProperty("fieldSourceType") == "DBColumn")
                            {
                                // The table prefix becomes part of the field name, so "t" and
                                // "amount" give "t.amount" before normalization.
                                string tablePrefix =  !String.IsNullOrEmpty(component.getProperty("fieldTableSource")) ? component.getProperty("fieldTableSource") + "." : "";
                                string fieldSource =  tablePrefix + component.getProperty("fieldSource");
                                fieldSource =       Helpers.NormalizeName(fieldSource);
                                // Keeps _fields distinct and creates empty counter lists for each
                                // new field, so later lookups by that field name always find an
                                // entry.
                                if (fieldSource != "" && !_fields.Contains(fieldSource))
                                {
                                    _fields.Add(fieldSource);
                                    _fieldsCountersTotal.Add(fieldSource, new List<int>());
                                    _fieldsCounters.Add(fieldSource, new List<int>());
                                }

                                // Labels inside any footer section are treated as aggregates;
                                // resetAt decides whether they are report-wide or belong to one
                                // group.
                                if (sectionComponent.Name.EndsWith("_Footer"))
                                {
                                    string resetAt =    component.getProperty("resetAt");
                                    if (resetAt == "Report")
                                    {
                                        // break leaves the switch, so a label already registered
                                        // is not added a second time.
                                        if (_totalCounter.ContainsKey(component.Name))
                                        {
                                            break;
                                        }
                                        FieldFunctionsInfo totalCounterItem =  new FieldFunctionsInfo();
                                        totalCounterItem.FunctionName = component.getProperty("function");
                                        totalCounterItem.DataType =     component.getProperty("dataType");
                                        // The column is found by counting table cells after the
                                        // label up to the end of its row. With _fields A, B, C, D
                                        // and two "</td>" before "</tr>" (the label's own cell and
                                        // one more), k is 2 and the total is tied to C, so footer
                                        // cells must line up with the last registered fields.
                                        int lineEndIndex =              component.endIdx - startIndex;
                                        string lineStr =                sectionStr.Substring(lineEndIndex);
                                        lineStr =                       lineStr.Substring(0, lineStr.IndexOf("</tr>"));
                                        int k =                         0;
                                        while(lineStr.Contains("</td>"))
                                        {
                                            k++;
                                            lineStr =                   lineStr.Substring(lineStr.IndexOf("</td>") + "</td>".Length);
                                        }
                                        // _totalCounter.Count, read before the Add below, is the
                                        // new total's position in the key list.
                                        if (!_fieldsCountersTotal[_fields[_fields.Count - k]].Contains(_totalCounter.Count))
                                        {
                                            _fieldsCountersTotal[_fields[_fields.Count - k]].Add(_totalCounter.Count);
                                        }
                                        _totalCounter.Add(component.Name, totalCounterItem);
                                    }
                                    else
                                    {
                                        // One counter dictionary per resetAt group, created the
                                        // first time that group is seen.
                                        Dictionary<string, FieldFunctionsInfo> resetCounter =  new Dictionary<string, FieldFunctionsInfo>();
                                        if (_counter.ContainsKey(resetAt))
                                        {
                                            resetCounter =  _counter[resetAt];
                                        }
                                        else
                                        {
                                            _counter.Add(resetAt, resetCounter);
                                        }
                                        if (resetCounter.ContainsKey(component.Name))
                                        {
                                            break;
                                        }
                                        FieldFunctionsInfo footercounterItem =  new FieldFunctionsInfo();
                                        footercounterItem.FunctionName =  component.getProperty("function");
                                        footercounterItem.DataType =    component.getProperty("dataType");
                                        resetCounter.Add(component.Name, footercounterItem);
                                        // The same cell counting as for report totals picks the
                                        // field; resetCounter.Count - 1 is the position of the
                                        // counter just added.
                                        int curEndIndex =               component.endIdx - startIndex;
                                        string curLineStr =             sectionStr.Substring(curEndIndex);
                                        curLineStr =                    curLineStr.Substring(0, curLineStr.IndexOf("</tr>"));
                                        int p =                         0;
                                        while(curLineStr.Contains("</td>"))
                                        {
                                            p++;
                                            curLineStr =                curLineStr.Substring(curLineStr.IndexOf("</td>") + "</td>".Length);
                                        }
                                        if (_fieldsCounters[_fields[_fields.Count - p]].Contains(resetCounter.Count - 1))
                                            break;
                                        _fieldsCounters[_fields[_fields.Count - p]].Add(resetCounter.Count - 1);
                                    }
                               }
                            }
                            else if (sectionComponent.Name == "Page_Footer" && component.getProperty("fieldSourceType") == "SpecialValue")
                            {
                                string specialValue =   "";
                                // An Integer PageNumber is always rendered as "1"; any other
                                // special value goes through FormatValue with the source name as
                                // its value.
                                if (component.getProperty("dataType") == "Integer" && component.getProperty("fieldSource") == "PageNumber")
                                {
                                    specialValue =      "1";
                                }
                                else
                                {
                                    specialValue =      Helpers.FormatValue(
                                        component.getProperty("fieldSource"),
                                        component.getProperty("format"),
                                        component.getProperty("dataType"));
                                }
                                newComponentStr =       newComponentStr.Replace("{" + component.Name + "}", specialValue);
                            }
                            break;
                        case "Navigator":
                            hi_have_navigator =         true;
                            // A navigator takes up one output line.
                            _totalPageCounter++;
                            // Removes the first occurrence of each listed block, markers included.
                            foreach (string navigatorItem in Helpers.NavigatorItemsForRemove)
                            {
                                int firstIndex =        newComponentStr.IndexOf("<!-- BEGIN " + navigatorItem + " -->");
                                int secondIndex =       newComponentStr.IndexOf("<!-- END " + navigatorItem + " -->");
                                if (firstIndex != -1 && secondIndex != -1)
                                {
                                    newComponentStr =    newComponentStr.Remove(firstIndex, secondIndex - firstIndex + ("<!-- END " + navigatorItem + " -->").Length);
                                }
                            }
                            // For example, "10;20;50" with no size property set gives three
                            // options with 10 selected, since the size defaults to "10".
                            string pageSizes = component.getProperty("pageSizes");
                            if (!String.IsNullOrEmpty(pageSizes) && newComponentStr.IndexOf("{PageSize_Options}") != -1)
                            {
                                string[] pagesizeParts =    pageSizes.Split(';');
                                string newPageSizes =       "";                                
                                string currentPageSize =    component.getProperty("size");
                                if (String.IsNullOrEmpty(currentPageSize))
                                {
                                    currentPageSize =       "10";
                                }
                                for (int k = 0; k < pagesizeParts.Length; k++)
                                {
                                    string item =           pagesizeParts[k];
                                    newPageSizes +=         "<option value=\"" + item + "\"" + (currentPageSize == item ? " selected " : "") + ">" + item + "</option>\r\n";
                                }
                                newComponentStr =           newComponentStr.Replace("{PageSize_Options}", newPageSizes);
                            }
                            break;
                        case "Panel":
                            // The PageBreak panel is removed from the section and its HTML kept as
                            // the page breaker; if several sections hold one, the last parsed
                            // wins.
                            if (component.Name == "PageBreak")
                            {
                                newComponentStr =           "";
                                _pageBreaker =              currentComponent;
                            }
                            break;
                    }


                    if (newComponentStr != currentComponent)
                    {
                        replaceItems.Add(new ReplaceInfo(component.startIdx - startIndex, component.endIdx - startIndex, newComponentStr));
                    }
                }
            }
            // Print view drops the page footer entirely; if it held a navigator, both line
            // counters are decremented.
            if (_isPrintView && sectionComponent.Name == "Page_Footer")
            {
                if (hi_have_navigator)
                {
                    counter --;
                    _totalPageCounter -- ;
                }
                return "";
            }
            string result =                 Helpers.ReplaceItemsInStr(sectionStr, replaceItems);
            // The print page header is stored after its own edits, so page breaks repeat the
            // edited version.
            if (_isPrintView && sectionComponent.Name == "Page_Header")
            {
                _sectionPageHeader =        result;
            }
            return result;
        }
        /// <summary>
        /// Builds and runs the report query, stores the rows, fills the group lists and feeds the
        /// report totals. It returns with nothing loaded when no connection is named or the
        /// connection fails to open, and then _groupNames stays empty.
        /// </summary>
        private void LoadBase()
        {
            string connectionName =         ReportComponent.getProperty("connection");
            if (String.IsNullOrEmpty(connectionName))
            {
                return;
            }
            CCDB.IConnection connection =    null;
            CCDB.IConnections connections =  (CCDB.IConnections)Helpers.Project.connections;
            try
            {
                // The connection is chosen by setting the project's connection property before
                // Open is called.
                Helpers.Project.putProperty("connection", connectionName);
                connection =                connections.Open(Helpers.Project);
            }
            catch(Exception ex)
            {
                ID.WarningMsg +=            Helpers.Translations.GetString("MESSAGE_ERROR_OPEN_CONNECTION").GetParametrizedString(connectionName) + "\r\n";
                Logger.Log("ReportParser.Parse::Unable to Open Connection '" + connectionName + "' ErrorMsg = '" + ex.Message + "'");
                return;
            }
            CCDB.IDefSQL mySQL =            connection.SQL;
            string fieldSchema =            "";
            // Joins the fields with commas; with no bound labels the query selects "*" and row
            // positions no longer follow _fields.
            for (int k = 0; k < _fields.Count; k++)
            {
                fieldSchema +=              _fields[k] + (k == _fields.Count - 1 ? "" : ", ");
            }
            if (String.IsNullOrEmpty(fieldSchema))
            {
                fieldSchema =               "*";
            }
            string groupings =              "";
            CCCollection groupsCollection =       ReportComponent.get_Collection("ReportGroups");
            // The collection is indexed from 1; group order sets the ORDER BY order and
            // _groupFields; a repeated sqlField makes Dictionary.Add throw.
            for (int k = 1; k <= groupsCollection.Count; k ++)
            {
                CCBase groupItem =          (CCBase)groupsCollection[k];
                string sqlFieldName =       Helpers.NormalizeName(groupItem.getProperty("sqlField"));
                groupings +=                sqlFieldName + (k == groupsCollection.Count ? "" : ", ");
                _groupFields.Add(sqlFieldName);
                _groupNames.Add(sqlFieldName, groupItem.getProperty("name"));
            }

            if (!String.IsNullOrEmpty(groupings))
            {
                groupings =                 " ORDER BY " + groupings;
            }
            // Report ordering follows the group ordering; groups a and b with orderBy c give "
            // ORDER BY a, b, c".
            string orderBy =                ReportComponent.getProperty("orderBy");
            if (!String.IsNullOrEmpty(orderBy))
            {
                orderBy =                   Helpers.NormalizeName(orderBy);
                if (!String.IsNullOrEmpty(groupings))
                {
                    groupings +=            ", " + orderBy;
                }
                else
                {
                    groupings =             " ORDER BY " + orderBy;
                }
            }

            // The row limit is written per provider: LIMIT for MySQL, a ROWNUM filter for Oracle,
            // and TOP for any other provider.
            switch (connection.Provider)
            {
                case "MySQL":
                    mySQL.SQLStatment =     "SELECT " + fieldSchema + " FROM " + ReportComponent.getProperty("dataSource") + " " + groupings + " LIMIT " + _maxLinesCount + " ";
                    break;
                case "Oracle":
                    mySQL.SQLStatment =     "SELECT " + fieldSchema + " FROM " + ReportComponent.getProperty("dataSource") + " WHERE ROWNUM <= " + _maxLinesCount + " " + groupings;
                    break;
                default:
                    mySQL.SQLStatment =     "SELECT TOP " + _maxLinesCount + " " + fieldSchema + " FROM " + ReportComponent.getProperty("dataSource") + groupings;
                    break;
            }
            mySQL.ParameterType =           CCDB.SQLParameterType.SQLParameterFromSQL;
            mySQL.Prepare();
            mySQL.OpenSchemaDesign();
            mySQL.MoveFirst();
            List<string> columnNamesByOrder =  new List<string>();
            CCDB.IDefFields fieldsCollection =      mySQL.Fields;
            // Column names are kept by position, so value m of each row is stored under the m-th
            // name.
            for (int k = 0; k < fieldsCollection.Count; k++)
            {
                string columnName =         fieldsCollection[k].Name;
                columnNamesByOrder.Add(columnName);
            }
            // Eof of 0 means rows are available; each pass stores the current row, advances, and
            // stops once Eof turns non-zero.
            if (mySQL.Eof == 0)
            {
                mySQL.MoveNext();
                for (; ; )
                {
                    CCDB.IDefFields defFields =  mySQL.Fields;
                    Dictionary<string, string> dataLine =  new Dictionary<string, string>();
                    for (int m = 0; m < columnNamesByOrder.Count; m++)
                    {
                        dataLine.Add(columnNamesByOrder[m], defFields[m].Value);
                        // A selected column passes each row value to the report totals registered
                        // under its name in _fields, which the SELECT list follows in order, so they
                        // accumulate during the load.
                        if (m < _fields.Count)
                        {
                            foreach (int k in _fieldsCountersTotal[_fields[m]])
                            {
                                if (k != -1)
                                {
                                    // The key list is rebuilt for each value so that k, a stored
                                    // position, can be turned back into a label name.
                                    List<string> totalCounterIndexes =  new List<string>(_totalCounter.Keys);
                                    _totalCounter[totalCounterIndexes[k]].NewValue =  defFields[m].Value;
                                }
                            }
                        }

                    }
                    _dataBaseInfo.Add(dataLine);
                    mySQL.MoveNext();
                    if (mySQL.Eof != 0)
                    {
                        break;
                    }
                }
            }
            mySQL.CloseRecordset();
        }
        /// <summary>
        /// Builds the repeated row HTML. The template spans from the first group's header, or
        /// Detail when there are no groups, up to the end of Detail; each loaded row gets one copy,
        /// with group headers suppressed or preceded by group footers as values change.
        /// </summary>
        private string FillSections(out int start, out int end)
        {
            start =                         -1;
            end =                           -1;
            string componentPrefix =        "Detail";
            // Groups exist only when LoadBase ran; if the first group's header is missing, the
            // search falls back to Detail.
            if (_groupNames.Count != 0)
            {
                componentPrefix =           _groupNames[_groupFields[0]] + "_Header";
                start =                     ReportStr.IndexOf(Helpers.BeginComponentStr("Section", componentPrefix));
            }
            if (start == -1)
            {
                componentPrefix =           "Detail";
                start =                     ReportStr.IndexOf(Helpers.BeginComponentStr("Section", componentPrefix));
            }
            if (start == -1)
            {
                return "";
            }
            // The span always ends at Detail; if Detail's end marker is missing, "" is returned
            // and Parse makes no replacement.
            end =                           ReportStr.IndexOf(Helpers.EndComponentStr("Section", "Detail"));
            if (end == -1)
            {
                return "";
            }

            end +=                          Helpers.EndComponentStr("Section", "Detail").Length;
            // This template copy is what each row starts from.
            string sectionStr =             ReportStr.Substring(start, end - start);
            string resultStr =              "";
            Dictionary<string, string> prevDataLine =  null;
            foreach (Dictionary<string, string> dataLine in _dataBaseInfo)
            {
                // Stops adding rows once the overall output limit is reached.
                if (_totalPageCounter >= _maxLinesCount)
                {
                    break;
                }

                string currentSection =         sectionStr;
                List<ReplaceInfo> replaceItems =  new List<ReplaceInfo>();
                // Components are located by their markers inside the copy, so only sections within
                // the span are handled; the rest give -1 and are skipped.
                for (int i = 1; i <= ReportComponent.components.Count; i++)
                {
                    CCComponent component =     (CCComponent)ReportComponent.components[i];
                    if (component.startIdx != -1)
                    {
                        bool isHeaderWithGroupBreak =   false;
                        int firstIndex =          currentSection.IndexOf(Helpers.BeginComponentStr(component.Type, component.Name));
                        // secondIndex points just past the end marker; a missing end marker leaves
                        // a small value that CheckControlPosition has to reject.
                        int secondIndex =         currentSection.IndexOf(Helpers.EndComponentStr(component.Type, component.Name)) + Helpers.EndComponentStr(component.Type, component.Name).Length;
                        if (firstIndex != -1)
                        {
                            if (!Helpers.CheckControlPosition(firstIndex, secondIndex, currentSection.Length))
                            {
                                ID.WarningMsg +=    Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(component.Type, component.Name) + "\r\n";
                                continue;
                            }
                            string curHtml =          currentSection.Substring(firstIndex, secondIndex - firstIndex);
                            string newCurHtml =       curHtml;
                            switch (component.Type)
                            {
                                case "Section":
                                    // Tabular layouts skip this check, so every header is repeated
                                    // on every row and no group footers are emitted mid-report.
                                    if (ReportComponent.getProperty("wizardLayoutType") != "Tabular")
                                    {
                                        foreach (KeyValuePair<string, string> groupNameItem in _groupNames)
                                        {
                                            // Only group headers after the first row are checked;
                                            // the first row always shows every header.
                                            if (groupNameItem.Value + "_Header" == component.Name && prevDataLine != null)
                                            {
                                                string lowGroupFieldSource =  groupNameItem.Key;
                                                if (lowGroupFieldSource.Contains("."))
                                                {
                                                    // Row keys have no table prefix, so "t.col" is
                                                    // looked up as "col".
                                                    lowGroupFieldSource =   lowGroupFieldSource.Split('.')[1];
                                                }
                                                // Same value as the previous row: the header is
                                                // replaced by an empty string for this row.
                                                if (prevDataLine[lowGroupFieldSource] == dataLine[lowGroupFieldSource])
                                                {
                                                    newCurHtml =        "";
                                                    break;
                                                }
                                                isHeaderWithGroupBreak =  true;
                                            }
                                        }
                                     }
                                    if (newCurHtml != "")
                                    {
                                        string groupFooterStr =         "";
                                        if (isHeaderWithGroupBreak)
                                        {
                                            List<string> groupKeys =          new List<string>(_groupNames.Keys);
                                            int groupItemindex =              -1;
                                            for (int k = 0; k < groupKeys.Count; k++)
                                            {
                                                if (_groupNames[groupKeys[k]] + "_Header" == component.Name)
                                                {
                                                    groupItemindex =            k;
                                                    break;
                                                }
                                            }
                                            // If any outer group changed too, its own header emits
                                            // the footers, so this header must not emit them
                                            // again.
                                            for (int k = groupItemindex - 1; k >= 0; k--)
                                            {
                                                string outerFieldSource =   groupKeys[k].Contains(".") ? groupKeys[k].Split('.')[1] : groupKeys[k];
                                                if (prevDataLine[outerFieldSource] != dataLine[outerFieldSource])
                                                {
                                                    isHeaderWithGroupBreak =    false;
                                                    break;
                                                }
                                            }
                                            if (isHeaderWithGroupBreak)
                                            {
                                                bool isFirst =              false;
                                                foreach (KeyValuePair<string, string> groupIterem in _groupNames)
                                                {
                                                    // From the group that changed onward, GetFooter is
                                                    // called for it and every later (inner) group; each
                                                    // call resets those counters, and each result
                                                    // is placed before the footers already collected.
                                                    if (groupIterem.Value + "_Header" == component.Name)
                                                    {
                                                        string lowGroupFieldSource =  groupIterem.Key;
                                                        if (lowGroupFieldSource.Contains("."))
                                                        {
                                                            lowGroupFieldSource =   lowGroupFieldSource.Split('.')[1];
                                                        }
                                                        if (!isFirst && prevDataLine[lowGroupFieldSource] != dataLine[lowGroupFieldSource])
                                                        {
                                                            isFirst =               true;
                                                        }
                                                    }
                                                    if (isFirst)
                                                    {
                                                        groupFooterStr =            GetFooter(groupIterem.Value) + groupFooterStr;
                                                        // Once the page is full, a page break follows the
                                                        // footers collected so far, and the line count for
                                                        // the new page restarts.
                                                        if (_isPrintView && counter >= _linesCount)
                                                        {
                                                            counter =               1;
                                                            groupFooterStr +=       _pageBreaker;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Each rendered section counts as one line on the page and
                                        // one line overall.
                                        counter++;
                                        _totalPageCounter++;
                                        // Footers of the groups that just ended are placed before
                                        // the new header line.
                                        newCurHtml =    groupFooterStr + FillSectionLine(component, curHtml, dataLine, component.startIdx, prevDataLine);
                                    }
                                    break;
                            }
                            if (newCurHtml != curHtml)
                            {
                                // A full page gets a page break right after this section.
                                if (_isPrintView && counter >= _linesCount)
                                {
                                    newCurHtml +=       _pageBreaker;
                                    counter =           1;
                                }
                                replaceItems.Add(new ReplaceInfo(firstIndex, secondIndex, newCurHtml));
                            }
                        }
                    }
                }
                resultStr +=                Helpers.ReplaceItemsInStr(currentSection, replaceItems);
                // The page is checked again after each whole row.
                if (_isPrintView && counter >= _linesCount)
                {
                    resultStr +=            _pageBreaker;
                    counter =               1;
                }

                prevDataLine =              dataLine;
            }

            return resultStr;
        }
        /// <summary>
        /// Renders the named footer from the template, filling its aggregate labels and clearing
        /// them so the next group starts from zero. It returns "" when the output limit is reached
        /// or the section is missing; a found footer counts as one line.
        /// </summary>
        private string GetFooter(string componentName)
        {
            if (_totalPageCounter >= _maxLinesCount)
            {
                return "";
            }
            string newFooter =              "";
            string groupName =              componentName;
            int startIndex =                ReportStr.IndexOf(Helpers.BeginComponentStr("Section", groupName + "_Footer"));
            if (startIndex != -1)
            {
                int endIndex =              ReportStr.IndexOf(Helpers.EndComponentStr("Section", groupName + "_Footer"));
                if (endIndex != -1)
                {
                    endIndex +=             Helpers.EndComponentStr("Section", groupName + "_Footer").Length;
                    string footerStr =      ReportStr.Substring(startIndex, endIndex - startIndex);

                    CCComponent reportFooterComponent =  ReportComponent.getComponentByName(groupName + "_Footer");
                    if (reportFooterComponent != null)
                    {
                        for (int i = 1; i <= reportFooterComponent.components.Count; i++)
                        {
                            CCComponent component =  (CCComponent)reportFooterComponent.components[i];
                            switch (component.Type)
                            {
                                case "ReportLabel":
                                    string footerNewVal =  "";
                                    string resetAt =        component.getProperty("resetAt");
                                    // A label whose resetAt differs from this footer gets its
                                    // placeholder replaced with a formatted empty value.
                                    if (resetAt == groupName)
                                    {
                                        if (groupName == "Report")
                                        {
                                            if (_totalCounter.ContainsKey(component.Name))
                                            {
                                                // The function name is read again from the component
                                                // each time the value is taken.
                                                _totalCounter[component.Name].FunctionName =  component.getProperty("function");
                                                footerNewVal =    _totalCounter[component.Name].NewValue;
                                                _totalCounter[component.Name].ClearCounter();
                                            }
                                        }
                                        else if (_counter.ContainsKey(resetAt) && _counter[resetAt].ContainsKey(component.Name))
                                        {
                                              _counter[resetAt][component.Name].FunctionName =  component.getProperty("function");

                                            // For a percent of the report total, the field is
                                            // found through this counter's position, then that
                                            // field's first report total is the base. Position 1
                                            // with _fieldsCounters["Amount"] = [1] and
                                            // _fieldsCountersTotal["Amount"] = [0] uses the Sum of
                                            // the first total.
                                            if (component.getProperty("percentOf") == "Report")
                                            {
                                                 string fieldName = "";
                                                 List<string> counterKeys = new List<string>(_counter[resetAt].Keys);
                                                 Int32 counterIndex = counterKeys.IndexOf(component.Name);
                                                foreach (KeyValuePair<string, List<int>> fIndex in _fieldsCounters)
                                                {
                                                      foreach (int w in fIndex.Value)
                                                      {
                                                          if (w == counterIndex)
                                                          {
                                                            fieldName = fIndex.Key;
                                                            break;
                                                          }
                                                      }
                                                      if (!String.IsNullOrEmpty(fieldName))
                                                        break;
                                                } 
                                                if (!String.IsNullOrEmpty(fieldName) && _fieldsCountersTotal.ContainsKey(fieldName) && _fieldsCountersTotal[fieldName].Count != 0)
                                                {
                                                    int totalIndex = _fieldsCountersTotal[fieldName][0];

                                                    List<string> totalKeys = new List<string>(_totalCounter.Keys);
                                                    footerNewVal = _counter[resetAt][component.Name].GetPersent(_totalCounter[totalKeys[totalIndex]].Sum);
                                                } 
                                                else 
                                                {
                                                    // Without a matching report total, the plain group
                                                    // value is shown.
                                                    footerNewVal = _counter[resetAt][component.Name].NewValue; 
                                                } 
                                            } 
                                            else
                                            {
                                                footerNewVal = _counter[resetAt][component.Name].NewValue;
                                           }

                                           // Cleared after reading, so the next group of the same
                                           // level accumulates from zero.
                                           _counter[resetAt][component.Name].ClearCounter();
                                        }
                                    }
                                    footerStr =                         footerStr.Replace("{" + component.Name + "}", Helpers.FormatValue(footerNewVal, component.getProperty("format"), component.getProperty("dataType")));

                                    break;
                            }
                        }
                    }
                    newFooter =             footerStr;
                    counter ++;
                    _totalPageCounter ++;
                }
            }
            return newFooter;
        }
        /// <summary>
        /// Fills one section copy with a row's values. startIndex is the section's absolute
        /// startIdx, so child positions become offsets in sectionStr.
        /// </summary>
        private string FillSectionLine(CCComponent sectionComponent, string sectionStr, Dictionary<string, string> dataLine, int startIndex, Dictionary<string, string> prevDataLine)
        {
            List<ReplaceInfo> replaceItems =  new List<ReplaceInfo>();
            for (int i = 1; i <= sectionComponent.components.Count; i++)
            {
                CCComponent labelComponent =  (CCComponent)sectionComponent.components[i];
                if (labelComponent.startIdx != -1)
                {
                    if (!Helpers.CheckControlPosition(labelComponent.startIdx - startIndex, labelComponent.endIdx - startIndex, ReportStr.Length))
                    {
                        ID.WarningMsg +=    Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(labelComponent.Type, labelComponent.Name) + "\r\n";
                        continue;
                    }
                    string currentLabelHtml =  sectionStr.Substring(labelComponent.startIdx - startIndex, labelComponent.endIdx - labelComponent.startIdx);
                    string newLabelHtml =       currentLabelHtml;
                    switch (labelComponent.Type)
                    {
                        case "ReportLabel":
                            if (labelComponent.getProperty("fieldSourceType") == "DBColumn")
                            {
                                string fieldSource =    labelComponent.getProperty("fieldSource");
                                // A group column with the same value as the previous row is
                                // blanked; this first Replace removes the placeholder, so the
                                // later Replace finds nothing to fill.
                                if (_groupNames.ContainsKey(fieldSource) && prevDataLine != null && dataLine[fieldSource] == prevDataLine[fieldSource])
                                {
                                    newLabelHtml =      newLabelHtml.Replace("{" + labelComponent.Name + "}", "");
                                }
                                // The counters are keyed by the column's name in the SELECT list.
                                string fieldName =      Helpers.NormalizeName((!String.IsNullOrEmpty(labelComponent.getProperty("fieldTableSource")) ? labelComponent.getProperty("fieldTableSource") + "." : "") + fieldSource);
                                // Row keys are plain column names; when the column is absent, the
                                // placeholder stays in the HTML.
                                if (dataLine.ContainsKey(fieldSource))
                                {
                                    if (_fields.Contains(fieldName))
                                    {
                                        // Feeds the group counters: the stored position is applied
                                        // to every group dictionary that has that many entries.
                                        foreach (int index in _fieldsCounters[fieldName])
                                        {
                                            if (index != -1)
                                            {
                                                foreach (KeyValuePair<string, Dictionary<string, FieldFunctionsInfo>> counterItem in _counter)
                                                {
                                                    List<string> counterKeys =  new List<string>(counterItem.Value.Keys);
                                                    if (counterKeys.Count > index)
                                                    {
                                                        counterItem.Value[counterKeys[index]].NewValue =  dataLine[fieldSource];
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    newLabelHtml =      newLabelHtml.Replace("{" + labelComponent.Name + "}", Helpers.FormatValue(dataLine[fieldSource], labelComponent.getProperty("format"), labelComponent.getProperty("dataType")));
                                }
                            }
                            break;
                        case "Image":
                        case "ImageLink":
                            string fieldSourceSpecial = labelComponent.getProperty("fieldSource");
                            // Uses the row's value when fieldSource names a loaded column,
                            // otherwise fieldSource itself.
                            string imageValue =         (fieldSourceSpecial != null && dataLine.ContainsKey(fieldSourceSpecial)) ? dataLine[fieldSourceSpecial] : fieldSourceSpecial;
                            string format =             labelComponent.getProperty("format");
                            newLabelHtml =              newLabelHtml.Replace("{" + labelComponent.Name + "}", Helpers.FormatValue(imageValue, format, labelComponent.getProperty("dataType")));
                            // The same value fills both the plain placeholder and the _Src one.
                            newLabelHtml =              newLabelHtml.Replace("{" + labelComponent.Name + "_Src}", Helpers.FormatValue(imageValue, format, labelComponent.getProperty("dataType")));
                            break;
                        case "Sorter":
                            // Non-left layouts strip sorter links in every rendered line; left
                            // layouts did this once in ParseSection.
                            if (!LayoutTypeIsLeft)
                            {
                                foreach (string sorterLinkItem in Helpers.SorterItemsForRemove)
                                {
                                    int firstIndex =    newLabelHtml.IndexOf(Helpers.BeginComponentStr(sorterLinkItem));
                                    int secondIndex =   newLabelHtml.IndexOf(Helpers.EndComponentStr(sorterLinkItem));
                                    if (firstIndex != -1 && secondIndex != -1)
                                        newLabelHtml =  newLabelHtml.Remove(firstIndex, secondIndex - firstIndex + Helpers.EndComponentStr(sorterLinkItem).Length);
                                }
                                newLabelHtml =      newLabelHtml.Replace(Helpers.BeginComponentStr("Sorter", labelComponent.Name), "");
                                newLabelHtml =      newLabelHtml.Replace(Helpers.EndComponentStr("Sorter", labelComponent.Name), "");
                            }
                            break;
                    }
                    if (newLabelHtml != currentLabelHtml)
                    {
                        replaceItems.Add(new ReplaceInfo(labelComponent.startIdx - startIndex, labelComponent.endIdx - startIndex, newLabelHtml));
                    }
                }
            }
            return Helpers.ReplaceItemsInStr(sectionStr, replaceItems);
        }
    }
}
