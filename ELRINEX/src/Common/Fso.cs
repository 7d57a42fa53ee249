/*
 * Static helpers over System.IO and System.Xml for cache files: rename and delete skip missing
 * files and clear attributes first, while XML save and load lock the document and swallow some
 * errors.
 */
using System;
using System.IO; 
using System.Xml;

namespace ELRINEX.Common
{	
	public static class Fso
	{
		public static void RenameCacheFile(string oldFilePath, string newFilePath)
		{
			if(!File.Exists(oldFilePath))
				return;
			
			// Resets attributes such as ReadOnly so they cannot block the move that follows.
			File.SetAttributes(oldFilePath, FileAttributes.Normal);
			File.Move(oldFilePath, newFilePath);
		}

		public static void DeleteCacheFile(string filePath)
		{
			if(!File.Exists(filePath))
				return;
			
			File.SetAttributes(filePath, FileAttributes.Normal);
			File.Delete(filePath);
		}

		public static bool IsFileExist(string filePath)
		{
			return File.Exists(filePath);
		}

		public static void SaveXmlFile(string strPath, XmlDocument xml)
		{
			// The lock serializes saves and loads through this class on one XmlDocument;
			// XmlException and ArgumentException are swallowed, while others such as IOException
			// reach the caller.
			lock (xml)
			{
				try
				{
					xml.Save(strPath);
				}
				catch (XmlException exc)
				{ }
				catch (ArgumentException exc)
				{ }
			}
		}

		public static void LoadXmlFile(string strPath, XmlDocument xml)
		{
			lock (xml)
			{
				try
				{
					xml.Load(strPath);
				}
				catch (XmlException exc)
				{ }
			}
		}
	}
}
