/*
 * Base for commands that act on one cache node, fixed at construction; subclasses supply the
 * action in Execute.
 */
using System.Windows.Forms;

using CCDB;
using DD.GUI;
using DD;

namespace DataDictionaryTree.Database.Commands
{
	internal abstract class BaseCacheCommand
	{
        private BaseCacheItem item;
        public abstract void Execute();

        public BaseCacheCommand(BaseCacheItem item)
        {
            this.item = item;
        }

        public BaseCacheItem Item
        {
            get { return item; }
        }
    }
}
