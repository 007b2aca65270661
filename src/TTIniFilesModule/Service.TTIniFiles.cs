/*
 * Keeps a settings file of Key=Value lines as an in-memory list of records and reads or writes it
 * as text. The constructor fills the list from the file, the typed Read and Write methods query
 * and change only that list, and SaveToFile rewrites the whole file from it. The list, the file
 * path and the I/O flag are shared by all methods, so changes are lost unless SaveToFile is called
 * after them. Numbers go through text, with doubles written and read in the invariant culture.
 */
namespace TTIniFilesModule{

	using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
	using System.Text;

    using TTStringsLibrary;

	public class KeyValueRecord{

		public string   Key {get; set;}
		public string   Value {get; set;}
		
	}
	
	internal class TTIniFile{
		
        // для локальных операций с числами
        System.Globalization.CultureInfo invC = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Stays empty if loading throws, and SaveToFile writes nothing while it is empty.
        /// </summary>
        string              SIniFilePath = "";
        /// <summary>
        /// Cleared when a load or save fails; SaveToFile does nothing while it is false.
        /// </summary>
        bool                SIOCtrl = true;
        
        /// <summary>
        /// Records stay in file order, and AddRecord keeps each trimmed key unique.
        /// </summary>
        List<KeyValueRecord>  KeyValueList;

        public TTIniFile(string spath){
            KeyValueList = new List<KeyValueRecord>();
            if (File.Exists(spath)){
                try{
                   // читаем файл построчно. формат  Key=Value
                    string[] lines = File.ReadAllLines(spath);

                    int p = -1;
                    string sKey = "";
                    string sValue = "";

                    foreach (string s in lines){
                        // Only the first '=' splits the line, so "a=b=c" gives key "a" and value
                        // "b=c". Lines without '=', such as blank lines or section headers, are
                        // dropped.
                        p = s.IndexOf('=');
                        if (p >= 0){
                            sKey = s.Substring(0, p);
                            sValue = s.Substring(p + 1, s.Length - p - 1);
                            // The key is trimmed by AddRecord but the value keeps its spaces. If a
                            // key repeats in the file, the later value wins and the record keeps
                            // the first position.
                            AddRecord(sKey, sValue);
                        }
                    }
                    SIniFilePath = spath;
                } catch {
                    // A failed load throws, so the caller never works on defaults in place of
                    // the unreadable file, nor overwrites it.
                    SIOCtrl = false;
                    throw new IOException("Не удалось загрузить файл настроек " + spath);
                }
            } else {
                // For a missing file the list starts empty and the path is kept, so the first
                // SaveToFile creates the file.
                SIniFilePath = spath;
            }
        }

        /// <summary>
        /// Добавлякт или заменяет запись по ключу
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="sValue"></param>
        public void AddRecord(string sKey, string sValue){
            // Keys that are empty or only whitespace are ignored. The search is linear over all
            // records.
            string skey = sKey.Trim();
            if (skey!=""){
                bool bAdd = true;
                for (int i=0;i<KeyValueList.Count();i++){
                    if (KeyValueList[i].Key==skey){
                        KeyValueList[i].Value = sValue;
                        bAdd = false;
                        break;
                    }
                }
                if (bAdd){
                    KeyValueList.Add(new KeyValueRecord {
                        Key = skey,
                        Value = sValue,
                    });
                }
            }
        }

        /// <summary>
        /// Сохраняет список записей в файле
        /// </summary>
        public void SaveToFile(){
            // A failed save throws, and all later saves on this instance are skipped.
            if (SIOCtrl){
                if (SIniFilePath!=""){
                    // The file is fully rewritten, so comments and other lines without '=' from
                    // the loaded file are not kept.
                    int ii = KeyValueList.Count();
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < ii; i++){
                        sb.AppendLine(KeyValueList[i].Key+"="+KeyValueList[i].Value);
                    }
                    try {
                        File.WriteAllText(SIniFilePath, sb.ToString());
                    } catch {
                        SIOCtrl = false;
                        throw new IOException("Не удалось сохранить файл настроек "+SIniFilePath);
                    }  
                }
            }
        }

        public string[] GetKeyList(){
            string[] SList;
            int    c;
            c = KeyValueList.Count();
            SList = new string[c];
            for (int i=0;i<c;i++){
                SList[i] = KeyValueList[i].Key;
            }
            return SList;
        }

        public void WriteString(string aKey,string aValue){
            AddRecord(aKey,aValue);
        }

        /// <summary>
        /// The key must match a stored key exactly and case-sensitively. A stored empty value is
        /// returned as "", not as the default.
        /// </summary>
        public string ReadString(string aKey,string defaultValue){
            string Result = "";
            bool bNotFound = true;
            int c = KeyValueList.Count();
            for (int i=0;i<c;i++){
                if (KeyValueList[i].Key==aKey){
                    Result = KeyValueList[i].Value;
                    bNotFound = false;
                    break;
                }
            }
            if (bNotFound){
                Result = defaultValue;
            }
            return Result;
        }
        
        public void WriteInteger(string aKey, int aValue){
            AddRecord(aKey,aValue.ToString());
        }
        
        public int ReadInteger(string aKey, int defaultValue){
            int Result = 0;
            int Res = 0;
            bool bNotFound = true;
            int c = KeyValueList.Count();
            for (int i=0; i<c; i++){
                if (KeyValueList[i].Key==aKey){
                    // A value that is present but does not parse gives the default. For example,
                    // "12.5" fails int.TryParse, and the parse uses the current culture.
                    if (int.TryParse(KeyValueList[i].Value, out Res)){
                        Result = Res;
                    } else {
                        Result = defaultValue;
                    }
                    bNotFound = false;
                    break;
                }
            }
            if (bNotFound){
                Result = defaultValue;
            }
            return Result;
        }
        
        public int ReadIntegerInRange(string aKey, int defaultValue, int minValue, int maxValue){
            int Result = this.ReadInteger(aKey,defaultValue);
            // Reversed bounds are swapped. With bounds 10 and 1 and a stored 20, the range becomes
            // [1;10] and the result is 10. A missing key returns the default, which is clamped the
            // same way.
            if (minValue>maxValue){
                int kk = minValue;
                minValue = maxValue;
                maxValue = kk;
            }
            if (Result<minValue){
                Result = minValue;
            }
            else if (Result>maxValue){
                Result = maxValue;
            }
            return Result;
        }
        
        public void WriteDouble(string aKey, double aValue){
            // The invariant culture always writes a dot as the decimal separator, matching the
            // invC parse in ReadDouble.
            AddRecord(aKey, aValue.ToString(invC));
        }
        
        public double ReadDouble(string aKey, double defaultValue){
            double Result = 0;
            double Res = 0;
            bool bNotFound = true;
            int c = KeyValueList.Count();
            for (int i=0; i<c; i++){
                if (KeyValueList[i].Key==aKey){
                    // AllowExponent reads back the exponent form, such as "1E-05", that WriteDouble
                    // writes for small and large values.
                    if (double.TryParse(KeyValueList[i].Value, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent, invC, out Res)){
                        Result = Res;
                    } else {
                        Result = defaultValue;
                    }
                    bNotFound = false;
                    break;
                }
            }
            if (bNotFound){
                Result = defaultValue;
            }
            return Result;
        }
	}

}
