/*
 * Singleton holding a progress counter that Start resets to zero. Its four server load methods and
 * Release have empty bodies.
 */
using UnityEngine;

public class UpdateScripteObject : MonoSingleton<UpdateScripteObject>
{
    public int progress;

    void Start()
    {
        progress = 0;
    }

    public void LoadTechDataFormServer()
    {
    }

    public void LoadAvionDataFormServer()
    {
    }

    public void LoadMissileDataFormServer()
    {
    }
    public void LoadCannonDataFormServer()
    {
    }

    public override void Release()
    {

    }
}
