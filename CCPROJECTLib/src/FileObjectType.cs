/*
 * File object types with fixed COM values; an uninitialized value is Undefined, which is zero.
 */
using System;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	[Guid("7F7B71A7-62FA-4E54-9E3D-833061BDA374")]
	public enum FileObjectType
	{
		ccFileObjectType_Undefined = 0,
		ccFileObjectType_Text = 1,
		ccFileObjectType_Binary = 2,
		ccFileObjectType_Unicode = 3
	}
}
