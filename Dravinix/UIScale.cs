/*
 * Holds a scale value plus sprite and texture references, with no methods.
 */
using MyDebug;
using UnityEngine;

public class UIScale : MonoBehaviour 
{
	public float scale = 1;
	UISprite sprite;
	UITexture texture;
}
