/*
 * These xUnit tests pin what callers can observe of the settings file, number and string helpers.
 * The settings tests write raw lines into a fresh temporary directory and construct a TTIniFile
 * from them. They check key order, parsing, defaults, clamping, saving and reading back, and what
 * a failed save leaves behind. The other tests cover angle folding, time-of-day seconds and
 * lenient number parsing.
 */
namespace TTServices.Tests{
    using System;
    using System.IO;

    using TTIniFilesModule;
    using TTNumberssLibrary;
    using TTStringsLibrary;
    using Xunit;

    public class TTIniFileTests{

        /// <summary>
        /// Each call gives a unique directory that is not yet created, and
        /// FailedSaveStopsLaterSaves relies on it being missing.
        /// </summary>
        static string NewPath(){
            return Path.Combine(Path.GetTempPath(), "tt-" + Guid.NewGuid().ToString("N"), "settings.ini");
        }

        static TTIniFile Load(params string[] lines){
            string spath = NewPath();
            Directory.CreateDirectory(Path.GetDirectoryName(spath));
            File.WriteAllLines(spath, lines);
            return new TTIniFile(spath);
        }

        [Fact]
        public void LoadKeepsFirstPositionLastValueAndSplitsAtFirstEquals(){
            // Lines without '=' or with a blank key are dropped. A repeated key keeps its first
            // position but its last value. Only the first '=' splits, and the key is trimmed while
            // the value keeps its spaces.
            TTIniFile ini = Load("A=1", "no equals sign", "B=x=y", "=blank", "   =spaces", "  C  = v ", "A=2");
            Assert.Equal(new[] { "A", "B", "C" }, ini.GetKeyList());
            Assert.Equal("2", ini.ReadString("A", "d"));
            Assert.Equal("x=y", ini.ReadString("B", "d"));
            Assert.Equal(" v ", ini.ReadString("C", "d"));
        }

        [Fact]
        public void ReadsFallBackToDefaultsAndClampToRange(){
            TTIniFile ini = Load("N=12", "Bad=abc", "D=2.5");
            Assert.Equal(5, ini.ReadInteger("Missing", 5));
            // Unparseable text falls back to the given default, not to zero.
            Assert.Equal(5, ini.ReadInteger("Bad", 5));
            Assert.Equal(10, ini.ReadIntegerInRange("N", 0, 0, 10));
            Assert.Equal(20, ini.ReadIntegerInRange("N", 0, 20, 30));
            // With min 100 above max 13, the value 12 is raised to 100 and then cut to 13, so max
            // wins.
            Assert.Equal(13, ini.ReadIntegerInRange("N", 0, 100, 13));
            Assert.Equal(2.5, ini.ReadDouble("D", 7));
            Assert.Equal(7, ini.ReadDouble("Missing", 7));
        }

        [Fact]
        public void SavedValuesReadBackFromNewFile(){
            string spath = NewPath();
            Directory.CreateDirectory(Path.GetDirectoryName(spath));
            TTIniFile ini = new TTIniFile(spath);
            ini.WriteString("S", "hello");
            ini.WriteInteger("I", -42);
            ini.WriteDouble("D", 1.25);
            // Their default text uses exponent form, and the save must still read back exactly.
            ini.WriteDouble("Small", 0.00001);
            ini.WriteDouble("Large", 1E+20);
            ini.SaveToFile();

            TTIniFile back = new TTIniFile(spath);
            Assert.Equal("hello", back.ReadString("S", ""));
            Assert.Equal(-42, back.ReadInteger("I", 0));
            Assert.Equal(1.25, back.ReadDouble("D", 7));
            Assert.Equal(0.00001, back.ReadDouble("Small", 7));
            Assert.Equal(1E+20, back.ReadDouble("Large", 7));
        }

        [Fact]
        public void FailedSaveStopsLaterSaves(){
            string spath = NewPath();
            TTIniFile ini = new TTIniFile(spath);
            ini.WriteString("S", "hello");
            // The directory does not exist yet, so the save must throw.
            Assert.Throws<IOException>(() => ini.SaveToFile());
            Directory.CreateDirectory(Path.GetDirectoryName(spath));
            ini.SaveToFile();
            // After one failed save, the object keeps skipping saves even once the directory
            // exists.
            Assert.False(File.Exists(spath));
        }
    }

    public class TTNumbersTests{

        [Theory]
        [InlineData(370, 10)]
        [InlineData(360, 0)]
        [InlineData(-90, 270)]
        [InlineData(-360, 0)]
        public void CyclingAngleCorrectionFoldsIntoZeroTo360(double angle, double expected){
            // Results lie in 0 up to but excluding 360: 370 gives 10, -90 gives 270, and both 360
            // and -360 give 0.
            Assert.Equal(expected, TTNumbers.CyclingAngleCorrection(angle));
        }

        [Fact]
        public void GetNowInSecondsIsTimeOfDay(){
            double before = DateTime.Now.TimeOfDay.TotalSeconds;
            double Result = TTNumbers.GetNowInSeconds();
            double after = DateTime.Now.TimeOfDay.TotalSeconds;
            Assert.InRange(Result, before - 0.001, after);
        }
    }

    public class TTStringTests{

        [Fact]
        public void ConversionsTruncateAndFallBackToZero(){
            // Fractions are cut toward zero, so -7.2 gives -7, not -8.
            Assert.Equal(3, TTString.ConvertStrToIntOrZero("3.9"));
            Assert.Equal(-7, TTString.ConvertStrToIntOrZero("-7.2"));
            Assert.Equal(3L, TTString.ConvertStrToLongOrZero("3.9"));
            Assert.Equal(-7L, TTString.ConvertStrToLongOrZero("-7.2"));
            Assert.Equal(0, TTString.ConvertStrToIntOrZero("abc"));
            Assert.Equal(0L, TTString.ConvertStrToLongOrZero(""));
            Assert.Equal(0, TTString.ConvertStrToDoubleOrZero("abc"));
            Assert.Equal(0, TTString.ConvertStrToDoubleOrZero(""));
            // Both comma and dot are accepted as the decimal mark.
            Assert.Equal(1.5, TTString.ConvertStrToDoubleOrZero("1,5"));
            Assert.Equal(1.5, TTString.ConvertStrToDoubleOrZero("1.5"));
        }
    }
}
