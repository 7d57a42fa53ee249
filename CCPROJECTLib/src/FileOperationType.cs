/*
 * File operations; Rename is 0, so an unset value means Rename rather than no operation.
 */
using System;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	[Guid("38F10AC3-5D22-443A-8EF1-CCD7B26AD9D6")]
	public enum FileOperationType
	{
		ccFileOperationType_Rename = 0,
		ccFileOperationType_Move = 1,
		ccFileOperationType_Delete = 2
	}
}
