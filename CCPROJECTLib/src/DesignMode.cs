/*
 * Design modes numbered 0 to 5 for COM; the zero default is None.
 */
using System;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	[Guid("12A4A698-0EE1-45BF-846D-8488A71715E3")]
	public enum DesignMode
	{
		ccDesignMode_None = 0,
		ccDesignMode_Design = 1,
		ccDesignMode_HTML = 2,
		ccDesignMode_Code = 3,
		ccDesignMode_Preview = 4,
		ccDesignMode_LiveData = 5
	}
}
