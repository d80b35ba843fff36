/*
 * Empty class whose constructor does nothing and which holds no state.
 */
using UnityEngine;

public class NameAdapter
{
    

    public NameAdapter()
    {



    }
}
