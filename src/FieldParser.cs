/*
 * Turns a delimited text table into a dictionary of typed rows by reflection. Fields of T opt in
 * with ColumnMataching, which lists the header names they accept, and a field marked
 * ColumnKeyMataching supplies each row's key. The first line is read as the header and mapped
 * column by column to fields. Every later non-empty line becomes a new T whose mapped cells are
 * converted to the field types. The two overloads run the same steps and differ only in the
 * separator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace EVNELOR
{
public class FieldParser
{
	public const char SPLIT_CHAR = ',';

    /// <summary>
    /// Example: with header "id,name", an int id marked [ColumnKeyMataching][ColumnMataching("id")]
    /// and a string name marked [ColumnMataching("name")], the row "3,Sword" yields dict[3] with
    /// name "Sword". An empty or missing header returns an empty dictionary.
    /// </summary>
    public static Dictionary<K, T> Parse<K, T>(byte[] bytes)
    {
        Dictionary<K, T> dict = new Dictionary<K, T>();
		Type type = typeof(T);
		// Public static fields are scanned as well, so a marked static field is shared by every
		// row and ends up holding the last row's value.
		FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        Hashtable fieldTable = new Hashtable();
		FieldInfo keyField = null;

		foreach (FieldInfo field in fields)
		{
			object[] attrs = field.GetCustomAttributes(typeof(ColumnKeyMatachingAttribute), false);
			if (attrs.Length > 0)
			{
				ColumnKeyMatachingAttribute attr = attrs[0] as ColumnKeyMatachingAttribute;
				if (attr != null)
				{
					// If several fields carry the key attribute, the last one scanned wins. The
					// key field is only read here, so it must also be mapped to a column or every
					// key stays at its default.
					keyField = field;
				}
			}

            object[] attrs2 = field.GetCustomAttributes(typeof(ColumnMatachingAttribute), false);
            if (attrs2.Length > 0)
            {
                ColumnMatachingAttribute attr = attrs2[0] as ColumnMatachingAttribute;
                if (attr != null)
                {
                    try
                    {
                        foreach (string name in attr.ColumnNames)
                        {
                            // Hashtable.Add throws when a name is already mapped, whether by this
                            // field or an earlier one, and that ends the whole parse with an empty
                            // result.
                            fieldTable.Add(name, field);
                        }
                    }
                    catch (ArgumentException e)
                    {
                        UnityEngine.Debug.LogError("Column name repeat , Field Name :  " + field.Name + " \n" + e.Message);
                        return dict;
                    }
                }
            }
		}

		using (MemoryStream ms = new MemoryStream(bytes))
		using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
        {
            string line = sr.ReadLine();
            if (!string.IsNullOrEmpty(line))
            {
                // Only the ends of the whole header are trimmed, so spaces around a separator stay
                // part of a column name and stop it from matching.
                line = line.Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
                string[] columns = line.Split(SPLIT_CHAR);
                // infos holds one entry per header column, null where no field claims that name;
                // those cells are skipped in every row.
                FieldInfo[] infos = new FieldInfo[columns.Length];
                for (int i = 0; i < columns.Length; i++)
                {
                    if (fieldTable.ContainsKey(columns[i]))
                    {
                        infos[i] = fieldTable[columns[i]] as FieldInfo;
                    }
                }

                string tmp = null;
                while ((tmp = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(tmp))
                    {
                        K key = default(K);
                        // T needs a public parameterless constructor; each row starts from a fresh
                        // instance, so unmapped or missing cells keep its defaults.
                        T instance = Activator.CreateInstance<T>();
                        // A plain split cannot handle quoted commas; cells beyond the header
                        // are ignored.
                        string[] lines = tmp.Split(SPLIT_CHAR);
                        for (int i = 0; i < lines.Length && i < infos.Length; i++)
                        {
                            FieldInfo info = infos[i];
                            // Convert.ChangeType parses with the invariant culture; an empty cell
                            // leaves a numeric field at its default.
                            if (info != null && (lines[i] != string.Empty || info.FieldType == typeof(string)))
                            {
                                // A cell such as "abc" in an int column throws FormatException,
                                // which is not caught here and ends the parse.
                                info.SetValue(instance, Convert.ChangeType(lines[i], info.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                            }
                        }

						if (keyField != null)
						{
							// The cast unboxes, so K must match the key field's type exactly: an
							// int field with K as long throws InvalidCastException.
							key = (K)keyField.GetValue(instance);
						}

						// Without a key field every row gets default(K). For a value-type K only
						// the first row is stored and the rest are logged as duplicates; for a
						// reference type the null key makes ContainsKey throw. A repeated key
						// keeps the first row.
						if (dict.ContainsKey(key))
						{
							UnityEngine.Debug.LogError("Have key : " + key);
						}
						else
						{
							dict.Add(key, instance);
						}
                    }
                }
            }
        }
        return dict;
    }

    /// <summary>
    /// Runs the same steps as the comma overload but takes the separator from the caller, such as
    /// '\t' for tab-separated data, for both the header and every row.
    /// </summary>
    public static Dictionary<K, T> Parse<K, T>(byte[] bytes, char splitChar)
    {
		Dictionary<K, T> dict = new Dictionary<K, T>();
		Type type = typeof(T);
		FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
		Hashtable fieldTable = new Hashtable();
		FieldInfo keyField = null;
		
		foreach (FieldInfo field in fields)
		{
			object[] attrs = field.GetCustomAttributes(typeof(ColumnKeyMatachingAttribute), false);
			if (attrs.Length > 0)
			{
				ColumnKeyMatachingAttribute attr = attrs[0] as ColumnKeyMatachingAttribute;
				if (attr != null)
				{
					keyField = field;
				}
			}
			
			object[] attrs2 = field.GetCustomAttributes(typeof(ColumnMatachingAttribute), false);
			if (attrs2.Length > 0)
			{
				ColumnMatachingAttribute attr = attrs2[0] as ColumnMatachingAttribute;
				if (attr != null)
				{
					try
					{
						foreach (string name in attr.ColumnNames)
						{
							fieldTable.Add(name, field);
						}
					}
					catch (ArgumentException e)
					{
						UnityEngine.Debug.LogError("Column name repeat , Field Name :  " + field.Name + " \n" + e.Message);
						return dict;
					}
				}
			}
		}
		
		using (MemoryStream ms = new MemoryStream(bytes))
		using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
		{
			string line = sr.ReadLine();
			if (!string.IsNullOrEmpty(line))
			{
				line = line.Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
				string[] columns = line.Split(splitChar);
				FieldInfo[] infos = new FieldInfo[columns.Length];
				for (int i = 0; i < columns.Length; i++)
				{
					if (fieldTable.ContainsKey(columns[i]))
					{
						infos[i] = fieldTable[columns[i]] as FieldInfo;
					}
				}
				
				string tmp = null;
				while ((tmp = sr.ReadLine()) != null)
				{
					if (!string.IsNullOrEmpty(tmp))
					{
						K key = default(K);
						T instance = Activator.CreateInstance<T>();
						string[] lines = tmp.Split(splitChar);
						for (int i = 0; i < lines.Length && i < infos.Length; i++)
						{
							FieldInfo info = infos[i];
							if (info != null && (lines[i] != string.Empty || info.FieldType == typeof(string)))
							{
								info.SetValue(instance, Convert.ChangeType(lines[i], info.FieldType, System.Globalization.CultureInfo.InvariantCulture));
							}
						}
						
						if (keyField != null)
						{
							key = (K)keyField.GetValue(instance);
						}
						
						if (dict.ContainsKey(key))
						{
							UnityEngine.Debug.LogError("Have key : " + key);
						}
						else
						{
							dict.Add(key, instance);
						}
					}
				}
			}
		}
		return dict;
	}
}
}
