/*
 * Optionally reshapes the hierarchy under this object when it starts. clearHierarchy repeatedly
 * moves childless transforms that have no MeshRenderer under deleteParent, one pass per frame.
 * reParentToRoot flattens all descendants to direct children and can then rename each renderer
 * object after its material.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReduceHeirarchy : MonoBehaviour
{
	public List<Transform> toBeDeleted = new List<Transform>();

	public bool clearHierarchyB;
	public bool reParentToRootB;
	public bool renameToMaterialB;

	public Transform deleteParent;

	UnityEngine.Object[] components;

	void Start()
	{
		if(clearHierarchyB)
		{
			StartCoroutine(clearHierarchy());
		}
		if(reParentToRootB)
		{
			StartCoroutine(reParentToRoot());
		}
		
	}

	/// <summary>
	/// Walks depth-first and tests only leaves. A parent that loses its last child is therefore
	/// caught on a later pass.
	/// </summary>
	public void traverseAndDeleteLingringChild(Transform t)
	{
		Transform[] allChilds = getMyChilds(t);
		if(allChilds.Length==0)
		{
			components = t.GetComponents<MeshRenderer>();
			if(components.Length==0)
			{	
				toBeDeleted.Add(t);
				// The object is moved, not destroyed. This takes it out of the tree, so the next
				// pass can see its parent as a leaf.
				t.parent = deleteParent;
			}
		}
		else 
		{
			foreach(Transform tr in allChilds)
			{
				traverseAndDeleteLingringChild(tr);
			}
		}
	}

	public IEnumerator clearHierarchy()
	{
		toBeDeleted.Clear();
		// Repeats until a pass moves nothing. The list only signals whether a pass did work.
		while(true)
		{
			traverseAndDeleteLingringChild(transform);
			if(toBeDeleted.Count>0)
			{
				toBeDeleted.Clear();
			}
			else
			{
				break;
			}
			yield return null;
		}

	}
	Transform[] getMyChilds(Transform t)
	{
		int count = t.childCount;
		Transform[] ts = new Transform[count];
		for(int i =  0 ; i < count ; i++)
		{
			ts[i] = t.GetChild(i);
		}

		return ts;
	}

	public IEnumerator reParentToRoot()
	{
		Transform[] all = GetComponentsInChildren<Transform>();
		foreach(Transform ts in all)
		{
			if(ts==transform)
				continue;

			ts.parent = transform;
				
		}
		yield return null;

		// Renaming runs only after flattening, and only when reParentToRootB is also set.
		if(renameToMaterialB)
		{
			StartCoroutine(renameToMaterial());
		}
	}
	public IEnumerator renameToMaterial()
	{
		Transform[] all = GetComponentsInChildren<Transform>();
		foreach(Transform ts in all)
		{
			if(ts==transform || ts.GetComponent<MeshRenderer>()==null)
				continue;

			// The name comes from the material with those three substrings removed.
			ts.name = ts.GetComponent<MeshRenderer>().sharedMaterial.name.Replace("stadium", string.Empty).Replace("Stadium", string.Empty).Replace("1_", string.Empty);
				
		}
		yield return null;
	}
}
