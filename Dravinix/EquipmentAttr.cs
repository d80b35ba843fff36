/*
 * Read-only record of one equipment entry: its type, code, id, name, cost and per-parameter
 * values.
 */
using System.Collections.Generic;

public class EquipmentAttr
{
	private EquipmentType eType;
	private string code;
	private int id;
	private string name;
	private Cost cost;
	private Dictionary<ParameterType ,float> attr = new Dictionary<ParameterType, float>();




	/// <summary>
	/// Keeps the caller's dictionary rather than a copy, replacing the empty one from the field
	/// initializer, and Attr returns that same instance, so changes made through either are shared.
	/// </summary>
	public EquipmentAttr (EquipmentType eType, string code, int id, string name, Cost cost, Dictionary<ParameterType ,float > attr)
	{
		this.eType = eType;
		this.code = code;
		this.id = id;
		this.name = name;
		this.cost = cost;
		this.attr = attr;
	}

	public int Id {
		get {
			return id;
		}
	}

	public string Name {
		get {
			return name;
		}
	}

	public Cost Cost {
		get {
			return cost;
		}
	}

	public Dictionary<ParameterType, float> Attr {
		get {
			return attr;
		}
	}

	public EquipmentType EType {
		get {
			return eType;
		}
	}

	public string Code {
		get {
			return code;
		}
	}
	
	public override string ToString ()
	{
		return string.Format ("[EquipmentAttr: eType={0}, code={1}, id={2}, name={3}, cost={4}, attr={5}]", eType, code, id, name, cost, MiniJSON.Json.Serialize(attr));

	}
}
