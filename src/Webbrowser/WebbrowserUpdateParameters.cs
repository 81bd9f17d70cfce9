namespace Bellabex.Modules.Webbrowser
{
    /// <summary>
    /// Path of the browser's config file; passed to WebbrowserViewModel.UpdateModule.
    /// </summary>
    public class WebbrowserUpdateParameters : IUpdateParameters
    {
        public string ConfigPath { get; set; }

        public WebbrowserUpdateParameters(string configPath)
        {
            ConfigPath = configPath;
        }
    }
}
