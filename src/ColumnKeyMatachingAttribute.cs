/*
 * Marks the field whose parsed value FieldParser uses as each row's dictionary key.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class ColumnKeyMatachingAttribute : Attribute
{
    public ColumnKeyMatachingAttribute()
    {
	}
}
