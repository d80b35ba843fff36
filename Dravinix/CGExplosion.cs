/*
 * Plays a one-shot explosion effect. Play restarts every active particle system, starts the sprite
 * animation and schedules End after lastTime seconds to stop the sprite. While the component is
 * enabled, Update keeps the sprite turned toward whichever camera GetCamera picks.
 */
using UnityEngine;

[AddComponentMenu("Scripts/PVE/Effects/CG Explosion")]
public class CGExplosion : MonoBehaviour
{
    public UnityEngine.ParticleSystem[] particleSystems;
    public SpriteAnimationControl spriteAnim;
    public float lastTime = 1f;

    void Awake()
    {

    }

    public void End()
    {
        if (spriteAnim != null) spriteAnim.Stop();
    }

    public void Play(string poolName)
    {
        Invoke("End", lastTime);
        foreach (var item in particleSystems)
        {
            if (item.gameObject.activeInHierarchy)
            {
                // Stop then Clear removes particles left from an earlier play, so the burst starts
                // fresh.
                item.Stop();
                item.Clear();
                item.Play();
            }
        }

        if (spriteAnim != null)
        {
            Camera cam = GetCamera();
            if (cam != null) spriteAnim.transform.LookAt(cam.transform);
            spriteAnim.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (spriteAnim != null)
        {
            Camera cam = GetCamera();
            if (cam != null) spriteAnim.transform.LookAt(cam.transform);
        }
    }

    /// <summary>
    /// Prefers the CameraManager's current camera when one exists, and falls back to Camera.main
    /// otherwise.
    /// </summary>
    Camera GetCamera()
    {
        if (CameraManager.Exist())
        {
            return CameraManager.inst.CurrentCamera;
        }
        else
        {
            return Camera.main;
        }
    }
}
