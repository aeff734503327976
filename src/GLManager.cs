/*
 * Loads and saves the tab-separated "SaveData" sheet as a list of Hashtables, one per data row,
 * keyed by the header row's column names. LoadAllData reads the copy in storage. If that copy is
 * missing or empty, it falls back to the bundled Resources asset and writes that text to storage,
 * so later loads find it there. SaveData writes saveDataTableList back to the same file. It takes
 * column order from saveKeyList, so InitializeSaveKeyList should run first. Otherwise the order
 * comes from the first row's Hashtable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;

public class GLManager
{
    #region //--Singleton

    /// <summary>
    /// The private constructor stops instances from being created; every member is static.
    /// </summary>
    private GLManager() { }

    #endregion

    /// <summary>
    /// LoadAllData fills this list, replacing any earlier one, and SaveData reads it; each entry
    /// maps a column name to cell text.
    /// </summary>
    public static List<Hashtable> saveDataTableList = new List<Hashtable>();


    const string SHEETNAME_SAVEDATA = "SaveData";

    /// <summary>
    /// Parsing skips every line before the first one that starts with this key, so the header row
    /// must begin with it.
    /// </summary>
    const string FIRSTKEY_SAVEDATA = "saveID";

    const string PATH_RESOURCE = "DataStorage/";
    /// <summary>
    /// Holds the column order for SaveData and stays null until InitializeSaveKeyList runs.
    /// </summary>
    static List<string> saveKeyList;


    static string tempString = string.Empty;


    public static void LoadAllData()
    {
        LoadSaveData();
    }

    //--Initialize

    public static void InitializeSaveKeyList()
    {
        saveKeyList = new List<string>();
        saveKeyList.Add(FIRSTKEY_SAVEDATA);
        saveKeyList.Add("saveName");
        saveKeyList.Add("saveValue");
    }


    static void LoadSaveData()
    {
        LoadData(SHEETNAME_SAVEDATA, out saveDataTableList, FIRSTKEY_SAVEDATA);
    }

    //--LoadData

    static void LoadData(string fileName, out List<Hashtable> csvTableList, string firstKey)
    {
        string csvText = string.Empty;
        csvTableList = null;

        // The storage copy wins, and the resource is only the first-run source. File names gain a
        // "PD" prefix and a ".pdd" extension, so "SaveData" is stored as "PDSaveData.pdd".
        csvText = LoadCSVFromStorage(fileName);

        if (string.IsNullOrEmpty(csvText))
        {
            // Because the resource text is written to storage right after this, the next load
            // takes the storage branch.
            csvText = LoadFileFromResources(fileName);
            if (string.IsNullOrEmpty(csvText))
            {
                Debug.Log("GLManager.LoadForBase : Can't Read Init Data( " + fileName + " )");
            }

            //--그렇게 읽은걸 다시 파일로 만들어야지?
            SaveCSVToStorage(fileName, csvText);
        }

        Debug.Log("tableList =" + csvText);
        // Parsing always replaces the out list first, so a failed parse leaves an empty list
        // rather than null.
        bool isSuccess = ParseCSVToTableList(csvText, out csvTableList, firstKey);
        Debug.Log("isSuccess = " + isSuccess);

    }


    public static string LoadCSVFromStorage(string fileName)
    {
        byte[] fileBytes = null;
        return LoadFileFromStorage(fileName, out fileBytes, "PD", ".pdd");
    }


    /// <summary>
    /// Decodes the whole file as UTF-8. A missing or zero-length file gives null, which LoadData
    /// treats as absent.
    /// </summary>
    private static string LoadFileFromStorage(string fileName, out byte[] fileBytes, string prefix, string extension)
    {
        //--1. bytes으로 넘어온 게 있는지 확인. 한번 더 읽지 않고 여기서 읽기 위해.
        fileBytes = LoadToBytes(prefix + fileName + extension);

        //--2. 파일로 읽은 bytes가 있으면 해당 bytes를 스트링으로 리턴.
        if (fileBytes != null && fileBytes.Length > 0)
        {
            string rVal = System.Text.Encoding.UTF8.GetString(fileBytes);
            return rVal;
        }

        return null;
    }


    public static byte[] LoadToBytes(string filename)
    {
        string path = GetPath(filename);
        // Checking existence first turns a missing file into a null result instead of an exception
        // from ReadAllBytes.
        if (System.IO.File.Exists(path))
        {
            return System.IO.File.ReadAllBytes(path);
        }

        return null;
    }

    //--SaveData

    public static bool SaveCSVToStorage(string fileName, string csvString)
    {
        return SaveFileToStorage(fileName, System.Text.Encoding.UTF8.GetBytes(csvString), "PD", ".pdd");
    }


    public static bool SaveFileToStorage(string storagePath, byte[] csvBytes, string prefix, string extension)
    {
        return SaveFromBytes(csvBytes, prefix + storagePath + extension);
    }


    public static bool SaveFromBytes(byte[] bytes, string filename)
    {
        //--유니티가 지원하는 각 플랫폼에 상관없이 사용할 수  잇는 easy-to_use 경로.
        var filePath = GetPath(filename);

        Debug.Log("GLManager.SaveFromByte : " + filePath);

        // Any write failure, such as a missing folder or denied access, is logged and reported as
        // false instead of being thrown. WriteAllBytes replaces an existing file whole.
        try
        {
            File.WriteAllBytes(filePath, bytes);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
            return false;
        }

        return true;
    }

    //--Utility

    //--스토리지 위치를 확인하여 그곳에 프로젝트명으로 읽어오는 함수
    public static string GetPath(string filename)
    {
        string folderPath = Application.persistentDataPath;
        // Drops the last path segment, so files live in the parent folder of persistentDataPath.
        // For example, /a/b/files with "PDSaveData.pdd" resolves to /a/b/PDSaveData.pdd. The path
        // must contain '/', because an index of -1 would make Substring throw.
        folderPath = folderPath.Substring(0, folderPath.LastIndexOf('/'));

        Debug.Log("android path = " + folderPath);
        return Path.Combine(folderPath, filename); // 파일 경로를 리턴한다.
    }

    //--Bytes은 들어왔으나 스트링이 없어서 스트링 데이터 생성.
    public static string LoadFileFromResources(string fileName)
    {
        byte[] csvBytes = null;
        return LoadFileFromResources(fileName, out csvBytes);
    }


    private static string LoadFileFromResources(string fileName, out byte[] csvBytes)
    {
        //--1. 바이트로 리턴할 바이트 초기화.
        csvBytes = null;

        //--2. 지정된 경로 찾아서 
        TextAsset textAsset = Resources.Load(PATH_RESOURCE + fileName) as TextAsset;

        if (textAsset == null)
        {
            return null;
        }

        if (textAsset.bytes == null || textAsset.bytes.Length <= 0)
        {
            return null;
        }

        csvBytes = textAsset.bytes;

        return System.Text.Encoding.UTF8.GetString(csvBytes);
    }

    //--Get Data

    private static bool ParseCSVToTableList(string csvText, out List<Hashtable> csvTableList, string firstColumnKey)
    {
        //--1. out 파라미터 초기화
        csvTableList = new List<Hashtable>();
        List<string> keyList = new List<string>();
        // With no first key given, the very first non-empty line is taken as the header.
        bool isSearchHeaderEnded = string.IsNullOrEmpty(firstColumnKey) == true;

        //--2. Regex 파싱
        MatchCollection matches = Regex.Matches(csvText, @"(.+)");

        int lineCount = 0;

        if (matches != null && matches.Count >= 1)
        {
            for (int i = 0; i < matches.Count; i++)
            {
                if (isSearchHeaderEnded == false)
                {
                    // The key is used as a regex pattern anchored at the start of the line, so any
                    // line beginning with "saveID" counts as the header.
                    if (Regex.IsMatch(matches[i].Value, "^" + firstColumnKey))
                    {
                        isSearchHeaderEnded = true;
                    }
                    else
                    {
                        continue;
                    }
                }

                Hashtable table = new Hashtable();
                // Cells are split on tabs; commas are ordinary text here.
                string[] stringArray = matches[i].Value.Split('\t');
                if (stringArray != null && stringArray.Length >= 1)
                {
                    for (int j = 0; j < stringArray.Length; j++)
                    {
                        string csvString = Regex.Replace(stringArray[j], @"[\r\n]", string.Empty);

                        //--3. 첫째줄 && 타이틀...
                        if (lineCount == 0)
                        {
                            // The header line's cells, in order, become the keys for every later
                            // row's cells by column position.
                            keyList.Add(csvString);
                        }
                        else
                        {
                            //--textAsset.text는 파일 끝에 CR, LF문자가 포함되므로 ParseCSVToHashtable형태로 읽었을 경우 
                            //--객체를 읽지못하는 문제가 생김.그래서 Regex.Replace로 처리.
                            try
                            {
                                // Add throws when a row has more cells than the header (the index
                                // is out of range) or when a key repeats. The empty catch drops
                                // that one cell and keeps the rest of the row.
                                table.Add(keyList[j], csvString);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                }

                // The header line itself is not added as a row.
                if (lineCount > 0)
                {
                    csvTableList.Add(table);
                }

                lineCount++;
            }

            // Returns true once any non-empty line exists, even if no header was found; in that
            // case the list stays empty.
            return true;
        }

        // Reached only when the text has no non-empty line.
        if (isSearchHeaderEnded == false)
        {
            Debug.Log("LCStringParser.ParseCSVToHashtable : 첫째에 일치되는 칼럼이 없습니다.");
        }
        else if (matches != null && matches.Count == 1)
        {
            Debug.Log("LCStringParser.ParseCSVToHashtable : csvText is less 2.");
        }
        else
        {
            Debug.Log("LCStringParser.ParseCSVToHashtable : csvText is null.");
        }

        return false;
    }

    //--Save Data


    public static void SaveData()
    {
        // Rebuilds the text from scratch, then writes it to the same PD-prefixed .pdd file that
        // LoadData reads, so the next load picks up the save.
        tempString = string.Empty;

        ParseTableListToCSV(saveDataTableList, out tempString, saveKeyList);

        SaveFileToStorage(SHEETNAME_SAVEDATA, System.Text.Encoding.UTF8.GetBytes(tempString), "PD", ".pdd");
    }

    //--Initialize/Save

    public static bool ParseTableListToCSV(List<Hashtable> csvTableList, out string csvText, List<string> sortOrderList)
    {
        // Output is a header line of keys joined by tabs, then, for each table, a '\n' and its
        // values in key order joined by tabs. A missing or null value leaves an empty cell. For
        // example, keys saveID, saveName, saveValue and the row {saveID=1, saveName=a} give
        // "saveID\tsaveName\tsaveValue\n1\ta\t".
        csvText = string.Empty;

        List<string> keyList = new List<string>();

        int keyCount = 0;

        if (sortOrderList != null)
        {
            foreach (string key in sortOrderList)
            {
                keyList.Add(key);

                if (keyCount >= 1)
                {
                    csvText += "\t";
                }

                csvText += key;

                ++keyCount;
            }
        }
        else
        {
            // Without an order list, keys come from the first row in the Hashtable's own
            // enumeration order, which need not match the loaded header order. Rows with keys the
            // first row lacks lose those values.
            if (csvTableList == null || csvTableList.Count <= 0)
            {
                Debug.Log("LCStringParser.ParseTableListToCSV : csvTableList is null or 0.");
                return false;
            }

            Hashtable firstTable = csvTableList[0];

            foreach (string key in firstTable.Keys)
            {
                keyList.Add(key);

                if (keyCount >= 1)
                {
                    csvText += "\t";
                }

                csvText += key;

                ++keyCount;
            }
        }

        foreach (Hashtable table in csvTableList)
        {
            csvText += "\n";

            keyCount = 0;
            foreach (string key in keyList)
            {
                if (keyCount >= 1)
                {
                    csvText += "\t";
                }

                if (table[key] != null)
                {
                    csvText += table[key].ToString();
                }

                ++keyCount;
            }
        }

        Debug.Log("LCStringParser.ParseTableToCSV >>> " + csvText);

        return true;
    }
}
