namespace ELRINEX
{
	// Event ids for Logger.WriteError; like the plain 0 most calls pass, they only tag trace lines.

	internal static class WriteMsg
	{
		public const int DBMSDoesntSupportMetadataOperation = 0;
	}

	internal static class LogMessage
	{
		public const int ERROR_GetMetadata = 0;
	}

	internal static class LogLevel
	{
		public const int Base = 0;
	}

	internal static class EventSourceCodes
	{
		public const int Cls03Err01 = 0;
		public const int Cls03Err02 = 0;
		public const int Cls03Err03 = 0;
		public const int Cls03Err04 = 0;
		public const int Cls05Err01 = 0;
	}

	internal static partial class Logger
	{
		internal static class CategoryError
		{
			public const int Exception = 0;
		}
	}
}
