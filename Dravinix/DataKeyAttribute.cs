/*
 * Marker attribute with no data, allowed only on fields.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class DataKeyAttribute : Attribute
{
}
