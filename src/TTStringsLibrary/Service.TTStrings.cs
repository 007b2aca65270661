namespace TTStringsLibrary{
    using System;

    internal static class TTString{

        /// <summary>
        /// This is shared so that parsing does not depend on the regional settings of the machine.
        /// </summary>
        public static System.Globalization.CultureInfo invC = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// отбрасывание дробной части
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string TruncateStringByDot(string s){
            // Everything from the first dot onward is dropped, so "12.7" becomes "12" and ".5"
            // becomes an empty string. A comma is not treated as a separator here.
            int p = s.IndexOf('.');
            if (p>=0){
                s = s.Substring(0,p);
            }
            return s;
        }

        /// <summary>
        /// заменяет запятые на точки
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        static string StringCommaToDot(string s){
            return s.Replace(",",".");
        }

        /// <summary>
        /// Преобразует строку в число. В случае ошибки возвращает 0. Отбрасывает дробную часть после точки - преобразует только целое
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int ConvertStrToIntOrZero(string s){
            // Truncating before parsing means "3.9" yields 3, not 4. Text that still fails to
            // parse, such as "3,9", or an empty remainder gives 0.
            s = TruncateStringByDot(s);
            int x;
            if (!int.TryParse(s, out x)){
                x = 0; 
            }
            return x;
        }

        /// <summary>
        /// Преобразует строку в число. В случае ошибки возвращает 0. Отбрасывает дробную часть после точки - преобразует только целое
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static long ConvertStrToLongOrZero(string s){
            // The long version uses the same rule as the int one: "-7.2" becomes "-7", which
            // parses to -7.
            s = TruncateStringByDot(s);
            long x;
            if (!long.TryParse(s,out x)){
                x = 0; 
            }
            return x;
        }

        /// <summary>
        /// Преобразует строку в число. В случае ошибки возвращает 0.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static double ConvertStrToDoubleOrZero(string s){
            // Commas become dots so that "1,5" and "1.5" both read as 1.5. A thousands separator
            // is misread, though: "1,000.5" becomes "1.000.5", which fails to parse and gives 0.
            string ss = StringCommaToDot(s);
            double x;
            // The invariant culture keeps the dot as the decimal mark whatever the system locale
            // is.
            if (!double.TryParse(ss, System.Globalization.NumberStyles.Number, invC, out x)){
                x = 0; 
            }
            return x;
        }

    }
}
