/*
 * Component design types with explicit values matching the COM type library;
 * default(ComponentDesignType) is None because None is 0.
 */
using System;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	[Guid("3096F274-319F-4FE7-8113-58B17D887654")]
	public enum ComponentDesignType
	{
		ccComponentDesignType_None = 0,
		ccComponentDesignType_Image = 1,
		ccComponentDesignType_CCID = 2,
		ccComponentDesignType_Span = 3,
		ccComponentDesignType_Comment = 4,
		ccComponentDesignType_ImagePlus = 5,
		ccComponentDesignType_Panel = 6
	}
}
