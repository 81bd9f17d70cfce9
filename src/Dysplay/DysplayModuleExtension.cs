/*
 * Returns a module's Order, usable as a method-group sort key.
 */
namespace Bellabex.Modules.Dysplay
{
    public static class DysplayModuleExtension
    {
        public static int GetOrder(this IDysplayModule module)
        {
            return module.Order;
        }
    }
}
