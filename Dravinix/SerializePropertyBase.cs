/*
 * Gives subclasses a string round trip: one constructor fills fields from a network string, and
 * ToString writes them back, both through Utils.
 */
using System;

using CYBEVIO;

public class SerializePropertyBase
{
    public SerializePropertyBase()
    {

    }
    public SerializePropertyBase(String str)
    {
        Utils.NetStringConstruct(this, str);
    }

    public override String ToString()
    {
        return Utils.NetToString(this);
    }
}
