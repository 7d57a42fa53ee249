/*
 * Produces a page's final HTML by resetting the shared Helpers and ID state, generating the page,
 * and then either expanding its includes directly or merging it into its master page before the
 * shared replacement pass. Pages already open in the project are recorded first and passed to
 * Helpers.ClosePages whether GetPageHTMLString returns or throws. Errors and warnings collect as
 * text in ID and are read back trimmed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CCPROJECTLib;


namespace HTMLReplacerNamespace
{
	public class HTMLReplacer: IHTMLReplacer
	{
        #region IHTMLReplacer methods

		public string GetPageHTML(ICCPage page)
		{
			// Shared static state is reset so messages and generated-page tracking from an earlier
			// call do not carry into this one.
			Helpers.NeedIncludes = false;
            Helpers.GeneratedPages.Clear();
            ID.ErrorMsg = "";
            ID.WarningMsg = "";
            Helpers.Project = page.Application.project;
			Helpers.InitTranslations();

			List<string> affectedPages = new List<string>();
			// The project page collection is indexed from 1, so the loop runs from 1 to Count
			// inclusive; paths are lowercased before being stored.
			for (int pageIdx = 1; pageIdx <= page.Application.project.pages.Count; pageIdx++)
			{
				var projectPage = (ICCPage) page.Application.project.pages[pageIdx];
				if (page.Application.project.pages.get_isOpened(projectPage.Path))
				{
					affectedPages.Add(projectPage.Path.ToLower());
				}
			}

			Helpers.GeneratePage(page);
			page.synchronize();
			string resultHTMLString = null;
			try {
				resultHTMLString = GetPageHTMLString(page);
			}
			catch (Exception ex)
			{
				// The message and stack trace are logged and the open pages are closed before the
				// exception leaves the method.
				Logger.Log("GetPageHTML Fatal ERROR for " + page.Name + " page::" + ex.Message + "\r\n" + ex.StackTrace);
                Helpers.ClosePages(affectedPages);
				throw ex;
			}

            Helpers.ClosePages(affectedPages);
            return resultHTMLString;
		}

		public string GetErrorMessage()
		{
			return ID.ErrorMsg.Trim();
		}

		public string GetWarningMessage()
		{
			return ID.WarningMsg.Trim();
		}

        #endregion

        #region Main methods

		public static string GetPageHTMLString(ICCPage page)
		{
			string masterPagePath = page.getProperty("masterPage");
			bool isIncluded = false;
			// A missing or non-boolean isIncluded value makes TryParse fail, so the page counts as
			// not included.
			if (!Boolean.TryParse(page.getProperty("isIncluded"), out isIncluded))
			    isIncluded = false;
			// A page marked as included takes this branch even when it names a master page.
			if (String.IsNullOrEmpty(masterPagePath) || isIncluded)
			{
				// process page without <MP> == process simple page
				string virtualPagePath = Helpers.GetFolderName(page.Path).Replace("\\", "/");
				string pageTemplContent = page.get_TemplateContent(false).Replace("\0", "");
				// 1. process included pages in simple page
				pageTemplContent = IncludablePageParser.Parse((CCComponent)page, pageTemplContent, (CCComponent)page, null);

				Helpers.GetFolderName(Helpers.Project.Path);

				// 2. replace HTMLs inside for the page
				pageTemplContent = Helpers.PerormAllReplacing(pageTemplContent, virtualPagePath);

				return pageTemplContent;
			}
			else
			{
				// process page with <MP>
				string pageContent = page.get_TemplateContent(false).Replace("\0", "");
				string mpFolder = Helpers.GetFolderName(page.Path).Replace("\\", "/") + "/";
				string resultPageContent = pageContent;
				string resultMasterPath = Helpers.GetMPPath(masterPagePath, page.Path);
				// If the master file is missing or fails to load, an error is appended and the
				// page's own content is still replaced, against its own folder.
				if (File.Exists(resultMasterPath))
				{
					ICCPage masterPage = Helpers.Project.pages.Load(resultMasterPath);
					if (masterPage != null)
					{
						Helpers.GeneratePage(masterPage);
						masterPage.synchronize();
						// After merging, replacement runs against the master page's folder instead
						// of the page's.
						mpFolder = Helpers.GetFolderName(masterPage.Path).Replace("\\", "/");
						resultPageContent = PanelParser.Parse((CCComponent)page, pageContent, masterPage, null, new List<CCComponent>());
					}
					else
						ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_LOADING_ERROR_FOR_PAGE").GetParametrizedString(resultMasterPath,page.Name) + "\r\n";
				}
				else
                    ID.ErrorMsg += Helpers.Translations.GetString("MESSAGE_MASTER_PAGE_WAS_NOT_FOUND_FOR_PAGE").GetParametrizedString(resultMasterPath, page.Name) + "\r\n";

				return Helpers.PerormAllReplacing(resultPageContent, mpFolder);
            }
		}

        #endregion
	}
}
