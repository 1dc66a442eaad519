/*
 * Adds no behaviour, because its Start and Update methods are empty.
 */
using UnityEngine;

public class IceHead : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
