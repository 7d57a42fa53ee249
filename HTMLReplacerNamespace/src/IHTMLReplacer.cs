/*
 * Declares a dual COM interface with fixed dispatch IDs that returns a page's generated HTML and
 * the accumulated error and warning text.
 */
using System.Runtime.InteropServices;
using CCPROJECTLib;

namespace HTMLReplacerNamespace
{
    [GuidAttribute("E0C5C139-D067-4b03-BB91-D0B912D5FA44")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHTMLReplacer
    {
        [DispId(1)]
        string GetPageHTML(ICCPage page);

        [DispId(2)]
        string GetErrorMessage();

        [DispId(3)]
        string GetWarningMessage(); 
    }
}
