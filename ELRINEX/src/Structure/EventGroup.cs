/*
 * Splits events into two groups, one for display and one for input.
 */
namespace ELRINEX.Structure
{
    public enum EventGroup
    {
        DISPLAY, // 0
        INPUT // 1
    }

}
