/*
 * Forces all loaded shaders to compile at Start via WarmupAllShaders.
 */
using UnityEngine;

public class ShaderDatabase : MonoBehaviour {
    public Shader[] shaders;

    void Start()
    {
        Shader.WarmupAllShaders();
    }
}
