namespace DD.GUI.CcsOM.Commands
{
    /// <summary>
    /// Base class for commands applied to objects in DbObjectCollection instance.
    /// </summary>
    /// <remarks>
    /// This command pattern was inspired by http://www.codeproject.com/KB/architecture/genclcommandpattern.aspx
    /// </remarks>
    public abstract class DbObjectCommand
    {
        /// <summary>
        /// Called once for each object the route ends on; it can run more than once when several
        /// siblings share a name.
        /// </summary>
        public abstract void Execute(DbObject o);
    }
}
