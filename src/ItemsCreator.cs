/*
 * Pools one inactive clone of each prefab under this object at start. Create then shows four
 * random clones at random road positions, and Hide deactivates all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsCreator : MonoBehaviour {
	public GameObject[] items;

	public List<GameObject> listItems;

	int randomDigit;

	/// <summary>
	/// The row heights; Create removes each row it uses, so no two items in one call share a row.
	/// </summary>
	List<float> waypointY = new List<float>();    
	float[] waypointX = {-6, -4, -2, 0, 2,  4, 6};
	int amoundItemsInRoad = 4;
	public void ListCreate() { 
		waypointY.Add(-0.5f);
		waypointY.Add(-1.4f);
		waypointY.Add(-2.2f);
		waypointY.Add(-3);
    }

    // Use this for initialization
    void Start () {
		ListCreate();

		for(int i=0;i<items.Length; i++) {
			GameObject	obj = Instantiate(items[i]);
			obj.transform.SetParent (gameObject.transform,false);	
			obj.SetActive(false);
			listItems.Add(obj);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Create() {
		for(int i=0;i<amoundItemsInRoad; i++) {
			// The same pooled item can be picked twice in one call, in which case it is only
			// moved.
			randomDigit = Random.Range(0, listItems.Count);
			listItems[randomDigit].SetActive(true);

			int yIndex = Random.Range(0, waypointY.Count);
			// The x value is a random offset from this object's x, and the y value comes from the
			// remaining rows; for example, yIndex 1 gives -1.4 and leaves -0.5, -2.2 and -3.
			listItems[randomDigit].transform.position  = new Vector3(transform.position.x + waypointX[Random.Range(0, waypointX.Length)], waypointY[yIndex], 0);
			waypointY.RemoveAt(yIndex);     

			// Turns back on a collider that was switched off earlier, so a reused item collides
			// again.
			if(listItems[randomDigit].GetComponent <PolygonCollider2D >().isActiveAndEnabled == false) {
				listItems[randomDigit].GetComponent <PolygonCollider2D >().enabled = true;
			}	
		}	
	}


	/// <summary>
	/// Sets every pooled clone inactive but leaves the row list as it is.
	/// </summary>
	public void Hide() {
		for(int i=0;i<listItems.Count; i++) {
			listItems[i].SetActive(false);
		}
	}
}
