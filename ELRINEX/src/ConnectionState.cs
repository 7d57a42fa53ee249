using System;

namespace ELRINEX
{
	/// <summary>
	/// State of a provider: the values of System.Data.ConnectionState plus Offline, set while the
	/// provider answers from its metadata cache only.
	/// </summary>
	[Flags]
	public enum ConnectionState
	{
		Closed = 0,
		Open = 1,
		Connecting = 2,
		Executing = 4,
		Fetching = 8,
		Broken = 16,
		Offline = 32
	}
}
