/*
 * Shared internal constants, including a name pattern whose first number makes the first generated
 * name Column1.
 */
namespace CCDB
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
	internal static class CcdbConstants
	{
		public const string Undefined = "undefined";
        public const int MAX_RECORD = 100;

        public const string QUERY_TYPE = "QUERY";

        public const string NamelessFieldsPattern = "Column{0}";

        public const int    NamelessFieldsFirstNumber = 1;
    }
}
