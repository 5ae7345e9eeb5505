using UnityEngine;

/// <summary>
/// A gang car. The player's car smashes it on contact, and PlayerScript then takes the smashed
/// car off.
/// </summary>
public class EnemyScript : MonoBehaviour {

	public bool _Smashed;

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag=="Player"){
			_Smashed = true;
		}
	}
}
