using System.Collections.ObjectModel;

namespace ELRINEX.Structure
{
    ///<summary>
    /// Коллекция действий, которые могут быть указаны в событиях.
    ///</summary> 
    public class ActionCollection : Collection<ActionItem>
    {
        public ActionCollection()
        {
        }
    }
}
