/*
 * Splits CSV text into a grid indexed [column, row] and can log it. SplitCsvGrid splits the text
 * on '\n' and sizes the grid from the widest row plus one spare column and one spare row. It fills
 * each cell from SplitCsvLine's fields, turning doubled quotes into single ones, and cells that
 * are never filled stay null.
 */
using System.Text.RegularExpressions;
using System.Linq;
using UnityEngine;

public class CSVReader : MonoBehaviour
{
    public static void DebugOutputGrid(string[,] grid)
    {
        string textOutput = "";

        for (int y = 0; y < grid.GetUpperBound(1); y++)
        {
            for (int x = 0; x < grid.GetUpperBound(0); x++)
            {
                textOutput += grid[x, y];
                textOutput += "|";
            }

            textOutput += "\n";
        }

        Debug.Log(textOutput);
    }

    public static string[,] SplitCsvGrid(string csvText)
    {
        string[] lines = csvText.Split("\n"[0]);

        int width = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            string[] row = SplitCsvLine(lines[i]);
            width = Mathf.Max(width, row.Length);
        }

        string[,] outputGrid = new string[width + 1, lines.Length + 1];
        for (int y = 0; y < lines.Length; y++)
        {
            string[] row = SplitCsvLine(lines[y]);
            for (int x = 0; x < row.Length; x++)
            {
                outputGrid[x, y] = row[x];
                outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
            }
        }

        return outputGrid;
    }

    public static string[] SplitCsvLine(string line)
    {
        // With ExplicitCapture only the named group x captures, so Groups[1] is x. That is an
        // empty field before a comma, a quoted field without its outer quotes, or an unquoted run,
        // which never takes in '\r'.
        return (from Match m in Regex.Matches(line,
            @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
            RegexOptions.ExplicitCapture)
                select m.Groups[1].Value).ToArray();
    }

}
