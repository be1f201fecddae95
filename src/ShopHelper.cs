/*
 * Hides both shop panels while recording which one was open; CheckOpenShop then reopens Shop if it
 * was active, otherwise levelUIShop.
 */
using UnityEngine;

public class ShopHelper : MonoBehaviour {

	public GameObject Shop; 
	public GameObject levelUIShop; 

	private bool normal = false; 

	public void CheckShop () {
		if (Shop.activeInHierarchy){
			normal = true;
			Shop.SetActive(false);
			levelUIShop.SetActive(false);
		}else{
			normal = false;
			Shop.SetActive(false);
			levelUIShop.SetActive(false);
		}
	}

	public void CheckOpenShop(){
		if (normal){
			Shop.SetActive(true);
			levelUIShop.SetActive(false);
		}
		else{
			levelUIShop.SetActive(true);
			Shop.SetActive(false);
		}
	}
}
