/*
 * Fixed-capacity list of keys and objects kept in descending key order; unused slots hold
 * float.MinValue and null.
 */
using UnityEngine;

public class MSortedList {

	public float[] keys;
	public object[] objects;
	public int size;
	public int Count;
	public MSortedList(int size) {
		this.size = size;
		keys = new float[size];
		objects = new object[size];
		Count = 0;
		Clear();
	}

	public static MSortedList Create(){
		return new MSortedList(10);
	}
	public float getKey(int i)
	{
		return keys[i];	
	}

	public object getObject(int i)
	{
		return objects[i];
	
	}
	public void Clear() {
		for (int i = 0; i < size; i++) {
			keys[i] = float.MinValue;
			objects[i] = null;
		}
		Count = 0;
	}

	/// <summary>
	/// Inserts before the first key not greater than k, shifting later entries right: with keys
	/// 5,3, adding 4 lands at index 1, and equal keys go ahead of existing ones.
	/// </summary>
	public void Add(float k, object obj) {
		if (Count == size) {
			Debug.Log("AlreadyFull");
			return;
		}
		
		int end = 0;
		while(end < size && k < keys[end])end++;
		
		for (int i = size-1; i > end; i--) {
			keys[i] = keys[i-1];
			objects[i] = objects[i-1];
		}
		
		keys[end] = k;
		objects[end] = obj;
		Count++;
	}

	/// <summary>
	/// Matches by reference, shifts later entries left and clears the last slot; an absent object
	/// leaves the list and Count unchanged.
	/// </summary>
	public void Remove(object obj) {
		if (Count == 0) {
			Debug.Log("Already Empty");
			return;
		}
		int end = 0;
		while(end < size && objects[end] != obj) end ++;
		if(end >= size) {
			return;
		}

		end ++;
		
		for (; end < size;end++) {
			keys[end-1] = keys[end];
			objects[end-1] = objects[end];
		}
		
		keys[size-1] = float.MinValue;
		objects[size-1] = null;
		Count--;
	}
	
	
}
