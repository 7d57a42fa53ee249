/*
 * Base for fill commands that set properties on one column entry identified by its access path.
 */
namespace DD.GUI.ExtProperties
{
    internal abstract class FillColumnCommand:FillCommand
    {
         public abstract void FillBaseEntry(BaseEntryColumn entry, string[] accessPath);
    }
}
