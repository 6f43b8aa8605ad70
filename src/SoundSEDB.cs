/*
 * Holds empty Start and Update methods; it has no base type.
 */
using UnityEngine;


//==================================
// SE情報
//==================================
public class SoundSEDB
{
	void Start () {
	
	}
	
	void Update () {
	
	}
}
