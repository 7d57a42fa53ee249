/*
 * Merges a content component's template HTML into the template of the master page or panel it
 * names, recursing through nested panels and masters, and returns the combined text. The public
 * Parse resolves and loads the master from the component's masterPage property and falls back to
 * ParseWithoutMP when there is none. The page overload then hands the master's template to the
 * private core routine. That routine walks the container's components, fills each
 * ContentPlaceholder from the content panel bound to it, recurses into nested panels and runs
 * other controls through ControlParser. contentPagesStack is shared across these recursive calls
 * as a push/pop list of the content components being merged, and problems are appended to
 * ID.ErrorMsg or ID.WarningMsg while parsing goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using CCPROJECTLib;


namespace HTMLReplacerNamespace
{
	[ComVisible(false)]
	internal class PanelParser
	{

		#region Top-Level Parse
		/// <summary>
		/// Without a masterPage property the component goes straight to ParseWithoutMP. With one,
		/// the path is resolved and loaded, and on success the merged text has
		/// {page:PathToCurrentPage} rewritten to the master's folder. When the file is missing or
		/// fails to load, an error is logged and the component's own text is returned through
		/// Helpers.PanelToDiv, with none of its controls parsed.
		/// </summary>
		public static string Parse(CCComponent contentComponent, string pageTemplContent, Dictionary<string, Dictionary<string, string>> componentInfo)
		{
			string panelMasterPath = contentComponent.getProperty("masterPage");
			if (!String.IsNullOrEmpty(panelMasterPath))
			{
				ICCPage componentPage = Helpers.GetComponentPage(contentComponent);
				// The master path is resolved against the component's page, or against the project
				// path when the component has no page.
				string resultMasterPath = Helpers.GetMPPath(panelMasterPath, componentPage != null? componentPage.Path : ((ICCProject)Helpers.Project).Path);
				if (File.Exists(resultMasterPath))
				{
					// The comparison is case-insensitive through ToLower, so a master that points
					// back to the component's own page is caught even with different casing, and
					// the component is then parsed without a master.
					if (componentPage != null && componentPage.Path.ToLower() == resultMasterPath.ToLower())
					{
                        ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_INVALID_PATH_PAGE_REFFERS_TO_ITSELF").GetParametrizedString(contentComponent.Name, contentComponent.Type) + "\r\n";
						return ParseWithoutMP(contentComponent, pageTemplContent, componentInfo);
					}
					ICCPage masterPage = ((ICCProject)Helpers.Project).pages.Load(resultMasterPath);
					if (masterPage != null)
					{
						// Every master loaded in this file goes through GeneratePage and then
						// synchronize before its components and template are read.
						Helpers.GeneratePage(masterPage);
						masterPage.synchronize();
						// A fresh, empty stack starts each top-level merge.
						string resultHTML = Parse(contentComponent, pageTemplContent, masterPage, componentInfo, new List<CCComponent>());
						// Backslashes become forward slashes so the folder can sit inside HTML
						// paths; for example, sub\master becomes sub/master.
						string mpFolder = Helpers.GetFolderName(masterPage.Path).Replace("\\", "/");
						return Helpers.ReplacePath(resultHTML, "{page:PathToCurrentPage}", mpFolder);
					}
                    else
                        ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_LOADING_ERROR").GetParametrizedString(resultMasterPath, contentComponent.Name) + "\r\n";
				}
				else
                    ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_WAS_NOT_FOUND").GetParametrizedString(resultMasterPath, contentComponent.Name) + "\r\n";
			}
			else
				return ParseWithoutMP(contentComponent, pageTemplContent, componentInfo);

			return Helpers.PanelToDiv(contentComponent, pageTemplContent);
		}
		#endregion

		#region Main Parse

		/// <summary>
		/// Guards against a missing or self-referencing master, then passes the master page itself
		/// as the container to the core routine, together with the page's template text.
		/// </summary>
		public static string Parse(CCComponent contentComponent, string pageTemplContent, ICCPage masterPage, Dictionary<string, Dictionary<string, string>> componentInfo, List<CCComponent> contentPagesStack)
		{
			if (masterPage == null)
			{
				// With no master, only panels are parsed; any other component type gets its text
				// back unchanged.
				if (contentComponent.Type == "Panel")
					return ParseWithoutMP(contentComponent, pageTemplContent, componentInfo);
				else
                    return pageTemplContent;
			}
            ICCPage contentPage = Helpers.GetComponentPage(contentComponent);
            if (contentPage != null && contentPage.Path.ToLower() == masterPage.Path.ToLower())
            {
                ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_INVALID_PATH_PAGE_REFFERS_TO_ITSELF").GetParametrizedString(contentComponent.Name, contentComponent.Type) + "\r\n";
                return ParseWithoutMP(contentComponent, pageTemplContent, componentInfo);
            }

            // NUL characters are stripped from the master's template text before the component
            // offsets are applied to it.
            var mpTemplateContent = masterPage.get_TemplateContent(false).Replace("\0", "");
			return Parse(contentComponent, pageTemplContent, (CCComponent)masterPage, mpTemplateContent, componentInfo, contentPagesStack);
		}

		/// <summary>
		/// Core merge routine. masterPage is any container, either a page or a panel, and
		/// masterPageTemplContent is that container's template text. All component indexes are
		/// absolute, so they are shifted by contentComponent.startIdx, or by the container's own
		/// start when it is a panel, to become offsets into this text.
		/// </summary>
		private static string Parse(CCComponent contentComponent, string pageTemplContent, CCComponent masterPage, string masterPageTemplContent, Dictionary<string, Dictionary<string, string>> componentInfo, List<CCComponent> contentPagesStack)
		{
			if (masterPage == null)
			{
				if (contentComponent.Type == "Panel")
					return ParseWithoutMP(contentComponent, pageTemplContent, componentInfo);
				else
                    return pageTemplContent;
			}

			// A null stack is accepted and replaced with an empty list, so the Add/Remove pairs
			// below always have a list to work on.
			if (contentPagesStack == null)
				contentPagesStack = new List<CCComponent>();

			// Example: a panel container starting at 500 with a child spanning 520 to 560 gives
			// offsets 20 to 60 in masterPageTemplContent.
			int startParsingIdx = (masterPage is ICCPage ? contentComponent : masterPage).startIdx;
			// Edits are collected and applied once at the end. Each edit can change the text's
			// length, and every offset below is measured against the unedited text.
			var replacements = new List<ReplaceInfo>();
			
			// The component collection is indexed from 1 to Count inclusive.
			for (int i = 1; i <= masterPage.components.Count; i++)
			{
				CCComponent masterPageComponent = (CCComponent)masterPage.components[i];
				// Components with startIdx -1 have no place in the template and are skipped
				// entirely.
				if (masterPageComponent.startIdx != -1)
				{
                    // ContentPlaceholders skip the range check because they are found by their
                    // {Name} token, not by their indexes. Any other component whose shifted range
                    // does not fit the text only produces a warning and no edit.
                    if ((masterPageComponent.Type != "ContentPlaceholder") && !Helpers.CheckControlPosition(masterPageComponent.startIdx - startParsingIdx, masterPageComponent.endIdx - startParsingIdx, masterPageTemplContent.Length))
                    {
                        ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(masterPageComponent.Type, masterPageComponent.Name) + "\r\n";
                    }
                    else
                    {
                        switch (masterPageComponent.Type)
                        {
                            case "ContentPlaceholder":
                                {
                                    string replacementHTML = "";

                                    // Only the first occurrence of the token is used. If the token
                                    // is absent, the placeholder is logged and skipped with no
                                    // edit.
                                    string findStr = "{" + masterPageComponent.Name + "}";
                                    int phPos = masterPageTemplContent.IndexOf(findStr);
                                    if (phPos == -1)
                                    {
                                        Logger.Log("Component was not found :: " + masterPageComponent.Name);
                                        continue;
                                    }

                                    // The first content panel whose contentPlaceholder property
                                    // equals this placeholder's name supplies the HTML. If no
                                    // panel matches, replacementHTML stays empty and the token is
                                    // removed.
                                    for (int j = 1; j <= contentComponent.components.Count; j++)
                                    {
                                        CCComponent cmp = (CCComponent)contentComponent.components[j];
                                        if (cmp.Type == "Panel")
                                        {
                                            string placeholderName = cmp.getProperty("contentPlaceholder");
                                            if (placeholderName == masterPageComponent.Name)
                                            {
                                                string beginPanelStr = "<!-- BEGIN Panel " + cmp.Name + " -->";
                                                string endPanelStr = "<!-- END Panel " + cmp.Name + " -->";

                                                // The panel's HTML is cut from the content page text
                                                // between its BEGIN and END comment markers, with
                                                // both markers included. If either marker is
                                                // missing, the HTML stays empty.
                                                int start = pageTemplContent.IndexOf(beginPanelStr);
                                                int end = pageTemplContent.IndexOf(endPanelStr);
                                                if (start != -1 && end != -1)
                                                {
                                                    // Example: a BEGIN marker at 100 and a 30-character
                                                    // END marker at 400 give end 430 and a substring of
                                                    // 330 characters.
                                                    end += endPanelStr.Length;
                                                    replacementHTML = pageTemplContent.Substring(start, end - start);
                                                }

                                                // A panel with no master of its own is either filled
                                                // from an outer content component on the stack or
                                                // parsed as an includable page.
                                                var mastePath = cmp.getProperty("masterPage");
                                                if (String.IsNullOrEmpty(mastePath))
                                                {
                                                    bool isPlaceholderReplacement = false;
                                                    // An outer content source is looked up only when
                                                    // outer content components are on the stack and the
                                                    // panel itself holds placeholders.
                                                    if ((contentPagesStack.Count > 0) && Helpers.ContainsPlaceHolders(cmp))
                                                    {
                                                        // check content components in stack (using as outer-for-outer) for the placeholder in the panel
                                                        for (int stackPos = contentPagesStack.Count-1; stackPos >= 0; stackPos--)
                                                        {
                                                            var stackItem = contentPagesStack[stackPos];
                                                            // The search runs from the most recently pushed
                                                            // entry down. The first entry that
                                                            // Helpers.ContainsPHContent accepts for the panel's
                                                            // page path becomes the content component, with the
                                                            // panel as the container and its cut-out HTML as the
                                                            // template text.
                                                            if (Helpers.ContainsPHContent(stackItem, Helpers.GetComponentPage(cmp).Path))
                                                            {
                                                                replacementHTML = Parse(stackItem, Helpers.GetComponentPage(stackItem).get_TemplateContent(false).Replace("\0", ""), cmp, replacementHTML, componentInfo, contentPagesStack);
                                                                isPlaceholderReplacement = true;
                                                                break;
                                                            }
                                                        }
                                                    }

                                                    if (!isPlaceholderReplacement)
                                                    {
                                                        // Without a match on the stack, the panel's HTML is
                                                        // handled by IncludablePageParser, with the current
                                                        // container passed along.
                                                        replacementHTML = IncludablePageParser.Parse(cmp, replacementHTML, masterPage, componentInfo);
                                                    }
                                                }
                                                else
                                                {
                                                    
                                                    // The panel's master path is resolved against the
                                                    // content component's page when it has one, and
                                                    // otherwise against the container's page.
                                                    string basePath = Helpers.GetComponentPage(masterPage).Path;
                                                    var componentPage = Helpers.GetComponentPage(contentComponent);
                                                    if (componentPage != null)
                                                        basePath = componentPage.Path;
                                                
                                                    
                                                    string resultMPPath = Helpers.GetMPPath(mastePath, basePath);
                                                    if (File.Exists(resultMPPath))
                                                    {
                                                        ICCPage panelMasterPage = ((ICCProject)Helpers.Project).pages.Load(resultMPPath);
                                                        if (panelMasterPage != null)
                                                        {
                                                            Helpers.GeneratePage(panelMasterPage);
                                                            panelMasterPage.synchronize();
                                                            // The current content component is pushed for the
                                                            // length of the recursive call and removed right
                                                            // after, so the stack holds the content components
                                                            // enclosing the call in progress.
                                                            contentPagesStack.Add(contentComponent);
                                                            replacementHTML = Parse(cmp, replacementHTML, panelMasterPage, componentInfo, contentPagesStack);
                                                            contentPagesStack.Remove(contentComponent);

                                                            string mpFolder = Helpers.GetFolderName(panelMasterPage.Path).Replace("\\", "/");
                                                            replacementHTML = Helpers.ReplacePath(replacementHTML, "{page:PathToCurrentPage}", mpFolder);
                                                        }
                                                        else
                                                            ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_LOADING_ERROR").GetParametrizedString(resultMPPath, cmp.Name) + "\r\n";
                                                    }
                                                    else
                                                        ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_WAS_NOT_FOUND").GetParametrizedString(resultMPPath, cmp.Name) + "\r\n";
                                                }

                                                // The matched panel's result is passed through
                                                // Helpers.PanelToDiv with the placeholder component,
                                                // and the break ends the search at the first
                                                // matching panel.
                                                replacementHTML = Helpers.PanelToDiv(masterPageComponent, replacementHTML);
                                                break;
                                            }
                                        }
                                    }

                                    // The edit covers only the token's span, with an exclusive
                                    // end. The continue moves to the next component, so the
                                    // generic ControlParser step below is skipped.
                                    replacements.Add(new ReplaceInfo(phPos, phPos + findStr.Length, replacementHTML));
                                    continue;
                                }
                            case "Panel":
                                {
                                    // Only the exact string "False" hides the panel; any other
                                    // value, including an empty one, counts as visible.
                                    if (masterPageComponent.getProperty("visible") != "False")
                                    {
                                        // The panel's own source, with an exclusive end index,
                                        // becomes the template text for the recursive call.
                                        string srcStr = masterPageTemplContent.Substring(masterPageComponent.startIdx - startParsingIdx, masterPageComponent.endIdx - masterPageComponent.startIdx);
                                        var panelMasterPath = masterPageComponent.getProperty("masterPage");
                                        if (String.IsNullOrEmpty(panelMasterPath))
                                        {
                                            contentPagesStack.Add(contentComponent);
                                            // A nested panel without its own master is merged as a
                                            // container in its own right against the same content
                                            // component, so placeholders inside it are filled from
                                            // the same content page.
                                            string panelHTML = Parse(contentComponent, pageTemplContent, masterPageComponent, srcStr, componentInfo, contentPagesStack);
                                            replacements.Add(new ReplaceInfo(masterPageComponent.startIdx - startParsingIdx, masterPageComponent.endIdx - startParsingIdx, Helpers.PanelToDiv(masterPageComponent, panelHTML)));
                                            contentPagesStack.Remove(contentComponent);
                                        }
                                        else
                                        {
                                            // A nested panel's master path is resolved against the
                                            // page that holds the current container.
                                            string resultMasterPath = Helpers.GetMPPath(panelMasterPath, Helpers.GetComponentPage(masterPage).Path);
                                            if (File.Exists(resultMasterPath))
                                            {
                                                ICCPage masterPage2 = ((ICCProject)Helpers.Project).pages.Load(resultMasterPath);
                                                if (masterPage2 != null)
                                                {
                                                    Helpers.GeneratePage(masterPage2);
                                                    masterPage2.synchronize();
                                                    contentPagesStack.Add(contentComponent);
                                                    // Here the nested panel becomes the content
                                                    // component for its own master, and its source text
                                                    // becomes the content template.
                                                    string panelHTML = Parse(masterPageComponent, srcStr, masterPage2, componentInfo, contentPagesStack);
                                                    contentPagesStack.Remove(contentComponent);
                                                    panelHTML = Helpers.PanelToDiv(masterPageComponent, panelHTML);
                                                    string mpFolder = Helpers.GetFolderName(masterPage2.Path).Replace("\\", "/");
                                                    panelHTML = Helpers.ReplacePath(panelHTML, "{page:PathToCurrentPage}", mpFolder);
                                                    replacements.Add(new ReplaceInfo(masterPageComponent.startIdx - startParsingIdx, masterPageComponent.endIdx - startParsingIdx, panelHTML));
                                                }
                                                else
                                                    ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_LOADING_ERROR").GetParametrizedString(resultMasterPath, masterPageComponent.Name) + "\r\n";
                                            }
                                            else
                                                ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_WAS_NOT_FOUND").GetParametrizedString(resultMasterPath, masterPageComponent.Name) + "\r\n";
                                        }
                                    }
                                    else
                                        replacements.Add(new ReplaceInfo(masterPageComponent.startIdx - startParsingIdx, masterPageComponent.endIdx - startParsingIdx, ""));

                                    // The continue skips the generic ControlParser step below for
                                    // panels.
                                    continue;
                                }
                        }

                        // Any other component type is rendered by ControlParser from its source
                        // slice, and an edit is recorded only when the output differs from that
                        // slice.
                        string masterPageComponentSource = masterPageTemplContent.Substring(masterPageComponent.startIdx - startParsingIdx, masterPageComponent.endIdx - masterPageComponent.startIdx);
                        string compHTML = ControlParser.Parse(masterPageComponent, masterPageComponentSource, null, componentInfo);
                        if (masterPageComponentSource != compHTML)
                        {
                            replacements.Add(new ReplaceInfo(masterPageComponent.startIdx - startParsingIdx, masterPageComponent.endIdx - startParsingIdx, compHTML));
                        }
                    }
				}
			}
			
			masterPageTemplContent = Helpers.ReplaceItemsInStr(masterPageTemplContent, replacements);
			return Helpers.PanelToDiv(masterPage, masterPageTemplContent);
		}
		#endregion

		/// <summary>
		/// Used when no master is involved. A hidden component returns an empty string; otherwise
		/// each positioned child is rewritten by type, and the edits are applied once at the end
		/// before wrapping through PanelToDiv.
		/// </summary>
		private static string ParseWithoutMP(CCComponent contentComponent, string pageTemplContent, Dictionary<string, Dictionary<string, string>> componentInfo)
		{
			string visibleProp = contentComponent.getProperty("visible");
			if (!Helpers.IsVisible(visibleProp))
				return "";

			string result = pageTemplContent;
			int startParsingIdx = contentComponent.startIdx;
			var replacements = new List<ReplaceInfo>();
			for (int i = 1; i <= contentComponent.components.Count; i++)
			{
				CCComponent comp = (CCComponent)contentComponent.components[i];
				// Children without indexes are ignored unless they are ContentPlaceholders, which
				// are then found by their {Name} token.
				if ((comp.startIdx == -1) || (comp.endIdx == -1))
				{
					if (comp.Type == "ContentPlaceholder")
					{
						// At this point result still equals pageTemplContent, since edits are only
						// applied after the loop.
						int compIdx = result.IndexOf("{" + comp.Name + "}");
						// Such a placeholder is removed only when its token sits inside the head
						// tag; anywhere else it is left as written.
						if (compIdx != -1 && Helpers.IndexInsideHeadTag(pageTemplContent, compIdx))
							replacements.Add(new ReplaceInfo(compIdx, compIdx + ("{" + comp.Name + "}").Length - 1, ""));
					}
				}
				else
				{
					int startIdx = comp.startIdx;
					int endIdx = comp.endIdx;
					// A child whose shifted range does not fit the text produces a warning and no
					// edit.
					if (!Helpers.CheckControlPosition(comp.startIdx - startParsingIdx, comp.endIdx - startParsingIdx, result.Length))
					{
						ID.WarningMsg += Helpers.Translations.GetString("MESSAGE_COMPONENT_NOT_FOUND_ON_ITS_POSITION").GetParametrizedString(comp.Type, comp.Name) + "\r\n";
						continue;
					}
					string currCompSource = result.Substring(comp.startIdx - startParsingIdx, comp.endIdx - comp.startIdx);
					string currCompHTML = currCompSource;
					switch (comp.Type)
					{
						case "ContentPlaceholder":
							{
								// A positioned placeholder is emptied only when it lies inside the
								// head tag; otherwise its source stays as it is.
								if (Helpers.IndexInsideHeadTag(pageTemplContent, comp.startIdx - startParsingIdx))
									currCompHTML = "";
								break;
							}
						case "Panel":
							{
								// Nested panels go back through the public Parse, so a nested
								// panel with its own masterPage property is merged with that
								// master.
								currCompHTML = PanelParser.Parse(comp, currCompSource, componentInfo);
								break;
							}
						default:
							{
								currCompHTML = ControlParser.Parse(comp, currCompSource, null, componentInfo);
								break;
							}
					}

					if (currCompSource != currCompHTML)
					{
						replacements.Add(new ReplaceInfo(comp.startIdx - startParsingIdx, comp.endIdx - startParsingIdx, currCompHTML));
					}
				}
			}

			result = Helpers.ReplaceItemsInStr(result, replacements);
			return Helpers.PanelToDiv(contentComponent, result);
		}
    }
}
