/*
 * Base for commands that write named properties onto a BaseEntry. Each helper skips a null entry
 * or an empty name, and it stores the value both as a property and as the string form of an
 * attribute.
 */
using DD.GUI;

namespace DD.GUI.ExtProperties
{
    public abstract class FillCommand
    {
        protected void ChangeProperty(BaseEntry entry, string propertyName, object propertyValue)
        {
            if(entry == null)
            {
                return;
            }
            if(string.IsNullOrEmpty(propertyName))
            {
                return;
            }
            entry.ChangeProperty(propertyName, propertyValue);
            entry.ChangeAttribute(propertyName, propertyValue.ToString());
        }

        /// <summary>
        /// Only the property call receives addedBySync; the attribute is set the same way as in the
        /// other overload.
        /// </summary>
        protected void ChangeProperty(BaseEntry entry, string propertyName, object propertyValue, bool addedBySync)
        {
            if (entry == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }
            entry.ChangeProperty(propertyName, propertyValue, addedBySync);
            entry.ChangeAttribute(propertyName, propertyValue.ToString());
        }
    }
}
