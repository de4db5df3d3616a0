/*
 * Builds a unit quad and shows one frame of a widthCount by heightCount sprite sheet on it by
 * setting its UVs. Update2 steps through aniArray every 60 frames.
 */
using UnityEngine;

public class MeshTest : MonoBehaviour 
{
	public int widthCount;
	public int heightCount;
	public Material material;
	public float width = 256.0f;
	public float height = 292.57f;

	Vector2 size;

	Mesh mesh;

	private int verticesCount = 4;

	private const int PLANE_SIZE = 1;

	public int frameIndex = 0;

	private MeshRenderer meshRenderer;

	public int[] aniArray;

	void Start () 
	{
		initFace ();
	}

	private void initFace()
	{
		// Adds a MeshFilter and MeshRenderer only when no filter exists; an existing filter keeps
		// its own renderer and material.
		MeshFilter filter = this.gameObject.GetComponent<MeshFilter>();
		if( filter == null )
		{
			filter = this.gameObject.AddComponent<MeshFilter>();
			meshRenderer = this.gameObject.AddComponent<MeshRenderer>();
			meshRenderer.sharedMaterial = material;
		}
		mesh = filter.mesh;
		mesh.Clear();
		
		Vector3[] vertices = new Vector3[verticesCount];
		// A strip of N vertices yields N-2 triangles, so these 4 vertices give 2.
		int sqrtVerticesCount = verticesCount-2;
		int[] indices = new int[sqrtVerticesCount*3];
		float w = PLANE_SIZE;
		float h = PLANE_SIZE;
		vertices[0] = new Vector3(0, 0, 0);
		vertices[1] = new Vector3(0, h, 0);
		vertices[2] = new Vector3(w, 0, 0);
		vertices[3] = new Vector3(w, h, 0);
		mesh.vertices = vertices;

		for(int i=0,n = sqrtVerticesCount;i<n;i++)
		{
			for(int j=0;j<3;j++)
			{
				// Alternating the order keeps both triangles facing the same way: i=0 gives 0,1,2
				// and i=1 gives 3,2,1.
				if(i%2==0)
				{
					indices[i*3+j] = i+j;
				}
				else
				{
					indices[i*3+j] = i+2-j;
				}
			}
		}
		mesh.triangles = indices;
	
		// Size of one frame in UV space, so a 4 by 2 sheet gives 0.25 by 0.5.
		size = new Vector2(1.00f/widthCount,1.00f/heightCount);
		setUVPosition(frameIndex,mesh);
	}

	void setUVPosition(int index,Mesh mesh)
	{
		// Frames run left to right, then top to bottom. With widthCount 4 and heightCount 2, index
		// 5 is column 1, row 1, so uv1 is (0.25, 0).
		int x = index%widthCount;
		int y = index/widthCount;
		Vector2 uv1 = new Vector2(x*size.x,1-size.y-y*size.y);
		Vector2 uv2 = new Vector2(uv1.x,uv1.y+size.y);
		Vector2 uv3 = new Vector2(uv1.x+size.x,uv1.y);
		Vector2 uv4 = new Vector2(uv1.x+size.x,uv1.y+size.y);
		// The UV order matches the vertex order: bottom-left, top-left, bottom-right, top-right.
		mesh.uv = new Vector2[4]{uv1,uv2,uv3,uv4};
	}

	void Update2()
	{
		if(Time.frameCount%60==0)
		{
			int length = aniArray.Length;
			int index = aniArray[frameIndex];
			setUVPosition(index,mesh);
			frameIndex++;
			// Wraps frameIndex back to 0 after the last aniArray entry.
			frameIndex %= length;
		}
	}
}
