/// <summary>
/// Holds a destroyed unit's specific type together with its grade.
/// </summary>
public class UnitDestroyInfo
{
	public SpecificType specificType;
	public int grade;
	public UnitDestroyInfo(SpecificType specificType, int grade)
	{
		this.specificType = specificType;
		this.grade = grade;
	}
}
