/*
 * Keeps eleven item counts on one persistent instance and saves them to or loads them from
 * PlayerPrefs on request. The counts live only in the fields until setInventory writes them, and
 * getInventory overwrites every field from storage.
 */
using UnityEngine;

public class InventoryData : MonoBehaviour {
	public int helicopters ; 
	public int reverses;
	public int scoops ;
	public int upper_Cuts;
	public int yorkers;
	public int reverse_Swings;
	public int carrom_Bowls;
	public int doosras; 
	public int googlys;  
	public int flippers; 
	public int twoX_Speed_Boost;
	public static InventoryData instance; 
	
	/// <summary>
	/// The first instance becomes the shared one and survives scene loads; any later copy destroys
	/// its whole GameObject at once.
	/// </summary>
	public void Awake(){

		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else if (instance != this) {
			GameObject.DestroyImmediate (this.gameObject);
		}
	}
	public void setInventory(){
		
		PlayerPrefs.SetInt("helicopter", helicopters);
		PlayerPrefs.SetInt("reverses", reverses);
		PlayerPrefs.SetInt("scoops", scoops);
		PlayerPrefs.SetInt("upper_Cuts", upper_Cuts);
		PlayerPrefs.SetInt("yorkers",yorkers);
		PlayerPrefs.SetInt("reverse_Swings", reverse_Swings);
		PlayerPrefs.SetInt("carrom_Bowls", carrom_Bowls);
		PlayerPrefs.SetInt("doosras", doosras);
		PlayerPrefs.SetInt("googlys", googlys);
		PlayerPrefs.SetInt("Flippers", flippers);
		PlayerPrefs.SetInt("twoX_Speed_Boost", twoX_Speed_Boost);
	}
	/// <summary>
	/// Any key never saved reads as 3; each key string must match the one in setInventory for a
	/// value to round-trip.
	/// </summary>
	public void getInventory(){
		helicopters =PlayerPrefs.GetInt("helicopter",3);
		reverses =PlayerPrefs.GetInt("reverses",3);
		scoops =PlayerPrefs.GetInt("scoops",3);
		upper_Cuts =PlayerPrefs.GetInt("upper_Cuts",3);
		yorkers =PlayerPrefs.GetInt("yorkers",3);
		reverse_Swings =PlayerPrefs.GetInt("reverse_Swings",3);
		carrom_Bowls =PlayerPrefs.GetInt("carrom_Bowls",3);
		doosras =PlayerPrefs.GetInt("doosras",3);
		googlys =PlayerPrefs.GetInt("googlys",3);
		flippers =PlayerPrefs.GetInt("Flippers",3);
		twoX_Speed_Boost =PlayerPrefs.GetInt("twoX_Speed_Boost",3);
	}
}
