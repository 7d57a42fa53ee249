/*
 * Carries three display switches, for views, system objects and system views, set together by the
 * constructor.
 */
using System;

namespace DataDictionaryTree
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
	public class PropertyFlags
	{
		public Boolean  ShowViews;
		public Boolean  ShowSystem;
		public Boolean  ShowSysViews;
		public PropertyFlags(Boolean views,Boolean sys,Boolean sysView)
			{
			ShowViews = views;
			ShowSystem = sys;
			ShowSysViews = sysView;
			}
		}
}
