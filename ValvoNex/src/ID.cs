/*
 * Defines named integer constants in ValvoNex, each with a distinct value, grouped by name prefix
 * and spaced with gaps between groups.
 */
namespace ValvoNex
{
   public class  ID
    {
        /// <summary>
        /// These are const fields, so any assembly that uses them compiles the number in directly;
        /// changing a value means rebuilding every user, not just this one.
        /// </summary>
        public const int ID_TAB_VQB = 1;
        public const int ID_GROUP_QUERY = 2;

        public const int ID_QUERY_TYPE = 3;
        public const int ID_QUERY_TYPE_TABLE = 4;
        public const int ID_QUERY_TYPE_SQL = 5;
        public const int ID_QUERY_TYPE_SP = 6;
        public const int ID_QUERY_TYPE_LOV = 7;
        public const int ID_QUERY_DD = 8;

        public const int ID_TABLE_ADDTABLEPARAMETERFROM = 10;
        public const int ID_TABLE_ADDTABLEPARAMETERWHERE = 11;
        public const int ID_TABLE_INSERTBRACKETS = 12;
        public const int ID_TABLE_REMOVEBRACKETS = 13;
        public const int ID_TABLE_EDITCONDITION = 14;
        public const int ID_TABLE_ADDGROUPBY = 15;
        public const int ID_TABLE_ADDORDERBY = 16;

        public const int ID_VQB_REMOVE       = 17;
        public const int ID_VQB_ADDPARAMETER = 20;
        public const int ID_VQB_PROPPARAMETER = 21;
        public const int ID_VQB_DELETEPARAMETER = 22;
        public const int ID_VQB_REBUILDSQL = 23;
        public const int ID_VQB_ADDSQLPARAMETERTOSQL = 24;

        public const int ID_GROUP_CONNECTIONS       = 30;
        public const int ID_CONNECTIONS_POPUP       = 31;
        public const int ID_CONNECTIONS_REFRESH     = 32;
        public const int ID_CONNECTIONS_SETTINGS    = 33;
        public const int ID_SAVE_SAVECLOSE          = 34;
        public const int ID_GROUP_SAVE              = 35;

        public const int ID_LOV_MOVE_UP_PARAMETER = 43;
        public const int ID_LOV_MOVE_DOWN_PARAMETER = 44;


        public const int ID_DD_QUERY_LOAD = 50;
        public const int ID_DD_QUERY_SAVE = 51;



        /// <summary>
        /// ID_CONNECTION_FIRST and ID_CONNECTION_LAST bound a span that, read as inclusive, holds
        /// 51 values (100 to 150) and lies above every other constant here, so no single-valued ID
        /// falls inside it.
        /// </summary>
        public const int ID_CONNECTION_FIRST = 100;
        public const int ID_CONNECTION_LAST  = 150;


    }
}
