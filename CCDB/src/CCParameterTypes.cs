/*
 * Lists the parameter value kinds exposed to COM, numbered consecutively from zero for integer to
 * eight for time.
 */
namespace CCDB
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum CCParameterTypes
    {
        CCInteger = 0,
        CCFloat = 1,
        CCText = 2,
        CCDateTime = 3,
        CCMemo = 4,
        CCBoolean = 5,
        CCSingle = 6,
        CCDate = 7,
        CCTime = 8,
    }
}
