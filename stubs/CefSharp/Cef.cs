// Stand-in for the CefSharp library (not served here; it needs Windows): only the members this project calls.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public static class CefSharpSettings
    {
        public static bool ShutdownOnExit { get; set; } = true;
        public static bool LegacyJavascriptBindingEnabled { get; set; }
    }

    public class CefSettings
    {
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
        public string UserAgent { get; set; }
    }

    /// <summary>
    /// Process-wide browser state: Initialize once before any browser is created, Shutdown once at the end.
    /// </summary>
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }
        public static bool HighDpiSupport { get; private set; }
        public static CefSettings Settings { get; private set; }

        public static void EnableHighDPISupport()
        {
            HighDpiSupport = true;
        }

        public static bool Initialize(CefSettings settings, bool performDependencyCheck, object browserProcessHandler)
        {
            if (IsInitialized)
                throw new InvalidOperationException("Cef can only be initialized once per process.");
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }
}
