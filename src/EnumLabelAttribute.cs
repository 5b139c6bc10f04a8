using System;

/// <summary>
/// Display label for an enum member or a field, shown in place of its name.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumLabelAttribute : Attribute
{
    public string label;

    public EnumLabelAttribute(string label)
    {
        this.label = label;
    }
}
