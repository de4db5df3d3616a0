/*
 * Sets a chip's material from a configured index keyed by its value, records its starting
 * position, and swaps the mesh on a MeshCollider that is added on first use. Init sets nowPos and
 * initPos to the same position.
 */
using UnityEngine;

public class Chip : MonoBehaviour 
{
	public Material[] materials;
	public MeshRenderer meshRenderer;
	public Mesh colliderMesh;
	public Mesh soucesMesh;
	public Vector3 initPos = Vector3.zero;
	public Vector3 nowPos = Vector3.zero;
	public int tempBetPos;
	public int tempHighPos;
	public int chipValue;

	private MeshCollider meshCollider;

	public void Init(int chipValue)
	{
		SetMaterial(chipValue);
		this.chipValue = chipValue;
		nowPos = gameObject.transform.position;
		initPos = gameObject.transform.position;

	}

	private void SetMaterial(int chipValue)
	{
		// The integer read under the key built from chipValue indexes materials; for chipValue 5
		// the key is chip_material_5.
		meshRenderer.material = materials[ResourcesPrefs.GetInt("Configs/chip_pos", "chip_material_" + chipValue)];
		
	}

	public void SetMeshCollider(bool isSouces)
	{
       // The collider is added only on the first call; later calls reuse it and swap only its
       // mesh.
       if (meshCollider == null) 
		{
			meshCollider = gameObject.AddComponent<MeshCollider>();
		}

		if(isSouces)
		{
			meshCollider.sharedMesh = soucesMesh;
		}
		else
		{
			meshCollider.sharedMesh = colliderMesh;
		}

	}

}
