/*
 * Contract for a module with an HTML file and per-language HTML descriptions.
 */
using Dymbrary.Models;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.Dysplay
{
    public interface IHtmlTextModule
    {
        string HtmlFile { get; set; }

        System.Collections.Generic.Dictionary<ELanguage, string> HtmlDescriptions { get; set; }
    }
}
