using UnityEngine;

/// <summary>
/// SpeedLine参数
/// </summary>
[CreateAssetMenu(fileName = "SpeedLineParams.asset", menuName = "SpeedLineParams", order = 0x834)]
public class SpeedLineParams : ScriptableObject
{
	
	/// <summary>
	/// The move time.
	/// </summary>
	[SerializeField]
	public float MoveTime = 0.26f;

	/// <summary>
	/// Default is a pale cyan, fully opaque.
	/// </summary>
	[SerializeField]
	public Color LineColor = new Color(0.851f, 1.000f, 1.000f, 1.000f);

	[SerializeField]
	public float Num = 1f;

	[SerializeField]
	public float Gene = 1.3f;
	
	/// <summary>
	/// The width.
	/// </summary>
    [SerializeField]
	public int Width = 30;

	/// <summary>
	/// The begin pos X.
	/// </summary>
	[SerializeField]
	public float BeginPosXMin = 30;

	/// <summary>
	/// The begin pos X.
	/// </summary>
	[SerializeField]
	public float BeginPosXMax = 30;

	/// <summary>
	/// The begin pos Z.
	/// </summary>
	[SerializeField]
	public float BeginPosZMin = 200;

	/// <summary>
	/// The begin pos Z.
	/// </summary>
	[SerializeField]
	public float BeginPosZMax = 350;
	
	/// <summary>
	/// The color gene.
	/// </summary>
	[SerializeField]
	public int ColorGene = 5;

	/// <summary>
	/// The speed.
	/// </summary>
	[SerializeField]
	public int Speed = 800;
	
	/// <summary>
	/// The alpha range defaults to 0.2 to 0.9; Max should stay at or above Min.
	/// </summary>
	[SerializeField]
	public float AlphaRadioMax = 0.9f;

	[SerializeField]
	public float AlphaRadioMin = 0.2f;

	[SerializeField]
	public bool Enabled = true;
}
