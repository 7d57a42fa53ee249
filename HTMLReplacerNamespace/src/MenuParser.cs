/*
 * Turns a Menu component's markup slice into rendered list HTML, from either the static MenuItems
 * collection or database rows. Both paths take the layout from the first placed Link child and
 * build a MenuItem tree by attaching each item to an already-built parent. They render the roots
 * with GetHTML and splice the result between the markup before BEGIN Item and after END Item. The
 * first anchor is marked active if none is, and {Name:MenuType} becomes a class chosen from
 * menuType. Parse chooses the path.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using CCPROJECTLib;

namespace HTMLReplacerNamespace
{
    [ComVisible(false)]
    class MenuParser
    {
        private readonly CCComponent _menuComponent;
        private readonly string _contentStr;
        /// <summary>
        /// _startIndex is the menu's absolute start; subtracting it turns page positions of
        /// children and markers into positions in _contentStr.
        /// </summary>
        private readonly int _startIndex;

        /// <summary>
        /// A bare &lt;ul&gt; is the default list opener; Parse replaces it with the text between
        /// the OpenLevel begin and end markers when both are found.
        /// </summary>
        private string _ulTemplate = "<ul>";

        /// <summary>
        /// comp must be the menu component and resultStr its markup slice beginning at
        /// comp.startIdx, since all offsets are taken relative to that start.
        /// </summary>
        public static string Parse(CCComponent comp, string resultStr)
        {
            var mp = new MenuParser(comp, resultStr);
            return mp.Parse();
        }

        public MenuParser(CCComponent menuComponent, string contentStr)
        {
            _menuComponent = menuComponent;
            _contentStr = contentStr;
            _startIndex = _menuComponent.startIdx;
        }

        public string Parse()
        {
            // Only the exact string False hides the menu; any other value, including empty,
            // renders it.
            if (_menuComponent.getProperty("visible") == "False")
            {
                return "";
            }

            //get OpenLevel list template
            var posBegin = _contentStr.IndexOf(Helpers.BeginComponentStr("OpenLevel"));
            if(posBegin != -1)
            {
                var posEnd = _contentStr.IndexOf(Helpers.EndComponentStr("OpenLevel"));
                if(posEnd != -1)
                {
                    // The begin marker's length is skipped so the template starts right after the
                    // marker.
                    posBegin += Helpers.BeginComponentStr("OpenLevel").Length;
                    _ulTemplate = _contentStr.Substring(posBegin, posEnd - posBegin);
                }
            }

            // A menuSourceType other than Static or DataSource returns the markup unchanged.
            switch (_menuComponent.getProperty("menuSourceType"))
            {
                case "Static":
                    // The wrapper div with the menu name as id is added only when the enclosing
                    // page's useDesign is not True; with True the bare result is returned whatever
                    // the project language.
                    if (Helpers.Project.getProperty("language") == "C#InMotion" && getPageComponent(_menuComponent).getProperty("useDesign") == "True" ||
                        getPageComponent(_menuComponent).getProperty("useDesign") == "True")
                    {
                        return ParseStatic();
                    }
                    else
                    {
                        return "<div id=\"" + _menuComponent.getProperty("name") + "\">\n" + ParseStatic() + "\n</div>";
                    }
                case "DataSource":
                    if (Helpers.Project.getProperty("language") == "C#InMotion" && getPageComponent(_menuComponent).getProperty("useDesign") == "True" ||
                        getPageComponent(_menuComponent).getProperty("useDesign") == "True")
                    {
                        return ParseBase();
                    }
                    else
                    {
                        return "<div id=\"" + _menuComponent.getProperty("name") + "\">\n" + ParseBase() + "\n</div>";
                    }
            }
            return _contentStr;
        }

        /// <summary>
        /// Climbs Parent links recursively until a component of type Page is reached.
        /// </summary>
        private CCPROJECTLib.CCComponent getPageComponent(CCPROJECTLib.CCComponent comp)
        {
            if (comp.Type == "Page")
                return comp;
            return getPageComponent(comp.Parent as CCComponent);
        }

        private string ParseStatic()
        {
            var menuCollection = _menuComponent.get_Collection("MenuItems");

            string parentName = "";
            string parentMenuName = "";
            string layoutTemplate = "";

            // Only the first Link child found in the markup supplies the layout and the names
            // given to every MenuItem; if there is none, the layout stays empty.
            for (int i = 1; i <= _menuComponent.components.Count; i++)
            {
                var comp = (CCComponent)_menuComponent.components[i];
                if (comp.Type == "Link" && comp.startIdx != -1)
                {
                    parentName = comp.Name;
                    parentMenuName = _menuComponent.Name;
                    layoutTemplate = _contentStr.Substring(comp.startIdx - _startIndex, comp.endIdx - comp.startIdx);
                    break;
                }
            }

            var result = "";
            var menuList = new System.Collections.Generic.List<MenuItem>();

            // Items are read in collection order, so a child is attached only if GetParentItem
            // finds its parent among items already added; otherwise it is not added at all.
            for (int i = 1; i <= menuCollection.Count; i++)
            {
                var itemObj = (CCBase)menuCollection[i];
                var curName = itemObj.getProperty("name");
                var parentItemName = itemObj.getProperty("parent");
                var menuItem = new MenuItem(layoutTemplate, parentName, parentMenuName);
                menuItem.UlTemplate = _ulTemplate;
                menuItem.MenuInfo = itemObj;
                menuItem.Name = curName;

                if (string.IsNullOrEmpty(parentItemName))
                {
                    menuList.Add(menuItem);
                }
                else
                {
                    var parentItem = MenuItem.GetParentItem(parentItemName, menuList);
                    if (parentItem != null)
                    {
                        // A child of a root gets level 1, a grandchild level 2, and so on.
                        menuItem.Level = parentItem.Level + 1;
                        parentItem.SubItems.Add(menuItem);
                    }
                }
            }

            // Only roots are rendered here; subitems are reachable only through their parent's
            // SubItems.
            foreach(var mi in menuList)
            {
                result += mi.GetHTML();
            }

            // Because _startIndex equals the menu's startIdx, the first term is zero and this is
            // just the begin marker's length, e.g. 25 for a menu named Menu1.
            var startIdx = _menuComponent.startIdx - _startIndex + ("<!-- BEGIN Menu " + _menuComponent.Name + " -->").Length;

            // The markup between the menu marker and the item block, and between the item block
            // and the end marker, is kept around the generated items; with no item block the items
            // stand alone.
            var itemLen = _contentStr.IndexOf("<!-- BEGIN Item -->");
            if (itemLen != -1)
            {
                var firstPartStr = _contentStr.Substring(startIdx, itemLen - startIdx);

                startIdx = _contentStr.IndexOf("<!-- END Item -->") + "<!-- END Item -->".Length;
                // For a slice of length endIdx minus startIdx, this is where the end marker
                // begins: the slice length minus 23 characters for Menu1.
                itemLen = _menuComponent.endIdx - _startIndex - ("<!-- END Menu " + _menuComponent.Name + " -->").Length;
                var lastPartStr = _contentStr.Substring(startIdx, itemLen - startIdx);

                result = firstPartStr + result + lastPartStr;
            }

            // When no item is marked active, the first anchor gets class="active"; if the result
            // has no "<a", nothing is inserted.
            if (result.IndexOf("class=\"active\"") == -1 && result.IndexOf("<a") != -1)
            {
                result = result.Insert(result.IndexOf("<a") + 2, " class=\"active\" ");
            }

            // The token is replaced across the whole result, including the kept prefix and suffix.
            return result.Replace("{" + _menuComponent.Name + ":MenuType}", DefineMenuType());
        }

        /// <summary>
        /// Vertical, VerticalTree and VerticalRight map to their own class names; any other value,
        /// including empty, yields menu_htb.
        /// </summary>
        private string DefineMenuType()
        {
            string menuType = _menuComponent.getProperty("menuType");
            switch(menuType)
            {
                case "Vertical":
                    menuType = "menu_vlr"; 
                    break;
                case "VerticalTree":
                    menuType = "menu_vlr_tree"; 
                    break;
                case "VerticalRight":
                    menuType = "menu_vrl";
                    break;
                default: 
                    menuType = "menu_htb";
                    break;
            }

            return menuType;
        }

        /// <summary>
        /// Opens the menu's connection and copies every query row into a dictionary keyed by field
        /// name. It then builds the item tree from the id and parent id columns and renders it as
        /// ParseStatic does. It returns the markup unchanged when there is no connection name or
        /// the connection fails. It returns an empty string when a row's parent is missing before
        /// any root exists.
        /// </summary>
        private string ParseBase()
        {
            var queryFieldsList = new List<string>();

            var sourceType = _menuComponent.getProperty("dataSource");

            var idSource = _menuComponent.getProperty("idField");
            queryFieldsList.Add(idSource);

            var parentIdSource = _menuComponent.getProperty("parentIdField");

            if (!string.IsNullOrEmpty(parentIdSource))
            {
                queryFieldsList.Add(parentIdSource);
            }

            var hrefSource = "";
            var fieldName = "";
            var fieldSource = "";

            var attributes = _menuComponent.get_Collection("Attributes");

            var menuAttributes = new Dictionary<string, CCBase>();

            for (int i = 1; i <= attributes.Count; i++)
            {
                var attribute = (CCBase)attributes[i];

                var name = attribute.getProperty("name");
                // Attribute names must be unique; Dictionary.Add throws on a duplicate.
                menuAttributes.Add(name, attribute);

                var itemSourceType = attribute.getProperty("sourceType");
                if (itemSourceType == "DataField")
                {
                    var itemSource = attribute.getProperty("source");

                    if (!string.IsNullOrEmpty(itemSource))
                    {
                        queryFieldsList.Add(itemSource);
                    }
                }
            }

            var layoutTemplate = "";

            for (int i = 1; i <= _menuComponent.components.Count; i++)
            {
                var comp = (CCComponent)_menuComponent.components[i];
                // The first Link found in the markup supplies caption, href and layout; if its
                // position check fails the loop tries the next Link but keeps the field and href
                // settings already read.
                if (comp.Type == "Link" && comp.startIdx != -1)
                {
                    var fieldSourceType = comp.getProperty("fieldSourceType");
                    fieldSource = comp.getProperty("fieldSource");
                    fieldName = comp.getProperty("name");

                    if (fieldSourceType == "DBColumn")
                    {
                        if (!string.IsNullOrEmpty(fieldSource))
                        {
                            queryFieldsList.Add(fieldSource);
                        }
                    }

                    var hrefType = comp.getProperty("hrefType");
                    hrefSource = comp.getProperty("hrefSource");

                    if (hrefType == "Database")
                    {
                        if (!string.IsNullOrEmpty(hrefSource))
                        {
                            queryFieldsList.Add(hrefSource);
                        }
                    }

                    if (!Helpers.CheckControlPosition(comp.startIdx - _menuComponent.startIdx, comp.endIdx - _menuComponent.startIdx, _contentStr.Length))
                    {
                        ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(comp.Type, comp.Name) + "\r\n";
                        continue;
                    }

                    var posBegin = Helpers.EndComponentStr("OpenLevel");
                    var posEnd = Helpers.BeginComponentStr("CloseItem");

                    // The layout is the text after the OpenLevel end marker and before the
                    // CloseItem begin marker, with a closing </li> appended.
                    layoutTemplate = _contentStr.Split(new[] { posBegin }, StringSplitOptions.None)[1].Split(new[] { posEnd }, StringSplitOptions.None)[0] + "</li>";
                    break;
                }
            }

            var connectionName = _menuComponent.getProperty("connection");
            if (string.IsNullOrEmpty(connectionName))
            {
                return _contentStr;
            }

            var prjConns = (CCDB.IConnections)Helpers.Project.connections;
            
            try
            {
                // The project's connection property is set to this menu's connection before Open
                // is called with the project; a failure adds a warning and returns the markup
                // unchanged.
                Helpers.Project.putProperty("connection", connectionName);
                prjConns.Open(Helpers.Project);
            }
            catch (System.Exception e)
            {
                ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_ERROR_OPEN_CONNECTION").GetParametrizedString(connectionName) + "\r\n";
                Logger.Log("ReportParser.Parse::Unable to Open Connection '" + connectionName + "' ErrorMsg = '" + e.Message + "'");
                return _contentStr;
            }


            var query = Helpers.GetQuery(0, _menuComponent);
            var fieldsList = new List<string>();
            var fieldsCol = query.Fields;
            // Field names are captured once, in field order, so each row's values can be stored by
            // name with fields[i] matched to fieldsList[i] by position.
            for (int j = 0; j < fieldsCol.Count; j++)
            {
                var fieldname = fieldsCol[j].Name;
                fieldsList.Add(fieldname);
            }

            var resultList = new List<Dictionary<string, string>>();

            if (query.Eof == 0)
            {
                query.MoveNext();
                do
                {
                    var fields = query.Fields;
                    var columnInfo = new Dictionary<string, string>();
                    for (int i = 0; i < fieldsList.Count; i++)
                    {
                        // Dictionary.Add throws if two query fields share a name.
                        columnInfo.Add(fieldsList[i], fields[i].Value);
                    }

                    resultList.Add(columnInfo);
                    query.MoveNext();
                }
                while (query.Eof == 0);
            }

            // The recordset is closed once every row is copied; everything below works on the
            // copied dictionaries.
            query.CloseRecordset();

            var menuList = new List<MenuItem>();

            for (int i = 0; i < resultList.Count; i++)
            {
                var menuItem = new MenuItem(layoutTemplate, fieldName, _menuComponent.Name);
                // The id and caption come from the idField column and the Link's fieldSource
                // column; the indexer throws if the row lacks either.
                menuItem.Name = resultList[i][idSource];
                menuItem.SubItems = new List<MenuItem>();
                menuItem.Caption = resultList[i][fieldSource];
                menuItem.UlTemplate = _ulTemplate;

                //Create attributes
                foreach (var attribute in menuAttributes)
                {
                    var attrSourceType = attribute.Value.getProperty("sourceType");
                    var attrSource = attribute.Value.getProperty("source");

                    if (attrSourceType == "DataField")
                    {
                        if (string.IsNullOrEmpty(attrSource))
                        {
                            menuItem.Attributes.Add(attribute.Key, "");
                            continue;
                        }
                        else
                        {
                            if (resultList[i].ContainsKey(attrSource))
                            {
                                menuItem.Attributes.Add(attribute.Key, resultList[i][attrSource]);
                                continue;
                            }
                        }
                    }

                    attrSource = Helpers.FormatDefaultValue(attrSource, "", "");

                    menuItem.Attributes.Add(attribute.Key, attrSource);
                }

                if (!string.IsNullOrEmpty(hrefSource))
                {
                    // hrefSource is a column name when the row has that column, otherwise a
                    // literal href.
                    if (resultList[i].ContainsKey(hrefSource))
                    {
                        menuItem.Href = resultList[i][hrefSource];
                    }
                    else
                    {
                        menuItem.Href = hrefSource;
                    }
                }

                // Without a parentIdField every row is a root; with one, an empty parent id makes
                // a root, and any other row needs its parent already in the tree, so parents must
                // come first.
                if (!string.IsNullOrEmpty(parentIdSource))
                {
                    if (string.IsNullOrEmpty(resultList[i][parentIdSource]))
                    {
                        menuList.Add(menuItem);
                    }
                    else
                    {
                        var parentItem = MenuItem.GetBaseItem(resultList[i][parentIdSource], menuList);
                        if (parentItem != null)
                        {
                            menuItem.Level = parentItem.Level + 1;
                            parentItem.SubItems.Add(menuItem);
                        }
                        else 
                        {
                            // An unmatched row is dropped, unless no root exists yet, in which
                            // case the whole menu renders as an empty string.
                            if (menuList.Count == 0 && parentItem == null)
                            {
                                return "";
                            }
                        }
                    }

                }
                else
                {
                    menuList.Add(menuItem);
                }
            }


            var result = "";
            foreach (var mi in menuList)
            {
                // A layout that is already a complete <li>...</li> element is rendered with
                // GetHTML(true), any other with GetHTML().
                if (mi.LinkTemplate.TrimStart().StartsWith("<li>") && mi.LinkTemplate.TrimEnd().EndsWith("</li>"))
                {
                    result = result + mi.GetHTML(true);
                }
                else
                {
                    result = result + mi.GetHTML();
                }
            }

            // This is the same splice as in ParseStatic, done here without first checking for the
            // BEGIN Item marker.
            var startIdx = _menuComponent.startIdx - _startIndex + ("<!-- BEGIN Menu " + _menuComponent.Name + " -->").Length;
            var len = _contentStr.IndexOf("<!-- BEGIN Item -->");

            var firstPartStr = _contentStr.Substring(startIdx, len - startIdx);

            startIdx = _contentStr.IndexOf("<!-- END Item -->") + "<!-- END Item -->".Length;
            len = _menuComponent.endIdx - _startIndex - ("<!-- END Menu " + _menuComponent.Name + " -->").Length;
            var lastPartStr = _contentStr.Substring(startIdx, len - startIdx);

            result = firstPartStr + result + lastPartStr;

            if (result.IndexOf("class=\"active\"") == -1 && result.IndexOf("<a") != -1)
            {
                result = result.Insert(result.IndexOf("<a") + 2, " class=\"active\" ");
            }

            return result.Replace("{" + _menuComponent.Name + ":MenuType}", DefineMenuType());
        }
    }
}
