/*
 * Loads the settings file named by the first argument and prints each key with its int, long and
 * double readings. It then normalises Speed and Heading and writes them back with a LastRun time.
 */
namespace Example{
    using System;

    using TTIniFilesModule;
    using TTNumberssLibrary;
    using TTStringsLibrary;

    /// <summary>
    /// Пример: читает файл настроек, печатает значения и сохраняет Speed, Heading и LastRun
    /// </summary>
    internal static class Program{

        static void Main(string[] args){
            TTIniFile ini = new TTIniFile(args[0]);
            foreach (string sKey in ini.GetKeyList()){
                string sValue = ini.ReadString(sKey, "");
                Console.WriteLine(sKey + "=" + sValue + "  int: " + TTString.ConvertStrToIntOrZero(sValue) +
                    "  long: " + TTString.ConvertStrToLongOrZero(sValue) +
                    "  double: " + TTString.ConvertStrToDoubleOrZero(sValue).ToString(TTString.invC));
            }
            // Speed defaults to 50 and is clamped, so a stored 120 is saved back as 100.
            int speed = ini.ReadIntegerInRange("Speed", 50, 0, 100);
            int steps = ini.ReadInteger("Steps", 0);
            // Heading is folded into 0 to 360, so a stored -90 is printed and saved as 270.
            double heading = TTNumbers.CyclingAngleCorrection(ini.ReadDouble("Heading", 0));
            Console.WriteLine("Speed: " + speed + "  Steps: " + steps + "  Heading: " + heading.ToString(TTString.invC));

            ini.WriteInteger("Speed", speed);
            ini.WriteDouble("Heading", heading);
            // LastRun holds seconds since midnight, not a full date.
            ini.WriteString("LastRun", TTNumbers.GetNowInSeconds().ToString(TTString.invC));
            ini.SaveToFile();
        }

    }
}
