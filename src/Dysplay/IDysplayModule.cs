/*
 * Contract for a display module: name, icon, ordering value and per-language names keyed by
 * ELanguage.
 */
using Dymbrary.Models;
using Dymbrary.ViewModels;

namespace Bellabex.Modules.Dysplay
{
    public interface IDysplayModule
    {
        string Name { get; set; }
        string Icon { get; set; }
        int Order { get; set; }

        System.Collections.Generic.Dictionary<ELanguage, string> Names { get; set; }
    }
}
