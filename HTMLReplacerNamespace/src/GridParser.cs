/*
 * Builds static preview HTML for a grid component from its template text. Parse calls
 * ParseSorterNavigator to locate the Row and optional AltRow blocks marked by HTML comments and to
 * rewrite sorter, navigator, panel and other child controls. It then either fills one copy of the
 * row template per record from a Query through GetRowsWithData, or repeats the template with
 * default values when there is no data source. SetRowStyle applies style classes and row numbers
 * to each row, the rows replace the Row region, and PerformAllReplases fills form names and page
 * counts and strips onchange handlers and component markers. The row index fields are set by
 * ParseSorterNavigator and read later by Parse, so it must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CCDB;
using CCPROJECTLib;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using HTMLReplacerNamespace;
using System.Text.RegularExpressions;

namespace HTMLReplacerNamespace
{
  [System.Runtime.InteropServices.ComVisible(false)]
  class GridParser
  {
    CCPROJECTLib.CCComponent _gridComponent = null;
    string _resultStr = null;
    int _totalCount = 0;
    string _altRecord = null;
    bool _useAltRow = false;
    /// <summary>
    /// Holds the capped page size; PerformAllReplases divides by it to compute the total page
    /// count.
    /// </summary>
    int _itemsPerPage = 1;
    string _altRecordType = "style";
    /// <summary>
    /// Offsets into _resultStr: a start index points just past its BEGIN marker, an end index at
    /// the start of its END marker, and -1 means the marker was not found.
    /// </summary>
    int rowStartIndex = -1;
    int rowEndIndex = -1;
    int rowAltStartIndex = -1;
    int rowAltEndIndex = -1;
    /// <summary>
    /// Maps a "Set Row Style" action name to its list of CSS class variants, which are cycled by
    /// row index.
    /// </summary>
    Dictionary<string, List<string>> _styles = new Dictionary<string, List<string>>();

    public GridParser(CCPROJECTLib.CCComponent comp, string resultStr)
    {
      _gridComponent = comp;
      _resultStr = resultStr;
    }

    public static string Parse(CCPROJECTLib.CCComponent comp, string resultStr)
    {
      GridParser parser = new GridParser(comp, resultStr);
      return parser.Parse();
    }

    public string Parse()
    {
      // An invisible grid renders nothing at all.
      if (!Helpers.IsVisible(_gridComponent.getProperty("visible")))
      {
        return "";
      }

      string pageSize = _gridComponent.getProperty("defaultPageSize");
      int iPageSize;
      if (!int.TryParse(pageSize, out iPageSize))
      {
        iPageSize = 20;
      }
      // The page size falls back to 20 when unparseable and is capped at 20, so "50" and "abc"
      // both give 20 while "5" stays 5.
      iPageSize = Math.Min(iPageSize, 20);

      _itemsPerPage = iPageSize;

      List<ReplaceInfo> replaceInfo = new List<ReplaceInfo>();

      _altRecordType = _gridComponent.getProperty("wizardAltRecordType");
      _altRecord = _gridComponent.getProperty("wizardAltRecord");

      // "style" mode cycles classes from row-style actions; "controls" mode with wizardAltRecord
      // "true" switches to a separate AltRow template.
      if (_altRecordType.ToLower() == "style")
      {
        LoadStyles();
      }
      else if ((_altRecordType.ToLower() == "controls") && (_altRecord.ToLower() == "true"))
      {
        _useAltRow = true;
      }

      Dictionary<string, Dictionary<string, string>> componentInfo = new Dictionary<string, Dictionary<string, string>>();
      List<string> gridTemplates = ParseSorterNavigator(replaceInfo, _gridComponent, _resultStr, componentInfo);

      // Without a Row block there is nothing to repeat, so only the page-level replacements run.
      if (gridTemplates.Count == 0 || String.IsNullOrEmpty(gridTemplates[0]))
      {
        return PerformAllReplases(_resultStr);
      }

      string row = gridTemplates[0];
      string altRow = row;
      // A second template exists only when an AltRow block was found.
      if (gridTemplates.Count == 2)
      {
        altRow = gridTemplates[1];
      }

      _altRecordType = _gridComponent.getProperty("wizardAltRecordType");
      string newRows = "";
      if (!string.IsNullOrEmpty(_gridComponent.getProperty("dataSource")))
      {
        CCPROJECTLib.CCCollection sources = _gridComponent.get_Collection("Fields");
        Dictionary<string, GridInfoItem> gridInfo = new Dictionary<string, GridInfoItem>();

        // The COM components collection is indexed from 1.
        for (int i = 1; i <= _gridComponent.components.Count; i++)
        {
          CCPROJECTLib.CCComponent comp = (CCPROJECTLib.CCComponent)_gridComponent.components[i];
          string fieldSource = comp.getProperty("fieldSource");
          string dataType = comp.getProperty("dataType");
          string format = comp.getProperty("DBFormat");
          // DBFormat is preferred; format is used only when DBFormat is empty.
          format = string.IsNullOrEmpty(format) ? comp.getProperty("format") : format;
          if (string.IsNullOrEmpty(fieldSource))
          {
            fieldSource = comp.getProperty("source");
          }
          // A control with no field source either has its formatted default value written into the
          // template now or, when that formats to null, is registered under its own name so a
          // query column of that name can fill it.
          if (string.IsNullOrEmpty(fieldSource))
          {
            string defaultValue = comp.getProperty("defaultValue");
            defaultValue = Helpers.FormatDefaultValue(defaultValue, dataType, format);
            if (defaultValue == null)
            {
              fieldSource = comp.getProperty("name");
              gridInfo.Add(fieldSource, new GridInfoItem(fieldSource, fieldSource, format, dataType));
            }
            else
            {
              row = row.Replace("{" + comp.getProperty("name") + "}", defaultValue);
              if (_useAltRow)
              {
                altRow = altRow.Replace("{" + comp.getProperty("name") + "}", defaultValue);
              }
            }
          }
          else
          {
            fieldSource = Helpers.GetAlias(sources, fieldSource);
            // Bound controls are keyed by component name and carry the field alias, which is later
            // matched against the query's column names.
            gridInfo.Add(comp.Name, new GridInfoItem(comp.Name, fieldSource, format, dataType));
          }
        }

        // Controls reported through componentInfo by the panel and control parsers are added only
        // if no existing entry matches them by name or by field.
        foreach (KeyValuePair<string, Dictionary<string, string>> pair in componentInfo)
        {
          string source = Helpers.GetAlias(sources, pair.Value["source"]);
          if ((Helpers.GetFieldInfoByName(pair.Key, gridInfo) == null) && !gridInfo.ContainsKey(pair.Key))
          {
            gridInfo.Add(pair.Key, new GridInfoItem(pair.Key, source, pair.Value["format"], pair.Value["dataType"]));
          }
        }


        Query query = Helpers.GetQuery(iPageSize, _gridComponent);

        // Without a query, the row region keeps its template text and only the collected control
        // edits and page replacements are applied.
        if (query == null)
        {
          return PerformAllReplases(Helpers.ReplaceItemsInStr(_resultStr, replaceInfo));
        }

        List<string> rows = GetRowsWithData(query, iPageSize, row, altRow, gridInfo);

        if (rows == null)
        {
          return PerformAllReplases(Helpers.ReplaceItemsInStr(_resultStr, replaceInfo));
        }

        // rowCount runs across data rows and any empty rows added after them, so style cycling
        // continues without restarting.
        int rowCount = 0;
        foreach (string rowToFix in rows)
        {
          newRows += SetRowStyle(rowToFix, rowCount);
          rowCount++;
        }

        // Editable grids get blank entry rows after the data, 3 by default. Placeholders are
        // stripped from the template except {error}, {res:...} and the row number. With alt rows
        // each pass adds two rows, so emptyRows 3 gives passes at i=0 and i=2, for 4 rows.
        if (_gridComponent.Type == "EditableGrid")
        {
          // fill empty rows
          int iItemsPerPage = 1;
          int iEmptyRows;
          if (!int.TryParse(_gridComponent.getProperty("emptyRows"), out iEmptyRows))
          {
            iEmptyRows = 3;
          }

          row = ReplacePlaceHolders(row, _gridComponent.Name);
          if (_useAltRow)
          {
            altRow = ReplacePlaceHolders(altRow, _gridComponent.Name);
            iItemsPerPage = 2;
          }
          for (int i = 0; i < iEmptyRows; i += iItemsPerPage)
          {
            newRows += SetRowStyle(row, rowCount);
            rowCount++;

            if (_useAltRow)
            {
              newRows += SetRowStyle(altRow, rowCount);
              rowCount++;
            }
          }
        }
      }//data source
      else
      {
        string newLine = "";
        foreach (KeyValuePair<string, Dictionary<string, string>> pair in componentInfo)
        {
          string defaultValue = pair.Value["defaultValue"];
          if (defaultValue != null)
          {
            row = row.Replace("{" + pair.Key + "}", defaultValue);
            if (_useAltRow)
            {
              altRow = altRow.Replace("{" + pair.Key + "}", defaultValue);
            }
          }
        }
        // Any placeholders still unfilled lose only their braces, so "{Name}" shows as the literal
        // text "Name".
        row = row.Replace("{", "").Replace("}", "");
        if (_useAltRow)
        {
          altRow = altRow.Replace("{", "").Replace("}", "");
        }

        int iItemsPerPage = 1;
        if (_useAltRow)
        {
          iItemsPerPage = 2;
        }
        int rowCount = 0;
        // Without a wizard type, only one row is shown.
        if (string.IsNullOrEmpty(_gridComponent.getProperty("wizardType")))
        {
          iPageSize = 1;
        }
        // With alt rows each pass emits a pair, so a page size of 5 gives passes at i=0, 2 and 4
        // and produces 6 rows.
        for (int i = 0; i < iPageSize; i += iItemsPerPage)
        {
          newLine += SetRowStyle(row, rowCount);
          rowCount++;
          if (_useAltRow)
          {
            newLine += SetRowStyle(altRow, rowCount);
            rowCount++;
          }
        }

        newRows = newLine;
      }

      if (rowStartIndex != -1)
      {
        // The replaced span runs from just after BEGIN Row to END Row; with alt rows it extends
        // past the END AltRow marker, so both templates and the markup between them give way to
        // the generated rows.
        replaceInfo.Add(new ReplaceInfo(rowStartIndex, _useAltRow ? rowAltEndIndex + "<!-- END AltRow -->".Length : rowEndIndex, newRows));
      }

      return PerformAllReplases(Helpers.ReplaceItemsInStr(_resultStr, replaceInfo));
    }

    /// <summary>
    /// Removes every {...} token except {error} in any case, {res:...} tokens and this grid's
    /// row-number token. Matches are processed from last to first so that earlier match indexes
    /// stay valid after each Remove.
    /// </summary>
    private static string ReplacePlaceHolders(string strToFix, string gridName)
    {
      string rowNumber = "{" + gridName + ":rowNumber}";

      Regex re = new Regex("{([^}]+)}");
      MatchCollection mc = re.Matches(strToFix);
      for (int i = mc.Count - 1; i >= 0; --i)
      {
        Match match = mc[i];
        if ((match.Value.ToLower() == "{error}") || match.Value.StartsWith("{res:") || (match.Value == rowNumber))
        {
          continue;
        }
        strToFix = strToFix.Remove(match.Index, match.Length);
      }
      return strToFix;
    }




    private void LoadStyles()
    {
      // The empty check means the actions are read only once. When two actions share a name, the
      // first one found is kept, and its styles string is split on ';' into variants.
      if (_styles.Count == 0)
      {
        for (int i = 1; i <= _gridComponent.ServerEvents.Count; i++)
        {
          ComponentEvent comp = _gridComponent.ServerEvents.get_ItemByIndex(i);
          for (int j = 1; j <= comp.actions.Count; j++)
          {
            CCAction action = comp.actions[j];
            if (action.Name == "Set Row Style")
            {
              string name = action.getProperty("name");
              string styles = action.getProperty("styles");
              char[] delimiters = new char[] { ';' };
              string[] styleVariations = styles.Split(delimiters);
              if (!_styles.ContainsKey(name))
              {
                _styles.Add(name, styleVariations.ToList<string>());
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// With alt rows the row is returned untouched, so neither classes nor row numbers are applied
    /// here.
    /// </summary>
    private string SetRowStyle(string rowToFix, int rowIndex)
    {
      if (_useAltRow)
      {
        return rowToFix;
      }
      foreach (KeyValuePair<string, List<string>> styleVariations in _styles)
      {
        // The variant is chosen by rowIndex modulo the variant count; for example, "odd;even" at
        // rowIndex 3 picks index 1, "even".
        rowToFix = rowToFix.Replace("{" + _gridComponent.Name + ":" + styleVariations.Key + "}",
        "class=\"" + styleVariations.Value[rowIndex % styleVariations.Value.Count] + "\"");
      }
      // This writes a 1-based number. Data rows already had this token replaced with a 0-based
      // index by ReplaceRowPlaceHolders, so only the empty and default rows reach this
      // replacement.
      return rowToFix.Replace("{" + _gridComponent.Name + ":rowNumber}", (rowIndex + 1).ToString());
    }

    /// <summary>
    /// Child component positions are absolute, so subtracting the grid's own startIdx gives offsets
    /// into resultStr. Page-level edits go into replaceInfo, while panel edits inside the Row or
    /// AltRow blocks are applied to the extracted templates. The method returns zero, one or two
    /// row templates.
    /// </summary>
    private List<string> ParseSorterNavigator(List<ReplaceInfo> replaceInfo,
      CCPROJECTLib.CCComponent gridComponent, string resultStr, Dictionary<string, Dictionary<string, string>> componentInfo)
    {
      int _offset = gridComponent.startIdx;
      // Only the first occurrence of each marker is used.
      rowStartIndex = resultStr.IndexOf("<!-- BEGIN Row -->");
      rowEndIndex = resultStr.IndexOf("<!-- END Row -->");
      if (rowStartIndex != -1)
      {
        rowStartIndex += "<!-- BEGIN Row -->".Length;
      }

      rowAltStartIndex = resultStr.IndexOf("<!-- BEGIN AltRow -->");
      rowAltEndIndex = resultStr.IndexOf("<!-- END AltRow -->");
      if (rowAltStartIndex != -1)
      {
        rowAltStartIndex += "<!-- BEGIN AltRow -->".Length;
      }

      List<ReplaceInfo> replaceRow = new List<ReplaceInfo>(); 
      List<ReplaceInfo> replaceAltRow = new List<ReplaceInfo>();

      for (int i = 1; i <= gridComponent.components.Count; i++)
      {
        CCPROJECTLib.CCComponent comp = (CCPROJECTLib.CCComponent)gridComponent.components[i];
        if((comp.startIdx != -1))
        {
          // A control whose offsets fall outside the text is reported in the warning message and
          // skipped.
          if (!Helpers.CheckControlPosition(comp.startIdx - _offset, comp.endIdx - _offset, resultStr.Length))
          {
            ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND").
              GetParametrizedString(comp.Type, comp.Name) + "\r\n";
          }
          else
          {
          switch (comp.Type)
          {
            case "Sorter":
              int startTagIndex = comp.startIdx - _offset;
              int endTagIndex = comp.endIdx - _offset;
              string sorterStr = resultStr.Substring(startTagIndex, endTagIndex - startTagIndex);
              string newSorterStr = sorterStr;
              foreach (string item in Helpers.SorterItemsForRemove)
              {
                startTagIndex = newSorterStr.IndexOf("<!-- BEGIN " + item + " -->");
                endTagIndex = newSorterStr.IndexOf("<!-- END " + item + " -->");
                // A block is removed only when both markers are present, and the removal includes
                // the END marker itself.
                if (startTagIndex != -1 && endTagIndex != -1)
                {
                  newSorterStr = newSorterStr.Remove(startTagIndex, endTagIndex - startTagIndex + ("<!-- END " + item + " -->").Length);
                }
              }
              replaceInfo.Add(new ReplaceInfo(comp.startIdx - _offset,
                      comp.endIdx - _offset, newSorterStr));
              break;
            case "Navigator":
              startTagIndex = comp.startIdx - _offset;
              endTagIndex = comp.endIdx - _offset;
              string NavigatorStr = resultStr.Substring(startTagIndex, endTagIndex - startTagIndex);
              string newNStr = NavigatorStr;
              foreach (string item in Helpers.NavigatorItemsForRemove)
              {
                startTagIndex = newNStr.IndexOf("<!-- BEGIN " + item + " -->");
                endTagIndex = newNStr.IndexOf("<!-- END " + item + " -->");
                if (startTagIndex != -1 && endTagIndex != -1)
                {
                  newNStr = newNStr.Remove(startTagIndex, endTagIndex - startTagIndex + ("<!-- END " + item + " -->").Length);
                }
              }

              string pageSizes = comp.getProperty("pageSizes");
              // The page-size select is built from the ';'-separated pageSizes property. For
              // example, "10;20;50" with size "20" gives three options with the second selected;
              // size falls back to "10".
              if (!String.IsNullOrEmpty(pageSizes) && newNStr.IndexOf("{PageSize_Options}") != -1)
              {
                char[] delimiters = new char[] { ';' };
                string[] pageSizesArr = pageSizes.Split(delimiters);
                string options = "";
                string navigatorPageSize = comp.getProperty("size");
                if (String.IsNullOrEmpty(navigatorPageSize))
                {
                  navigatorPageSize = "10";
                }

                for (int j = 0; j < pageSizesArr.Length; j++)
                {
                  string pageSizeStr = pageSizesArr[j];
                  options += "<option value=\"" + pageSizeStr + "\"" + (navigatorPageSize == pageSizeStr ? " selected " : "") +
                    ">" + pageSizeStr + "</option>\r\n";
                }
                newNStr = newNStr.Replace("{PageSize_Options}", options);
                newNStr = newNStr.Replace("{Page_Number}", "1");
              }

              replaceInfo.Add(new ReplaceInfo(comp.startIdx - _offset,
                      comp.endIdx - _offset, newNStr));
              break;
            case "Panel":
              startTagIndex = comp.startIdx - _offset;
              endTagIndex = comp.endIdx - _offset;
              string panelStr = resultStr.Substring(startTagIndex, endTagIndex - startTagIndex);
              string newStr = PanelParser.Parse(comp, panelStr, componentInfo);
              // A panel lying wholly inside the Row block is re-based to row-relative offsets so
              // that it can be applied to the extracted template; it is checked against the AltRow
              // block next, and otherwise edited in place in the page.
              if (!(startTagIndex < rowStartIndex || endTagIndex > rowEndIndex))
              {
                replaceRow.Add(new ReplaceInfo(startTagIndex - rowStartIndex,
                  endTagIndex - rowStartIndex, newStr));
              }
              else if (!(startTagIndex < rowAltStartIndex || endTagIndex > rowAltEndIndex))
              {
                replaceAltRow.Add(new ReplaceInfo(startTagIndex - rowAltStartIndex,
                  endTagIndex - rowAltStartIndex, newStr));
              }
              else
              {
                replaceInfo.Add(new ReplaceInfo(startTagIndex,
                  endTagIndex, newStr));
              }
              break;
          default:
             int startIndex = comp.startIdx - _offset;
             int endIndex = comp.endIdx - _offset;
             string str = resultStr.Substring(startIndex, endIndex - startIndex);
             string newS = ControlParser.Parse(comp, str, (CCPROJECTLib.CCComponent)Helpers.GetComponentPage(comp), componentInfo);
             // Other controls are replaced in the page only when they lie wholly before the row
             // start or wholly after the row end, which is the AltRow end in alt mode. Controls
             // inside the rows are left for the data fill, and unchanged text is not recorded.
             int height = _useAltRow ? rowAltEndIndex : rowEndIndex;
             if (((startIndex < rowStartIndex) && (endIndex < rowStartIndex)) ||
                  ((startIndex > height) && (endIndex > height)))
             {
                if (newS != str)
                {
                  replaceInfo.Add(new ReplaceInfo(startIndex,
                              endIndex, newS));
                }
             }

            break;



          }
        }
      }
      }

      List<string> gridRows = new List<string>();
      if (rowStartIndex != -1 && rowEndIndex != -1)
      {
        // The template is taken before any page-level edits, with only the row-relative panel
        // edits applied.
        string row = resultStr.Substring(rowStartIndex, rowEndIndex - rowStartIndex);

        gridRows.Add(Helpers.ReplaceItemsInStr(row, replaceRow));
      }

      if (rowAltStartIndex != -1 && rowAltEndIndex != -1)
      {
        string alterrow = resultStr.Substring(rowAltStartIndex, rowAltEndIndex - rowAltStartIndex);

        gridRows.Add(Helpers.ReplaceItemsInStr(alterrow, replaceAltRow));
      }
      return gridRows;
    }


    private string PerformAllReplases(string resultStr)
    {
      resultStr = resultStr.Replace("{FormName}", _gridComponent.Name);
      resultStr = resultStr.Replace("{HTMLFormName}", _gridComponent.Name);
      resultStr = resultStr.Replace("{" + _gridComponent.Name + "_TotalRecords}", _totalCount.ToString());
      int perPage = Math.Max(_itemsPerPage, 1);
      // This is a ceiling division: 45 records at 20 per page gives (45+19)/20 = 3, and 0 records
      // is raised to 1 page.
      int totalPages = (_totalCount + perPage - 1) / perPage;
      if (totalPages == 0)
      {
        totalPages = 1;
      }
      // Without the Singleline option "." does not match newlines, so this removes a Page_On block
      // only when it sits on a single line.
      Regex re = new Regex("<!-- BEGIN Page_On -->.*<!-- END Page_On -->");
      resultStr = re.Replace(resultStr, "");
      resultStr = resultStr.Replace("{Page_Number}", "1");
      resultStr = resultStr.Replace("{Total_Pages}", totalPages.ToString());

      // Removes every onchange="..." attribute, working from the last match backwards so that
      // earlier indexes stay valid.
      re = new Regex(@"onchange(\s*)=(\s*)""([^""]+)""");
      MatchCollection mc = re.Matches(resultStr);
      for (int i = mc.Count - 1; i >= 0; --i)
      {
        Match match = mc[i];
        resultStr = resultStr.Remove(match.Index, match.Length);
      }

      resultStr = resultStr.Replace(Helpers.BeginComponentStr(_gridComponent.Type, _gridComponent.Name), "").
        Replace(Helpers.EndComponentStr(_gridComponent.Type, _gridComponent.Name), "");      

      return resultStr;
    }

    /// <summary>
    /// Fills one pre-built row slot per record. Query columns that match a grid field are formatted
    /// and substituted by component name, while other columns are substituted raw into {column} or
    /// {Alt_column}. After filling, it scans to the end of the recordset to set _totalCount, then
    /// trims unused slots. For example, page size 20 with 7 records leaves backPageSize 13, so 7
    /// rows are kept.
    /// </summary>
    private List<string> GetRowsWithData(Query query, int pageSize
      , string row, string altRow, Dictionary<string, GridInfoItem> dataInfo)
    {
      // backPageSize counts the records still to fill. The slots past the filled ones are
      // trimmed from the row list at the end.
      int backPageSize = pageSize;
      query.MoveFirst();
      List<string> fieldList = new List<string>();
      List<string> rows = new List<string>();
      // Slots come in pairs in alt mode, so page size 5 builds 6 slots, but at most 5 are filled.
      int itemsPerPage = _useAltRow ? 2 : 1;
      for (int i = 0; i < pageSize; i += itemsPerPage)
      {
        rows.Add(row);
        if (_useAltRow)
        {
          rows.Add(altRow);
        }
      }

      IDefFields fields = query.Fields;
      if (fields != null)
      {
        for (int i = 0; i < fields.Count; i++)
        {
          fieldList.Add(fields[i].Name);
        }

          // Eof 0 means the recordset has records to read.
          if(query.Eof == 0)
          {
            // MoveFirst leaves the query before the first record; MoveNext steps onto it.
            query.MoveNext();
            int count = 0;
            while (backPageSize != 0)
            {
              IDefFields values = query.Fields;

              Dictionary<string, string> componentInfo = new Dictionary<string, string>();

              int j;
              // values[j] lines up with fieldList[j] because both come from query.Fields in the
              // same order.
              for (j = 0; j < values.Count; j++)
              {
                String val = values[j].Value;
                GridInfoItem item = Helpers.GetFieldInfoByName(fieldList[j], dataInfo);
                if (item != null)
                {
                  componentInfo.Add(fieldList[j], val);
                }
                else if (_useAltRow && (count % 2 == 1))
                {
                  rows[count] = rows[count].Replace("{Alt_" + fieldList[j] + "}", val);
                }
                else
                {
                  rows[count] = rows[count].Replace("{" + fieldList[j] + "}", val);
                }

                CCPROJECTLib.CCComponent comp = _gridComponent.getComponentByName(fieldList[j]);
                if (comp != null)
                {
                  // Image links also receive the raw value as their _Src placeholder.
                  if (comp.Type.Trim().ToLower() == "imagelink")
                  {
                    if (_useAltRow && (count % 2 == 1))
                    {
                      rows[count] = rows[count].Replace("{Alt_" + fieldList[j] + "_Src}", val);
                    }
                    else
                    {
                      rows[count] = rows[count].Replace("{" + fieldList[j] + "_Src}", val);
                    }
                  }
                }
              }

              // Each grid field present in this record is formatted by Helpers.FormatValue. It is
              // HTML-escaped, with line breaks turned into <br/>, when the control's html property
              // is "Text" or parses as false, and then it replaces {ComponentName}.
              foreach (KeyValuePair<string, GridInfoItem> item in dataInfo)
              {
                GridInfoItem gridItem = item.Value;
                if (!componentInfo.ContainsKey(gridItem.FieldName))
                {
                  continue;
                }
                CCPROJECTLib.CCComponent comp = null;
                foreach (CCPROJECTLib.CCComponent component in _gridComponent.components)
                {
                  if (component.getProperty("name").Equals(gridItem.FieldName))
                  {
                    comp = component;
                    break;
                  }
                }
                string strVal = componentInfo[gridItem.FieldName];
                strVal = Helpers.FormatValue(strVal, gridItem.Format, gridItem.DataType);
                if ((comp != null) && (strVal != null) && !string.IsNullOrEmpty(comp.getProperty("html")))
                {
                  if (comp.getProperty("html") == "Text" || !bool.Parse(comp.getProperty("html")))
                  {
                    strVal = strVal.Replace("<", "&lt;");
                    strVal = strVal.Replace(">", "&gt;");
                    strVal = strVal.Replace("\r\n", "<br/>");
                    strVal = strVal.Replace("\n", "<br/>");
                  }
                }
                rows[count] = rows[count].Replace("{" + gridItem.ComponentName + "}", strVal);
              }

              --backPageSize;
              query.MoveNext();
              ++count;
              // Filling stops early at the end of the recordset, leaving the remaining slots
              // unfilled.
              if (query.Eof != 0)
              {
                break;
              }
            }
            // The remaining records are stepped through only to count them, so _totalCount is the
            // full record total, not just the records shown.
            while (query.Eof == 0)
            {
              query.MoveNext();
              ++count;
            }
            _totalCount = count;
            Logger.Log("FieldsCount = " + count);
          }
      }
      query.CloseRecordset();

      // filledRows equals the number of records written, at most pageSize.
      int filledRows = pageSize - backPageSize;
      if (rows.Count > filledRows)
      {
        // Clear unused rows
        rows.RemoveRange(filledRows, rows.Count - filledRows);
      }

      // Row numbers here are 0-based indexes, written before SetRowStyle runs.
      ReplaceRowPlaceHolders(rows);
      return rows;
    }

    private void ReplaceRowPlaceHolders(List<string> rows)
    {
      string rowNumber = "{" + _gridComponent.Name + ":rowNumber}";
      for (int i = 0; i < rows.Count; ++i)
      {
        rows[i] = rows[i].Replace(rowNumber, i.ToString());
      }
    }
  }
}
