/*
 * Each time a day begins, every gate object in az gets a display name, an object name and five
 * category rates, chosen by its index in the array. beginDay only forwards to setUpGates. For each
 * entry, setUpGates reads the "gate" component through dynamic, so its fields resolve at runtime,
 * and fills it in. It then writes the display name onto the gate's sign, renames the GameObject
 * and starts that gate's own day.
 */
using UnityEngine;

[System.Serializable]
public class gates : MonoBehaviour{
	
	public GameObject[] az;
	
	public virtual void beginDay (){
		setUpGates();
	}
	
	public virtual void setUpGates (){
		for (int i = 0;i<az.Length;i++){
			// Every entry needs a component named "gate"; through dynamic, a missing one only
			// fails at runtime, on the first member it sets.
			dynamic a = az[i].GetComponent("gate");
			switch (i) {
			case 0:
				a.niceName = "Grass Land";
				a.gameName = "grassLand";
				// Each rate is a pair of a category name and its number for this place, for
				// example entertainment 1.8 at index 4 against 0.2 at index 5, and every place
				// adds the same five categories in the same order.
				a.rates.Add(new UnityScript.Lang.Array("food", 0.7f));
			a.rates.Add(new UnityScript.Lang.Array("everyday", 1));
			a.rates.Add(new UnityScript.Lang.Array("entertainment", 0.7f));
			a.rates.Add(new UnityScript.Lang.Array("preproduct", 0.9f));
			a.rates.Add(new UnityScript.Lang.Array("other", 1));
			break;
		case 1:
		a.niceName = "Sand Field";
		a.gameName = "sandField";
		a.rates.Add(new UnityScript.Lang.Array("food", 1.1f));
	a.rates.Add(new UnityScript.Lang.Array("everyday", 0.9f));
	a.rates.Add(new UnityScript.Lang.Array("entertainment", 0.3f));
	a.rates.Add(new UnityScript.Lang.Array("preproduct", 1));
	a.rates.Add(new UnityScript.Lang.Array("other", 1));
	break;
	case 2:
	a.niceName = "Windy Hill";
	a.gameName = "windyHill";
	a.rates.Add(new UnityScript.Lang.Array("food", 1.3f));
a.rates.Add(new UnityScript.Lang.Array("everyday", 1.2f));
a.rates.Add(new UnityScript.Lang.Array("entertainment", 0.4f));
a.rates.Add(new UnityScript.Lang.Array("preproduct", 0.7f));
a.rates.Add(new UnityScript.Lang.Array("other", 0.7f));
break;
case 3:
a.niceName = "Tropical Beach";
a.gameName = "tropicalBeach";
a.rates.Add(new UnityScript.Lang.Array("food", 1));
a.rates.Add(new UnityScript.Lang.Array("everyday", 0.8f));
a.rates.Add(new UnityScript.Lang.Array("entertainment", 1.1f));
a.rates.Add(new UnityScript.Lang.Array("preproduct", 1));
a.rates.Add(new UnityScript.Lang.Array("other", 1));
break;
case 4:
a.niceName = "Urban Street";
a.gameName = "urbanStreet";
a.rates.Add(new UnityScript.Lang.Array("food", 1.3f));
a.rates.Add(new UnityScript.Lang.Array("everyday", 1));
a.rates.Add(new UnityScript.Lang.Array("entertainment", 1.8f));
a.rates.Add(new UnityScript.Lang.Array("preproduct", 0.6f));
a.rates.Add(new UnityScript.Lang.Array("other", 1));
break;
case 5:
a.niceName = "Snow Mountain";
a.gameName = "snowMountain";
a.rates.Add(new UnityScript.Lang.Array("food", 1.7f));
a.rates.Add(new UnityScript.Lang.Array("everyday", 1.6f));
a.rates.Add(new UnityScript.Lang.Array("entertainment", 0.2f));
a.rates.Add(new UnityScript.Lang.Array("preproduct", 1.4f));
a.rates.Add(new UnityScript.Lang.Array("other", 0.4f));
break;
case 6:
a.niceName = "Rusty Valley";
a.gameName = "rustyValley";
a.rates.Add(new UnityScript.Lang.Array("food", 0.9f));
a.rates.Add(new UnityScript.Lang.Array("everyday", 1.8f));
a.rates.Add(new UnityScript.Lang.Array("entertainment", 1.1f));
a.rates.Add(new UnityScript.Lang.Array("preproduct", 1.7f));
a.rates.Add(new UnityScript.Lang.Array("other", 1));
break;
case 7:
a.niceName = "End Of the Planet";
a.gameName = "endOfPlanet";
a.rates.Add(new UnityScript.Lang.Array("food", 0.2f));
a.rates.Add(new UnityScript.Lang.Array("everyday", 0.2f));
a.rates.Add(new UnityScript.Lang.Array("entertainment", 0.3f));
a.rates.Add(new UnityScript.Lang.Array("preproduct", 2.5f));
a.rates.Add(new UnityScript.Lang.Array("other", 2.5f));
break;
// From index 8 on, the entry only logs; the lines after the switch still run with whatever names
// that gate already holds.
default:
	Debug.Log("Error with gates");
		break;
		}
		a.sign.text = a.niceName;
		a.gameObject.name = a.gameName;
		// Called last, so the gate begins its day with its names and rates already filled in.
		a.beginDay();
		}
	}
}
