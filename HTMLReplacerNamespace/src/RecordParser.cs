/*
 * Renders one record component's HTML fragment by filling each child control's placeholders from
 * the record's data row, then splicing the rewritten child fragments back into the record's text.
 * Parse shifts each child's absolute indices by the record's own start index. It sends list boxes
 * to ListBoxParser and other children through ControlParser plus field substitution, collecting
 * ReplaceInfo entries. GetRecordData supplies the row via GetRowsWithData. PerformAllReplases then
 * fills form-name tokens, strips onchange attributes and removes the record's begin and end
 * markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CCDB;
using CCPROJECTLib;

namespace HTMLReplacerNamespace {
  class RecordParser {
    CCComponent _recordComponent;
    /// <summary>
    /// Holds the record's HTML text, which begins at _recordComponent.startIdx in the page, so
    /// child offsets are computed relative to that start.
    /// </summary>
    string _componentStr;

    public static string Parse(CCComponent comp, string resultStr) {
      var parser = new RecordParser(comp, resultStr);
      return parser.Parse();
    }

    public RecordParser(CCComponent comp, string resultStr) {
      _componentStr = resultStr;
      _recordComponent = comp;
    }

    public string Parse() {
      if(_recordComponent.getProperty("visible") == "False") return ""; // Useless record.

      var result = _componentStr;
      // A start index of -1 skips all child processing; only the final token and marker
      // replacements run.
      int startIdx = _recordComponent.startIdx;
      if(startIdx != -1) {
        List<ReplaceInfo> controlsList = new List<ReplaceInfo>();
        var dbRecord = GetRecordData();

        var fieldsColl = _recordComponent.get_Collection("Fields");

        // The components collection is indexed from 1, so the loop runs from 1 through Count
        // inclusive.
        for(int i = 1; i <= _recordComponent.components.Count; i++) {
          var child = (CCComponent)_recordComponent.components[i];
          // Example: record startIdx 100 and child spanning 130 to 160 gives a relative slice of
          // 30 to 60, checked against the text length before any Substring.
          if(Helpers.CheckControlPosition(child.startIdx - startIdx, child.endIdx - startIdx, result.Length)){
            switch(child.Type) {
              case "ListBox": {
                // The slice length is endIdx minus startIdx, so endIdx is exclusive.
                string childStr = ListBoxParser.Parse(child, _componentStr.Substring(child.startIdx - startIdx, child.endIdx - child.startIdx));
                controlsList.Add(new ReplaceInfo(child.startIdx - startIdx, child.endIdx - startIdx, childStr));
                break;
              }
              default: {
                  var childStr = _componentStr.Substring(child.startIdx - startIdx, child.endIdx - child.startIdx);
                  string parseResult = ControlParser.Parse(child, childStr, (CCComponent)Helpers.GetComponentPage(_recordComponent), null, false);
                  // Without row data every child's placeholder is blanked instead of filled.
                  if(dbRecord.Count != 0) {
                    string fieldSource = child.getProperty("fieldSource");
                    string dataType = child.getProperty("dataType");
                    string format = child.getProperty("DBFormat");
                    // DBFormat takes precedence; format is used only when DBFormat is null or
                    // empty.
                    format = string.IsNullOrEmpty(format) ? child.getProperty("format") : format;
                    if(string.IsNullOrEmpty(fieldSource)) {
                      fieldSource = child.getProperty("source");
                    }
                    if(string.IsNullOrEmpty(fieldSource)) {
                      // A child with neither fieldSource nor source shows its formatted
                      // defaultValue, or nothing when formatting yields null.
                      string defValue = Helpers.FormatDefaultValue(child.getProperty("defaultValue"), dataType, format) ?? "";
                      parseResult = parseResult.Replace("{" + child.getProperty("name") + "}", defValue);
                    }
                    else {
                      // The field name goes through Helpers.GetAlias with the Fields collection
                      // before lookup, because the row is keyed by the query's column names.
                      fieldSource = Helpers.GetAlias(fieldsColl, fieldSource);
                      if(dbRecord.ContainsKey(fieldSource)) {
                        string value = Helpers.FormatDefaultValue(dbRecord[fieldSource], dataType, format) ?? "";
                        parseResult = parseResult.Replace("{" + child.getProperty("name") + "}", value);

                        // Image links also carry a "_Src" placeholder that receives the same
                        // value.
                        if(child.Type.Trim().ToLower() == "imagelink")
                          parseResult = parseResult.Replace("{" + child.getProperty("name") + "_Src}", value);
                      }
                      else {
                        parseResult = parseResult.Replace("{" + child.getProperty("name") + "}", "");
                      }
                    }
                  }
                  else {
                    parseResult = parseResult.Replace("{" + child.getProperty("name") + "}", "");
                  }

                  // Only fragments that actually changed are queued for replacement.
                  if(childStr != parseResult) {
                    controlsList.Add(new ReplaceInfo(child.startIdx - startIdx, child.endIdx - startIdx, parseResult));
                  }
                  break;
                }
            }
          }
          else
            ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(new[] { child.Type, child.Name }) + "\r\n";
        }
        // Every queued offset refers to the unmodified record text, so all replacements are handed
        // over together.
        result = Helpers.ReplaceItemsInStr(result, controlsList);
      }
      return PerformAllReplases(result);
    }

    private Dictionary<string, string> GetRecordData() {
      var dbRecord = new Dictionary<string, string>();

      if(!string.IsNullOrEmpty(_recordComponent.getProperty("dataSource"))) {
        var query = Helpers.GetQuery(2, _recordComponent);
        // A null query yields an empty map, which sends every child down the blanking branch.
        if(query == null) {
          return dbRecord;
        }
        dbRecord = GetRowsWithData(query);
      }
      return dbRecord;
    }

    private string PerformAllReplases(string resultStr) {
      resultStr = resultStr.Replace("{FormName}", _recordComponent.Name);
      resultStr = resultStr.Replace("{HTMLFormName}", _recordComponent.Name);
      Regex onchangeRegex = new Regex("onchange(\\s*)=(\\s*)\"([^\"]+)\"");
      var matches = onchangeRegex.Matches(resultStr);
      // Matches are removed from last to first so that each removal leaves the indices of earlier
      // matches valid.
      for(int i = matches.Count - 1; i >= 0; i--) {
        var match = matches[i];
        resultStr = resultStr.Remove(match.Index, match.Length);
      }

      // The record's own begin and end marker strings are stripped, leaving only its rendered
      // content.
      resultStr = resultStr.Replace(Helpers.BeginComponentStr(_recordComponent.Type, _recordComponent.Name), "").Replace(Helpers.EndComponentStr(_recordComponent.Type, _recordComponent.Name), "");
      return resultStr;
    }

    private Dictionary<string, string> GetRowsWithData(Query query) {
      Dictionary<string, string> retValues = new Dictionary<string, string>();
      query.MoveFirst();
      var names = new List<string>();
      var colNames = query.Fields;
      if(colNames != null) {
        for(int i = 0; i < colNames.Count; i++) {
          // Column names are captured once by position and reused as keys for each value read.
          names.Add(colNames[i].Name);
        }
        if(query.Eof == 0) {
          // MoveFirst leaves the query before the first row; MoveNext steps onto it.
          query.MoveNext();
          while(query.Eof == 0) {
            var colValues = query.Fields;
            for(int i = 0; i < colValues.Count; i++) {
              // Dictionary.Add throws on a duplicate key, so two columns with the same name raise
              // an exception here.
              retValues.Add(names[i], colValues[i].Value);
            }
            query.MoveNext();
            // A further row after the one just read counts as ambiguous: the map is emptied and
            // returned, so only a result with exactly one row feeds the controls.
            if(query.Eof == 0) {
              retValues.Clear();
              query.CloseRecordset();
              return retValues;
            }
          }
        }
      }
      query.CloseRecordset();
      return retValues;
    }


  }
}
