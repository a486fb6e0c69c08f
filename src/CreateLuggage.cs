/*
 * Shuffles the luggage pieces among the spots they started in and puts four cameras back to fixed
 * poses. Start records each child's world position as a slot. Generate then draws a random
 * permutation of the slot indices and moves each child's Rigidbody to the slot it drew. Start must
 * run before Generate, because Generate relies on PosArray, randomNumbers and numbers being sized
 * to the child count.
 */
using System;
using System.Collections.Generic;  
using UnityEngine;
using UnityEngine.UI;

public class CreateLuggage : MonoBehaviour 
{
	List<int> numbers;
	public Vector3[] PosArray;
	int[] randomNumbers;
	public Transform AllLuggage;
	public Camera cam1,cam2,cam3,cam4;
	// Use this for initialization
	void Start () 
	{
		// The luggage's starting world positions are captured once and become the fixed set of
		// slots that Generate shuffles among.
		PosArray = new Vector3[AllLuggage.childCount];
		for(int i=0;i<AllLuggage.childCount;i++)
		{
			PosArray[i] = AllLuggage.GetChild(i).position;	
		}
		randomNumbers = new int[PosArray.Length];
		numbers = new List<int> (PosArray.Length);
	}
	void Generate () 
	{
		GC.Collect ();
		cam1.transform.position = new Vector3(697.5f,58f,1489.5f);
		cam1.transform.localEulerAngles = new Vector3(15,168,0);
		cam2.transform.position = new Vector3(1910.22f,38.35f,549.43f);
		cam2.transform.localEulerAngles = new Vector3(3,43,0);
		cam3.transform.position = new Vector3(2073f,70f,545f);
		cam3.transform.localEulerAngles = new Vector3(47,48,0);
		cam4.transform.position = new Vector3(493,33.8f,950.8f);
		cam4.transform.localEulerAngles = new Vector3(3,128,0);
		// The same list is reused across calls, so it is cleared and refilled with every slot
		// index, 0 to n-1.
		numbers.Clear();
		for (int i=0; i<PosArray.Length; i++) 
		{
			numbers.Add(i);
		}
		// Pick random number from list
		for (int i=0; i<randomNumbers.Length; i++)
		{
			// Each index is drawn without replacement, so the result is a permutation. For
			// example, with 3 slots and the list [0,1,2], r=1 takes 1 and leaves [0,2], r=1 then
			// takes 2, and the last draw takes 0, giving 1,2,0. No two pieces share a slot.
			int r = UnityEngine.Random.Range(0,numbers.Count);
			randomNumbers[i] = numbers[r];
			numbers.RemoveAt(r);
		}
		for (int i=0; i<AllLuggage.childCount; i++) 
		{
			// Each child needs a Rigidbody, and setting its position moves the body straight to
			// the slot.
			AllLuggage.GetChild(i).transform.GetComponent<Rigidbody>().position = PosArray[randomNumbers[i]];
		}
	} 
}
