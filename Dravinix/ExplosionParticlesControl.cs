/*
 * Runs a pooled explosion effect. Play restarts its particle systems and sprite animations and
 * schedules End after lastTime seconds. End stops the animations and returns the object to the
 * pool named at Play. Sprites face the active camera, which comes from CameraManager when it
 * exists and is otherwise the main camera. Only in level 4 does Update also keep the effect on the
 * bound transform and re-aim visible sprites each frame.
 */
using UnityEngine;

public class ExplosionParticlesControl : MonoBehaviour 
{
	public ParticleSystem[] particleSystems;
	public SpriteAnimationControl[] spriteAnims;
	[HideInInspector]
	public string poolName = null;
	public float lastTime = 1f;
	Transform bindTrans = null;

	public void End()
	{
        foreach (SpriteAnimationControl spriteAnim in spriteAnims)
        {
            if (spriteAnim != null)
            {
                spriteAnim.Stop();
            }
        }

        // Play must have set poolName before this runs, because it indexes the pool table.
        MonoSingleton <PoolManager>.inst.Pools[poolName].Unspawn(gameObject);
	}

    public void Play(string poolName, Transform bindTrans = null)
    {
        this.bindTrans = bindTrans;
        Invoke("End", lastTime);
        this.poolName = poolName;
        foreach (ParticleSystem ps in particleSystems)
        {
            // Only active systems are restarted; Stop and Clear drop particles left from
            // a previous use.
            if (ps.gameObject.activeInHierarchy)
            {
                ps.Stop();
                ps.Clear();
                ps.Play();
            }
        }
        foreach (SpriteAnimationControl spriteAnim in spriteAnims)
        {
            if (spriteAnim != null)
            {                    
                spriteAnim.transform.LookAt(GetCamera().transform);
                if (spriteAnim.renderer.isVisible)
                {
                    spriteAnim.Play();
                }
            }
        }
        // Calling Update here places and aims the effect in the same frame as Play.
        Update();
    }

	void Update()
	{
		if (LevelManager.IsInLevel4())
		{
			foreach(SpriteAnimationControl spriteAnim in spriteAnims)
			{
				if(spriteAnim != null && spriteAnim.renderer.isVisible)
				{
					if(bindTrans != null)
					{
						transform.position = bindTrans.position;
						transform.rotation = bindTrans.rotation;
					}
					spriteAnim.transform.LookAt(GetCamera().transform, spriteAnim.transform.up);
				}
			}
		}

	}

	Camera GetCamera()
	{
		if (MonoBehaviourSingleton<CameraManager>.Exist())
		{
			return MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera;
		}
		else
		{
			return Camera.main;
		}
	}
}
