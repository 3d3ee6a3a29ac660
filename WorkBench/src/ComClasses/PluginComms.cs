using System.IO;
using WorkBench.DataClasses;
using WorkBench.DataClasses.Configurator;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// Finds the plug-in macro files (*.cmp) shipped with the program.
    /// </summary>
    public static class PluginComms
    {
        /// <summary>
        /// Newest macro file for a plug-in: its boot loader in filePath_Cmp, or, for a cloud
        /// custom macro, "&lt;prefix&gt;&lt;cloud symbol&gt; Alarms" in filePath_CmpBaseCloud.
        /// macroString gets the file name without ".cmp" (it ends in the version, "V1_2").
        /// </summary>
        public static bool GetLatestVersionOfBaseMacroFromDir(BaseMacro baseMacro, CustomMacro customMacro, ref string macroString, ref string macroPath)
        {
            macroString = "";
            macroPath = "";

            string dir = Statix.filePath_Cmp;
            string match = "";
            CloudProvider cloudProvider = Statix.GetCloudProviderFromCustomMacro(customMacro);

            if (cloudProvider != null)
            {
                dir = Statix.filePath_CmpBaseCloud;
                match = Statix.pluginFilePrefix(baseMacro) + cloudProvider.baseCloudSymbol + Statix.baseCloud_Suffix;
            }
            else if (baseMacro == BaseMacro.WIFI)
            {
                match = Statix.stMacroMatch_WifiBootLoader;
            }
            else if (baseMacro == BaseMacro.MODEM)
            {
                match = Statix.stMacroMatch_TelitBootLoader;
            }
            else if (baseMacro == BaseMacro.XPORT_PRO)
            {
                match = Statix.stMacroMatch_XPortProBootLoader;
            }

            if ((match == "") || !Directory.Exists(dir))
            {
                return false;
            }

            return Define.MacroWriter.MacroWriter.GetLatestVersionOfMacro(dir, match, ref macroString, ref macroPath);
        }
    }
}
