/*
 * Lists the header names whose cells FieldParser writes into the marked field; several names may
 * map to one field.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class ColumnMatachingAttribute : Attribute
{
    public string[] ColumnNames;

    public ColumnMatachingAttribute(params string[] matchingColumnNames)
    {
        this.ColumnNames = matchingColumnNames;
    }
}
