/*
 * Component template types whose values cross to COM as ints; the default value, zero, is None.
 */
using System;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	[Guid("701DD6F9-D4BB-463B-9E40-FB3614DD79D9")]
	public enum ComponentTemplateType
	{
		ccComponentTemplateType_None = 0,
		ccComponentTemplateType_Simple = 1,
		ccComponentTemplateType_Block = 2
	}
}
