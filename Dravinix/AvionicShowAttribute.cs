/*
 * A marker attribute; it declares no members and no usage restrictions.
 */
using System;

public class AvionicShowAttribute : Attribute
{
}
