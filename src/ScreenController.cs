using UnityEngine;
using UnityEngine.UI;

public class ScreenController : MonoBehaviour {

    public Text nameLabel;
    public Canvas canvas;
    public Camera myCamera;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {

        // Projects two corners of the mesh bounds to screen pixels each frame. Both corners use
        // bounds.min.z, so they share one depth.
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3 positionMin = myCamera.WorldToScreenPoint(mesh.bounds.min);
        Vector3 positionMax = myCamera.WorldToScreenPoint(new Vector3(mesh.bounds.max.x, mesh.bounds.max.y, mesh.bounds.min.z));
    }
}
