/*
 * Switches emission on a mesh or skinned mesh between a chosen color and black, and sets it back
 * to black when the application quits.
 */
using UnityEngine;


public class PA_EnableEmmision : MonoBehaviour
{
    public Color color;
    MeshRenderer mesh;
    SkinnedMeshRenderer smesh;
    void Awake()
    {
        mesh = GetComponent<MeshRenderer>();
        smesh = GetComponent<SkinnedMeshRenderer>();
    }
    public void EnableEmission(bool state)
    {
        Color c = state ? color : Color.black;

        if (mesh)
        {
            // Changes to sharedMaterial affect every renderer using that material, which is why it
            // is reset on quit.
            mesh.sharedMaterial.SetColor("_EmissionColor", c);
        }
        if (smesh)
        {
            smesh.material.SetColor("_EmisColor", c);
        }
    }
	void OnApplicationQuit()
	{
		if (mesh)
		{
			mesh.sharedMaterial.SetColor("_EmissionColor", Color.black);
		}
		if (smesh)
		{
			smesh.material.SetColor("_EmisColor", Color.black);
		}
	}

}
