using UnityEngine;
using UnityEngine.UI;

public class GoldBalance : MonoBehaviour {

	public Image goldImage;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public Vector3 GetGoldIconPositon()
	{
		return goldImage.transform.position;
	}
}
