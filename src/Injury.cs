/*
 * Turns on a random subset of injury objects at start and publishes how many are active in the
 * static listSize, which Ice uses as its goal. For example, two random draws of 3 and 3 leave one
 * active injury.
 */
using UnityEngine;
using System.Collections.Generic;

public class Injury : MonoBehaviour {

	public GameObject[] injury;
	public static int listSize;
	private int sizeInjury = 2;

	public List<int>list = new List<int>();
	void Start () {
		for(int i = 0; i < sizeInjury; i++){
			int r = Random.Range(0, injury.Length);
			list.Add(r);
		}
		list.Sort();
		for(int i=0;i<list.Count; i++)
		{
			if(list[i]==list[i+1])
			{
				list.RemoveAt(i + 1);
			}
			else
			{
				i++;
			}
		}
		for (int i=0; i<list.Count; i++) {
			injury[list[i]].SetActive(true);
		}
		listSize = list.Count;
	}
	
	void Update () {
	
	}
}
