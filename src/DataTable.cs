/*
 * Parses tab-separated text into rows of string cells and reads those cells back as typed values.
 * DataTable splits the input on newlines, skips lines that start with // and empty lines, trims
 * each remaining line and builds a DataRow from it. DataRow splits its line on tabs and hands
 * cells out front to back through Pull, removing each cell it returns. Callers must therefore pull
 * fields in exactly the order the columns appear.
 */
using UnityEngine;

public class DataRow : System.Collections.Generic.List<string>
{
    public DataRow(string data)
    {
        // A line without tabs gives one cell, and two tabs in a row give an empty cell, which the
        // numeric Pull overloads cannot convert.
        string[] array = data.Split('\t');
        this.AddRange(array);
    }

    public string Pull()
    {
        // Once every cell has been pulled, reading index 0 throws ArgumentOutOfRangeException.
        string ret = this[0];
        this.RemoveAt(0);
        return ret;
    }

    /// <summary>
    /// The argument only selects this overload and its value is ignored; the same holds for every
    /// typed Pull below.
    /// </summary>
    public byte Pull(byte t)
    {
        string p = Pull();
        byte ret = System.Convert.ToByte(p);
        return ret;
    }

    public ushort Pull(ushort t)
    {
        string p = Pull();
        ushort ret = System.Convert.ToUInt16(p);
        return ret;
    }

    public bool Pull(bool t)
    {
        string p = Pull();
        // The cell is parsed as an integer first, so "0" gives false and any other integer gives
        // true, while the text "true" throws FormatException.
        bool ret = System.Convert.ToBoolean(int.Parse(p));
        return ret;
    }

    public uint Pull(uint t)
    {
        string p = Pull();
        uint ret = System.Convert.ToUInt32(p);
        return ret;
    }

    public int Pull(int t)
    {
        string p = Pull();
        int ret = System.Convert.ToInt32(p);
        return ret;
    }

    public float Pull(float t)
    {
        string p = Pull();
        // Invariant culture keeps '.' as the decimal separator on any device locale, so "1.5"
        // reads as 1.5.
        float ret = System.Convert.ToSingle(p, System.Globalization.CultureInfo.InvariantCulture);
        return ret;
    }

    public System.Enum Pull(System.Enum t)
    {
        string p = Pull();
        // t is used only for its runtime type, so it must not be null; Enum.Parse accepts a member
        // name or its numeric text.
        System.Enum ret = (System.Enum)System.Enum.Parse(t.GetType(), p);
        return ret;
    }
}
namespace EVNELOR
{
public class DataTable : System.Collections.Generic.List<DataRow>
{
    public DataTable(string data)
    {
        string[] array = data.Split('\n');

        for (int i = 0; i < array.Length; ++i)
        {
            // The // test runs before trimming, so a comment line with leading spaces is kept as
            // data, and a line holding only "\r" is kept too.
            if (array[i].StartsWith("//") || string.IsNullOrEmpty(array[i]))
            {
                continue;
            }

            // Trim strips spaces, a CRLF "\r" and edge tabs, so empty cells at the end of a line
            // disappear.
            Add(new DataRow(array[i].Trim()));
        }

    }
}
}
