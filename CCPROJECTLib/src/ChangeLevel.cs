/*
 * Change levels as fixed integer values that COM callers exchange, so renumbering them breaks
 * those callers.
 */
using System;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	[Guid("91ED23E4-4C71-4DE9-B7D1-C69E98DB9673")]
	public enum ChangeLevel
	{
		ccChangeLevel_Object = 1,
		ccChangeLevel_HTML = 2,
		ccChangeLevel_CodeFiles = 3,
		ccChangeLevel_All = 4,
		ccChangeLevel_XML = 5
	}
}
