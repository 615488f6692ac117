/*
 * Shows the module name, the settings file path and the saved greeting through the settings
 * singleton, then adds one to the saved run count. It then prints the MD5 hash and Base64 text of
 * each file named on the command line, and a timestamp.
 */
using Common;

namespace Example
{
    public class ExampleSettings
    {
        public string Greeting { get; set; } = "Hello from the Common library";
        public int Runs { get; set; }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var loader = ConfigLoader<ExampleSettings>.Instance;
            var config = loader.Config;
            Utils.DisplayMessage("Module: " + loader.GetModNameFromPath(), ModuleColors.modMainColor);
            Utils.DisplayMessage("Settings: " + loader.GetFilePath());
            Utils.DisplayMessage(config.Greeting + " (runs saved before: " + config.Runs + ")", ModuleColors.green);

            // Saving after the increment stores the new count. The next start then reports one
            // more run: with no settings file, the first run prints 0 and saves 1.
            config.Runs++;
            loader.SaveConfig();

            foreach (var file in args)
            {
                Utils.DisplayMessage(file + " MD5: " + Utils.FileToMD5(file), ModuleColors.yellow);
                Utils.DisplayMessage(file + " Base64: " + Utils.FileToBase64(file), ModuleColors.grey);
            }
            Utils.DisplayMessage("Timestamp: " + Utils.GetTimeStamp(), ModuleColors.red);
        }
    }
}
