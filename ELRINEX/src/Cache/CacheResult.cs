namespace ELRINEX.Cache
{
	/// <summary>
	/// Result of a cache request. Ok (0) is the default: a Get request that finds nothing
	/// missing never sets its status.
	/// </summary>
	internal enum RequestStatus
	{
		Ok = 0,
		NoData,
		NoRecord,
		ItemAlreadyExist,
		ItemNotExist,
		Error
	}

	/// <summary>
	/// Status and table returned by a cache lookup.
	/// </summary>
	internal struct CacheResult
	{
		public RequestStatus Status;
		public DataTableEx Table;
	}
}
