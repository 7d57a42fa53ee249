/*
 * File open types; Text is 0, so an uninitialized value means Text.
 */
using System;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	[Guid("A89B8B12-D5BC-4EC2-9D5D-DFE75D3AB118")]
	public enum FileOpenType
	{
		ccFileOpenType_Text = 0,
		ccFileOpenType_HTML = 1,
		ccFileOpenType_Diagram = 2,
		ccFileOpenType_Reserved = 3
	}
}
