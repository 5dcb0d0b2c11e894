/*
 * Keeps one costume's head, body and lower-body ids and persists them through SaveData under keys
 * built from the index, such as "Head2", "Body2" and "LowerBody2" for index 2. Both the
 * constructor and Save write and then read back, so the fields end up holding what SaveData
 * returns.
 */
using UnityEngine;

public class Costume 
{
	public int index;
	
	public int head;
	public int body;
	public int lowerBody;
	
	
	
	public Costume(int _index, int _head,int _body,int _lowerBody) {
		// Save the costume data from the device
		index = _index;
		head = _head;
		body = _body;
		lowerBody = _lowerBody;
		
		SaveData.addIntData("Head"+index,head); 
		SaveData.addIntData("Body"+index,body); 
		SaveData.addIntData("LowerBody"+index,lowerBody); 
		
		// Retrieve the costume data
		head = SaveData.getIntData("Head"+index);
		body = SaveData.getIntData("Body"+index);
		lowerBody = SaveData.getIntData("LowerBody"+index);
	}
	
	public void Save() {
		// Set the saving data
		SaveData.setIntData("Head"+index,head); 
		SaveData.setIntData("Body"+index,body); 
		SaveData.setIntData("LowerBody"+index,lowerBody); 
		
		head = SaveData.getIntData("Head"+index);
		body = SaveData.getIntData("Body"+index);
		lowerBody = SaveData.getIntData("LowerBody"+index);
	}
}
