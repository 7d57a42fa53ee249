/*
 * Component types with fixed values for COM; an unassigned field reads as NotDefined, the zero
 * member.
 */
using System;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	[Guid("91B08800-D209-4434-8BDF-414488E8B0DE")]
	public enum ComponentType
	{
		ccComponentType_NotDefined = 0,
		ccComponentType_Site = 1,
		ccComponentType_Page = 2,
		ccComponentType_Container = 3,
		ccComponentType_Simple = 4,
		ccComponentType_Collection = 5,
		ccComponentType_Object = 6
	}
}
