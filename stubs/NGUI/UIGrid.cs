// Stand-in for NGUI's UIGrid (Tasharen): lays its children out in a row or a column, one cell apart.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>
	/// Inactive children take no cell.
	/// </summary>
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	/// <summary>
	/// The children in order, without inactive ones when hideInactive is on.
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf) continue;
			list.Add(child);
		}
		return list;
	}

	/// <summary>
	/// Puts the object under the grid and lays the grid out again (no sorting is kept, so sort changes nothing).
	/// </summary>
	public void AddChild(Transform trans, bool sort)
	{
		trans.parent = transform;
		Reposition();
	}

	/// <summary>
	/// Places each child in its cell: rightwards for Horizontal, downwards for Vertical, keeping its depth.
	/// </summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0f, z) : new Vector3(0f, -cellHeight * i, z);
		}
	}
}
