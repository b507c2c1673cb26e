/*
 * Attribute allowed at most once on a field or property, carrying one name string that is read
 * back through FieldName.
 */
using System;

namespace ZaltaRio.Data;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
public class FieldNameAttribute : Attribute
{
    private readonly string _FieldName;

    public string FieldName => _FieldName;

    public FieldNameAttribute(string FieldName)
    {
        _FieldName = FieldName;
    }
}
