using UnityEngine;

public class BusAvatar : MonoBehaviour 
{
	public Material[] mat;
	public MeshRenderer bodyMesh;

	void Start()
	{
		Debug.Log(PlayerPrefs.GetInt("BusNo")+"BusAvatar");
		// mat holds one material per bus number.
		bodyMesh.materials[0].SetTexture(0, mat[PlayerPrefs.GetInt("BusNo")].mainTexture );
	}

	void Update () 
	{
		
	}
}
