using UnityEngine;

public class BusAvatar : MonoBehaviour 
{
	public Material[] mat;
	public MeshRenderer bodyMesh;

	void Start()
	{
		Debug.Log(PlayerPrefs.GetInt("BusNo")+"BusAvatar");
		// Index is offset by one: BusNo 0 uses mat[1], so mat needs BusNo+2 entries.
		bodyMesh.materials[0].SetTexture(0, mat[PlayerPrefs.GetInt("BusNo")+1].mainTexture );
	}

	void Update () 
	{
		
	}
}
