/*
 * Renders an includable page's content component by collecting replacements for its child
 * components and applying them in one pass. Child offsets are absolute page positions, so each is
 * shifted by the parent's startIdx to index into panelStr. Head placeholders are blanked, included
 * pages are loaded and rendered through HTMLReplacer, and panels go to PanelParser. Menus go to
 * MenuParser and all other types to ControlParser. Problems become translated lines appended to
 * ID.ErrorMsg or ID.WarningMsg instead of exceptions. The exception is a failure inside the
 * default branch, which is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using CCDB;
using CCPROJECTLib;

namespace HTMLReplacerNamespace
{
    [ComVisible(false)]
    class IncludablePageParser
    {
        /// <summary>
        /// componentInfo is not read here; it is only passed on to PanelParser and ControlParser.
        /// </summary>
        public static string Parse(CCPROJECTLib.CCComponent contentComponent, string panelStr, CCPROJECTLib.CCComponent containerPage, Dictionary<string, Dictionary<string, string>> componentInfo)
        {
            var comp = contentComponent;

            // A hidden component contributes nothing, so its children are not visited and no
            // messages are added.
            if (!Helpers.IsVisible(comp.getProperty("visible")))
            {
                return "";
            }

            var startIndex = contentComponent.startIdx;
            var resultStr = panelStr;
            // A startIdx of -1 means the component was not located in the markup, so no relative
            // offsets exist and panelStr is returned as given.
            if (startIndex != -1)
            {
                // Replacements are queued rather than applied at once because every offset below
                // is computed against the unmodified panelStr, and changing the string midway
                // would shift later children.
                var replaceList = new List<ReplaceInfo>();
                for (int i = 1; i <= contentComponent.components.Count; i++)
                {
                    var cnt = (CCComponent)contentComponent.components[i];
                    // Such a placeholder may still appear as a literal {Name} token; only its
                    // first occurrence is checked, and it is blanked only when it lies inside the
                    // head tag.
                    if (cnt.startIdx == -1) //can't find tag at the page
                    {
                        if (cnt.Type == "ContentPlaceholder")
                        {
                            var startPos = panelStr.IndexOf("{" + cnt.Name + "}");
                            if (startPos != -1)
                            {
                                if (Helpers.IndexInsideHeadTag(panelStr, startPos))
                                {
                                    // The end index is the token's last character: for a
                                    // placeholder named Main at startPos 40, the six-character
                                    // {Main} gives the range 40 to 45.
                                    replaceList.Add(new ReplaceInfo(startPos, startPos + ("{" + cnt.Name + "}").Length - 1, ""));
                                }
                            }
                        }
                        continue;
                    }

                    // Example: with the container at 100 and a child spanning 130 to 160, the
                    // relative range 30 to 60 must fit in resultStr, or the child is skipped with
                    // a warning.
                    if (!Helpers.CheckControlPosition(cnt.startIdx - startIndex, cnt.endIdx - startIndex, resultStr.Length))
                    {
                        ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(cnt.Type, cnt.Name) + "\r\n";
                        continue;
                    }
                    
                    switch (cnt.Type)
                    {
                        case "ContentPlaceholder":
                            {
                                // Placeholders outside the head stay in the markup untouched;
                                // continue moves on to the next child.
                                if (!Helpers.IndexInsideHeadTag(panelStr, cnt.startIdx - startIndex))
                                {
                                    continue;
                                }

                                replaceList.Add(new ReplaceInfo(cnt.startIdx - startIndex, cnt.endIdx - startIndex, ""));
                            }
                            break;
                        case "IncludePage":
                            {
                                // The file is looked for next to the containing page, then in the
                                // project folder, and finally next to the include component's own
                                // page; the last candidate is taken unchecked, so the File.Exists
                                // test below decides between loading and the not-found error.
                                var pagePath = Helpers.GetFolderName(Helpers.GetComponentPage(containerPage).Path) + "\\" + cnt.getProperty("page");
                                if (!File.Exists(pagePath))
                                {
                                    pagePath = Helpers.GetFolderName(Helpers.Project.Path) + "\\" + cnt.getProperty("page");
                                }

                                pagePath = File.Exists(pagePath) ? pagePath : Helpers.GetFolderName(Helpers.GetComponentPage(cnt).Path) + "\\" + cnt.getProperty("page");

                                if (File.Exists(pagePath))
                                {
                                    var page = Helpers.Project.pages.Load(pagePath);
                                    if (page != null)
                                    {
                                        // Generation and synchronization of the loaded page come
                                        // before its HTML is taken.
                                        Helpers.GeneratePage(page);

                                        page.synchronize();

                                        // When HTMLReplacer returns null, the raw template content
                                        // is used instead, with NUL characters stripped.
                                        var pagePanel = HTMLReplacer.GetPageHTMLString(page) ?? page.get_TemplateContent(false).Replace("\0", "");

                                        var pageFolder = Helpers.GetFolderName(page.Path).Replace("\\", "/");
                                        // Backslashes in the included page's folder become forward
                                        // slashes before the folder replaces
                                        // {page:PathToCurrentPage}, so paths inside that page
                                        // point at its own folder.
                                        pagePanel = Helpers.ReplacePath(pagePanel, "{page:PathToCurrentPage}", pageFolder);

                                        replaceList.Add(new ReplaceInfo(cnt.startIdx - startIndex, cnt.endIdx - startIndex, pagePanel));
                                    }
                                    else
                                    {
                                        ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_INCLUDABLE_PAGE_LOADING_ERROR").GetParametrizedString(cnt.getProperty("page"), cnt.Name) + "\r\n";
                                    }
                                }
                                else
                                {
                                    ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_INCLUDABLE_PAGE_WAS_NOT_FOUND").GetParametrizedString(cnt.getProperty("page"), cnt.Name) + "\r\n";
                                }

                            }
                            break;
                        case "Panel":
                            {
                                Logger.Log("IncludablePage::Parse::Panel-begin");

                                // The panel's markup is cut out by relative start and a length of
                                // endIdx minus startIdx, then rendered recursively by PanelParser.
                                var str = panelStr.Substring(cnt.startIdx - startIndex, cnt.endIdx - cnt.startIdx);

                                var res = PanelParser.Parse(cnt, str, componentInfo);

                                replaceList.Add(new ReplaceInfo(cnt.startIdx - startIndex, cnt.endIdx - startIndex, res));

                                Logger.Log("IncludablePage::Parse::Panel-end");
                            }
                            break;
                        case "Menu":
                            {
                                if (!Helpers.CheckControlPosition(cnt.startIdx - startIndex, cnt.endIdx - startIndex, resultStr.Length))
                                {
                                    ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(cnt.Type, cnt.Name) + "\r\n";
                                    break;
                                }

                                // MenuParser gets only the menu's slice; resultStr still equals
                                // panelStr here because no replacement has been applied yet, so
                                // the offsets match.
                                var menuStr = MenuParser.Parse(cnt, resultStr.Substring(cnt.startIdx - startIndex, cnt.endIdx - cnt.startIdx));
                                replaceList.Add(new ReplaceInfo(cnt.startIdx - startIndex, cnt.endIdx - startIndex, menuStr));
                            }
                            break;
                        default:
                            {
                                try
                                {
                                    if (!Helpers.CheckControlPosition(cnt.startIdx - startIndex, cnt.endIdx - startIndex, resultStr.Length))
                                    {
                                        ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(cnt.Type, cnt.Name) + "\r\n";
                                        break;
                                    }

                                    string compered = resultStr.Substring(cnt.startIdx - startIndex, cnt.endIdx - cnt.startIdx);

                                    var str = ControlParser.Parse(cnt, compered, null, componentInfo);

                                    // A control whose parsed text is unchanged is not queued, so
                                    // only real changes are replaced.
                                    if (compered != str)
                                    {
                                        replaceList.Add(new ReplaceInfo(cnt.startIdx - startIndex, cnt.endIdx - startIndex, str));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The offsets and the whole string are logged so a bad slice
                                    // can be traced before the exception reaches the caller.
                                    Logger.Log("IncludablePage::Parse::default-ERROR::" +
                                            "comp.startIdx=" + cnt.startIdx +
                                            "; startIndex=" + startIndex +
                                            "; comp.endIdx=" + cnt.endIdx +
                                            "; resultStr="+resultStr);
                                    throw ex;
                                }

                            }
                            break;
                    }
                }

                // All queued replacements are applied together, after every child has been
                // handled.
                resultStr = Helpers.ReplaceItemsInStr(resultStr, replaceList);

                var panelBegin = "<!-- BEGIN Panel " + contentComponent.Name + " -->";
                var panelEnd = "<!-- END Panel " + contentComponent.Name + " -->";

                // When both panel markers exist they are removed by length: for markers of 25 and
                // 23 characters around a 100-character string, Substring(25, 52) keeps the middle.
                if (resultStr.IndexOf(panelBegin) != -1 && resultStr.IndexOf(panelEnd) != -1)
                {
                    resultStr = resultStr.Substring(panelBegin.Length, resultStr.Length - panelEnd.Length - panelBegin.Length);
                }
            }

            return resultStr;
        }
    }
}
